/*
 * Turns mouse button 0 into tap and swipe events and forwards each one to every registered cInput.
 * LateUpdate tracks one press at a time. A press sends tap down and stores the start point,
 * movement past the minimum distance sends at most one swipe for that press, and release sends tap
 * up. Inputs join and leave the list through AddInput and RemoveInput, which the cInput class
 * calls from its own Awake and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class cInputManager : MonoBehaviour
{
    /// <summary>
    /// Fraction of the screen width a press must move on either axis to count as a swipe.
    /// </summary>
    public float m_MinSwipePercentage;
    private int m_MinSwipeDistance;
    private List<cInput> m_Inputs = new List<cInput>();

    private bool m_bTouchDown;
    private bool m_bSwiped;
    private Vector3 m_TouchStartPosition;

    // Create the Instance of the Manager
    static cInputManager ms_Instance = null;
    public static cInputManager GetInstance() { return ms_Instance; }

    // Called at the beginning of the game, to setup the Manager
    void Awake()
    {
        ms_Instance = this;

        // Worked out once in Awake; e.g. a 1080 pixel wide screen and 0.1 give 108 pixels.
        m_MinSwipeDistance = (int)(Screen.width * m_MinSwipePercentage);
    }

    // Called when the game is closing, to tidy up
    void OnDestroy()
    {
        ms_Instance = null;
    }

    // Called every frame after all other updates
    void LateUpdate()
    {
        if (m_bTouchDown)
        {
            // Start minus current, so a negative y means the pointer moved up and a negative x
            // means it moved right; e.g. start (100,100) and now (130,300) give (-30,-200), an up
            // swipe.
            Vector2 SwipeDirection = m_TouchStartPosition - Input.mousePosition;

            bool bDistanceGood = (Mathf.Abs(SwipeDirection.x) >= m_MinSwipeDistance || Mathf.Abs(SwipeDirection.y) >= m_MinSwipeDistance);
            if (bDistanceGood && !m_bSwiped)
            {
                m_bSwiped = true;

                // Vertical wins when both axes moved the same distance.
                bool bIsVertical = Mathf.Abs(SwipeDirection.y) >= Mathf.Abs(SwipeDirection.x);

                if (bIsVertical)
                {
                    if (SwipeDirection.y < 0)
                    {
                        OnUpSwipe();
                    }
                    else
                    {
                        OnDownSwipe();
                    }
                }
                else
                {
                    if (SwipeDirection.x < 0)
                    {
                        OnRightSwipe();
                    }
                    else
                    {
                        OnLeftSwipe();
                    }
                }
            }

            // Release still sends tap up after a swipe, and a swipe detected in the same frame is
            // sent first.
            if (Input.GetMouseButtonUp(0))
            {
                m_bTouchDown = false;
                OnTapUp();
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                m_bTouchDown = true;
                m_bSwiped = false;
                m_TouchStartPosition = Input.mousePosition;
                OnTapDown();
            }
        }
    }

    // Call out to the inputs for specific input events
    private void OnTapDown()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnTapDown();
        }
    }

    private void OnTapUp()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnTapUp();
        }
    }

    public void OnCancelTap()
    {
        // Clearing the press means the later release is not reported as tap up.
        m_bTouchDown = false;

        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnCancelTap();
        }
    }

    private void OnLeftSwipe()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnLeftSwipe();
        }
    }
    private void OnRightSwipe()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnRightSwipe();
        }
    }
    private void OnUpSwipe()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnUpSwipe();
        }
    }
    private void OnDownSwipe()
    {
        for (int i = 0; i < m_Inputs.Count; i++)
        {
            m_Inputs[i].OnDownSwipe();
        }
    }

    /// <summary>
    /// Duplicates are not checked, so an input added twice gets every event twice; Remove takes out
    /// one entry.
    /// </summary>
    public void AddInput(cInput Input)
    {
        m_Inputs.Add(Input);
    }

    public void RemoveInput(cInput Input)
    {
        m_Inputs.Remove(Input);
    }
}
