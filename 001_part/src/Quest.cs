/*
 * Holds one quest's designer-set goals and limits as plain settable properties.
 * XmlReader.ReadDefaultQuestDataXML builds one per quest record, and
 * XmlDataManager.GetQuestInLevel returns them by level and quest index.
 */
using System;
using UnityEngine;

/// <summary>
/// QuestObj.
/// Only used as an reference other classes/script.
/// </summary>
[Serializable]
public class Quest {
	public Quest() {
	}

	public string FilePath {
		get;
		set;
	}

	public int QuestNbr {
		get;
		set;
	}

	public int MainConditionScore {
		get;
		set;
	}

	public int AmmoMaxShots {
		get;
		set;
	}

	public bool TimeActive {
		get;
		set;
	}

	public int TimeMaxTime {
		get;
		set;
	}

	public bool StreakActive {
		get;
		set;
	}

	public float AccuracyPercentage {
		get;
		set;
	}

	public int StarsToUnlockLevel {
		get;
		set;
	}

	public bool HitEveryBinActive {
		get;
		set;
	}

	public bool BinMoveActive {
		get;
		set;
	}

	public bool BinMoveAutomatic {
		get;
		set;
	}

	/// <summary>
	/// Row1 to Row3 come from the row1text, row2text and row3text attributes, and reaching row3 is
	/// what makes the reader emit the Quest.
	/// </summary>
	public string Row1 {
		get;
		set;
	}

	public string Row2 {
		get;
		set;
	}

	public string Row3 {
		get;
		set;
	}
}
