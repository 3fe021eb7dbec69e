/*
 * Menu element that reloads quest and player data through a BaseHelperObject, added on demand, and
 * refreshes its displayed content when it becomes active. Subclasses fill in RenewContent.
 */
using UnityEngine;

public class BaseGUIReaderObject : BaseGUIObject 
{
    protected BaseHelperObject baseHelper;
    public bool bAlwaysUpdateWhenActive ; 
	
    protected override void AdditionalAwakeInit ()
    {
        base.AdditionalAwakeInit ();

        // Set the tag to be menu element
        this.gameObject.tag = "menuplane";
    }

    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();

        if (this.baseHelper == null)
            this.baseHelper = base.gameObject.AddComponent<BaseHelperObject>();

        // The data is reloaded once at Start, even for menus that start inactive.
        this.baseHelper.ReloadQuestAndPlayerDataForActualQuest();
    }
	
    public override void SetActive (bool t_bActive)
    {		
        base.SetActive(t_bActive);
        // bActive is read after the base call, so an always-visible menu runs the initialization
        // even when false was requested.
        if (bActive)
        {
            if (this.baseHelper == null)
                this.baseHelper = base.gameObject.AddComponent<BaseHelperObject>();

            DoInitWhenActive();
        }		
    }	

    /// <summary>
    /// Does not call the base version, so BaseGUIObject's renderer re-enabling does not run here.
    /// The first active frame without a helper creates one and initializes; later frames renew
    /// content only when bAlwaysUpdateWhenActive is set and Start has run.
    /// </summary>
    protected override void GoForUpdate()
    {
        if (baseHelper == null)
        {
            baseHelper = base.gameObject.AddComponent<BaseHelperObject>();
            DoInitWhenActive();
        }
        else if (bAlwaysUpdateWhenActive && bIsReady())
        {
            this.RenewContent();
        }     
    }
    
    //Handler function when the dialog becomes active
    protected virtual void DoInitWhenActive ()
    {
        // Quest data is reloaded before the content is renewed, so the content reads fresh data.
        RenewQuestData();
        RenewContent();
    }
	
    //Refreshing the content
    public virtual void RenewContent ()
    {
        
    }
	
    //Reloads the actual quest and player data
    protected virtual void RenewQuestData()
    {
        if (this.baseHelper != null)
            this.baseHelper.ReloadQuestAndPlayerDataForActualQuest();
    }
	
}
