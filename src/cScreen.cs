/*
 * Base for UI screens: it records whether the entry transition has finished and, on exit, fires an
 * optional Animator trigger.
 */
using UnityEngine;

public class cScreen : MonoBehaviour
{
    public string m_TransitionOutTrigger;

    private bool m_bTransitionedIn;

    public virtual void OnTransitionInStart(cUserInterface.eScreens PreviousScreen, cUserInterface.eScreens CurrentScreen)
    {
        m_bTransitionedIn = false;
    }

    public virtual void OnTransitionInFinish()
    {
        m_bTransitionedIn = true;
    }

    /// <summary>
    /// Returns true only after firing the trigger on this object's Animator; an empty or null
    /// trigger name returns false and starts no exit animation.
    /// </summary>
    public virtual bool OnTransitionOutStart(cUserInterface.eScreens CurrentScreen, cUserInterface.eScreens NextScreen)
    {
        if (string.IsNullOrEmpty(m_TransitionOutTrigger) == false)
        {
            gameObject.GetComponent<Animator>().SetTrigger(m_TransitionOutTrigger);
            return true;
        }

        return false;
    }

    public virtual void OnTransitionOutFinish(cUserInterface.eScreens CurrentScreen, cUserInterface.eScreens NextScreen)
    {

    }

    public bool HasTransitionedIn()
    {
        return m_bTransitionedIn;
    }
}
