/*
 * Plays a menu plane's enter clip forward or backward, but only while the main camera sits exactly
 * at one fixed position. SetActive only records the requested state. Update polls the camera each
 * frame and starts PlayAnim, which compares that state with oldbActive so a clip starts once per
 * change rather than on every frame.
 */
using UnityEngine;
using System.Collections;

public class MenuPlaneEnterExit : BaseGUIObject
{
	bool oldbActive = false;
    public AnimationClip enterAnim;
    public AnimationClip initialEnterAnim;
    AnimationClip currentAnim;

    private bool isSetActive = false;
    private bool firstStartDelayActive = true;
    private bool cameraHasReachedDestination = true;
	
	// Update is called once per frame
	void Update () {
        // This is an exact Vector3 comparison, so a camera that is still moving or slightly off
        // never triggers the animation.
        if (Camera.main.gameObject.transform.position == new Vector3(9.0f, 1.0f, 8.0f)){
            StartCoroutine(PlayAnim(isSetActive));
        }
	}

    protected override void GoForUpdate()
    {
        base.GoForUpdate();
    }

    protected override void AdditionalAwakeInit()
    {
        base.AdditionalAwakeInit();
        gameObject.tag = "menuplane";
    }

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        currentAnim = initialEnterAnim;
        if (!parentMenu.GetComponent<GUIMenu>().GetIsActiveMenu())
        {
            firstStartDelayActive = false;
            SetActive(false);
            oldbActive = false;
            // Playing at speed -1 from time 0 holds the clip at its first frame, so a plane whose
            // menu is inactive starts in the clip's opening pose.
            animation[currentAnim.name].speed = -1;
            animation[currentAnim.name].time = 0;
            animation.Play(currentAnim.name);
        }
    }
  
    /// <summary>
    /// The base SetActive is not called. The state takes effect only through PlayAnim.
    /// </summary>
    public override void SetActive(bool t_bActive)
    {
        isSetActive = t_bActive;
    }

	IEnumerator PlayAnim(bool t_bActive){
        if (!firstStartDelayActive)
        {
            firstStartDelayActive = true;
        }
        
        
        if (animation && enterAnim != null)
		{
			if(t_bActive && oldbActive != true)
			{
				animation[currentAnim.name].speed = 1;
				animation[currentAnim.name].time = 0;
				animation.Play(currentAnim.name);
				oldbActive = true;
			}
			else if(t_bActive == false && oldbActive)
			{
				animation[currentAnim.name].speed = -1;
                // Reverse playback starts a quarter of the way into enterAnim's length rather than
                // at its end, e.g. at 0.25 s for a 1 s clip.
                animation[currentAnim.name].time = animation[enterAnim.name].length / 4;
				animation.Play(currentAnim.name);
				oldbActive = false;
			}
		}
		yield return null;
	}
	

}
