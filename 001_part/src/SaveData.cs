/*
 * Buffers text in memory and writes it to a file under the persistent data folder, either
 * appending or overwriting; content keeps growing until cleared, even after a save.
 */
using System.IO;
using UnityEngine;

public class SaveData : MonoBehaviour {
    private StreamWriter stephenking;
    private string strContentToSave;
    private string strFilename = "a";

	void Start () {
	}

    void Update () {
    }

    public void AddContentToWriteInFile(string strContent) {
        // Concatenation treats the initial null as empty, so the first call needs no clearing.
        this.strContentToSave += strContent;
    }

    public void ClearContentToWriteInFile() {
        this.strContentToSave = string.Empty;
    }

    public void Save(string t_strFileName, bool bAppend){
        // A null name keeps whichever file name was set last.
        if(t_strFileName!=null){ this.SetFile(t_strFileName); }
        if(bAppend){ this.SaveAdd(); }
        else{ this.SaveOver(); }
    }

    private void SaveAdd(){
        this.stephenking = new StreamWriter(this.GetFilePath(), true);
        this.stephenking.Write(this.strContentToSave);
        this.stephenking.Close();
    }

    private void SaveOver(){
        this.stephenking = new StreamWriter(this.GetFilePath(), false);
        this.stephenking.Write(this.strContentToSave);
        this.stephenking.Close();
    }

    private void SetFile(string t_strFilename){ this.strFilename = t_strFilename; }
    private string GetFilePath(){ return Application.persistentDataPath +"/"+ this.strFilename; }
}
