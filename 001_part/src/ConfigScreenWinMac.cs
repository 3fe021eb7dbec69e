/*
 * Lets the player pick a language, windowed mode, quality level and resolution through an
 * immediate-mode GUI, then applies them and loads the main menu scene. Awake restores the settings
 * from PlayerPrefs, the buttons in OnGUI change the fields, and SavePrefs writes them back.
 * Quality is the exception: it is stored under its own key as soon as it is picked.
 */
using UnityEngine;

public class ConfigScreenWinMac : MonoBehaviour
{		
	public int w = 640;
	public int h = 480;
	public bool windowed = true;
	public string languagecode = "EN";	
	
	void Start () 
	{
	}
	
	void SavePrefs()
	{
		PlayerPrefs.SetInt("ScreenWidth", w);
		PlayerPrefs.SetInt("ScreenHeight", h);
		// PlayerPrefs has no bool type, so windowed is stored as 1 or 0; Awake reads it back with
		// Convert.ToBoolean, where any non-zero value counts as true.
		PlayerPrefs.SetInt("ScreenWindowed", System.Convert.ToInt32(windowed));

		PlayerPrefs.SetString("LanguageCode", languagecode);				
	}
	
	void Awake()
	{
		w = PlayerPrefs.GetInt("ScreenWidth", 640);
		h = PlayerPrefs.GetInt("ScreenHeight", 480);
		// The default of 1 means a first run starts windowed.
		windowed = System.Convert.ToBoolean(PlayerPrefs.GetInt("ScreenWindowed", 1));

		// The language active at startup is the fallback when no code has been saved yet.
		string daSetLang = Language.CurrentLanguage().ToString();
		
		languagecode = PlayerPrefs.GetString("LanguageCode", daSetLang);	
	}
	
	void OnGUI () 
	{
		int yPos = 0;
		//LANGUAGE
		foreach (string lang in Language.GetLanguages()) 
		{
			// Language buttons stack downward 22 pixels apart from y = 10, so the third one sits
			// at y = 54.
			if(GUI.Button(new Rect(10, yPos*22 + 10, 80, 20), lang)) 
			{
				Language.SwitchLanguage(lang);
				languagecode = lang;
			}
			yPos++;
	    }
		
		//WINDOWED TOGGLE
		windowed = GUI.Toggle(new Rect(120, 10, 80, 20), windowed, "Windowed");
		

		//QUALITY SETTINGS
		string[] names = QualitySettings.names;
		// The layout-based quality row is pushed 200 pixels down to keep it clear of the
		// absolutely placed language buttons.
		GUILayout.Space(200);
		GUILayout.BeginHorizontal();

		for (int i = 0; i < names.Length; i++) 
		{
			if (GUILayout.Button(names[i])) 
			{
				// The quality index is saved right away, while the other settings wait for
				// SavePrefs.
				QualitySettings.SetQualityLevel(i, true);
				PlayerPrefs.SetInt("QualityLevel", i);
			}
		}
		GUILayout.EndHorizontal();	
		

		//RESOLUTION
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		
		// Each resolution button only records and saves w and h; the screen is not resized until
		// START.
		if (GUILayout.Button("640x480"))
		{
			w = 640;
			h = 480;
			SavePrefs();
		}
	
		if (GUILayout.Button("800x600"))
		{
			w = 800;
			h = 600;
			SavePrefs();
		}
		
		if (GUILayout.Button("1024x768"))
		{
			w = 1024;
			h = 768;
			SavePrefs();
		}
			
		if (GUILayout.Button("1280x960"))
		{
			w = 1280;
			h = 960;
			SavePrefs();
		}
			
		if (GUILayout.Button("1280x720"))
		{
			w = 1280;
			h = 720;
			SavePrefs();
		
		}

		if (GUILayout.Button("1600x900"))
		{
			w = 1600;
			h = 900;
			SavePrefs();
		}
		
		if (GUILayout.Button("1920x1080"))
		{
			w = 1920;
			h = 1080;
			SavePrefs();
		}
				
		GUILayout.EndHorizontal();	
				
		
		//START BUTTON
		if(GUI.Button(new Rect(Screen.width-90, Screen.height-30, 80, 20), "START")) 
		{
			Debug.Log("Resolution: " + w + " x " + h);
			SavePrefs();
			// The third argument asks for fullscreen, hence the negated windowed flag.
			Screen.SetResolution(w, h, !windowed);
			Application.LoadLevel("MainMenuTest");
		}		
	}
	
	void Update()
	{
	
	}
	
}
