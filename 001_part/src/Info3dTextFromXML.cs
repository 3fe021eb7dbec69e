/*
 * Shows one of three text rows from the current quest data on a TextMesh, chosen by rowIndex, and
 * refreshes it on every update. CheckDelay holds a reveal time on the same game-or-real-time clock
 * as the other info planes and turns the renderer on once activationDelay has passed.
 */
using UnityEngine;

public class Info3DTextFromXML : BaseGUIReaderObject
{
    public float activationDelay = 0f;
    public bool bUsesSound;

    private float startOfActivation;

    private bool bStartedActivation;

    public int rowIndex;

    private float freezeTimeCarrier = -1;

    public Info3DTextFromXML() : base()
    { }

    public override void RenewContent()
    {
        if (renderer != null && GetIsMeActive())
        {
            // Any rowIndex other than 1 or 2 falls through to Row3.
            if (rowIndex == 1)
            {
                ChangeText(baseHelper.GetQuestData().Row1);
            }
            else if (rowIndex == 2)
            {
                ChangeText(baseHelper.GetQuestData().Row2);
            }
            else  //3
            {
                ChangeText(baseHelper.GetQuestData().Row3);
            }
        }
        // Localization runs even when the row text was not refreshed.
        LocalizeMe();
    }

    public void CheckDelay()
    {
        float tGetTime = Time.time;

        // While the time scale is not 1, elapsed real time since the first such check is added to
        // startOfActivation, so the delay still runs when game time is stopped.
        if (Time.timeScale != 1)
        {
            if (freezeTimeCarrier == -1)
            {
                freezeTimeCarrier = Time.realtimeSinceStartup;
            }

            tGetTime = startOfActivation + (Time.realtimeSinceStartup - freezeTimeCarrier);
        }

        if (tGetTime - activationDelay > startOfActivation)
        {
            freezeTimeCarrier = -1;
            // The renderer is enabled only when an Animation component is present.
            if (animation != null)
            {

                bStartedActivation = false;
                renderer.enabled = true;

            }

            if (soundManager != null)
            {
                if (bUsesSound)
                {
                    Debug.Log("info 3 d text");
                }
            }
        }
    }

    public override void SetActive(bool t_bActive)
    {
        base.SetActive(t_bActive);
    }



    protected override void GoForUpdate()
    {
        base.GoForUpdate();

        // The row text is rewritten every update, so changes to the quest data show up at once.
        RenewContent();

        if (name == "InfoBox_menuplane37")
        {
            GameObject tMenu = transform.parent.gameObject.transform.parent.gameObject;

            if (tMenu.GetComponent<GUIMenu>().isScalingUp)
            {
            }
        }
    }

    protected void ChangeText(string _text)
    {
        GetComponent<TextMesh>().text = _text;
    }

    protected override void CreateMyAssets()
    {

        base.CreateMyAssets();
  
    }

  
}
