/*
 * Base for scene objects whose per-frame work depends on an active flag. Awake and Start are
 * private and call virtual hooks in a fixed order: AdditionalAwakeInit, then at Start the ready
 * flag, the SoundManager lookup and CreateMyAssets. Each Update then calls GoForUpdate while
 * active and ResetUpdate while inactive.
 */
using UnityEngine;

public class BaseGameplayObject : MonoBehaviour
{
    //Whether the object is active or not
    public bool bActive;
    //Whether the object is ready
    public bool bReady;
	
    protected SoundManager soundManager;
	
    # region Start() and Awake()
    /// <summary>
    /// Awake is private, so subclasses hook into it by overriding AdditionalAwakeInit and calling
    /// the base version.
    /// </summary>
    private void Awake()
    {
        this.AdditionalAwakeInit();
    }
	
    private void Start()
    {
		
        // bReady becomes true before CreateMyAssets runs, so overrides already see the object as
        // ready.
        this.bReady = true;
		
        // The soundManager field stays null if the scene has no SoundManager.
        this.soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;		
		
        this.CreateMyAssets();		
    }
	
    //Return the status of the variable
    public bool bIsReady()
    {
        return this.bReady;
    }
    # endregion
	
	
    /// <summary>
    /// Runs every frame and chooses the update path by the current bActive value.
    /// </summary>
    private void Update()
    {
        if (this.GetIsMeActive())
        {
            this.GoForUpdate();
        }
        else
        {
            this.ResetUpdate();			
        }
    }
	
    #region Virtual functions to implement in derived classes
    // Called every frame while this object is active.
    protected virtual void GoForUpdate()
    {
    }
	
    // Reset to some values, called when this objects is not active.
    protected virtual void ResetUpdate()
    {
    }
	
    // Will set the variables from what was found in assets, the pools, and etc. Called only once
    protected virtual void CreateMyAssets()
    {
    }
	
    // Passing awake as virtual to the derived classes because it causes initialisation error (the derived classes)
    protected virtual void AdditionalAwakeInit()
    {
    }
	
    public virtual void Reset()
    {
    }
	
    #endregion
	
    # region Activate functions
	
    public virtual void SetActive(bool t_bActive)
    {
        bActive = t_bActive;		
    }
	
    public bool GetIsMeActive()
    {
        return this.bActive;
    }
	
    #endregion
    /// <summary>
    /// Plays the clip only if the Animation component has it, stopping all other clips. When time
    /// is scaled and an AnimationManager is present, that manager also takes over the clip's
    /// timing.
    /// </summary>
    protected virtual void PlayAnimation(string strgT)
    {
        if (this.gameObject.GetComponent<Animation>() != null && animation.GetClip(strgT))
        {
            animation.Play(strgT, PlayMode.StopAll);
            animation[strgT].speed = 1.0f;
            if (Time.timeScale != 1.0f && this.GetComponent<AnimationManager>())
                this.GetComponent<AnimationManager>().PlayAnimation(strgT, false);
        }
    }
	
}
