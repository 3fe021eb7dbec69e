/*
 * Shows frames per second in the bottom-left corner, refreshed every updateInterval seconds from
 * the average of the per-frame rates.
 */
using UnityEngine;

[AddComponentMenu("Hud/FPS Display")]
public class HUDFPS : MonoBehaviour
{

    private string fpsText = " ";
    private float accum;
    private int frames;
    private float timeleft;
    public float updateInterval = 0.5f;

    private void Start()
    {
        this.timeleft = this.updateInterval;
    }

    private void Update()
    {
        this.timeleft -= Time.deltaTime;
        // Each rate is multiplied by timeScale, so slow motion lowers the reading.
        this.accum += Time.timeScale / Time.deltaTime;
        this.frames++;
        if (this.timeleft <= 0.0)
        {
            // Mean of the per-frame rates: 30 frames of 1/60 s sum to about 1800, giving 60.00
            // FPS.
            float fps = this.accum / this.frames;
            this.fpsText = string.Format("{0:F2} FPS", fps);
            this.timeleft = this.updateInterval;
            this.accum = 0f;
            this.frames = 0;
        }
    }

    private void OnGUI()
    {
        GUI.TextField(new Rect(0f, Screen.height - 20, 100f, 20f), this.fpsText);
    }
}
