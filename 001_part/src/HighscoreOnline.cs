/*
 * Talks to an online highscore service over HTTP POST through Unity's WWW and WWWForm, using one
 * URL and an option field to pick the request. Each public method starts a coroutine, and results
 * come back only through events, once the reply has arrived. The replies are parsed from plain
 * text: fixed strings for save and online status, separator-joined fields for the top list and the
 * places.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HighscoreOnline : MonoBehaviour
{
    public string url = "http://www.highscores.example/php/highscore.php";

    /// <summary>
    /// Results are delivered only through these events; the save and online-status coroutines check
    /// for listeners before raising them.
    /// </summary>
    public delegate void SaveEventHandler(HighscoreSaveReturn hsr);
    public event SaveEventHandler OnSaveHighscoreReady;

    public delegate void ListEventHandler(List<PlayerFreeGameHighscores> e);
    public event ListEventHandler OnGetHighscoreReady;

    public delegate void EventHandler(bool e);
    public event EventHandler OnGetOnlineStatus;

    public delegate void PlaceEventHandler(int placeToday, int placeAlltime);
    public event PlaceEventHandler OnGetPlaceReady;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SaveHighscore(string name, int level, int score)
    {
        StartCoroutine(_SaveHighscore(name, level, score));
    }
    public void GetHighscoreList(int level, HighscoreTime time)
    {
        StartCoroutine(_GetHighscoreList(level, time));
    }
    public void GetOnlineStatus()
    {
        StartCoroutine(_GetOnlineStatus());
    }
    public void GetPlaceByScore(int level, int score)
    {
        StartCoroutine(_GetPlaceByScore(level, score));
    }

    IEnumerator _SaveHighscore(string name, int level, int score)
    {
        WWWForm form = new WWWForm();
        form.AddField("option", "save");
        form.AddField("playername", name);
        form.AddField("level", level.ToString());
        form.AddField("score", score.ToString());


        WWW www = new WWW(url, form);

        yield return www;

        Debug.Log(www.text);

        // A transport error and any reply other than the two known strings both map to
        // HighscoreSaveReturn.error.
        if (www.error != null)
        {
            print("Error downloading Highscore:" + www.error);
            if (OnSaveHighscoreReady != null)
            {
                OnSaveHighscoreReady(HighscoreSaveReturn.error);
            }
        }
        else
        {
            if (www.text == "cant=1")
            {
                if (OnSaveHighscoreReady != null)
                {
                    OnSaveHighscoreReady(HighscoreSaveReturn.success);
                }
            }
            else if (www.text == "cant=error_blacklist")
            {
                if (OnSaveHighscoreReady != null)
                {
                    OnSaveHighscoreReady(HighscoreSaveReturn.blacklist);
                }
            }
            else
            {
                if (OnSaveHighscoreReady != null)
                {
                    OnSaveHighscoreReady(HighscoreSaveReturn.error);
                }
            }
        }
    }
    IEnumerator _GetHighscoreList(int level, HighscoreTime time)
    {
        WWWForm form = new WWWForm();
        form.AddField("option", "topten");
        form.AddField("level", level.ToString());
        // The time filter is sent as the enum member's name, from ToString.
        form.AddField("time", time.ToString());

        WWW www = new WWW(url, form);

        yield return www;

        // On a transport error only a log line is printed and no listener is called.
        if (www.error != null)
        {
            print("Error downloading Highscore:" + www.error.ToString());
        }
        else
        {
            List<PlayerFreeGameHighscores> lScores = new List<PlayerFreeGameHighscores>();

            int i = 0;

            List<string> scorelines = new List<string>();
            scorelines.AddRange(www.text.Split(new string[] { "|||" }, StringSplitOptions.None));
            // Entries are separated by a three-pipe marker, and the last piece of the split is
            // dropped as the part after the final separator. Each entry splits on '&' into name,
            // score and level, and places are numbered from 1 in reply order.
            scorelines.RemoveAt(scorelines.Count - 1);

            foreach (string sl in scorelines)
            {
                string[] line = sl.Split(new string[] { "&" }, StringSplitOptions.None);

                PlayerFreeGameHighscores ph = new PlayerFreeGameHighscores();
                ph.Place = i + 1;
                ph.Name = line[0];
                ph.Score = int.Parse(line[1]);
                ph.Level = int.Parse(line[2]);

                lScores.Add(ph);

                i++;
            }

            OnGetHighscoreReady(lScores);

        }
    }
    IEnumerator _GetOnlineStatus()
    {
        WWWForm form = new WWWForm();
        form.AddField("option", "online");

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error != null)
        {
            print("Error downloading Highscore:" + www.error);
            if (OnGetOnlineStatus != null)
            {
                OnGetOnlineStatus(false);
            }
        }
        else
        {
            // Only an exact reply of 1 counts as online; an error or any other text reports false.
            if (www.text == "1")
            {
                if (OnGetOnlineStatus != null)
                {
                    OnGetOnlineStatus(true);
                }
            }
            else
            {
                if (OnGetOnlineStatus != null)
                {
                    OnGetOnlineStatus(false);
                }
            }
        }
    }
    IEnumerator _GetPlaceByScore(int level, int score)
    {
        WWWForm form = new WWWForm();
        form.AddField("option", "positionbyscore");
        form.AddField("level", level.ToString());
        form.AddField("score", score.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        int placeToday = 0;
        int placeAlltime = 0;

        if (www.error != null)
        {
            print("Error downloading Places:" + www.error.ToString());
        }
        else
        {
            int i = 0;

            List<string> placelines = new List<string>();
            // The reply holds two counts joined by '&': today's first, then all-time. Each is
            // incremented, so a count of 0 becomes place 1.
            placelines.AddRange(www.text.Split(new string[] { "&" }, StringSplitOptions.None));

            placeToday = int.Parse(placelines[0]);
            placeAlltime = int.Parse(placelines[1]);

            i++;

            placeToday++;
            placeAlltime++;

            OnGetPlaceReady(placeToday, placeAlltime);
        }
    }
}
