/*
 * Decides whether the required skillshot names appear, in order and ignoring case, within the list
 * of hit object names.
 */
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
        // j counts the targets matched so far, and non-matching hits in between are skipped. With
        // targets [A, B] and hits [a, x, b], A matches at i=0 and B at i=2, so j=2 and the result
        // is true.
        int j = 0;
        for (int i = 0; i < hitObjectsList.Count && j < lsSkillshotToAchieve.Count; i++) {
            if (CompareStrings(lsSkillshotToAchieve[j],hitObjectsList[i])) {
                j++;
            }
        }
        return j == lsSkillshotToAchieve.Count;
    }
    private bool CompareStrings(string a, string b) {
        bool stringsMatched = false;
        if (string.Compare(a, b, true) == 0) {
            stringsMatched = true;
        } else stringsMatched = false;
        return stringsMatched;
    }
}
