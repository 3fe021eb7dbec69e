using System;
using UnityEngine;

/// <summary>
/// Xml user settings.
/// Only used as an reference to other scripts and is saved
/// inside the persistent storage.xml file.
/// Saves the user preferances, such as Controltype, music, sound
/// and username.
/// </summary>
[Serializable]
public class UserSettings {
	public UserSettings() {
	}
	
	public string FilePath {
		get;
		set;
	}

	public Powersource ControlScheme {
		get;
		set;
	}

	public string PlayerName {
		get;
		set;
	}

	public bool Music {
		get;
		set;
	}
	
	public bool Sound {
		get;
		set;
	}
}
