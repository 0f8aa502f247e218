using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves m_Object through m_Nodes (local space) at m_Speed once m_InitialDelay has passed. It needs
/// at least two nodes; with fewer it stays put and never moves.
/// </summary>
public class cMovingObjectBehaviour : MonoBehaviour
{
    public enum eMovementType
    {
        MOVEMENT_TYPE_LOOP,
        MOVEMENT_TYPE_BOUNCE,
        MOVEMENT_TYPE_RESET
    }

    public GameObject m_Object;
    public List<GameObject> m_Nodes;
    public eMovementType m_MovementType;
    public float m_HeightOffset;
    public float m_InitialDelay;

    /// <summary>
    /// Units per second along each leg. Zero makes every leg's travel time infinite or NaN, so keep
    /// it positive.
    /// </summary>
    public float m_Speed = 2.0f;

    private float m_fTimer = 0.0f;
    private bool m_bResetting = false;

    //Journey legs are stored in this to reduce garbage collection
    protected struct sJourneyLeg
    {
        public int m_CurrentNode;
        public int m_NextNode;
        public float m_fTravelTime;
        public float m_fTravellingForTime;
        public bool m_bReturning;

        public sJourneyLeg(sJourneyLeg JourneyLeg)
        {
            m_CurrentNode = JourneyLeg.m_CurrentNode;
            m_NextNode = JourneyLeg.m_NextNode;
            m_fTravelTime = JourneyLeg.m_fTravelTime;
            m_fTravellingForTime = JourneyLeg.m_fTravellingForTime;
            m_bReturning = JourneyLeg.m_bReturning;
        }
    }
    /// <summary>
    /// Held as a struct so that copies (see cMovingPlatformBehaviour) can be advanced without
    /// touching this journey.
    /// </summary>
    protected sJourneyLeg m_JourneyLeg = new sJourneyLeg();

	void Awake()
    {
        //Move the platform to the first node
        if(m_Nodes.Count > 1)
        {
            m_Object.transform.localPosition = new Vector3(
                m_Nodes[0].transform.localPosition.x, 
                m_Nodes[0].transform.localPosition.y + m_HeightOffset, 
                m_Nodes[0].transform.localPosition.z);
            //Calculate the first journey leg
            m_JourneyLeg = new sJourneyLeg();
            CalculateNextJourneyLeg(ref m_JourneyLeg);
        }
	}

    void Update()
    {
        if(!cGame.IsPaused())
        {
            //Move towards the next node over the time it should take to reach eventuating the desired speed
            m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_InitialDelay);

            if(m_fTimer >= m_InitialDelay)
            {
                //Move to the next node
                if(m_Nodes.Count > 1)
                {
                    Vector3 FromPosition = m_Object.transform.localPosition;

                    m_bResetting = false;
                    Vector3 ToPosition = CalculatePositionAfterTime(ref m_JourneyLeg, Time.deltaTime);
                    ToPosition.y += m_HeightOffset;
                    m_Object.transform.localPosition = ToPosition;

                    // A reset leg snaps the object back to node 0, so that frame's jump is not
                    // reported as movement. The flag is cleared before each frame's step, so a
                    // lookahead's reset does not count.
                    if (!m_bResetting)
                    {
                        OnObjectMovement(ToPosition - FromPosition);
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Re-enabling restarts the delay and puts the object back on node 0 with a fresh first leg.
    /// </summary>
    private void OnEnable()
    {
        //Reset movement
        m_fTimer = 0.0f;
        if (m_Nodes.Count > 1)
        {
            m_Object.transform.localPosition = new Vector3(
                m_Nodes[0].transform.localPosition.x,
                m_Nodes[0].transform.localPosition.y + m_HeightOffset,
                m_Nodes[0].transform.localPosition.z);
            //Calculate the first journey leg
            m_JourneyLeg = new sJourneyLeg();
            CalculateNextJourneyLeg(ref m_JourneyLeg);
        }
    }

    /// <summary>
    /// Advances to the leg starting at the previous next node. fTravelledForTime carries any
    /// leftover frame time into the new leg so speed stays constant across nodes.
    /// </summary>
    protected void CalculateNextJourneyLeg(ref sJourneyLeg JourneyLeg, float fTravelledForTime = 0.0f)
    {
        JourneyLeg.m_CurrentNode = JourneyLeg.m_NextNode;

        //Work out the next node
        if (JourneyLeg.m_CurrentNode == (m_Nodes.Count - 1))
        {
            JourneyLeg.m_bReturning = true;
        }
        else if (JourneyLeg.m_CurrentNode == 0)
        {
            JourneyLeg.m_bReturning = false;
        }

        if (JourneyLeg.m_bReturning)
        {
            switch (m_MovementType)
            {
                case eMovementType.MOVEMENT_TYPE_BOUNCE:
                    JourneyLeg.m_NextNode = JourneyLeg.m_CurrentNode - 1;
                    break;
                // Loop closes the path by travelling straight from the last node to node 0.
                case eMovementType.MOVEMENT_TYPE_LOOP:
                    JourneyLeg.m_bReturning = false;
                    JourneyLeg.m_NextNode = 0;
                    break;
                // Reset skips the trip back: it jumps to node 0 and heads for node 1, and Update
                // suppresses the jump from OnObjectMovement.
                case eMovementType.MOVEMENT_TYPE_RESET:
                    //For a reset movement, we want to snap it back and then add a leg going to the second node
                    m_bResetting = true;
                    JourneyLeg.m_bReturning = false;
                    JourneyLeg.m_CurrentNode = 0;
                    JourneyLeg.m_NextNode = 1;
                    break;
            }
        }
        else
        {
            JourneyLeg.m_NextNode = JourneyLeg.m_CurrentNode + 1;
        }


        //Work out time taken to reach next node
        Vector3 TravelDistance = m_Nodes[JourneyLeg.m_NextNode].transform.localPosition -
            m_Nodes[JourneyLeg.m_CurrentNode].transform.localPosition;
        // For example, nodes 6 units apart at speed 2 give a 3 second leg. Two nodes at the same
        // position give 0, and the progress divide then yields NaN.
        JourneyLeg.m_fTravelTime = TravelDistance.magnitude / m_Speed;

        //Make sure we keep continuity between moves in the movement timer
        JourneyLeg.m_fTravellingForTime = fTravelledForTime;
    }

    /// <summary>
    /// Advances the leg by deltaTime and moves on through as many nodes as that time passes. For
    /// example, 1.0s into a 1.2s leg with a 0.5s step ends 0.3s into the next leg.
    /// </summary>
    protected Vector3 CalculatePositionAfterTime(ref sJourneyLeg JourneyLeg, float deltaTime)
    {
        bool bDeltaTimeUsed = true;
        //Check if we're going to overshoot the next node
        while(JourneyLeg.m_fTravellingForTime + deltaTime > JourneyLeg.m_fTravelTime)
        {
            //Subtract the deltaTime left after this one
            deltaTime -= JourneyLeg.m_fTravelTime - JourneyLeg.m_fTravellingForTime;
            //Move onto the next node
            CalculateNextJourneyLeg(ref JourneyLeg, deltaTime);
            // The leftover now sits in the new leg, so it is not counted again in the loop test.
            deltaTime = 0.0f;
            //Set the boolean flag to false so we don't add to the delta time (since we've used it up while moving to next leg)
            bDeltaTimeUsed = false;
        }
        // Once a new leg has been started, its leftover time was already set through
        // CalculateNextJourneyLeg, so adding deltaTime again would count it twice.
        if (bDeltaTimeUsed)
        {
            //Add the delta time to travelling for
            JourneyLeg.m_fTravellingForTime += deltaTime;
        }

        //Calculate the percentage of time we've travelled for on the current leg, then lerp between the current and next nodes to 
        //find our current position
        return GetJourneyLegsCurrentPosition(ref JourneyLeg);
    }

    protected Vector3 GetJourneyLegsCurrentPosition(ref sJourneyLeg JourneyLeg)
    {
        //Calculate the percentage of time we've travelled for on the current leg, then lerp between the current and next nodes to 
        //find our current position
        float fProgress = JourneyLeg.m_fTravellingForTime / JourneyLeg.m_fTravelTime;
        return m_Nodes[JourneyLeg.m_CurrentNode].transform.localPosition + (m_Nodes[JourneyLeg.m_NextNode].transform.localPosition - 
            m_Nodes[JourneyLeg.m_CurrentNode].transform.localPosition) * fProgress;
    }

    /// <summary>
    /// Called with this frame's local displacement, after the delay and never on a reset snap.
    /// Subclasses can override it to carry riders along.
    /// </summary>
    protected virtual void OnObjectMovement(Vector3 Movement)
    {

    }
}
