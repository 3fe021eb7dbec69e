using System;
using UnityEngine;

/// <summary>
/// Player save data. Only used as an reference other classes/script.
/// </summary>
[Serializable]
public class PlayerSaveData {
	public PlayerSaveData() {
	}

	public string FilePath {
		get;
		set;
	}

	public int QuestNbr {
		get;
		set;
	}

	public int Highscore {
		get;
		set;
	}

	public int ShotsAmount {
		get;
		set;
	}
	
	public int ShotsHit {
		get;
		set;
	}
	
	public int ShotsMissed {
		get;
		set;
	}
	
	public float TimeItTook{
		get;
		set;
	}
}
