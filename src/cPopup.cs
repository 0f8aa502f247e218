/*
 * Base for popups driven by an Animator. Update reads the tags of the current layer-0 state and
 * calls virtual hooks when the transition in has fully played (tag "Started" with normalized time
 * at least 1) or the transition out has reached a "Finished" state. Activate(true) shows the
 * popup. Activate(false) fires m_TransitionOutTrigger if one is named, otherwise it hides the
 * popup at once. Subclasses that override hooks call the base versions so m_bTransitionedIn stays
 * correct.
 */
using UnityEngine;
using UnityEngine.UI;

public class cPopup : MonoBehaviour
{
    public string m_TransitionOutTrigger;

    protected bool m_bTransitionedIn = false;

    private Animator m_Anim;

    protected void Awake()
    {
        m_Anim = gameObject.GetComponent<Animator>();
    }

    // Activate onto screen
    private void OnEnable()
    {
        OnTransitionInStart();
    }

    // Update is called once per frame
    protected void Update()
    {
        // Transition in & out
        if ((gameObject.activeSelf) && (m_Anim != null))
        {
            // m_bTransitionedIn picks which check runs, so the finished-out check applies only
            // once the in transition has completed.
            if ((m_bTransitionedIn) && (m_Anim.GetCurrentAnimatorStateInfo(0).IsTag("Finished")))
            {
                OnTransitionOutFinish();
            }
            else if ((!m_bTransitionedIn) && (m_Anim.GetCurrentAnimatorStateInfo(0).IsTag("Started")) && (m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f))
            {
                OnTransitionInFinish();
            }
        }
    }

    public virtual void OnTransitionInStart()
    {
        
    }

    public virtual void OnTransitionInFinish()
    {
        m_bTransitionedIn = true;
    }

    public virtual bool OnTransitionOutStart()
    {
        // Returns false when the object is inactive or no trigger is named, which makes Activate
        // hide the popup directly.
        if(gameObject.activeSelf && !string.IsNullOrEmpty(m_TransitionOutTrigger))
        {
            gameObject.GetComponent<Animator>().SetTrigger(m_TransitionOutTrigger);
            return true;
        }

        return false;
    }

    public virtual void OnTransitionOutFinish()
    {
        // Clearing the flag before deactivating lets the next enable watch for the transition in
        // again.
        m_bTransitionedIn = false;
        gameObject.SetActive(false);
    }

    public bool HasTransitionedIn()
    {
        return m_bTransitionedIn;
    }

    public void Activate(bool bActive)
    {
        if (bActive)
        {
            gameObject.SetActive(true);
        }
        else
        {
            if (!OnTransitionOutStart())    // No anim? Just call callback anyway.
            {
                OnTransitionOutFinish();
            }
        }
    }
}
