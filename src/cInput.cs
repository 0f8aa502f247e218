using UnityEngine;

/// <summary>
/// Base class for input listeners; every instance registers itself with the manager in Awake, so a
/// cInputManager must already exist before any subclass wakes up.
/// </summary>
public class cInput : MonoBehaviour
{
    // Called at the beginning of the game, to setup the player
    protected void Awake()
    {
        cInputManager.GetInstance().AddInput(this);
    }

    // Called when the game is closing, to tidy up
    protected void OnDestroy()
    {
        cInputManager MyInputManager = cInputManager.GetInstance();
        if (MyInputManager != null)
        {
            MyInputManager.RemoveInput(this);
        }
    }

    /// <summary>
    /// Empty virtual hooks; subclasses override only the events they care about.
    /// </summary>
    public virtual void OnTapDown()
    {
    }

    public virtual void OnTapUp()
    {
    }
    public virtual void OnCancelTap()
    {
    }

    public virtual void OnLeftSwipe()
    {
    }
    public virtual void OnRightSwipe()
    {
    }
    public virtual void OnUpSwipe()
    {
    }
    public virtual void OnDownSwipe()
    {
    }
}
