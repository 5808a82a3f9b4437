/*
 * Maps a material's shader name to an index into SHADERS, and that index also picks the colour
 * property name from COL_ITEMS. UpdateShaderId resets to UNKNOWN_SHADER (-1) first, so a name with
 * no match leaves -1.
 */
using System;
using UnityEngine;

// 选用到的Shader名称
[System.Serializable]
public class GfxShaderInfo
{
    public enum SHADER_TYPE
    {
        UNKNOWN_SHADER = -1,
        PARTICLES_ADDITIVE,
    };

    public static string[] SHADERS = new string[]
    {
        "Particles/Additive",
    };

    public static string[] COL_ITEMS = new string[]
    {
        "_TintColor",
    };

    public int _iColItem = 0;       // 选用的颜色属性
    public int _iShader = (int)SHADER_TYPE.UNKNOWN_SHADER; // 选用的Shader
    public Color _vTintCol = new Color(1, 1, 1, 1);

    public void UpdateShaderId(string shader_name)
    {
        _iShader = (int)SHADER_TYPE.UNKNOWN_SHADER;
        for (int i = 0; i < SHADERS.Length; ++i)
        {
            // The comparison is an exact, case-sensitive string match; if a name appeared twice,
            // the later index would win.
            if ( shader_name == SHADERS[i] )
            {
                _iShader = i;
            }
        }
    }
}
