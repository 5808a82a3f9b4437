/*
 * Shows an on-screen frame rate, averaged over each updateInterval of frames and coloured by band.
 */
using UnityEngine;

public class ToolKitHUDFPS : MonoBehaviour
{
    public UILabel mb_vFPSLabel;
    public float updateInterval = 0.5f;
    float accum = 0f;
    int frames = 0;
    float timeleft; 
    void Start()
    {
        if (mb_vFPSLabel == null)
        {
            ToolKitBaseDebugManager.Log("UtilityFramesPerSecond needs a UILabel component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void OnGUI()
    {
    }

    void Update()
    {

        timeleft -= Time.deltaTime;
        // Each frame adds its instantaneous rate scaled by timeScale. At timeScale 1 and deltaTime
        // 1/60 that adds 60, so thirty such frames over 0.5 s average to 60 and the label turns
        // green.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            float fFPS = accum / frames;
            string vsText = string.Format("{0:F2} FPS", fFPS);
            mb_vFPSLabel.text = vsText;
            // Bands: 30 and up is green, 15 up to 30 is yellow, and below 15 is red.
            if (fFPS >= 30.0f)
            {
                mb_vFPSLabel.color = Color.green;
            }
            else if (fFPS >= 15.0f)
            {
                mb_vFPSLabel.color = Color.yellow;
            }
            else
            {
                mb_vFPSLabel.color = Color.red;
            }
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
