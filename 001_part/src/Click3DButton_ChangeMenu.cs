/*
 * A click switches GUIManager to MenuToGoTo, passing bIsBackButton along.
 */
using UnityEngine;

public class Click3DButton_ChangeMenu : Click3DButton
{
    public MenuSetType MenuToGoTo;
    public bool bIsBackButton = false;


    protected override void DoAction()
    {
        base.DoAction();
        guiManager.SetNewGuiToGoTo(MenuToGoTo, bIsBackButton);
    }
}
