/*
 * Describes one light for effects: its kind, its behaviour over time, colour, position, intensity,
 * range, spot settings and an optional attach node name. Three constructors build a default point
 * light, a directional light, or a light from integer codes.
 */
using UnityEngine;

public class ShadingLightInfo
{
    // 光源类别
    public enum LightType
    {
        POINT = 0, //点光源
        SPOT,      //聚光灯光源
        DIR,        //光照方向
    }

    public enum ActionType
    {
        CONSTANT = 0,//恒定光源
        DECAY,       //渐衰光源
        BLINK,       //闪烁光源
    }

    // 光源类型，点类型，聚光灯类型
    public LightType mb_eLightType;
    public ActionType mb_eActionType;
    // 光源id
    public int mb_vId;
    // 光源颜色
    public Color mb_vCol;
    // 灯光位置
    public Vector3 mb_vPos;
    public float mb_fBlinkPeriod; // 闪烁周期
    // 强度
    public float mb_fIntensity;
    // 光源范围
    public float mb_fRange;
    // 锥形灯光视角
    public float mb_fSpotAngle;
    // spot rotate
    public Vector3 mb_vSpotRotate;
    
    // 衰变光源，二次曲线参数
    public const float CONST_ATTENUA = 1;
    public const float LINEAR_ATTENUA = 2;
    public const float QUADRATIC_ATTENUA = 2;
    public Vector3 mb_vAtten;

    /// <summary>
    /// Indexed by ActionType value, so the entries follow the enum's order.
    /// </summary>
    public static string[] ActionTypeName = new string[] { "恒定光源", "渐衰光源", "闪烁光源",  };

	// 灯光是否链接到骨骼上
	public string mb_strAttachNode;

    public ShadingLightInfo()
    {
        mb_eLightType = LightType.POINT;
        mb_vId = 0;
        mb_vPos = new Vector3(0, 0, 0);
        mb_fIntensity = 0;
        mb_fRange = 1.0f;
    }
    // 平行光源
    public ShadingLightInfo( Color vColor, Vector3 vDir, float fIntensity)
    {
        mb_eLightType = LightType.DIR;
        mb_vCol = vColor;
        // For a directional light the direction is kept in mb_vPos; mb_fRange keeps its field
        // default of 0.
        mb_vPos = vDir;
        mb_fIntensity = fIntensity;
    }
    // 点光源
    public ShadingLightInfo( string strNode, int iId, int iType, int iActType = 0 )
    {
        mb_strAttachNode = strNode;
        mb_vId = iId;
        // The integer codes are cast without checks; iType 1 gives SPOT, and an out-of-range value
        // stays an unnamed enum value.
        mb_eLightType = (LightType)iType;
        mb_eActionType = (ActionType)iActType;
        mb_vPos = new Vector3(0, 0, 0);
        mb_fIntensity = 0;
        mb_fRange = 1.0f;
    }
}
