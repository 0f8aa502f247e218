using UnityEngine;

public class cMovingPlatformBehaviour : cMovingObjectBehaviour
{
    public BoxCollider m_Collider;

    //Returns the world space position of the object after a deltaTime - use for platforms so player is moved at the same speed
    public Vector3 GetWorldPosition(float deltaTime = 0.0f)
    {
        //Store some journey data in temporary variables, so we don't mess up the real journey while we're doing calculations
        sJourneyLeg TemporaryJourney = new sJourneyLeg(m_JourneyLeg);

        //Return object's position
        if (deltaTime <= 0.0f)
        {
            return m_Object.transform.position;
        }

        //Get local position
        Vector3 LocalPosition = CalculatePositionAfterTime(ref TemporaryJourney, deltaTime);
        LocalPosition.y += m_HeightOffset;

        //Calculate the difference between the node's local space and world space, so we can work out where we are in world space
        //(offset between transforms)
        Vector3 NodeDistanceFromOrigin = m_Nodes[TemporaryJourney.m_CurrentNode].transform.position - 
            m_Nodes[TemporaryJourney.m_CurrentNode].transform.localPosition;
        return LocalPosition + NodeDistanceFromOrigin;
    }

    /// <summary>
    /// Local-space prediction, like GetWorldPosition but without the world offset or the height
    /// offset.
    /// </summary>
    public Vector3 GetLocalPosition(float deltaTime = 0.0f)
    {
        //Store some journey data in temporary variables, so we don't mess up the real journey while we're doing calculations
        sJourneyLeg TemporaryJourney = new sJourneyLeg(m_JourneyLeg);

        //Return object's position
        if (deltaTime <= 0.0f)
        {
            return m_Object.transform.localPosition;
        }
        return CalculatePositionAfterTime(ref TemporaryJourney, deltaTime);
    }
}
