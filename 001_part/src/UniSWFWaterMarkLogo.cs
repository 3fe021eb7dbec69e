/*
 * Draws m_SplashLogo at its native size in the bottom-right corner, inset by padding, as a grey
 * translucent overlay on every GUI repaint.
 */
using UnityEngine;

public class UniSWFWaterMarkLogo : MonoBehaviour
{

    /// <summary>
    /// the splash logo texture
    /// </summary>
    public Texture m_SplashLogo;
    /// <summary>
    /// the last time.time from click on logo (prevents doubleclicks)
    /// </summary>
    protected float m_LastLogoClick;
	/// <summary>
	/// distance from sides of screen
	/// </summary>
	public float padding = 10;
	
    /// <summary>
    /// Raises the GUI event.
    /// </summary>
    void OnGUI ()
        {
        Rect positionRect = new Rect (Screen.width - m_SplashLogo.width - padding, Screen.height - m_SplashLogo.height - padding, m_SplashLogo.width, m_SplashLogo.height);

        // OnGUI also runs for layout and input events, so drawing only on Repaint keeps it to one
        // draw per frame.
        if (Event.current.type.Equals (EventType.Repaint))
            { Graphics.DrawTexture (positionRect, m_SplashLogo, new Rect (0, 0, 1, 1), 0, 0, 0, 0, new Color (0.5F, 0.5F, 0.5F, 0.25f)); }
        }
}
