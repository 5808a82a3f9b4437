/*
 * Serializable settings for one sound fired at an animation phase; the trigger flag is left out of
 * serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadingAnimationEventSound
{
    public float mb_fPhase;
    public string mb_vSoundResName = string.Empty;
    [NonSerialized]
    public bool mb_bIsTrigger;
    public float mb_fVolume = 0.5f;
    public int mb_iLoopCount = 1;
}
