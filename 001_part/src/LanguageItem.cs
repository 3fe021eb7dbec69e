/*
 * Serializable pair of a name and an integer currentPosition.
 */
using UnityEngine;

[System.Serializable]
public class LanguageItem
{
    public string name;
    public int currentPosition;

    public LanguageItem(string n, int cp)
    {
        name = n;
        currentPosition = cp;
    }
}
