using UnityEngine;
using System.Collections.Generic;

public class HighscoreOnlineTest : MonoBehaviour
{
    private HighscoreOnline s;

    void Start()
    {
        s = FindObjectOfType(typeof(HighscoreOnline)) as HighscoreOnline;

        s.OnSaveHighscoreReady += SaveReadyListener;
        s.OnGetHighscoreReady += GetReadyListener;

        s.GetHighscoreList(1, HighscoreTime.alltime);
        s.OnGetOnlineStatus += GetOnlineListener;

        s.OnGetPlaceReady += GetPlaceReadyListener;
    }

    private void SaveReadyListener(HighscoreSaveReturn e)
    {
        if (e == HighscoreSaveReturn.success)
        {
            Debug.Log("Save Highscore Successful.");
        }
        else if (e == HighscoreSaveReturn.blacklist)
        {
            Debug.Log("Save Highscore Blacklist.");
        }
        else
        {
            Debug.Log("Save Highscore Error.");
        }
    }

    private void GetReadyListener(List<PlayerFreeGameHighscores> e)
    {
        if (e != null)
        {
            Debug.Log("Time since level load: " + Time.timeSinceLevelLoad);
            foreach (PlayerFreeGameHighscores entry in e)
            {
                Debug.Log("Place: " + entry.Place + " | Name: " + entry.Name + " | Level: " + entry.Level + " | Score: " + entry.Score);
            }
        }
        else
        {
            Debug.Log("Get Highscorelist Error.");
        }
    }

    private void GetOnlineListener(bool e)
    {
        if (e == true)
        {
            Debug.Log("Online.");
        }
        else
        {
            Debug.Log("Offline.");
        }
    }

    private void GetPlaceReadyListener(int placeToday, int placeAlltime)
    {
        if (placeToday > 0)
        {
            Debug.Log("Current Place Today: " + placeToday);
            Debug.Log("Current Alltime Today: " + placeAlltime);
        }
        else
        {
            Debug.Log("Error GetPlaceReady.");
        }
    }

    void Update()
    {

    }
}
