/*
 * Base behaviour for clickable 3D buttons: it tags the object "button", loads four pop clips into
 * its Animation and tracks whether the mouse is inside the collider. OnMouseEnter and OnMouseExit
 * only flip the inside flag and clear bOnceUpdated. GoForUpdate then runs ExecuteAnimation once no
 * clip is playing, so a hover change waits until the running pop finishes. A click plays the click
 * sound and calls the overridable DoAction. Hover also toggles PopShadow on every sibling
 * MenuPlane, so each button must have a parent transform.
 */
using UnityEngine;

public class Click3DButton : BaseGUIObject
{
    protected GUIManager guiManager;
    protected bool bIsHovered = false;
    protected bool bIsMouseInsideCollider = false;
    protected string strNoaction = "None";
    protected string strPopUp = "PopUp";
    protected string strPopDown = "PopDown";
    protected string strPopUpLight = "PopUpLight";
    protected string strPopDownLight = "PopDownLight";
    public bool bUseslightAnim = false;
    protected bool bOnceUpdated = true;

    protected override void AdditionalAwakeInit()
    {	
        base.AdditionalAwakeInit();
        this.gameObject.tag = "button";
    }

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        // Every button takes the first GUIManager found in the scene; the subclasses route all
        // menu changes through it.
        guiManager = FindObjectOfType(typeof(GUIManager)) as GUIManager;
        if (animation)
        {
            animation.Stop();
            animation.AddClip(Resources.Load("AnimationClips/PopUp") as AnimationClip, strPopUp);
            animation.AddClip(Resources.Load("AnimationClips/PopDown") as AnimationClip, strPopDown);
            animation.AddClip(Resources.Load("AnimationClips/PopUpLight") as AnimationClip, strPopUpLight);
            animation.AddClip(Resources.Load("AnimationClips/PopDownLight") as AnimationClip, strPopDownLight);
        }
    }

    protected override void GoForUpdate()
    {
        base.GoForUpdate();
        // A false bOnceUpdated means a hover change is pending. Only the state at the moment the
        // clip ends is acted on, and the bIsHovered checks stop the same pop from playing twice.
        if ((!animation || !animation.isPlaying) && !bOnceUpdated)
        {
            ExecuteAnimation();           
        }
    }

    bool CheckCameraNotPlaying()
    {
        // Returns false only while the player camera has an Animation that is playing.
        if (guiManager.GetPlayerCamera().animation != null)
        {
            if (guiManager.GetPlayerCamera().animation.isPlaying)
                return false;
        }
        return true;
    }


    void OnMouseDown()
    {
        if (bIsMouseInsideCollider)
        {
            soundManager.PlaySound(soundManager.ButtonClick.name, false);

            // Invoke runs on scaled time and would never fire at timeScale zero, so while paused
            // the action runs at once instead of after 0.2 s.
            if (Time.timeScale > 0)
            {
                Invoke("DoAction", 0.2f);
            }
            else
            {
                DoAction();
            }            
        }      
    }

    /// <summary>
    /// The main action of a click button. Overrite!
    /// </summary>
    protected virtual void DoAction()
    {
    }
    

    /// <summary>
    /// used when the mouse enters the collider
    /// </summary>
    void OnMouseEnter()
    {
        // Clears bOnceUpdated only on a real state change, so repeated enter events don't queue a
        // second animation.
        if (!bIsMouseInsideCollider)
        {                
            bOnceUpdated = false;
        }
        bIsMouseInsideCollider = true;
        
    }

    void OnMouseExit()
    {
        if (bIsMouseInsideCollider)
        {
            bOnceUpdated = false;
        }
        bIsMouseInsideCollider = false;
        
    }

    void ExecuteAnimation()
    {
        // Set before acting so GoForUpdate won't call this again until the mouse state changes
        // once more.
        bOnceUpdated = true;

        if (bIsMouseInsideCollider)
        {
            DoMouseEnterAction();            
        }
        else if (!bIsMouseInsideCollider)
        {
            DoMouseExitAction();
        }    
    
    }

    protected virtual void DoMouseExitAction()
    {

        if (bIsHovered && animation)
        {
            // Visits every child of the parent, this button included, and gives each MenuPlane the
            // shadow state.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<MenuPlane>())
                {
                    transform.parent.GetChild(i).GetComponent<MenuPlane>().PopShadow(false);
                }
            }
            // Uses the full pop-down when light mode is off and the PopUp clip is loaded,
            // otherwise the light clip if it exists. If neither exists, only the hover flag
            // changes.
            if (!bUseslightAnim && animation.GetClip(strPopUp) != null)
            {
                PlayAnimation(strPopDown);
            }
            else if (animation.GetClip(strPopDownLight) != null)
            {
                PlayAnimation(strPopDownLight);
            }
            // Cleared even when no clip played, so the next enter can pop again.
            bIsHovered = false;
        }
    }

    /// <summary>
    /// can be called by child objects
    /// </summary>
    protected virtual void DoMouseEnterAction()
    {
        if (!bIsHovered && animation)
        {
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<MenuPlane>())
                {
                    transform.parent.GetChild(i).GetComponent<MenuPlane>().PopShadow(true);
                }
            }
            if (!bUseslightAnim && animation.GetClip(strPopUp) != null)
            {
                PlayAnimation(strPopUp);
            }
            else if (animation.GetClip(strPopUpLight) != null)
            {
                PlayAnimation(strPopUpLight);
            }
            bIsHovered = true;
        }
    }

    
}
