/*
 * Sets Unity's target frame rate to 30; Launcher.Start calls it once.
 */
using UnityEngine;

public class QualityController
{
    public static void AutoConfig()
    {
        Application.targetFrameRate = 30;
    }
}
