/*
 * Tags itself "menuplane" on awake, starts a looping loading animation through AnimationManager
 * when that clip plays automatically, and plays shadow pop-up or pop-down clips on hover.
 */
using UnityEngine;

public class MenuPlane : BaseGUIObject
{
    protected override void GoForUpdate()
    {
        base.GoForUpdate();
    }
	
	protected override void AdditionalAwakeInit ()
	{
        base.AdditionalAwakeInit();
		
		gameObject.tag = "menuplane";

        if (animation != null && animation.playAutomatically && animation.GetClip("loadingPfeil") != null && GetComponent<AnimationManager>() != null)
        {
            GetComponent<AnimationManager>().PlayAnimation("loadingPfeil", true);
        }
	}

    public void PopShadow(bool isHovered)
    {
        if (isHovered)
        {           
            PlayAnimation("PopUpShadow");
        }
        else
        {
            PlayAnimation("PopDownShadow");
        }
    }

}
