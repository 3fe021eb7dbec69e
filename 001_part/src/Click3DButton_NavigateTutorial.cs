/*
 * Tutorial step button. On creation it finds the TutorialManager and destroys itself when none
 * exists. A click jumps the tutorial to stateToReach, but only when the manager reports it is
 * ready for the next input.
 */
using UnityEngine;

public class Click3DButton_NavigateTutorial : Click3DButton
{

#region Variables    

    public bool bBackward = false;
    public int stateToReach = 0;
    TutorialManager tutorialManager;
        
#endregion

#region Functions
    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
        tutorialManager = FindObjectOfType(typeof (TutorialManager))as TutorialManager;
        if(tutorialManager == null)
        {
            print(name+" didnt find a tutorial manager!");
            Destroy(gameObject);
        }
    }

    protected override void GoForUpdate()
    {
        base.GoForUpdate();
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);
    }

    protected override void ResetUpdate()
    {
        base.ResetUpdate();
        // Backward buttons are reactivated for any target ≥ 0. Forward buttons are reactivated
        // only while stateToReach is below the state count; with 5 states, targets 0–4 qualify.
        // Otherwise the active state is left unchanged.
        if (bBackward && stateToReach >= 0)
        {
            SetActive(true);
        }
        else if (!bBackward && stateToReach < tutorialManager.tutorialState.Count)
        {
            SetActive(true);
        }
    }

    protected override void DoAction()
    {
        base.DoAction();

        if(tutorialManager.CheckIfReadyForNextInput())
        {
            tutorialManager.SetState(stateToReach);
        }
    }

#endregion
}
