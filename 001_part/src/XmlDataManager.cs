using System.Collections.Generic;
using UnityEngine;

	/*
	 * XmlDataManager
	 * This manager is used to set and retrieve paths for the XmlReader.
	 * files are reads and inserted into static lists.
	 * 
	 * Methods:
	 * Awake
	 * ReadAllXmlsOnStartUp
	 * WriteSaveDataToXml
	 * GetQuestInLevel
	 * GetUserSettings
	 * 
	 */
public class XmlDataManager : MonoBehaviour
{
	//Fields
	private XmlReader reader;
	private XmlWriter writer;
	
	public string userSettingsPath;
	public string userFreeGameHighscorePath;
	
	public string[] level_xml_paths = new string[3];
	public string[] playerData_xml_paths = new string[3];
	
	public List<Quest>[] questLists = new List<Quest>[3];
	public List<PlayerSaveData>[] playerDataList = new List<PlayerSaveData>[3];
	
	public List<PlayerFreeGameHighscores> freeGameHighscores = new List<PlayerFreeGameHighscores> ();
	
	public UserSettings userSettings;
	
	//---------------------
	/*
	 *  Awake
	 */
	void Awake() {
		
		level_xml_paths[0] = "Static_Quests_Level_1.xml";
		level_xml_paths[1] = "Static_Quests_Level_2.xml";
		level_xml_paths[2] = "Static_Quests_Level_3.xml";
		
		playerData_xml_paths[0] = "Player_Data_Level_1.xml";
		playerData_xml_paths[1] = "Player_Data_Level_2.xml";
		playerData_xml_paths[2] = "Player_Data_Level_3.xml";
		
		userSettingsPath = "User_Settings.xml";
		userFreeGameHighscorePath = "Player_Misc_Data.xml";
		
		for (int i = 0; i < level_xml_paths.Length; i++) {
			level_xml_paths[i] = Application.dataPath + "/Resources/Levels/XML/" + level_xml_paths[i];
			playerData_xml_paths[i] = Application.persistentDataPath + "/" + playerData_xml_paths[i];
		}

		userSettingsPath = Application.persistentDataPath + "/" + userSettingsPath;
		userFreeGameHighscorePath = Application.persistentDataPath + "/" + userFreeGameHighscorePath;
		ReadAllXmlsOnStartUp();
	}
	
	
	/*
	 * ReadAllXmlsOnStartUp
	 * Reads all current paths through the XmlReader script.
	 */
	public void ReadAllXmlsOnStartUp() {
		reader = GetComponent<XmlReader>();
		writer = GetComponent<XmlWriter>();
		
		for(int i = 0; i < level_xml_paths.Length; i++) {
			questLists[i] = reader.ReadDefaultQuestDataXML(level_xml_paths[i]);
		}

		for (int i = 0; i < playerData_xml_paths.Length; i++) {
			playerDataList[i] = reader.ReadPlayerSavedDataXML(playerData_xml_paths[i]);
		}

		userSettings = reader.ReadUserSettingsXML (userSettingsPath);
		freeGameHighscores = reader.ReadPlayerHighscoreDataXML (userFreeGameHighscorePath);
		Mightystupidprint();
	}

	public void ModifyPlayerDataList(PlayerSaveData data, int level, int quest) {
			Mightystupidprint();
			playerDataList[level][quest] = data;
			Mightystupidprint();
	}
	/*
	 * Mightystupidprint
	 * Does nothing.
	 */
	void Mightystupidprint() {
	}
	
	/*
	 * PUBLIC WriteSaveDataToXml(int levelNbr)
	 * LevelNbr, Writes the player save data to the xml of the level specified. 
	 */
	public void WriteSaveDataToXml(int levelNbr) {
		if(!reader.bIsReading){
			writer.WritePlayerSaveDataXML(playerDataList[levelNbr]);
		}
	}

	public void WriteSettingsDataToXml() {
		if (!reader.bIsReading) {
			writer.WriteUserSettingsXML(userSettings);
		}
	}

	public void WriteFreeGameHighscoreToXml() {
		if (!reader.bIsReading) {
			writer.WriteFreeGameHighscoredataXML(freeGameHighscores);
		}
	}
	
	
	//-----METHODS FOR RETRIEVING CERTAIN DATA
	
	/*
	 * Returns an object from a certain list of questNbr and levelNr
	 * Used for receiving a default quest, like Target numbers from designers etc.
	 */
	public Quest GetQuestInLevel(int questNr, int levelNr){
		if (questLists == null) return null;
		if (questLists[levelNr][questNr] == null) return null;
		return questLists[levelNr][questNr];
	}
	
	/*
	 * Returns an object from a certain list of questNbr and levelNr
	 * Used for gathering Players savegames.
	 */
	public PlayerSaveData GetPlayerSaveDataForQuestInLevel(int questNr, int levelNr){
		if(playerDataList.Length-1 < levelNr){
			return playerDataList[playerDataList.Length-1][playerDataList[playerDataList.Length-1].Count - 1];// temporary fix
		}
		if(playerDataList[levelNr].Count-1 < questNr){
				return playerDataList[levelNr][playerDataList[levelNr].Count - 1];// temporary fix
		}
		return playerDataList[levelNr][questNr];
	}
	
	
	public UserSettings GetUserSettings() {
		return userSettings;
	}
	
	//---------------------------------------------------
	public void EraseStats() {
		for (int i = 0; i < playerDataList.Length; i++){
			writer.WriteCleanSaveData(playerData_xml_paths[i]);
		}
		
		for (int i = 0; i < playerData_xml_paths.Length; i++)
		{
			Mightystupidprint ();
			playerDataList [i] = reader.ReadPlayerSavedDataXML (playerData_xml_paths [i]);	
			Mightystupidprint ();
		}
	}
	
	public List<PlayerFreeGameHighscores> GetHighscoreData() {
		return freeGameHighscores;
	}
}
