/*
 * Builds and runs a settings screen drawn from a movie-clip stage, with controls for screen
 * resolution, graphics quality, windowed mode and language, plus start and close buttons. Start
 * reads the available display modes and the saved PlayerPrefs, wires mouse listeners to named
 * clips, then calls SetCheckmarks to centre the chosen language in a seven-flag carousel. Each
 * flag has a slot number held in flagPositionList, and its x position is 264 + slot * 66. The
 * arrow handlers and the move methods shift every slot by one with wrap-around, then restyle and
 * re-enable only the visible flags. Every settings change goes through SavePrefs, so the stored
 * values always match the last click, and clickStart loads the next scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using pumpkin.events;
using pumpkin.display;
using pumpkin.geom;
using pumpkin.text;
using pumpkin.tweener;

/// <summary>
/// Needs an InteractiveMovieClipBehaviour on the same GameObject. Every clip and text field name
/// used below is looked up under the first child of that component's stage, so renaming a clip in
/// the art breaks the matching handler.
/// </summary>
public class ConfigScreenEvents : MonoBehaviour {
	
	
	private Stage stage;
	private InteractiveMovieClipBehaviour mcb;
	/// <summary>
	/// Public, but Start overwrites it with the stage's first child, so a value set in the
	/// inspector is not kept.
	/// </summary>
	public MovieClip config_mc;
	private MovieClip quality_mc;
	private MovieClip button0_mc;
	private MovieClip button1_mc;
	private MovieClip button2_mc;
	/// <summary>
	/// Start overwrites this with the number of display modes that are at least 800 pixels wide.
	/// </summary>
	public int nResolution = 1;
	/// <summary>
	/// Index into resolutionList, which has the same order as resList. The two resolution arrows
	/// move it and wrap it at both ends.
	/// </summary>
	private int currentResolutionIndex=0;
	/// <summary>
	/// Start sets it to the index of languagecode in languageList, and the carousel moves change it
	/// afterwards.
	/// </summary>
	private int currentLanguageDisplayIndex=0;
	
	/// <summary>
	/// Defaults only. Start replaces w and h with the saved size, or with the last listed mode when
	/// nothing is saved.
	/// </summary>
	public int w = 800;             
	public int h = 600;
	/// <summary>
	/// Saved as 1 or 0, and mirrors whether the ch_window checkmark clip is visible.
	/// </summary>
	public bool windowed = true;
	/// <summary>
	/// Index into qualityList, so it must stay between 0 and 2. The two quality buttons wrap it
	/// inside that range.
	/// </summary>
	public int qualitylevel = 0;
	/// <summary>
	/// One of the seven codes in languageList. "US" has no text or logo clips of its own and
	/// borrows the EN ones.
	/// </summary>
	public string languagecode="EN";
	
	private GameObject camera;
	private cursor_514_b cursor;
	
	/// <summary>
	/// Same order as resList. The resolution arrows cycle through this list.
	/// </summary>
	public List<ResolutionValue> resolutionList= new List<ResolutionValue>();
	public List<string> qualityList = new List<string>();
	/// <summary>
	/// Its order matters: jumpToLanguage uses a code's index here to work out how far to turn the
	/// carousel at start-up.
	/// </summary>
	public List<string> languageList = new List<string>();
	/// <summary>
	/// Each item's position is shifted in step with flagPositionList on every carousel move, with
	/// the same wrap rules.
	/// </summary>
	public List<LanguageItem> languageItemList = new List<LanguageItem>();
	/// <summary>
	/// Maps each language code to its carousel slot. Slot 3 is the centre (x = 264 + 3*66 = 462),
	/// slots 1, 2, 4 and 5 are dimmed, and slot 0 and slots of 6 or more are hidden.
	/// </summary>
	public Dictionary<string, int> flagPositionList = new Dictionary<string, int>();
	/// <summary>
	/// Alpha for flags in slots 1 and 5 (alphaLevel1) and in slots 2 and 4 (alphaLevel2). The
	/// centre slot gets 1.0.
	/// </summary>
	private float alphaLevel1=0.4f;
	private float alphaLevel2=0.4f;
	
	private bool isAnimating=false;
	/// <summary>
	/// Holds only the display modes at least 800 wide, in the order Screen.resolutions returned
	/// them.
	/// </summary>
	private LinkedList<Resolution> resList;
	
	
	/// <summary>
	/// Writes all five settings on every call, so any handler that changes one value also rewrites
	/// the other four from the current fields.
	/// </summary>
	void SavePrefs () {
		PlayerPrefs.SetInt ("ScreenWidth", w);
		PlayerPrefs.SetInt ("ScreenHeight", h);
		// PlayerPrefs has no bool type, so windowed is stored as 1 or 0 and Start reads it back
		// with Convert.ToBoolean.
		PlayerPrefs.SetInt ("ScreenWindowed", Convert.ToInt32(windowed));
		PlayerPrefs.SetString("LanguageCode", languagecode);
		PlayerPrefs.SetInt("QualityLevel", qualitylevel);
		
	}

	/// <summary>
	/// Updates the stored size and its label, shown as for example "1280 x 720". It does not change
	/// the actual screen mode.
	/// </summary>
	void SetResolution(int wi, int hi) {
		w = wi;
		h = hi;
		config_mc.getChildByName<TextField>("resolution_txt").text = w+" x "+h;
	}
	
	/// <summary>
	/// level is used directly as an index into qualityList, so a value outside 0 to 2 (for example
	/// a saved preference out of range) throws here.
	/// </summary>
	void SetQuality(int level) {
		qualitylevel = level;
		config_mc.getChildByName<TextField>("quality_txt").text = Language.Get(qualityList[qualitylevel]);
	}
	
	

	/// <summary>
	/// The order of steps matters. The lists must be filled before the preferences are read.
	/// Listeners must be added before SetCheckmarks, which removes the listeners of hidden flags.
	/// The cursor lookup happens later, but no mouse event can arrive while Start is still running.
	/// </summary>
	void Start () {
	
		// The settings screen always opens in an 800x600 window. The saved resolution is only
		// stored for later and never applied in this class.
		Screen.SetResolution(800, 600, false);
		Resolution[] resolutions = Screen.resolutions;

		resList = new LinkedList<Resolution>();
		// Keeps only modes at least 800 wide and copies just their width and height, so
		// getResolutionIndexByResolution matches on those two values alone.
		for (int i=0;i<resolutions.Length;i++)
		{
			if(resolutions[i].width>=800)
			{
				Resolution r = new Resolution();
				r.width = resolutions[i].width;
				r.height = resolutions[i].height;
				resList.AddLast(r);
			}
		}
		Resolution currentRes = Screen.currentResolution;
		print("current resolution: "+currentRes.width + " x "+currentRes.height);
		
		print("count resList: "+resList.Count);
		foreach (Resolution r in resList)
		{
			resolutionList.Add(new ResolutionValue(r.width,r.height));
			print(r.width + "x"+r.height);
		}
		nResolution = resList.Count;
		
		mcb= GetComponent<InteractiveMovieClipBehaviour>();
		stage = mcb.stage;
		// The screen's root clip. Stopping it keeps its timeline still until SetCheckmarks jumps
		// to the frame labelled with the language code.
		config_mc = stage.getChildAt<MovieClip>(0);
		config_mc.stop();
		
		// Hides the loading overlay and each per-language loading clip. clickStart later shows the
		// overlay and one of these clips.
		config_mc.getChildByName<MovieClip>("loading_mc").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("DE_loading").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("EN_loading").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("FR_loading").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("IT_loading").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("RU_loading").visible = false;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>("ES_loading").visible = false;
		
		// These are localisation keys, not display text. SetQuality and activateLanguage pass them
		// through Language.Get.
		qualityList.Add("CONFIG_FAST");
		qualityList.Add("CONFIG_GOOD");
		qualityList.Add("CONFIG_BEST");
		
		languageList.Add("EN");
		languageList.Add("DE");
		languageList.Add("FR");
		languageList.Add("IT");
		languageList.Add("RU");
		languageList.Add("ES");
		languageList.Add("US");
		
		// Starting positions 1 to 7 match the slots in flagPositionList below.
		languageItemList.Add(new LanguageItem("EN", 1));
		languageItemList.Add(new LanguageItem("DE", 2));
		languageItemList.Add(new LanguageItem("FR", 3));
		languageItemList.Add(new LanguageItem("IT", 4));
		languageItemList.Add(new LanguageItem("RU", 5));
		languageItemList.Add(new LanguageItem("ES", 6));
		languageItemList.Add(new LanguageItem("US", 7));
		
		
		// The starting slot of each code is its languageList index + 1. jumpToLanguage's start-up
		// formula 2 - index depends on this when it brings a code to slot 3.
		flagPositionList.Add("EN",1);
		flagPositionList.Add("DE",2);
		flagPositionList.Add("FR",3);
		flagPositionList.Add("IT",4);
		flagPositionList.Add("RU",5);
		flagPositionList.Add("ES",6);
		flagPositionList.Add("US",7);
		
		// The default reads the last element, so resolutionList needs at least one mode 800 or
		// more wide at this point.
		w = PlayerPrefs.GetInt ("ScreenWidth", resolutionList[resolutionList.Count-1].w);
		h = PlayerPrefs.GetInt ("ScreenHeight", resolutionList[resolutionList.Count-1].h);	
		
		Resolution res = new Resolution();
		res.width = w;
		res.height = h;
		// Returns 0 when the saved size is not among the current modes. The w and h fields still
		// keep the saved size in that case. For example, a saved 1024x768 that is no longer listed
		// gives index 0, yet the label shows "1024 x 768" until an arrow is pressed.
		int index =  getResolutionIndexByResolution(res);
		Debug.Log("FOUND RESOLUTION INDEX: "+index);
		currentResolutionIndex = index;
		// The default of 0 means a first run starts fullscreen in the stored preference.
		windowed = Convert.ToBoolean(PlayerPrefs.GetInt("ScreenWindowed",0));
		string setLanguage = Language.CurrentLanguage().ToString();
		Debug.Log ("System Language: "+setLanguage);			
			
		// Only six codes are accepted from the system language, so "US" is never picked
		// automatically. It comes only from a saved preference or a flag click.
		if(setLanguage != "EN" && setLanguage !="DE" && setLanguage != "FR" && setLanguage != "IT" && setLanguage != "ES" && setLanguage != "RU")
		{
			setLanguage = "EN";
			Debug.Log ("System Language not available.");
		}
		Debug.Log ("System Language: "+setLanguage);
		
		// The default of 2 selects the CONFIG_BEST entry.
		qualitylevel = PlayerPrefs.GetInt("QualityLevel",2);
		languagecode = PlayerPrefs.GetString("LanguageCode",setLanguage);
		
		// The language is switched before SetQuality so the quality label is looked up in the
		// right language.
		Language.SwitchLanguage(languagecode);
		
		SetResolution(w,h);
		SetQuality(qualitylevel);
		
		quality_mc = config_mc.getChildByName<MovieClip>("quality_mc");
		button0_mc = config_mc.getChildByName<MovieClip>("button0_mc");
		button1_mc = config_mc.getChildByName<MovieClip>("button1_mc");
		button2_mc = config_mc.getChildByName<MovieClip>("button2_mc");
		
		
		// The two arrows turn the carousel by one slot and select whichever language then sits in
		// the centre.
		config_mc.getChildByName<MovieClip>("button_lang0_mc").addEventListener(MouseEvent.CLICK, clickLangLeft);
		config_mc.getChildByName<MovieClip>("button_lang0_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		config_mc.getChildByName<MovieClip>("button_lang0_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		config_mc.getChildByName<MovieClip>("button_lang1_mc").addEventListener(MouseEvent.CLICK, clickLangRight);
		config_mc.getChildByName<MovieClip>("button_lang1_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		config_mc.getChildByName<MovieClip>("button_lang1_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		// Each flag button selects its language directly. disableButtonEvents later adds or
		// removes these same three listeners depending on whether the flag is visible.
		config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.CLICK, clickEN);
		config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagEN);
		config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagEN);
		
		config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.CLICK, clickDE);
		config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagDE);
		config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagDE);
		
		config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.CLICK, clickFR);
		config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagFR);
		config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagFR);
		
		config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.CLICK, clickIT);
		config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagIT);
		config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagIT);
		
		config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.CLICK, clickRU);
		config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagRU);
		config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagRU);
		
		config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.CLICK, clickES);
		config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagES);
		config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagES);
		
		config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.CLICK, clickUS);
		config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagUS);
		config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagUS);
		
		// button0 steps quality down and button1 steps it up. Both wrap around.
		button0_mc.addEventListener(MouseEvent.CLICK, clickFast);
		button0_mc.addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		button0_mc.addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		button1_mc.addEventListener(MouseEvent.CLICK, clickGood);
		button1_mc.addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		button1_mc.addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		// resbutton0 goes to the previous resolution and resbutton1 to the next one, wrapping at
		// the ends of resolutionList.
		config_mc.getChildByName<MovieClip>("resbutton0_mc").addEventListener(MouseEvent.CLICK, clickResbutton0);
		config_mc.getChildByName<MovieClip>("resbutton0_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		config_mc.getChildByName<MovieClip>("resbutton0_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		config_mc.getChildByName<MovieClip>("resbutton1_mc").addEventListener(MouseEvent.CLICK, clickResbutton1);
		config_mc.getChildByName<MovieClip>("resbutton1_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		config_mc.getChildByName<MovieClip>("resbutton1_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		config_mc.getChildByName<MovieClip>("windowbutton_mc").addEventListener(MouseEvent.CLICK, clickWindow);
		config_mc.getChildByName<MovieClip>("windowbutton_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOver);
		config_mc.getChildByName<MovieClip>("windowbutton_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOut);
		
		config_mc.getChildByName<MovieClip>("buttonstart_mc").addEventListener(MouseEvent.CLICK, clickStart);
		config_mc.getChildByName<MovieClip>("buttonstart_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverStart);
		config_mc.getChildByName<MovieClip>("buttonstart_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutStart);
		
		config_mc.getChildByName<MovieClip>("button_close").addEventListener(MouseEvent.CLICK, clickClose);
		config_mc.getChildByName<MovieClip>("button_close").addEventListener(MouseEvent.MOUSE_ENTER, rollOverClose);
		config_mc.getChildByName<MovieClip>("button_close").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutClose);
		
		deactivateQual();
		deactivateRes();
		deactivateFlags();
		
		// Jumps to the language frame and centres the chosen flag. Its jumpToLanguage call also
		// removes the listeners of flags that end up hidden, which is why it runs after all the
		// addEventListener calls above.
		SetCheckmarks(true);
		config_mc.getChildByName<TextField>("quality_txt").text = Language.Get(qualityList[qualitylevel]);
		
		
		// The cursor component on the main camera is what every rollOver and rollOut handler
		// updates.
		camera = GameObject.FindWithTag("MainCamera");
		cursor = camera.GetComponent<cursor_514_b>();
		
		
		// Fades each language's highlight clip to full alpha over 0.15 seconds. Which highlight is
		// actually visible is controlled separately by deactivateFlags and activateLanguage.
		for(int i=0;i<languageList.Count;i++)
		{
			Hashtable h_over = new Hashtable();
			h_over.Add("time",0.15);
			h_over.Add("transition","easeInOutCubic");
			h_over.Add("alpha",1);
			Tweener.addTween(config_mc.getChildByName<MovieClip>(languageList[i]+"_over"), h_over);
		}
		Rect flagRect = new Rect(0,0,10,10);
		Rect overRect = new Rect(0,0,10,10);
		config_mc.clipRect = flagRect;
		config_mc.hasClipRect = true;
		for(int i=0;i<languageList.Count;i++)
		{
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").clipRect = flagRect;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_over").clipRect = overRect;
			
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").hasClipRect = true;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_over").hasClipRect = true;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").rotation = 1;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_over").rotation = 1;
		}
		
	}
	
	
	/// <summary>
	/// Shared hover handler for plain buttons. It only sets the cursor's isOver flag.
	/// </summary>
	void rollOver(CEvent e){
		cursor.isOver = true;
		
	}	
	void rollOut(CEvent e){
		cursor.isOver = false;
	}	
	
	
	
	
	/// <summary>
	/// Fades the EN flag to full alpha over 0.1 seconds. The matching rollOut fades it to 0.5, not
	/// to the 0.4 carousel levels, so the flag stays at 0.5 until the next carousel update sets its
	/// alpha again. The other flag handlers below do the same for their own flags.
	/// </summary>
	void rollOverFlagEN(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("EN_flag"), h_over);
}	
	void rollOutFlagEN(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("EN_flag"), h_over);
}
	
	void rollOverFlagDE(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("DE_flag"), h_over);
}	
	void rollOutFlagDE(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("DE_flag"), h_over);
}
	
	void rollOverFlagES(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("ES_flag"), h_over);
}	
	void rollOutFlagES(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("ES_flag"), h_over);
}
	
	void rollOverFlagUS(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("US_flag"), h_over);
}	
	void rollOutFlagUS(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("US_flag"), h_over);
}
	
	void rollOverFlagFR(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("FR_flag"), h_over);
}	
	void rollOutFlagFR(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("FR_flag"), h_over);
}
	
	
	void rollOverFlagIT(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("IT_flag"), h_over);
}	
	void rollOutFlagIT(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("IT_flag"), h_over);
}
	
	void rollOverFlagRU(CEvent e){
		cursor.isOver = true;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",1);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("RU_flag"), h_over);
}	
	void rollOutFlagRU(CEvent e){
		cursor.isOver = false;
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeInOutCubic");
		h_over.Add("alpha",0.5);
		Tweener.addTween(config_mc.getChildByName<MovieClip>("RU_flag"), h_over);
}
	
	
	
	/// <summary>
	/// "US" has no US_text clip, so the English text clip is used. The start_mc clip inside it
	/// grows to 1.1 scale over 0.1 seconds.
	/// </summary>
	void rollOverStart(CEvent e){
		cursor.isOver = true;
		MovieClip text_mc;
		if(languagecode=="US")
		{text_mc = config_mc.getChildByName<MovieClip>("EN_text");}
		else
		{
		text_mc = config_mc.getChildByName<MovieClip>(languagecode+"_text");
		}
		MovieClip start_mc = text_mc.getChildByName<MovieClip>("start_mc");
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeOutSine");
		h_over.Add("scaleX",1.1);
		h_over.Add("scaleY",1.1);
		Tweener.addTween(start_mc, h_over);
}	
	/// <summary>
	/// Returns start_mc to scale 1, using the same choice of text clip as rollOverStart.
	/// </summary>
	void rollOutStart(CEvent e){
		cursor.isOver = false;
		MovieClip text_mc;
		if(languagecode=="US")
		{text_mc = config_mc.getChildByName<MovieClip>("EN_text");}
		else
		{
		text_mc = config_mc.getChildByName<MovieClip>(languagecode+"_text");
		}
		MovieClip start_mc = text_mc.getChildByName<MovieClip>("start_mc");
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeOutSine");
		h_over.Add("scaleX",1);
		h_over.Add("scaleY",1);
		Tweener.addTween(start_mc, h_over);
}	
	
	/// <summary>
	/// Same scaling effect as rollOverStart, applied to the close_mc clip inside the current
	/// language's text clip.
	/// </summary>
	void rollOverClose(CEvent e){
		cursor.isOver = true;
		MovieClip text_mc;
		if(languagecode=="US")
		{text_mc = config_mc.getChildByName<MovieClip>("EN_text");}
		else
		{
		text_mc = config_mc.getChildByName<MovieClip>(languagecode+"_text");
		}
		MovieClip close_mc = text_mc.getChildByName<MovieClip>("close_mc");
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeOutSine");
		h_over.Add("scaleX",1.1);
		h_over.Add("scaleY",1.1);
		Tweener.addTween(close_mc, h_over);
}	
	void rollOutClose(CEvent e){
		cursor.isOver = false;
		MovieClip text_mc;
		if(languagecode=="US")
		{text_mc = config_mc.getChildByName<MovieClip>("EN_text");}
		else
		{
		text_mc = config_mc.getChildByName<MovieClip>(languagecode+"_text");
		}
		MovieClip close_mc = text_mc.getChildByName<MovieClip>("close_mc");
		Hashtable h_over = new Hashtable();
		h_over.Add("time",0.1);
		h_over.Add("transition","easeOutSine");
		h_over.Add("scaleX",1);
		h_over.Add("scaleY",1);
		Tweener.addTween(close_mc, h_over);
}	
	
	/// <summary>
	/// A linear scan that returns the first mode with the same width and height. A miss also
	/// returns 0, so a miss cannot be told apart from a match at the first mode.
	/// </summary>
	int getResolutionIndexByResolution (Resolution res)
	{
		int index = 0;
		foreach (Resolution r in resList)
		{
			if(res.width == r.width&&res.height==r.height)
			{
			return index;
			}
			index++;
		}
		
		return 0;
	}
	
	void carouselNavigation(string direction)
	{
		if(direction == "right")
		{
			
		}
		else
		{
			
		}
	}
	
	
	/// <summary>
	/// Turns the carousel until the current languagecode is in slot 3. With distance 0 the number
	/// of steps comes from the code's list index. Otherwise distance is used as a signed step
	/// count, where a positive value steps left (slots +1) and a negative value steps right.
	/// isButton decides whether the move sets isAnimating.
	/// </summary>
	void jumpToLanguage(string language, int distance=0, bool jump=false, bool isButton=false)
	{
		deactivateFlags();
		// The highlight for the new code is shown at once. When a move follows, activateLanguage
		// shows it again at the end.
		config_mc.getChildByName<MovieClip>(languagecode+"_over").visible = true;
		
		currentLanguageDisplayIndex=0;
		for(int i=0;i<languageList.Count;i++)
		{
			if(languagecode == languageList[i]){currentLanguageDisplayIndex = i;break;}
		}
		
		int currpos = currentCarouselPosition(language);
		// Assumes each slot still equals its list index + 1. For example, IT has index 3 and slot
		// 4, so pos = 2 - 3 = -1, and one right step moves it to slot 3. EN has index 0, so pos =
		// 2 and two left steps move it from slot 1 to slot 3.
		int pos = 3-(currentLanguageDisplayIndex+1);
		double durationJump = 0.01;
		// A click passes the slot difference here and gets the longer 0.5 duration. That duration
		// is only used by the alpha tween in the pos == 0 branch.
		if(distance!=0)
		{
			pos = distance;
			durationJump = 0.5;
		}
		
		Debug.Log("is Button: "+isButton);
		// Both branches make the same move. The only difference is the wait argument, which sets
		// isAnimating when the jump comes from a button.
		if(!isButton)
		{
			if(pos<0)
			{
				moveLangRight(null,durationJump, false, pos);
			}
			else if(pos>0)
			{
				moveLangLeft(null,durationJump,false,pos );
			}
		}
		else
		{
			if(pos<0)
			{
				moveLangRight(null,durationJump, true, pos);
			}
			else if(pos>0)
			{
				moveLangLeft(null,durationJump,true,pos );
			}
		}
		// No step is needed, so the flags are only restyled in place. Their x positions are not
		// changed in this branch.
		if(pos==0)
		{
			int FLAGDISTANCE = 66;
			
			List<string> keys = new List<string>(flagPositionList.Keys);
			for(int i=0;i<languageList.Count;i++)
			{
				{
					Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_flag"));
					Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_over"));
					Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc"));
				}
				
				// x is used only for the visibility test. Slot 6 or higher gives x >= 264 + 66*6 =
				// 660, so the flag is hidden.
				int x = 264+(flagPositionList[languageList[i]]*FLAGDISTANCE );
				float alpha = 1.0f;
				float scale = 1.0f;
				if(x>= 264+FLAGDISTANCE*6 )
				{
					alpha = 0;
					scale = 0.9f;
				}
				else
				{
					scale = 0.9f;
					// Slots 1 and 5 take alphaLevel1, slots 2 and 4 take alphaLevel2, and slot 3
					// keeps 1.0. All visible flags are scaled to 0.9.
					if(flagPositionList[languageList[i]]==1 || flagPositionList[languageList[i]]==5)
					{
						alpha = alphaLevel1;
					}
					if(flagPositionList[languageList[i]]==2 || flagPositionList[languageList[i]]==4)
					{
						alpha = alphaLevel2;
					}
				}
				// Must come before the alpha tween. A flag that is about to be hidden loses its
				// click and hover listeners, so an invisible flag cannot be selected.
				disableButtonEvents(alpha,languageList[i]);
				
				
					// Fades to the computed alpha over durationJump: 0.01 seconds at start-up and
					// 0.5 seconds after a click.
					Hashtable h = new Hashtable();
					h.Add("time",durationJump);
					h.Add("transition","easeInOutCubic");
					h.Add("alpha",alpha);
					Tweener.addTween(config_mc.getChildByName<MovieClip>(languageList[i]+"_flag"), h);
				config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleX = scale;
				config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleY = scale;
				
				if(i>=currentLanguageDisplayIndex && i<currentLanguageDisplayIndex+5)
				{
					int b = 0;
					for(int j=0;j<languageList.Count;j++)
					{
						if(languagecode == languageList[j]){b = j;break;}
					}
				}
		}
	}
	}
	
	
	
	/// <summary>
	/// An alpha of exactly 0 removes the flag button's click, enter and leave listeners. Any other
	/// alpha adds them again. An unknown code does nothing.
	/// </summary>
	void disableButtonEvents(float a, string langstring)
	{
		if(a==0)
		{
			
			switch(langstring)
			{
			case "EN":
				
				config_mc.getChildByName<MovieClip>("buttonEN_mc").removeEventListener(MouseEvent.CLICK, clickEN);
				config_mc.getChildByName<MovieClip>("buttonEN_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagEN);
				config_mc.getChildByName<MovieClip>("buttonEN_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagEN);
			break;
			case "DE":
				config_mc.getChildByName<MovieClip>("buttonDE_mc").removeEventListener(MouseEvent.CLICK, clickDE);
				config_mc.getChildByName<MovieClip>("buttonDE_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagDE);
				config_mc.getChildByName<MovieClip>("buttonDE_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagDE);
			
			break;
			case "FR":
				config_mc.getChildByName<MovieClip>("buttonFR_mc").removeEventListener(MouseEvent.CLICK, clickFR);
				config_mc.getChildByName<MovieClip>("buttonFR_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagFR);
				config_mc.getChildByName<MovieClip>("buttonFR_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagFR);
			
			break;
			case "IT":
				config_mc.getChildByName<MovieClip>("buttonIT_mc").removeEventListener(MouseEvent.CLICK, clickIT);
				config_mc.getChildByName<MovieClip>("buttonIT_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagIT);
				config_mc.getChildByName<MovieClip>("buttonIT_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagIT);
			
			break;
			case "RU":
				config_mc.getChildByName<MovieClip>("buttonRU_mc").removeEventListener(MouseEvent.CLICK, clickRU);
				config_mc.getChildByName<MovieClip>("buttonRU_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagRU);
				config_mc.getChildByName<MovieClip>("buttonRU_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagRU);
			
			break;
			case "ES":
				config_mc.getChildByName<MovieClip>("buttonES_mc").removeEventListener(MouseEvent.CLICK, clickES);
				config_mc.getChildByName<MovieClip>("buttonES_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagES);
				config_mc.getChildByName<MovieClip>("buttonES_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagES);
			
			break;
			case "US":
				config_mc.getChildByName<MovieClip>("buttonUS_mc").removeEventListener(MouseEvent.CLICK, clickUS);
				config_mc.getChildByName<MovieClip>("buttonUS_mc").removeEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagUS);
				config_mc.getChildByName<MovieClip>("buttonUS_mc").removeEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagUS);
			
			break;
			default:
			break;
			}
		}
		else
		{
			switch(langstring)
			{
				case "EN":
				
				config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.CLICK, clickEN);
				config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagEN);
				config_mc.getChildByName<MovieClip>("buttonEN_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagEN);
			break;
			case "DE":
				config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.CLICK, clickDE);
				config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagDE);
				config_mc.getChildByName<MovieClip>("buttonDE_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagDE);
			
			break;
			case "FR":
				config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.CLICK, clickFR);
				config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagFR);
				config_mc.getChildByName<MovieClip>("buttonFR_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagFR);
			
			break;
			case "IT":
				config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.CLICK, clickIT);
				config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagIT);
				config_mc.getChildByName<MovieClip>("buttonIT_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagIT);
			
			break;
			case "RU":
				config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.CLICK, clickRU);
				config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagRU);
				config_mc.getChildByName<MovieClip>("buttonRU_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagRU);
			
			break;
			case "ES":
				config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.CLICK, clickES);
				config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagES);
				config_mc.getChildByName<MovieClip>("buttonES_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagES);
			
			break;
			case "US":
				config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.CLICK, clickUS);
				config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.MOUSE_ENTER, rollOverFlagUS);
				config_mc.getChildByName<MovieClip>("buttonUS_mc").addEventListener(MouseEvent.MOUSE_LEAVE, rollOutFlagUS);
			
			break;
			default:
			break;
			}
		}			
	}
	
	
	
	
	/// <summary>
	/// Repeats the left step times times. Each step adds 1 to every slot and wraps 7 back to 1. It
	/// then sets every flag's x, alpha and scale directly, without tweening, and finally reapplies
	/// the current languagecode.
	/// </summary>
	void moveLangLeft(CEvent e, double speed=0.5,bool wait=true,int times=1)
	{
		if(wait){isAnimating=true;}
		Debug.Log("isAnimating:"+isAnimating);
		Debug.Log("wait:"+wait);
		for(int j=0;j<times; j++)
		{
		int FLAGDISTANCE = 66;
		foreach (LanguageItem li in languageItemList)
		{
			// This copy of the positions wraps at languageItemList.Count (7), matching the wrap
			// used for flagPositionList.
			li.currentPosition +=1;
			if(li.currentPosition>languageItemList.Count)
			{
				li.currentPosition = 1;
			}
		}
		List<string> keys = new List<string>(flagPositionList.Keys);
		foreach (string it in keys)
		{
			
			flagPositionList[it] +=1;
			
			
			// After a left step no slot can be 0. A set of slots from 0 to 6 becomes 1 to 7, and a
			// set from 1 to 7 wraps back to 1 to 7.
			if(flagPositionList[it]>flagPositionList.Count)
			{
				flagPositionList[it] =1;
				
			}
		}
		for(int i=0;i<languageList.Count;i++)
		{
			{
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_flag"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_over"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc"));
			}
			
			// For example, slot 3 gives 264 + 3*66 = 462 (the centre), and slot 5 gives 594 (the
			// last visible slot).
			int x = 264+(flagPositionList[languageList[i]]*FLAGDISTANCE );
			float alpha = 1.0f;
			float scale = 1.0f;
			// Slot 0 (x = 264) and slots of 6 or more are hidden and scaled to 0.9. Their buttons
			// lose their listeners in disableButtonEvents below.
			if(x== 264 || x>= 264+FLAGDISTANCE*6 )
			{
				alpha = 0;
				scale = 0.9f;
			}
			else
			{
				scale = 0.9f;
				if(flagPositionList[languageList[i]]==1 || flagPositionList[languageList[i]]==5)
				{
					alpha = alphaLevel1;
				}
				if(flagPositionList[languageList[i]]==2 || flagPositionList[languageList[i]]==4)
				{
					alpha = alphaLevel2;
				}
			}
			// The flag that just wrapped into slot 1 is first placed at x = 264 and then set to
			// 330 a few lines below.
			if(x==264+FLAGDISTANCE)
			{
				MovieClip mc = config_mc.getChildByName<MovieClip>(languageList[i]+"_flag");
				MovieClip over_mc = config_mc.getChildByName<MovieClip>(languageList[i]+"_over");
				MovieClip button_mc = config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc");
				mc.x = 264;
				over_mc.x = 264;
				button_mc.x = 264;
			}
			Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_flag"));
			Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_over"));
			Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc"));
			// Re-adds or removes each flag's listeners to match its new alpha, so only visible
			// flags respond to the mouse.
			disableButtonEvents(alpha,languageList[i]);
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").alpha = alpha;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").x = x;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_over").x = x;
			config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc").x = x;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleX = scale;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleY = scale;
				
			if(i>=currentLanguageDisplayIndex && i<currentLanguageDisplayIndex+5)
			{
				int b = 0;
				for(int k=0;k<languageList.Count;k++)
				{
					if(languagecode == languageList[k]){b = k;break;}
				}
			}
		}
		}
		// Keeps the current languagecode rather than the centre language. It then shows that
		// code's highlight, texts and language, and saves the preferences.
		activateLanguage(languagecode);
	}
	
	
	/// <summary>
	/// times is negative here and the loop runs -times times. For example, times = -2 gives two
	/// right steps. Each step subtracts 1 from every slot and wraps values below 0 to Count - 1
	/// (6).
	/// </summary>
	void moveLangRight(CEvent e, double speed=0.5, bool wait=true, int times=1)
	{
		if(wait){isAnimating=true;}
		Debug.Log("times right: "+times);
		for(int i=times;i<0; i++)
		{
		// Each right step also moves currentLanguageDisplayIndex up by one.
		currentLanguageDisplayIndex++;
			
		int FLAGDISTANCE = 66;
		foreach (LanguageItem li in languageItemList)
		{
			li.currentPosition -=1;
			// A slot of 1 becomes 0, which is not below zero. It stays at 0, where the visibility
			// test treats x = 264 as hidden.
			if(li.currentPosition<0)
			{
				li.currentPosition = languageItemList.Count-1;
			}
		}
		List<string> keys = new List<string>(flagPositionList.Keys);
		foreach (string it in keys)
		{
			
			flagPositionList[it] -=1;
			
			
			if(flagPositionList[it]<0)
			{
				flagPositionList[it] =flagPositionList.Count-1;
				
			}
		}
		for(int j=0;j<languageList.Count;j++)
		{
			int x = 264+(flagPositionList[languageList[j]]*FLAGDISTANCE );
			float alpha = 1.0f;
			float scale = 1.0f;
			if(x== 264 || x>= 264+FLAGDISTANCE*6 )
			{
				alpha = 0;
				scale = 0.9f;
			}
			else
			{
				scale = 0.9f;
				if(flagPositionList[languageList[j]]==1 || flagPositionList[languageList[j]]==5)
				{
					alpha = alphaLevel1;
				}
				if(flagPositionList[languageList[j]]==2 || flagPositionList[languageList[j]]==4)
				{
					alpha = alphaLevel2;
				}
			}
			// The flag now in slot 5 is first placed at the hidden x of 660 and then set to 594
			// below.
			if(x==264+FLAGDISTANCE*5)
			{ Debug.Log ("move instantly: "+true);
				MovieClip mc = config_mc.getChildByName<MovieClip>(languageList[j]+"_flag");
				MovieClip over_mc = config_mc.getChildByName<MovieClip>(languageList[j]+"_over");
				MovieClip button_mc = config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc");
				mc.x = 264+FLAGDISTANCE*6;
				over_mc.x = 264+FLAGDISTANCE*6;
				button_mc.x = 264+FLAGDISTANCE*6;
			}
			// Listeners are updated to match the new alpha before the flag's properties are
			// assigned.
			disableButtonEvents(alpha,languageList[j]);
			
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[j]+"_flag"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[j]+"_over"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc"));
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").alpha = alpha;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").x = x;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_over").x = x;
			config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc").x = x;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").scaleX = scale;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").scaleY = scale;
			
			if(j>=currentLanguageDisplayIndex && j<currentLanguageDisplayIndex+5)
			{
				int b = 0;
				for(int k=0;k<languageList.Count;k++)
				{
					if(languagecode == languageList[k]){b = k;break;}
				}
				if(j==b)
				{
				}
			}
		}
		}
		// Same ending as moveLangLeft: the current languagecode is reapplied and saved.
		activateLanguage(languagecode);
	}
		
	
	
	
	/// <summary>
	/// One left step from the arrow button. Unlike the click-driven moves, it then selects
	/// whichever language lands in slot 3, so the arrows change the active language.
	/// </summary>
	void clickLangLeft(CEvent e)
	{
		isAnimating = true;
		currentLanguageDisplayIndex--;
			
		int FLAGDISTANCE = 66;
		foreach (LanguageItem li in languageItemList)
		{
			li.currentPosition +=1;
			if(li.currentPosition>languageItemList.Count)
			{
				li.currentPosition = 1;
			}
		}
		List<string> keys = new List<string>(flagPositionList.Keys);
		foreach (string it in keys)
		{
			
			flagPositionList[it] +=1;
			
			
			if(flagPositionList[it]>flagPositionList.Count)
			{
				flagPositionList[it] =1;
				
			}
		}
		for(int i=0;i<languageList.Count;i++)
		{
			{
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_flag"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[i]+"_over"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc"));
			}
			
			int x = 264+(flagPositionList[languageList[i]]*FLAGDISTANCE );
			float alpha = 1.0f;
			float scale = 1.0f;
			// Only the test for 6 or more is needed, because a left step never leaves a flag in
			// slot 0.
			if(x>= 264+FLAGDISTANCE*6 )
			{
				alpha = 0;
				scale = 0.9f;
			}
			else
			{
				scale = 0.9f;
				if(flagPositionList[languageList[i]]==1 || flagPositionList[languageList[i]]==5)
				{
					alpha = alphaLevel1;
				}
				if(flagPositionList[languageList[i]]==2 || flagPositionList[languageList[i]]==4)
				{
					alpha = alphaLevel2;
				}
			}
			if(x==264+FLAGDISTANCE)
			{
				MovieClip mc = config_mc.getChildByName<MovieClip>(languageList[i]+"_flag");
				MovieClip over_mc = config_mc.getChildByName<MovieClip>(languageList[i]+"_over");
				MovieClip button_mc = config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc");
				mc.x = 264;
				over_mc.x = 264;
				button_mc.x = 264;
			}
			
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").alpha = alpha;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").x = x;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_over").x = x;
			config_mc.getChildByName<MovieClip>("button"+languageList[i]+"_mc").x = x;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleX = scale;
			config_mc.getChildByName<MovieClip>(languageList[i]+"_flag").scaleY = scale;
				disableButtonEvents(alpha,languageList[i]);
				
			if(i>=currentLanguageDisplayIndex && i<currentLanguageDisplayIndex+5)
			{
				int b = 0;
				for(int j=0;j<languageList.Count;j++)
				{
					if(languagecode == languageList[j]){b = j;break;}
				}
			}
		}
		// Selects, saves and displays the language that is now in the centre slot.
		activateLanguage(currentCarouselLanguage());
	}
	
	/// <summary>
	/// One right step, ending like clickLangLeft by selecting the language now in slot 3.
	/// </summary>
	void clickLangRight(CEvent e)
	{
		isAnimating = true;
		currentLanguageDisplayIndex++;
			
		int FLAGDISTANCE = 66;
		foreach (LanguageItem li in languageItemList)
		{
			li.currentPosition -=1;
			if(li.currentPosition<0)
			{
				li.currentPosition = languageItemList.Count-1;
			}
		}
		List<string> keys = new List<string>(flagPositionList.Keys);
		foreach (string it in keys)
		{
			
			flagPositionList[it] -=1;
			
			
			// Same wrap as moveLangRight: a slot goes from 1 to 0, and only a slot below 0 wraps
			// to 6.
			if(flagPositionList[it]<0)
			{
				flagPositionList[it] =flagPositionList.Count-1;
				
			}
		}
		for(int j=0;j<languageList.Count;j++)
		{
			int x = 264+(flagPositionList[languageList[j]]*FLAGDISTANCE );
			float alpha = 1.0f;
			float scale = 1.0f;
			if(x== 264 || x>= 264+FLAGDISTANCE*6 )
			{
				alpha = 0;
				scale = 0.9f;
			}
			else
			{
				scale = 0.9f;
				if(flagPositionList[languageList[j]]==1 || flagPositionList[languageList[j]]==5)
				{
					alpha = alphaLevel1;
				}
				if(flagPositionList[languageList[j]]==2 || flagPositionList[languageList[j]]==4)
				{
					alpha = alphaLevel2;
				}
			}
			if(x==264+FLAGDISTANCE*5)
			{ Debug.Log ("move instantly: "+true);
				MovieClip mc = config_mc.getChildByName<MovieClip>(languageList[j]+"_flag");
				MovieClip over_mc = config_mc.getChildByName<MovieClip>(languageList[j]+"_over");
				MovieClip button_mc = config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc");
				mc.x = 264+FLAGDISTANCE*6;
				over_mc.x = 264+FLAGDISTANCE*6;
				button_mc.x = 264+FLAGDISTANCE*6;
			}
			Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[j]+"_flag"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>(languageList[j]+"_over"));
				Tweener.removeTweens(config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc"));
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").scaleX = scale;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").scaleY = scale;
			disableButtonEvents(alpha,languageList[j]);
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").alpha = alpha;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_flag").x = x;
			config_mc.getChildByName<MovieClip>(languageList[j]+"_over").x = x;
			config_mc.getChildByName<MovieClip>("button"+languageList[j]+"_mc").x = x;
			
			if(j>=currentLanguageDisplayIndex && j<currentLanguageDisplayIndex+5)
			{
				int b = 0;
				for(int k=0;k<languageList.Count;k++)
				{
					if(languagecode == languageList[k]){b = k;break;}
				}
				if(j==b)
				{
				}
			}
		}
		// The new centre language becomes languagecode, and the screen's texts and saved
		// preferences follow it.
		activateLanguage(currentCarouselLanguage());
	}
	
	void isAnimatingFalse()
	{
		isAnimating = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Awake() {
	}
	
	/// <summary>
	/// Jumps the root clip to the frame labelled with the language code, centres that language in
	/// the carousel, and syncs the window checkmark, the quality label and the language texts with
	/// the current fields.
	/// </summary>
	void SetCheckmarks(bool jump = false) {
		config_mc.gotoAndStop(languagecode);
		deactivateQual();
		deactivateRes();
		
		// A distance of 0 makes jumpToLanguage compute the steps from the code's list index, with
		// a 0.01 second duration.
		jumpToLanguage(languagecode,0,false);
		
		config_mc.getChildByName<MovieClip>("ch_window").visible = windowed;
		config_mc.getChildByName<TextField>("quality_txt").text = Language.Get(qualityList[qualitylevel]);
		Debug.Log(config_mc.getChildByName<TextField>("quality_txt").text);
		
		deactivateText();
	}
	
	/// <summary>
	/// Hides all seven highlight clips. Callers then show exactly one, for the selected code.
	/// </summary>
	void deactivateFlags() {
		config_mc.getChildByName<MovieClip>("EN_over").visible = false;
		config_mc.getChildByName<MovieClip>("DE_over").visible = false;
		config_mc.getChildByName<MovieClip>("FR_over").visible = false;
		config_mc.getChildByName<MovieClip>("IT_over").visible = false;
		config_mc.getChildByName<MovieClip>("RU_over").visible = false;
		config_mc.getChildByName<MovieClip>("ES_over").visible = false;
		config_mc.getChildByName<MovieClip>("US_over").visible = false;
	}
	
	void deactivateQual() {
	}
	
	/// <summary>
	/// Steps quality down and wraps at the bottom. For example, 2 goes to 1, 1 to 0, and 0 back to
	/// 2. The label is updated and the preferences are saved.
	/// </summary>
	void clickFast(CEvent e) {
		if(qualitylevel>0)
		{
			qualitylevel--;
		}
		else
		{
			qualitylevel=2;
		}
		SetQuality(qualitylevel);
		
		SavePrefs();
	}
	
	/// <summary>
	/// Steps quality up and wraps at the top. For example, 0 goes to 1, 1 to 2, and 2 back to 0.
	/// </summary>
	void clickGood(CEvent e) {
		if(qualitylevel<2)
		{
			qualitylevel++;
		}
		else
		{
			qualitylevel=0;
		}
		SetQuality(qualitylevel);
		
		SavePrefs();
	}
	
	void deactivateRes() {
	}
	
	/// <summary>
	/// Hides every language's text clip and logo, then shows the ones for languagecode. "US" shows
	/// the EN clips, because there are no US ones.
	/// </summary>
	void deactivateText() {
		config_mc.getChildByName<MovieClip>("EN_text").visible = false;
		config_mc.getChildByName<MovieClip>("DE_text").visible = false;
		config_mc.getChildByName<MovieClip>("FR_text").visible = false;
		config_mc.getChildByName<MovieClip>("IT_text").visible = false;
		config_mc.getChildByName<MovieClip>("RU_text").visible = false;
		config_mc.getChildByName<MovieClip>("ES_text").visible = false;

		config_mc.getChildByName<MovieClip>("logo_EN").visible = false;
		config_mc.getChildByName<MovieClip>("logo_DE").visible = false;
		config_mc.getChildByName<MovieClip>("logo_FR").visible = false;
		config_mc.getChildByName<MovieClip>("logo_IT").visible = false;
		config_mc.getChildByName<MovieClip>("logo_RU").visible = false;
		config_mc.getChildByName<MovieClip>("logo_ES").visible = false;
		
		if(languagecode =="US")
		{
			config_mc.getChildByName<MovieClip>("EN_text").visible = true;
			config_mc.getChildByName<MovieClip>("logo_EN").visible = true;
		}
		else
		{
			config_mc.getChildByName<MovieClip>(languagecode+"_text").visible = true;
			config_mc.getChildByName<MovieClip>("logo_"+languagecode).visible = true;
		}
	}
	
	/// <summary>
	/// Steps back through the list, wrapping at the start. With three modes, index 0 goes to 2. The
	/// new size is only labelled and saved.
	/// </summary>
	void clickResbutton0(CEvent e) {
		currentResolutionIndex--;
		if(currentResolutionIndex<0){ currentResolutionIndex = resolutionList.Count-1; }
		w = resolutionList[currentResolutionIndex].w;
		h = resolutionList[currentResolutionIndex].h;
		
		config_mc.getChildByName<TextField>("resolution_txt").text = w+" x "+h;
		SavePrefs();
	}
	
	/// <summary>
	/// Steps forward through the list, wrapping at the end. With three modes, index 2 goes to 0.
	/// </summary>
	void clickResbutton1(CEvent e) {
		currentResolutionIndex++;
		if(currentResolutionIndex>(resolutionList.Count-1)){currentResolutionIndex=0;}
		w = resolutionList[currentResolutionIndex].w;
		h = resolutionList[currentResolutionIndex].h;
		config_mc.getChildByName<TextField>("resolution_txt").text = w+" x "+h;
		SavePrefs();
	}
	
	/// <summary>
	/// The checkmark clip's visibility is used as the source of the windowed value. Toggling the
	/// clip and then reading it back keeps the two in step.
	/// </summary>
	void clickWindow(CEvent e) {
		config_mc.getChildByName<MovieClip>("ch_window").visible = !config_mc.getChildByName<MovieClip>("ch_window").visible;
		windowed = config_mc.getChildByName<MovieClip>("ch_window").visible;
		SavePrefs();
	}
	
	/// <summary>
	/// Returns the code whose slot is 3, or null when no flag is in the centre.
	/// </summary>
	string currentCarouselLanguage()
	{
		foreach (KeyValuePair<string, int> kvp in flagPositionList)
		{
			if(kvp.Value==3){return kvp.Key;}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the language's slot, or -1 when the code is not in flagPositionList.
	/// </summary>
	int currentCarouselPosition(string language)
	{
		foreach (KeyValuePair<string, int> kvp in flagPositionList)
		{
			if(kvp.Key==language){return kvp.Value;}
		}
		return -1;
	}
	
	/// <summary>
	/// Shows only the chosen highlight, stores the code, swaps the texts, switches the Language
	/// module and saves. The quality label is refreshed last so Language.Get uses the new language.
	/// </summary>
	void activateLanguage(string lc) {
		deactivateFlags();
		config_mc.getChildByName<MovieClip>(lc+"_over").visible = true;
		languagecode = lc;
		deactivateText();
		Language.SwitchLanguage(languagecode);
		SavePrefs();
		config_mc.getChildByName<TextField>("quality_txt").text = Language.Get(qualityList[qualitylevel]);
	}
	
	/// <summary>
	/// Clicking the flag that is already selected does nothing. Otherwise the signed slot distance
	/// drives the carousel. For example, with DE in slot 3 and EN in slot 2, b = 1, so one left
	/// step moves EN to slot 3. The other flag handlers work the same way.
	/// </summary>
	void clickEN(CEvent e) {
		if(languagecode!="EN")
		{
			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("EN");
			// languagecode is set before the jump so the highlight and activateLanguage both use
			// the newly clicked code.
			languagecode = "EN";
			jumpToLanguage(languagecode,b, false,true);
		}
	} 
	
	void clickDE(CEvent e) {
		if(languagecode!="DE")
		{
		int b = currentCarouselPosition(languagecode)-currentCarouselPosition("DE");
			languagecode = "DE";
				jumpToLanguage(languagecode,b, false,true);
		}
	} 
	
	
	void clickFR(CEvent e) {
		if(languagecode!="FR")
		{

			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("FR");
			languagecode = "FR";
				jumpToLanguage(languagecode,b,false, true);
		
		}
	} 
	
	
	void clickIT(CEvent e) {
		
		if(languagecode!="IT")
		{
			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("IT");
			
			languagecode = "IT";
			jumpToLanguage(languagecode,b,false, true);
		
		}
	} 
	void clickRU(CEvent e) {
		
		if(languagecode!="RU")
		{
			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("RU");
			
			languagecode = "RU";
			jumpToLanguage(languagecode,b,false, true);
		
		}
	} 
	
	void clickES(CEvent e) {
		if(languagecode!="ES")
		{
			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("ES");
			
			languagecode = "ES";
				jumpToLanguage(languagecode,b,false, true);
		}
	} 
	
	void clickUS(CEvent e) 	{
	if(languagecode!="US")
		{
			int b = currentCarouselPosition(languagecode)-currentCarouselPosition("US");
			
		languagecode = "US";
			jumpToLanguage(languagecode,b,false, true);
		}
	} 
	
	
	/// <summary>
	/// Quits the application straight away. Every setting has already been saved by the handler
	/// that changed it.
	/// </summary>
	void clickClose(CEvent e) {
		Application.Quit();
	}
	
	/// <summary>
	/// Shows the loading overlay and the loading clip named after Language.CurrentLanguage(), then
	/// starts loading the "MainMenuTest" scene asynchronously. Nothing is saved here, because each
	/// earlier change already called SavePrefs.
	/// </summary>
	void clickStart(CEvent e) {
		
		config_mc.getChildByName<MovieClip>("loading_mc").visible=true;
		config_mc.getChildByName<MovieClip>("loading_mc").getChildByName<MovieClip>(Language.CurrentLanguage().ToString()+"_loading").visible=true;
		
		Application.LoadLevelAsync("MainMenuTest");
	}
	
	
}
