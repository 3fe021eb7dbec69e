/*
 * Saves game data as small XML files by writing hand-built markup through XmlTextWriter.WriteRaw:
 * quest save records, user settings and free-game highscores, each to the path carried by its
 * argument. When the path does not exist, each writer first creates a file of default or zeroed
 * entries. It then writes the real data over that file, so the final file holds only the
 * argument's data. Encrypt is a separate static helper that returns Rijndael-encrypted text as
 * Base64.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

/// <summary>
/// Class for reading and writing xml files
/// </summary>
public class XmlWriter : MonoBehaviour 
{
    static string data;

    /// <summary>
    /// Writes the playersave data to xml. creates a clean one first if there isnt any
    /// </summary>
	public void WritePlayerSaveDataXML(List<PlayerSaveData> saveDataList)
	{
		// The path comes from the first entry, so an empty list throws ArgumentOutOfRangeException
		// before any file is touched.
		string _path = saveDataList[0].FilePath;
        if (File.Exists(_path) == false)
        {
            WriteCleanSaveData(_path);
        }

		if (File.Exists(_path))
		{
            print("path" + _path);
            print("number" + saveDataList.Count);
            // Opening XmlTextWriter on a path creates or truncates the file, so this replaces the
            // whole document rather than updating entries in it.
            XmlTextWriter textWriter = new XmlTextWriter(_path, System.Text.Encoding.UTF8);
			string tabs = "     ";

			// WriteStartDocument(false) emits the XML declaration with standalone="no". Everything
			// after it goes through WriteRaw, which writes text unescaped, so each value has to be
			// valid inside an attribute already.
			textWriter.WriteStartDocument(false);
			textWriter.WriteRaw("\n<quests>\n");

		    for (int i = 0; i < saveDataList.Count; i++)
		    {
		        textWriter.WriteRaw("<quest>\n");
		        // Each record becomes one quest element whose empty child elements carry the
		        // values as attributes; number, score, shot counts and time are inserted with
		        // their default string conversion.
		        textWriter.WriteRaw(tabs + "<questNumber number = " + '"' + saveDataList[i].QuestNbr + '"' + ">");
		        textWriter.WriteRaw("</questNumber>\n");
		        textWriter.WriteRaw(tabs + "<highscore score = " + '"' + saveDataList[i].Highscore + '"' + ">");
		        textWriter.WriteRaw("</highscore>\n");
                textWriter.WriteRaw(tabs + "<shots amount = " + '"' + saveDataList[i].ShotsAmount + '"' + " hit = " + '"' + saveDataList[i].ShotsHit + '"' + " miss = " + '"' + saveDataList[i].ShotsMissed + '"' + ">");
		        textWriter.WriteRaw("</shots>\n");
		        textWriter.WriteRaw(tabs + "<time timeItTook = " + '"' + saveDataList[i].TimeItTook + '"' + ">");
		        textWriter.WriteRaw("</time>\n");
		        textWriter.WriteRaw("</quest>\n");
		    }
		    
		    textWriter.WriteRaw("</quests>");
			textWriter.Flush();
			textWriter.Close();
		}
        else
        {
            Debug.LogWarning(_path + " was not found!");
        }		
	}

    /// <summary>
    /// Writes all the Usersettings xml to disk.
    /// </summary>
    /// <param name="settings">Settings.</param>
    public void WriteUserSettingsXML(UserSettings settings)
    {
        string _path = settings.FilePath;
        // A missing settings file first gets default values; the block below then opens the same
        // path again and overwrites them with the given settings.
        if (File.Exists(_path) == false)
        {
            XmlTextWriter textWriter = new XmlTextWriter(_path, System.Text.Encoding.UTF8);
            string tabs = "     ";

            textWriter.WriteStartDocument(false);
            textWriter.WriteRaw("\n<Settings>\n");

            textWriter.WriteRaw(tabs + "<Controls>PowerbyHoldAndSinus" + "</Controls>\n");
            textWriter.WriteRaw(tabs + "<PlayerName>-" + "</PlayerName>\n");
            textWriter.WriteRaw(tabs + "<Music>true" + "</Music>\n");
            textWriter.WriteRaw(tabs + "<Sound>true" + "</Sound>\n");
         
            textWriter.WriteRaw("</Settings>");
            textWriter.Flush();
            textWriter.Close();
        }
        if (File.Exists(_path))
        {
            XmlTextWriter textWriter = new XmlTextWriter(_path, System.Text.Encoding.UTF8);
            string tabs = "     ";

            textWriter.WriteStartDocument(false);
            textWriter.WriteRaw("\n<Settings>\n");
            
            textWriter.WriteRaw(tabs + "<Controls>" + settings.ControlScheme + "</Controls>\n");
            // Only the player name passes through SecurityElement.Escape, which replaces <, >, &,
            // quote and apostrophe with entities; the other three values are written as they are.
            textWriter.WriteRaw(tabs + "<PlayerName>" + System.Security.SecurityElement.Escape(settings.PlayerName) + "</PlayerName>\n");
            textWriter.WriteRaw(tabs + "<Music>" + settings.Music + "</Music>\n");
            textWriter.WriteRaw(tabs + "<Sound>" + settings.Sound + "</Sound>\n");

            textWriter.WriteRaw("</Settings>");
            textWriter.Flush();
            textWriter.Close();
        }
        else
        {
            Debug.LogWarning(_path + " was not found!");
        }
    }

    public void WriteFreeGameHighscoredataXML(List<PlayerFreeGameHighscores> freegameHighscores)
    {
        // As with the save data, the path comes from the first entry, and an empty list throws
        // before anything is written.
        string _path = freegameHighscores[0].FilePath;

        //create new xml for the free game highscore data
        if (File.Exists(_path) == false)
        {
            XmlTextWriter textWriter = new XmlTextWriter(_path, System.Text.Encoding.UTF8);
            string tabs = "     ";

            textWriter.WriteStartDocument(false);
            textWriter.WriteRaw("\n<highscores>\n");
            // The placeholder file holds one zeroed highscore per list entry, so its length
            // matches the real data written next.
            for (int i = 0; i < freegameHighscores.Count; i++)
            {
                textWriter.WriteRaw("<highscore>\n");
                textWriter.WriteRaw(tabs + "<place placement = " + '"' + 0 + '"' + ">");
                textWriter.WriteRaw("</place>\n");
                textWriter.WriteRaw(tabs + "<id name = " + '"' + 0 + '"' + ">");
                textWriter.WriteRaw("</id>\n");
                textWriter.WriteRaw(tabs + "<level number = " + '"' + 0 + '"' + ">");
                textWriter.WriteRaw("</level>\n");
                textWriter.WriteRaw(tabs + "<score amount = " + '"' + 0 + '"' + ">");
                textWriter.WriteRaw("</score>\n");
                textWriter.WriteRaw("</highscore>\n");
            }
            textWriter.WriteRaw("</highscores>");
            textWriter.Flush();
            textWriter.Close();
        }

        if (File.Exists(_path))
        {
            XmlTextWriter textWriter = new XmlTextWriter(_path, System.Text.Encoding.UTF8);
            string tabs = "     ";

            textWriter.WriteStartDocument(false);
            textWriter.WriteRaw("\n<highscores>\n");

            for (int i = 0; i < freegameHighscores.Count; i++)
            {
                textWriter.WriteRaw("<highscore>\n");
                textWriter.WriteRaw(tabs + "<place placement = " + '"' + freegameHighscores[i].Place + '"' + ">");
                textWriter.WriteRaw("</place>\n");
                // The name sits inside a double-quoted attribute, so escaping its quote characters
                // keeps the attribute closed at the right place.
                textWriter.WriteRaw(tabs + "<id name = " + '"' + System.Security.SecurityElement.Escape(freegameHighscores[i].Name) + '"' + ">");
                textWriter.WriteRaw("</id>\n");
                textWriter.WriteRaw(tabs + "<level number = " + '"' + freegameHighscores[i].Level + '"' + ">");
                textWriter.WriteRaw("</level>\n");
                textWriter.WriteRaw(tabs + "<score amount = " + '"' + freegameHighscores[i].Score + '"' + ">");
                textWriter.WriteRaw("</score>\n");
                textWriter.WriteRaw("</highscore>\n");
            }
    
            textWriter.WriteRaw("</highscores>");
            textWriter.Flush();
            textWriter.Close();
        }
        else
        {
            Debug.LogWarning(_path + " was not found!");
        }		
    }


    public static string Encrypt(string toEncrypt)
    {
        // Key bytes come from a fixed string literal encoded as UTF-8; no IV is set, because ECB
        // mode does not use one.
        byte[] keyArray  = System.Text.Encoding.UTF8.GetBytes("12345678901234567890123456789012");
        // A null input makes GetBytes throw ArgumentNullException.
        byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);
       
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;

        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
   
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        // PKCS7 padding rounds the output up to whole 16-byte blocks, Rijndael's default block
        // size, and adds a full block when the input already fills one. So a 5-byte input gives 16
        // bytes, a 16-byte input gives 32, and an empty string gives 16; Base64 turns these into
        // 24, 44 and 24 characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        
        return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public void WriteCleanSaveData(string path)
    {
        XmlTextWriter textWriter = new XmlTextWriter(path, System.Text.Encoding.UTF8);
        string tabs = "     ";

        textWriter.WriteStartDocument(false);
        textWriter.WriteRaw("\n<quests>\n");

        // The clean file always holds twelve zeroed quest entries; WritePlayerSaveDataXML then
        // replaces them with as many entries as its list has.
        for (int i = 0; i < 12; i++)
        {
            textWriter.WriteRaw("<quest>\n");
            textWriter.WriteRaw(tabs + "<questNumber number = " + '"' + 0 + '"' + ">");
            textWriter.WriteRaw("</questNumber>\n");
            textWriter.WriteRaw(tabs + "<highscore score = " + '"' + 0 + '"' + ">");
            textWriter.WriteRaw("</highscore>\n");
            textWriter.WriteRaw(tabs + "<shots amount = " + '"' + 0 + '"' + " hit = " + '"' + 0 + '"' + " miss = " + '"' + 0 + '"' + ">");
            textWriter.WriteRaw("</shots>\n");
            textWriter.WriteRaw(tabs + "<time timeItTook = " + '"' + 0 + '"' + ">");
            textWriter.WriteRaw("</time>\n");
            textWriter.WriteRaw("</quest>\n");
        }

		textWriter.WriteRaw("</quests>");
		textWriter.Flush();
		textWriter.Close();
    }
}
