using UnityEngine;
using System.IO;

public class LoadData : MonoBehaviour {
	StreamReader aConcernedCiticen;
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
		aConcernedCiticen = new StreamReader(GetFilePath());
		
		string strLines = string.Empty;
		string tempString;
		
		while ((tempString = aConcernedCiticen.ReadLine()) != null)
		{
			strLines = strLines + tempString;
		}
		aConcernedCiticen.Close();
		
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
