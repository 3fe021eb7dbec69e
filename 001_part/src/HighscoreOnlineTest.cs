/*
 * Logs the results of online highscore operations. At start it finds a HighscoreOnline in the
 * scene, attaches handlers to its save, list, online-status and place events, and requests the
 * all-time list. Each handler only turns its event argument into a console message.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighscoreOnlineTest : MonoBehaviour
{
    private HighscoreOnline highscoreOnline;

    void Start()
    {
        highscoreOnline = FindObjectOfType(typeof(HighscoreOnline)) as HighscoreOnline;

        highscoreOnline.OnSaveHighscoreReady += SaveReadyListener;
        highscoreOnline.OnGetHighscoreReady += GetReadyListener;

        // The list handler is attached before this request, so a result raised through
        // OnGetHighscoreReady reaches GetReadyListener; the status and place handlers are attached
        // only afterwards.
        highscoreOnline.GetHighscoreList(1, HighscoreTime.alltime);
        highscoreOnline.OnGetOnlineStatus += GetOnlineListener;

        highscoreOnline.OnGetPlaceReady += GetPlaceReadyListener;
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
        // A null list is treated as the failure signal; a non-null list, even an empty one, is
        // logged entry by entry.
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
        // A place of zero or less counts as an error, and then the all-time place is not logged
        // either.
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
