/*
 * Loads highscores, save data, user settings and designer quests from XML files into the plain
 * data classes, creating a default file first when highscores, settings or save data are missing.
 * Each read decrypts the file in place, walks it with XmlTextReader, closes it and then encrypts
 * it again, so between reads the root element holds one Base64 Rijndael ciphertext of its inner
 * XML. Every reader collects field values in locals and emits an object once a record's last
 * element is reached. bIsReading marks a read in progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;

/*
 * XmlReader
 * 
 * Methods:
 * 
 * ReadPlayerHighscoreDataXML
 * 
 * ReadPlayerSavedDataXML
 * 
 * Encrypt
 * Decrypt
 * convertToEncryptedFile
 */
public class XmlReader : MonoBehaviour
{
	/// <summary>
	/// Set at the start of each read and cleared just before the reader closes. XmlDataManager
	/// skips its writes while this is true.
	/// </summary>
	public bool bIsReading;
	
	private static string data;
	
	//-------------------------------------------
	/*
	 * ReadPlayerHighscoreDataXML
	 * 
	 * Method reads all highscores saved and sets them up
	 * accordingly in the list.
	 * 
	 * <PlayerFreeGameHighscores> returns as List<PlayerFreeGameHighscores>
	 */
	public List<PlayerFreeGameHighscores> ReadPlayerHighscoreDataXML(string path) {
		
		/*
		 * Set reading status.
		 */
		bIsReading = true;
		// A missing highscore file gets a default table written as plain XML. Because that table
		// has many children, convertToDecryptedFile leaves it as is, and the first read then
		// encrypts it.
		if (!File.Exists (path)) {
			XmlTextWriter xmlFile = new XmlTextWriter (path, Encoding.UTF8);
			
			string tabbing = "     ";
			xmlFile.WriteStartDocument(false);
			xmlFile.WriteRaw("\n<highscores>\n");
			// Ten entries, places 1 through 10, each with name "0", level 0 and score 0.
			for(int i = 1; i < 11; i++) {
				xmlFile.WriteRaw("<highscore>\n");
				// The quote characters are concatenated around i, so the output is, for example,
				// placement = "3".
				xmlFile.WriteRaw( tabbing + "<place placement = " + '"' + i + '"' + ">");
				xmlFile.WriteRaw("</place>\n");
				
				xmlFile.WriteRaw( tabbing + "<id name = " + '"' + 0 + '"' + ">");
				xmlFile.WriteRaw("</id>\n");
				
				xmlFile.WriteRaw( tabbing + "<level number = " + '"' + 0 + '"' + ">");
				xmlFile.WriteRaw("</level>\n");
				
				xmlFile.WriteRaw( tabbing + "<score amount = " + '"' + 0 + '"' + ">");
				xmlFile.WriteRaw("</score>\n");
				xmlFile.WriteRaw("</highscore>\n");
			}
			xmlFile.WriteRaw("</highscores>");
			xmlFile.Flush();
			xmlFile.Close();
		}
		
		/*
		 * Read from XmlFile if it exists.
		 */
		if (File.Exists (path)) {
			// Decryption must come before the XmlTextReader opens the file, or the reader would
			// see only the Base64 text.
			convertToDecryptedFile(path);
			// These values carry over from one record to the next, so a record missing an id
			// element reuses the previous record's name.
			int placement = 0;
			string name = string.Empty;
			
			int score = 0;
			int level = 0;
			
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			List<PlayerFreeGameHighscores> highscore = new List<PlayerFreeGameHighscores>();

			bool add = false;
			// Read visits every node, and IsStartElement moves past whitespace before testing the
			// element name.
			while (reader.Read()) {
				add = false;
				
				if(reader.IsStartElement("place")){
					placement = int.Parse(reader.GetAttribute("placement"));
				}

				if (reader.IsStartElement ("id")) {
					name = reader.GetAttribute ("name");
				}
					
				if (reader.IsStartElement ("level")) {
					level = int.Parse (reader.GetAttribute ("number"));
				}
					
				// score is the last child of each highscore, so it is the trigger that adds the
				// finished entry.
				if(reader.IsStartElement ("score")) {
					score = int.Parse (reader.GetAttribute ("amount"));
					add = true;
				}
				
				if(add){
					highscore.Add(new PlayerFreeGameHighscores{FilePath = path, Place = placement, Name = name, Score = score, Level = level});
				}
			}
			bIsReading = false;
			reader.Close ();
			// Encryption runs after Close, so the file is no longer held open by the reader when
			// XmlDocument saves over it.
			convertToEncryptedFile(path);
			return highscore;
		} else
			Debug.LogWarning(path + " was not found!");
		
		// Reached only when the file still does not exist after the creation step.
		return null;
	}
	
	
	/*
	 * ReadPlayerSavedDataXML(string path)
	 * 
	 * Reads the information for a players saved game
	 * from its current location. 
	 * 
	 * 
	 * Return: List<PlayerSaveData>
	 * A List contains each quest containing the information of
	 * a saved game.
	 * 
	 */
	public List<PlayerSaveData> ReadPlayerSavedDataXML(string path){ 
		/*
		 * set the reading mode so user can get setting.
		 */
		
		bIsReading = true;
		/*
		 * Attributes of an XML file and creating for the PlayerSaveData Object.
		 */
		int questNumber = 0;
		int highScore = 0;
		
		int shotsAmmount = 0;
		int shotsMissed = 0;
		int shotsHit = 0;
		float time = 0f;
		
		// Creating the file is delegated to the XmlWriter on the same GameObject, which must be
		// present.
		if (!File.Exists (path)) {
			GetComponent<XmlWriter>().WriteCleanSaveData(path);
		}

		if (File.Exists (path)) {
			convertToDecryptedFile(path);
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			List<PlayerSaveData> quests = new List<PlayerSaveData> ();
			bool add = false;
			while (reader.Read()) {
				add = false;
				if(reader.IsStartElement("questNumber")){
					questNumber = int.Parse(reader.GetAttribute("number"));
				}
				
				if(reader.IsStartElement ("highscore")) {
					highScore = int.Parse(reader.GetAttribute ("score"));
				}
				
				if(reader.IsStartElement("shots")){
					shotsAmmount = int.Parse(reader.GetAttribute("amount"));
					shotsHit = int.Parse(reader.GetAttribute("hit"));			
					shotsMissed = int.Parse(reader.GetAttribute("miss"));
				}
				
				// time is the last element of a save record, so its timeItTook value completes a
				// PlayerSaveData.
				if(reader.IsStartElement("time")){
					time = float.Parse(reader.GetAttribute("timeItTook"));
					add = true;
				}
				
				if(add){
					quests.Add(new PlayerSaveData{FilePath = path, QuestNbr = questNumber, Highscore = highScore, 
						ShotsAmount = shotsAmmount, ShotsHit = shotsHit, ShotsMissed = shotsMissed, TimeItTook = time});
				}
			}
			bIsReading = false;
			reader.Close ();
			convertToEncryptedFile(path);
			
			return quests;
		} else
			Debug.LogWarning(path + " was not found!");
		return null;
	}//:ReadPlayerSavedDataXML
	
	
	/*
	 * PUBLIC METHOD - ReadUserSettingsXML(string path)
	 * read the users preferced xml settings
	 * 
	 * Users controls, username, music and sound.
	 * 
	 */
	public UserSettings ReadUserSettingsXML(string path){
		bIsReading = true;
		
		// These defaults apply only when the matching element is absent. A newly created file sets
		// its own values, including PowerbyHoldAndSinus.
		Powersource controlScheme = Powersource.PowerbyDragAndFreeMovement;
		
		string username = string.Empty;
		
		bool music = true;
		bool sound = true;
		
		if (!File.Exists (path)) {
			XmlTextWriter xmlFile = new XmlTextWriter (path, Encoding.UTF8);
			
			string tabbing = "     ";
			xmlFile.WriteStartDocument(false);
			xmlFile.WriteRaw("\n<Settings>\n");
			xmlFile.WriteRaw(tabbing + "<Controls>PowerbyHoldAndSinus</Controls>\n");
			xmlFile.WriteRaw(tabbing + "<PlayerName>" + "-" + "</PlayerName>\n");
			
			/* BY DEFAULT TURN THESE ON */
			xmlFile.WriteRaw(tabbing + "<Music>true</Music>\n");
			xmlFile.WriteRaw(tabbing + "<Sound>true</Sound>\n");
			
			xmlFile.WriteRaw("</Settings>");
			xmlFile.Flush ();
			xmlFile.Close ();
		}
			
		if (File.Exists (path)) {
			convertToDecryptedFile(path);
			XmlTextReader reader = new XmlTextReader (path);
			reader.XmlResolver = null;
			UserSettings us = new UserSettings ();
			bool add = false;
			while (reader.Read ()) {
				add = false;
				if (reader.IsStartElement ("Controls")) {
					// Enum.Parse needs the element text to match a Powersource member name
					// exactly, otherwise it throws.
					controlScheme = (Powersource)Enum.Parse(typeof(Powersource), reader.ReadString());
				}
					
				if(reader.IsStartElement ("PlayerName")) {
					username = reader.ReadString();
				}
					
				if(reader.IsStartElement("Music")) {
					music = bool.Parse(reader.ReadString ());
				}
				
				// Sound closes the settings record and fills us. If no Sound element is read, us
				// is returned with its default property values.
				if(reader.IsStartElement("Sound")) {
					sound = bool.Parse(reader.ReadString ()); 
					add = true;
				}

				if (add) {
							us.FilePath = path;
							us.ControlScheme = controlScheme;
							us.PlayerName = username;
							us.Music = music;
							us.Sound = sound;
						}
					}
			bIsReading = false;
			reader.Close ();
			convertToEncryptedFile(path);
			return us;

		} else
			Debug.LogWarning(path + " was not found!");
		return null;
	}//:ReadUserSettingsXML(string path)
	
	
	/// <summary>
	/// Unlike the other readers, a missing quest file is not created here; a warning is logged and
	/// null is returned.
	/// </summary>
	public List<Quest> ReadDefaultQuestDataXML(string path) {
		bIsReading = true;
		
		int questNumber = 0;

		int scoreToReach = 0;

		int ammoMaxShots = 0;

		int maxTime = 0;

		bool streakActive = false;

		float accuracyPercentage = 0;

		bool hitEveryBinActive = false;

		bool binMoveActive = false;
		bool binMoveAutomatic = false;

		string row1 = string.Empty;

		string row2 = string.Empty;

		string row3 = string.Empty;
		if (File.Exists (path)) {
			convertToDecryptedFile(path);
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			List<Quest> quests = new List<Quest>();
			bool addQuest = false;
			while (reader.Read()) {
				addQuest = false;
				//FIRST ROW
				if(reader.IsStartElement("questNumber")){
					questNumber = int.Parse(reader.GetAttribute("number"));
				}
				
				if(reader.IsStartElement ("mainCondition")) {
					scoreToReach = int.Parse(reader.GetAttribute ("scoreToReach"));
				}
				
				if(reader.IsStartElement("ammo")){
					ammoMaxShots = int.Parse(reader.GetAttribute("maxShots"));				
				}
				
				// In quest files the time element carries maxTime, unlike the save files, where
				// the same element name holds timeItTook.
				if(reader.IsStartElement("time")){
					maxTime = int.Parse(reader.GetAttribute("maxTime"));
				}
				
				if(reader.IsStartElement("streak")){
					streakActive = bool.Parse(reader.GetAttribute("active"));	
				}
				//SECOND ROW
				if(reader.IsStartElement("accuracy")){
					accuracyPercentage = float.Parse(reader.GetAttribute("percentage"));
				}
				
				
				if(reader.IsStartElement("hitEveryBin")){
					hitEveryBinActive = bool.Parse(reader.GetAttribute("active"));
				}
				
	
				
				// A single binMoveActive element carries both the active and automatic flags.
				if(reader.IsStartElement("binMoveActive")){
					binMoveActive = bool.Parse(reader.GetAttribute("active"));
					binMoveAutomatic = bool.Parse(reader.GetAttribute("automatic"));	
				}
				
				//THIRD ROW
				if(reader.IsStartElement("row1")){
					row1 = reader.GetAttribute("row1text");
				}
				
				if(reader.IsStartElement("row2")){
					row2 = reader.GetAttribute("row2text");	
				}
				
				// row3 is the last element of a quest record, so it triggers adding the Quest
				// built from the current locals.
				if(reader.IsStartElement("row3")){
					row3 = reader.GetAttribute("row3text");
					addQuest = true;
				}
				
				if(addQuest){
					quests.Add(new Quest{FilePath = path, QuestNbr = questNumber, MainConditionScore = scoreToReach, AmmoMaxShots = ammoMaxShots, 
						TimeMaxTime = maxTime, StreakActive = streakActive, AccuracyPercentage = accuracyPercentage, HitEveryBinActive = hitEveryBinActive,
						BinMoveActive = binMoveActive, BinMoveAutomatic = binMoveAutomatic, Row1 = row1, Row2 = row2, Row3 = row3});
				}
			}
			bIsReading = false;
			reader.Close ();
			convertToEncryptedFile(path);
			return quests;
		}else
		Debug.LogWarning(path + " was not found!");
		return null;
	}
	
	
	//--------------Methods used to decrypt / eecrypt
	
	public static string Encrypt(string toEncrypt) {
		// Decrypt uses the same key string, mode and padding. Changing any of them in only one of
		// the two methods makes existing files unreadable.
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		// ECB needs no IV, so nothing besides the key has to be stored for decryption.
		rDel.Mode = CipherMode.ECB; //CBC, CFB, ECB
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		// Base64 turns the cipher bytes into text that can be stored as element content.
		return System.Convert.ToBase64String(resultArray,0 , resultArray.Length);
	}
	
	public static string Decrypt(string toDecrypt) {
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
		// Throws FormatException if the root text is not valid Base64.
		byte[] toDecryptArray = System.Convert.FromBase64String(toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		// A wrong key or a damaged ciphertext makes the padding check fail, and a
		// CryptographicException is thrown.
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0 , toDecryptArray.Length);
		
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
	
	/*
	 * Encrypts the file given with Rijndaels Encrytor.
	 */
	void convertToEncryptedFile(string path) {
		string encryptedResult = string.Empty;

		//Load XML:
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		xDoc.Load(path);
		
		XmlElement topElement = xDoc.DocumentElement;
		// A root with no child nodes is left unencrypted. This method must follow a decrypt,
		// because an already encrypted root has one text child and would be encrypted a second
		// time.
		if(topElement.ChildNodes.Count < 1) {
			return;                         //Important to decrypt each time we use.
		}
		// InnerXml serializes every child element. Assigning InnerText then replaces them all with
		// a single escaped text node holding the ciphertext.
		encryptedResult = Encrypt(topElement.InnerXml);
		
		topElement.InnerText = encryptedResult;
		xDoc.Save (path);
	}
	void convertToDecryptedFile(string path) {
		string decryptedString = string.Empty;
		
		//load xml:
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		xDoc.Load(path);
		
		XmlElement topElement = xDoc.DocumentElement;
		// More than one child node means the content is already plain XML, so it is left alone.
		// Otherwise the root's text is treated as ciphertext.
		if(topElement.ChildNodes.Count > 1) {
			return;
		}
		
		decryptedString = Decrypt (topElement.InnerText);
		
		// Assigning InnerXml parses the decrypted string back into child elements before the file
		// is saved.
		topElement.InnerXml = decryptedString;
		xDoc.Save(path);
	}
}
