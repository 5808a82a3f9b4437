/*
 * Component that runs one ShadingLightInfo as a Unity Light under a given node. Init parents,
 * places and names the object and configures the Light disabled. EnableLight opens a timed window,
 * and UpdateLight fades intensity linearly across it and turns the light off once time leaves it.
 * Configuration and fading happen only when ShadingSceneManager.DynamicRenderMode is 0.
 */
using UnityEngine;

// 光源状态
public class ShadingLightStatus : MonoBehaviour
{
    public const int NON_GLOBAL_ID = -1;
    public int mb_iGlobalId;
    public bool mb_IsLightOn;
    public float mb_fStartTime;
    public float mb_fDuration;
    public float mb_fIntensity;
    public ShadingLightInfo mb_vInfo;

    private ShadingLightStatus()
    {
        mb_fStartTime = 0;
        mb_fDuration = 0;
    }

    public void Init(ShadingLightInfo vInfo, Transform vNode, int iGlobalId = NON_GLOBAL_ID )
    {
        mb_iGlobalId = iGlobalId;
        mb_IsLightOn = false;
        mb_fStartTime = 0;
        mb_fDuration = 0;
        mb_vInfo = vInfo;
        // The parent is set before localPosition, so the offset is measured from vNode.
        transform.parent = vNode;
        // The info's position is applied as the local position.
        transform.localPosition = vInfo.mb_vPos;
        gameObject.name = "Light" + vInfo.mb_vId.ToString();
        InitRenderingMode();
    }

    // 设定光源初始模式
    public void InitRenderingMode()
    {
        // 动态管线,以灯光方式模拟
        if (ShadingSceneManager.DynamicRenderMode == 0)
        {
            // Expects a Light component on this same GameObject.
            Light lt = transform.GetComponent<Light>();
            lt.range = mb_vInfo.mb_fRange;
            lt.color = mb_vInfo.mb_vCol;
            lt.renderMode = LightRenderMode.ForcePixel;
            if (mb_vInfo.mb_eLightType == ShadingLightInfo.LightType.SPOT)
            {
                lt.spotAngle = mb_vInfo.mb_fSpotAngle;
                // Rotate is relative, so each call adds the spot rotation again to the current
                // orientation.
                transform.Rotate(mb_vInfo.mb_vSpotRotate);
                lt.type = LightType.Spot;
            }
            // Stays off until EnableLight starts its window.
            lt.enabled = false;
        }
    }

    public void EnableLight(float fStartTime, float fDuration)
    {
        mb_fStartTime = fStartTime;
        mb_fDuration = fDuration;
        mb_IsLightOn = true;
        Light lt = transform.GetComponent<Light>();
        lt.enabled = true;
    }

    public void UpdateLight(float fCurrent)
    {
        if (mb_IsLightOn == false)
        {
            return;
        }

        // 动态管线,以灯光方式模拟
        if (ShadingSceneManager.DynamicRenderMode == 0)
        {
            Light lt = transform.GetComponent<Light>();
            // With start 2, duration 4 and current 3, the ratio is 0.25 and the intensity is 0.75
            // of the info's intensity; with duration 0, any later time gives infinity, which ends
            // the light.
            float fRatio = (fCurrent - mb_fStartTime) / mb_fDuration;
            if (fRatio < 0 || fRatio > 1)
            {
                // After this, UpdateLight returns early until EnableLight is called again.
                mb_IsLightOn = false;
                lt.enabled = false;
                return;
            }
            lt.intensity = mb_vInfo.mb_fIntensity * (1.0f - fRatio);
        }
    }
}
