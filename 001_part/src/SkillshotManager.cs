using System.Collections.Generic;
using UnityEngine;

public class SkillshotManager : MonoBehaviour {
    public List<string> lsSkillshotToAchieve;
    // Use this for initialization
    void Start () {
    }
    public bool CheckIfSkillshotHasBeenAchieved(List<string> hitObjectsList) {
        if (hitObjectsList.Count < lsSkillshotToAchieve.Count) {
            return false;
        }
        int j = 0;
        for (int i = 0; i < hitObjectsList.Count; i++) {
            if (CompareStrings(lsSkillshotToAchieve[j],hitObjectsList[i]) && (i+lsSkillshotToAchieve.Count-1>hitObjectsList.Count-i)) {
                return false;
            }
        }
        return true;
    }
    private bool CompareStrings(string a, string b) {
        bool stringsMatched = false;
        if (string.Compare(a, b, true) == 0) {
            stringsMatched = true;
        } else stringsMatched = false;
        return stringsMatched;
    }
}
