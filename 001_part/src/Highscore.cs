/*
 * Holds one highscore entry: a player name, score and level.
 */
using UnityEngine;

public struct Highscore
{
    public string PlayerName;
    public int Score;
    public int Level;
}
