/*
 * Serializable data for a render effect: type, power, color, intensity and a fade curve. Both
 * constructors cast an integer into EffectType, where 0 is GHOST and 1 is NONE.
 */
using UnityEngine;

[System.Serializable]
public class ShadingRenderEffect
{
    public enum EffectType
    {
        GHOST,
        NONE
    }

    public EffectType mb_eType;
    public float mb_fPower;
    public Color mb_vColor;
    public float mb_fIntensity;
    public AnimationCurve mb_vFadeCurve;

    /// <summary>
    /// Leaves power and intensity at zero with black color.
    /// </summary>
    public ShadingRenderEffect(int iType)
    {
        mb_eType = (EffectType)iType;
        mb_fPower = 0.0f;
        mb_fIntensity = 0.0f;
        mb_vColor = new Color(0, 0, 0);
    }

    public ShadingRenderEffect(int iType, float fPower, float fIntensity, Color vColor)
    {
        mb_eType = (EffectType)iType;
        mb_fPower = fPower;
        mb_fIntensity = fIntensity;
        mb_vColor = vColor;
    }
}
