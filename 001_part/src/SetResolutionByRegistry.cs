/*
 * At start, applies the saved screen size, window mode and quality level from PlayerPrefs, unless
 * the splash screen has already been shown.
 */
using UnityEngine;

public class SetResolutionByRegistry : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!SingletonTransit.isSplashScreenShown)
        {
            int width = PlayerPrefs.GetInt("ScreenWidth", 640);
            int height = PlayerPrefs.GetInt("ScreenHeight", 480);

            // A stored 1 means windowed, so fullscreen is its negation. The defaults give 640x480
            // windowed at quality 0.
            bool bisWindowed = System.Convert.ToBoolean(PlayerPrefs.GetInt("ScreenWindowed", 1));
            int iQLevel = PlayerPrefs.GetInt("QualityLevel", 0);

            QualitySettings.SetQualityLevel(iQLevel, true);
            Screen.SetResolution(width, height, bisWindowed == true ? false : true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
