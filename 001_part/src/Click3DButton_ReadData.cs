/*
 * Base for buttons that need saved quest and player data: on creation it adds a BaseHelperObject
 * when none is set and reloads data for the current quest. ForceRenew lets other code, such as the
 * stats eraser, trigger the reload again.
 */
using UnityEngine;

public class Click3DButton_ReadData : Click3DButton
{

#region Variables
    protected BaseHelperObject baseHelper;
#endregion

#region Functions
    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        if (baseHelper == null)
        {
            baseHelper = gameObject.AddComponent<BaseHelperObject>();
        }
        RenewQuestData();
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);
    }

    /// <summary>
    /// Reads the Quest and Playerdata
    /// </summary>
    protected virtual void RenewQuestData()
    {
        if (baseHelper != null)
        {
            baseHelper.ReloadQuestAndPlayerDataForActualQuest();
        }
    }

    public void ForceRenew()
    {
        RenewQuestData();
    }

#endregion
}
