/*
 * Base for menu elements that localize their text, shrink it to fit a width limit, and show or
 * hide their collider, renderer and child menu parts with their active flag. On Awake it may size
 * the text. On Start it syncs visibility, localizes through a LocalizedAsset component it adds if
 * missing, and then resizes. While active, the renderer is kept on; while inactive, it follows
 * bAlwaysVisible. The original character size is captured once and is the reference for every
 * later size change, so later resizes never build on an already shrunk size.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseGUIObject : BaseGameplayObject
{
    //Used for spreading the deactivate among childs
    public List<GameObject> menuParts;
    //Is always visible
    public bool bAlwaysVisible;
    //To override always visible for special cases
    public bool bOverrideAlwaysVisible;
    //Has an enter animation
    public bool bHasEnterAnim;
    //The parent, for special cases
    public GameObject parentMenu;
    //Id type, defines from which script to obtain the text_table
    public typeOfStringID idType;
    //When true, the size is adapted to the target language
    public bool bScaleByLetterLocalization;
    //How many letters the text has in English
    public int NumberOfLetters = 5;
    //The identification numer where to get the data
    public string localizationStringID = "none";
    //The real length of the text in the shader
    public float textLength;
    //The length of the text when it has maxTextSize
    public float maxTextSize = 0.5f;
    //The actual text
    public string textNow = string.Empty;
	
    /// <summary>
    /// -1 marks that the TextMesh's original character size has not been captured yet.
    /// </summary>
    float fOldCharSize = -1.0f;
	
    float defaultCharSize = 0.06f;
	
    /// <summary>
    /// Character size used while the language is RU; values of 0 or below turn the override off.
    /// </summary>
    public float charSizeRU = -1;
	
    /// <summary>
    /// Quest descriptions use a string ID built from the current level and quest, both zero-based,
    /// plus one and padded to two digits: level 0 and quest 4 give "QUEST_OFFICE01_MISSION_05_TXT".
    /// Numbers of 100 or more get three digits.
    /// </summary>
    private void RefreshLocalizationID()
    {
        if (idType == typeOfStringID.questdescription)
        {
            int lvlId = SingletonBootstrap.GetSingletonTransit().GetLevel() + 1;
            int questId = SingletonBootstrap.GetSingletonTransit().GetQuest() + 1;
			
            string strQuestId = (questId > 9) ? questId.ToString() : "0" + questId.ToString();
            string strLvlId = (lvlId > 9) ? lvlId.ToString() : "0" + lvlId.ToString();
			
            this.localizationStringID = "QUEST_OFFICE" + strLvlId + "_MISSION_" + strQuestId + "_TXT";
        }
    }
	
    public void LocalizeMe()
    {
        // Captures the original size only on the first call, so later changes made by RefreshSize
        // or the RU override do not become the new reference.
        if (GetComponent<TextMesh>() && fOldCharSize == -1)
        {
            this.defaultCharSize = GetComponent<TextMesh>().characterSize;
            this.fOldCharSize = GetComponent<TextMesh>().characterSize;
        }
		
        RefreshLocalizationID();
		
        // A MeshRenderer without a TextMesh is localized as an asset, and no string ID is passed
        // to it.
        if (this.GetComponent<MeshRenderer>() != null && this.GetComponent<TextMesh>() == null && this.idType != typeOfStringID.none)
        {
            // The LocalizedAsset is added on first use and reused afterwards, so calling this more
            // than once does not stack components.
            if (this.GetComponent<LocalizedAsset>() == null)
            {
                LocalizedAsset locAss = this.gameObject.AddComponent<LocalizedAsset>();
				
                locAss.localizeTarget = this.GetComponent<MeshRenderer>();
                locAss.LocalizeAsset();
            }
            else
            {
                LocalizedAsset locAss = this.gameObject.GetComponent<LocalizedAsset>();
                locAss.LocalizeAsset();
            }
			
        }
        else
        if (this.GetComponent<TextMesh>() != null && this.idType != typeOfStringID.none)
        {
            if (this.GetComponent<LocalizedAsset>() == null)
            {
                LocalizedAsset locAss = this.gameObject.AddComponent<LocalizedAsset>();
				
                locAss.localizeTarget = this.GetComponent<TextMesh>();
                // The ID is reassigned on every call, because RefreshLocalizationID may have
                // changed it since the last localization.
                locAss.stringID = this.localizationStringID;
                locAss.LocalizeAsset();
            }
            else
            {
                LocalizedAsset locAss = this.gameObject.GetComponent<LocalizedAsset>();
                locAss.stringID = this.localizationStringID;
                locAss.LocalizeAsset();
            }
			
            if (this.bScaleByLetterLocalization)
            {
            }
			
            // Restoring fOldCharSize only when charSizeRU is set leaves other objects' sizes alone
            // after switching away from RU.
            if (Language.CurrentLanguage() == LanguageCode.RU && charSizeRU > 0.0f)
            {
                this.GetComponent<TextMesh>().characterSize = this.charSizeRU;
            }
            else
            if (charSizeRU > 0.0f)
                GetComponent<TextMesh>().characterSize = fOldCharSize;
			
        }
		
		
    }
	
    /// <summary>
    /// Runs at Awake, so the size captured here is whatever the TextMesh holds before Start
    /// localizes it.
    /// </summary>
    protected override void AdditionalAwakeInit()
    {
        base.AdditionalAwakeInit();
		
        if (this.bScaleByLetterLocalization)
        {
            this.RefreshSize();
        }
		
    }
	
	
	
    /// <summary>
    /// Menus with a GUIMenu component skip the visibility sync. Otherwise the order is: sync
    /// visibility, run the base setup, localize, then resize, so the width is measured on the
    /// translated text.
    /// </summary>
    protected override void CreateMyAssets()
    {
        if (!gameObject.GetComponent<GUIMenu>())
            UpdatebActiveDependantProperties();
        base.CreateMyAssets();
        this.LocalizeMe();
		
        if (this.bScaleByLetterLocalization)
        {
            this.RefreshSize();
        }
    }
	
	
    public virtual void RefreshAfterLocalizeMe(string _input)
    {
		
    }
	
    /// <summary>
    /// Sets the size back to the original before measuring, then shrinks it in proportion when the
    /// text is wider than maxTextSize. With an original size of 0.06, a maxTextSize of 0.5 and a
    /// measured width of 0.8, the size becomes 0.06 * 0.5 / 0.8 = 0.0375. This assumes width grows
    /// linearly with character size.
    /// </summary>
    public void RefreshSize()
    {
        if (name == "InfoBox_menuplane37")
        {
        }
		
        if (GetComponent<TextMesh>() && fOldCharSize == -1)
        {
            this.defaultCharSize = GetComponent<TextMesh>().characterSize;
            this.fOldCharSize = GetComponent<TextMesh>().characterSize;
        }
		
        if (this.GetComponent<TextMesh>() != null && this.idType != typeOfStringID.none && this.bScaleByLetterLocalization)
        {
            this.GetComponent<TextMesh>().characterSize = fOldCharSize;
			
            TextSize ts = new TextSize(this.GetComponent<TextMesh>());
            this.textLength = ts.GetTextWidth(this.GetComponent<TextMesh>().text);
            this.textNow = this.GetComponent<TextMesh>().text;
			
            if (name == "InfoBox_menuplane37")
            {
            }
			
            if (this.textLength > this.maxTextSize)
            {
                this.GetComponent<TextMesh>().characterSize = fOldCharSize * this.maxTextSize / this.textLength;
            }
            else
            
                this.GetComponent<TextMesh>().characterSize = fOldCharSize;
        }
		
    }
	
    /// <summary>
    /// Turns the renderer back on every frame the object is active.
    /// </summary>
    protected override void GoForUpdate()
    {
        base.GoForUpdate();
		
        if (renderer && !renderer.enabled)
        {
            renderer.enabled = true;
        }
		
    }
	
    /// <summary>
    /// While inactive, the renderer is forced on for always-visible objects and off for all others.
    /// </summary>
    protected override void ResetUpdate()
    {
        base.ResetUpdate();
		
        if (renderer)
        {
            if (bAlwaysVisible && renderer.enabled == false && renderer != null)
            {
                renderer.enabled = true;
            }
            else
            if (!bAlwaysVisible && renderer.enabled == true && renderer != null)
            {
                renderer.enabled = false;
            }
        }
    }
	
    /// <summary>
    /// Always-visible objects ignore a request to deactivate and stay active.
    /// </summary>
    public override void SetActive(bool t_bActive)
    {
		
        if (this.bAlwaysVisible)
        {
            base.SetActive(true);
            UpdatebActiveDependantProperties();
        }
        else
        {
            base.SetActive(t_bActive);
            UpdatebActiveDependantProperties();
        }
		
    }
	
    /// <summary>
    /// Passes the active state to every menu part that has a BaseGameplayObject; null entries and
    /// parts without one are skipped.
    /// </summary>
    protected virtual void SetAllMenusActive(bool t_Value)
    {
	
        foreach (GameObject menu in this.menuParts)
        {
            if(menu != null && menu.GetComponent< BaseGameplayObject >())
            menu.GetComponent< BaseGameplayObject >().SetActive(t_Value);
        }
    }
	
    /// <summary>
    /// The collider always follows bActive, but the renderer only does so for objects that are not
    /// always visible.
    /// </summary>
    protected virtual void UpdatebActiveDependantProperties()
    {
		
        if (collider)
        {
            collider.enabled = bActive;
			
        }
		
        if (!bAlwaysVisible && renderer != null)
        {
            renderer.enabled = bActive;			
        }
		
        SetAllMenusActive(bActive);
    }
	
    /// <summary>
    /// Lowers alpha by 20 per second and must be called every frame, so a full fade takes about
    /// 0.05 seconds. The check comes before the step, so alpha can end slightly below 0.
    /// </summary>
    protected void FadeOut()
    {
	
        if (this.renderer != null)
        {
            if(this.renderer.material.color.a > 0)
            {
                Color col = this.renderer.material.color;
                col.a -= 20.0f * Time.deltaTime;
                this.renderer.material.color = col;
            }
        }
    }

    /// <summary>
    /// Resizes the text before fading in, so the text is shown at its fitted size. Alpha rises by
    /// 20 per second and can end slightly above 1.
    /// </summary>
    protected void FadeIn()
    {
        if (this.bScaleByLetterLocalization)
        {
            this.RefreshSize();
        }
		
        if (this.name == "InfoBox_menuplane37")
        {
            Debug.Log("fadein: " + this.name);
        }
		
		
        if (this.renderer != null)
        {
			
			
            if (this.renderer.material.color.a < 1.0f)
            {
                Color col = this.renderer.material.color;
                col.a += 20.0f * Time.deltaTime;
                this.renderer.material.color = col;
            }
            else
            {
            }
        }
    }
}
