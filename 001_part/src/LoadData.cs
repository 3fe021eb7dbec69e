/*
 * Reads a text file from Application.persistentDataPath at startup and logs its contents; the file
 * name defaults to "a" and can be changed through Load or SetFile.
 */
using UnityEngine;
using System.IO;

public class LoadData : MonoBehaviour {
	StreamReader reader;
	string strFilename = "a";

	void Start () 
	{
		Debug.Log(LoadStuff());
	}

	public void Load(string t_strFileName)
	{
		if (t_strFileName != null)
		{
			SetFile(t_strFileName);
		}
	}

	string LoadStuff()
	{
		reader = new StreamReader(GetFilePath());
		
		string strLines = string.Empty;
		string tempString;
		
		// Lines are joined with no separator, so a file holding "ab" and "cd" on two lines yields
		// "abcd".
		while ((tempString = reader.ReadLine()) != null)
		{
			strLines = strLines + tempString;
		}
		reader.Close();
		
		return strLines;	
	}

	public void SetFile(string t_strFilename)
	{
		strFilename = t_strFilename;
	}

	string GetFilePath()
	{
		return Application.persistentDataPath + "/" + strFilename;
	}
	void Update () {
	}
}
