using UnityEngine;

/// <summary>
/// A hazard that drops from m_DropHeight following m_Falling, either above a fixed spot or tracking
/// the player.
/// </summary>
public class cDroppingHazardBehaviour : MonoBehaviour
{
    public bool m_AttachToPlayer;
    public AnimationCurve m_Falling;
    public float m_DropHeight = 30.0f;

    private cPlayerController m_Player;
    private float m_fTimer;
    private float m_fFallingTime;

    private void Awake()
    {
        m_Player = cPlayerController.GetInstance();
        // The fall lasts until the curve's last key. The curve must have at least one key.
        m_fFallingTime = m_Falling.keys[m_Falling.length - 1].time;

        cObjectManager.SetObjectsLayer(gameObject, "Physics");
    }

    private void OnEnable()
    {
        m_fTimer = 0.0f;
        if(m_AttachToPlayer)
        {
            //Move into position (offscreen) on the same x and z co-ordinates as player
            transform.localPosition = new Vector3(m_Player.transform.position.x, m_DropHeight, m_Player.transform.position.z);
        }
        else
        {
            transform.localPosition = new Vector3(0.0f, m_DropHeight, 0.0f);
        }
    }

    void LateUpdate()
    {
        // The timer stops at the end of the curve, so the hazard rests at its final height rather
        // than looping. There is no pause check here.
        m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fFallingTime);
        //Position = Drop height modified by the falling curve
        if(m_AttachToPlayer)
        {
            //Constrain x axis positioning to the same as the platform so player can't jump off it
            float x = Mathf.Max(Mathf.Min(m_Player.transform.position.x, 2.5f), -2.5f);

            transform.localPosition = new Vector3(x, m_DropHeight * m_Falling.Evaluate(m_fTimer), 
                m_Player.transform.position.z);
        }
        else
        {
            transform.localPosition = new Vector3(0.0f, m_DropHeight * m_Falling.Evaluate(m_fTimer), 0.0f);
        }
    }

    /// <summary>
    /// Returns true when CollisionObject is this hazard or any descendant of it.
    /// </summary>
    public bool OnCollision(GameObject CollisionObject)
    {
        //The collision counts if the object is this hazard or one of its children
        if (IsObjectChild(CollisionObject.transform))
        {
            return true;
        }

        return false;
    }

    public bool IsObjectChild(Transform childTransform)
    {
        // Walks up the parent chain. Passing null returns false.
        while(childTransform != null)
        {
            if(childTransform == transform)
            {
                return true;
            }

            childTransform = childTransform.parent;
        }
        return false;
    }
}
