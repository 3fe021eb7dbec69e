/*
 * Shows one of several materials on a 3D plane, chosen by a number from the game state. By default
 * the number is the points reached; it can instead be the current level, or a trophy result.
 * SetActive also plays the trophy sound when the plane serves as a trophy display.
 */
using UnityEngine;
using System.Collections.Generic;

public class Info3DPlaneSwitchcase : BaseGUIReaderObject
{

    public List<Material> materialsForCases;
	
    public List<int> pointsForCases;
	
    public bool bUsedForPokale =false;

    public bool bUsedForLevelName = false;


    public Info3DPlaneSwitchcase() : base()
    {
      
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);

        if (GetIsMeActive())
        {
            if (bUsedForPokale)
            {
                // Plays on every activation while active, independent of the value RenewContent
                // later computes.
                soundManager.PlaySound(soundManager.WonTrophy.name, false);
            }
        }
    }
		
	public override void RenewContent(){
		base.RenewContent();

        int tSwitchNumber;

        if (!bUsedForPokale && !bUsedForLevelName)
		{
			tSwitchNumber = baseHelper.GetNumberOfPointsReached();
		}
        else if (bUsedForLevelName)
        {
            tSwitchNumber = SingletonBootstrap.GetSingletonTransit().GetLevel();
        }
        else
		{	
			tSwitchNumber = baseHelper.CheckIfUserWonATrophyRightNow();
		}

        // The material changes only on an active object that has a MeshFilter.
        if (GetComponent<MeshFilter>() && GetIsMeActive())
        {

            ChangeMaterialByIndex(tSwitchNumber);
        
        }
	}

    protected void ChangeMaterialByIndex(int index)
    {
        // Only indices past the end are clamped. Example: with 3 materials, index 5 becomes 2.
        if (index >= materialsForCases.Count)
        {
            index = materialsForCases.Count - 1;
        }
        renderer.material = materialsForCases[index];

        LocalizeMe();
        
        

    }


}
