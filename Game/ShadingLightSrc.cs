using System;
using UnityEngine;

[Serializable]
public class ShadingLightSrc
{
    // 光源类别
    public enum LightType
    {
        /// <summary>
        /// Has no directional type, unlike ShadingLightInfo.LightType.
        /// </summary>
        POINT = 0, //点光源
        SPOT,      //聚光灯光源
    }

    // 光源类型，点类型，聚光灯类型
    public LightType mb_eLightType;
    // 光源id
    public int mb_vId;
    // 光源颜色
    public Color mb_vColor;
    // 灯光位置
    public Vector3 mb_vLocalOffset;
    // 强度
    public float mb_fIntensity;
    // 锥形灯光范围
    public float mb_fRange;
    // 锥形灯光视角
    public float mb_fSpotAngle;
    // spot rotate
    public Vector3 mb_vSpotRotate;
    // 特效挂点
    public string mb_strAttachNode;

    public ShadingLightSrc()
    {
        mb_eLightType = LightType.POINT;
        mb_vId = 0;
        mb_vLocalOffset = new Vector3(0, 0, 0);
        mb_fIntensity = 0;
        mb_fRange = 1.0f;
    }

    /// <summary>
    /// iType is cast without checking; only 0 and 1 are named values.
    /// </summary>
    public ShadingLightSrc(string strNode, int iId, int iType)
    {
        mb_strAttachNode = strNode;
        mb_vId = iId;
        mb_eLightType = (LightType)iType;
        mb_vLocalOffset = new Vector3(0, 0, 0);
        mb_fIntensity = 0;
        mb_fRange = 1.0f;
    }
}
