/*
 * Holds serializable lighting parameters: colours and weights for the main, ambient, fill and
 * second directional lights, plus a fixed pool of dynamic lights. The constructor fills the pool
 * with disabled entries, and ResetDynamicLights disables every entry again without reallocating.
 */
using System;
using UnityEngine;

// Shading光照信息
[System.Serializable]
public class ShadingInfo
{
    public enum SHADING_CONST
    {
        MAX_LIGHTS_NUM = 3,
        MIN_LIGHTS_NUM = 1,
    }

    public Color mb_vMainCol;    // 主平行光源
    public Color mb_vAmbientCol; // 环境光源
    public Color mb_vFillCol;    // 补光光源
    public float mb_fMainWeight; // 主平行光源强度
    public float mb_fAmbientWeight;
    public float mb_fFillWeight;
    public float mb_fNativeWeight;

    // 动态光源信息
    public class DynamicLight
    {
        public bool _bEnable;    // 是否生效
        public Vector3 _vPos;      // 光源位置
        public float _fIntensity;  // 光源强度
        public Color _vCol;        // 光源颜色
        public DynamicLight()
        {
            _bEnable = false;
        }
        /// <summary>
        /// Set is the only way an entry becomes enabled here; ResetDynamicLights turns all entries
        /// off together.
        /// </summary>
        public void Set( Vector3 vPos, float fIntensity, Color vCol)
        {
            _bEnable = true;
            _vPos = vPos;
            _fIntensity = fIntensity;
            _vCol = vCol;
        }
    }

    // 第二平行光
    public Color  mb_vSecondDirLightCol;   
    public float  mb_fSecondDirLightWeight;

    /// <summary>
    /// Neither this count nor the limit is changed by the code here; the limit starts at
    /// MAX_LIGHTS_NUM.
    /// </summary>
    public int mb_iDynamicLightsNum;
    public int mb_iDynamicLightsNumLimit = (int)SHADING_CONST.MAX_LIGHTS_NUM;
    /// <summary>
    /// The pool length is fixed at MAX_LIGHTS_NUM (3), whatever the limit field later holds.
    /// </summary>
    public DynamicLight[] mb_vDynamicLights = new DynamicLight[(int)SHADING_CONST.MAX_LIGHTS_NUM];

    public ShadingInfo()
    {
        mb_vMainCol = new Color(1, 1, 1);
        mb_vAmbientCol = new Color(1, 1, 1);
        mb_vFillCol = new Color(1, 1, 1);

        mb_fMainWeight = 0.8f;
        mb_fAmbientWeight = 0.8f;
        mb_fFillWeight = 0.8f;
        mb_fNativeWeight = 0.4f;
        mb_vSecondDirLightCol = new Color(1, 1, 1);
        mb_iDynamicLightsNumLimit = (int)SHADING_CONST.MAX_LIGHTS_NUM;
        for (int i = 0; i < (int)SHADING_CONST.MAX_LIGHTS_NUM; ++i)
        {
            mb_vDynamicLights[i] = new DynamicLight();
        }
    }

    public void ResetDynamicLights()
    {
        // Entries keep their position, intensity and colour; only the enable flag is cleared.
        for (int i = 0; i < (int)SHADING_CONST.MAX_LIGHTS_NUM; ++i)
        {
            mb_vDynamicLights[i]._bEnable = false;
        }
    }
}
