using System;
using UnityEngine;

/// <summary>
/// Player free game highscore data. Only used as an reference other classes/script.
/// </summary>
[Serializable]
public class PlayerFreeGameHighscores {
	public PlayerFreeGameHighscores() {
	}

	public string FilePath {
		get;
		set;
	}

	public int Place {
		get;
		set;
	}

	public string Name {
		get;
		set;
	}

	public int Score {
		get;
		set;
	}

	public int Level{
		get;
		set;
	}
}
