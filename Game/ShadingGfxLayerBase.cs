/*
 * Drives one layer of a timed effect by turning an elapsed time into a phase between 0 and 1, then
 * using that phase to sample animation curves for offset, rotation and scale relative to the
 * transform captured at Init. Init must run first, because it captures the start pose and computes
 * the inverse lifetime. Active resets the phase and loop count before a run. Play is then called
 * with a growing time value and returns false while that time is before the window, or after it
 * when looping is off. Deactive puts the captured pose back, and subclasses extend Play and reuse
 * mb_fPhase to drive their own effects.
 */
using UnityEngine;

public class ShadingGfxLayerBase : MonoBehaviour
{
    public bool mb_bForceFaceCamera;
    public AnimationCurve mb_vTranslateAnimCurve_PosX;
    public AnimationCurve mb_vTranslateAnimCurve_PosY;
    public AnimationCurve mb_vTranslateAnimCurve_PosZ;
    public AnimationCurve mb_vRotAnimCurve_RotX;
    public AnimationCurve mb_vRotAnimCurve_RotY;
    public AnimationCurve mb_vRotAnimCurve_RotZ;
    public AnimationCurve mb_vScaleAnimCurve_ScaleX;
    public AnimationCurve mb_vScaleAnimCurve_ScaleY;
    public AnimationCurve mb_vScaleAnimCurve_ScaleZ;

    public bool mb_bTranslateEnabled;
    public bool mb_bRotationEnabled;
    public bool mb_bScaleEnabled;

    /// <summary>
    /// The active window runs from mb_fStarTime to mb_fEndTime, in the same units as the time
    /// passed to Play; Init rejects any window shorter than 0.0001.
    /// </summary>
    public float mb_fStarTime;
    public float mb_fEndTime = 1.0f;
    public bool mb_bLoop;
    public bool mb_bUniformScale = true;

    /// <summary>
    /// Number of completed loops; _udpatePlayTime subtracts it so that each new loop starts the
    /// phase again near 0.
    /// </summary>
    int mb_iLoopedCount;
    /// <summary>
    /// Normalised position inside the window, 0 at the start time and 1 at the end; subclasses
    /// sample their own curves and gradients with it.
    /// </summary>
    public float mb_fPhase;
    float mb_fLifeTime;
    float mb_fInvLifeTime;
    protected float mb_fLastPlayTime;
    Vector3 mb_vInitPos;
    Quaternion mb_vInitRot;
    Vector3 mb_vInitScale;

    bool mb_bInit = false;
    /// <summary>
    /// 具体初始化放在继承的类里面
    /// </summary>
    public virtual void Init()
    {
        mb_fLifeTime = mb_fEndTime - mb_fStarTime;
        // On this early return the inverse lifetime keeps its previous value, which is 0 on a
        // first Init, so _udpatePlayTime then computes a phase of 0 and Play returns false.
        if (mb_fLifeTime < 0.0001f)
        {
            ToolKitBaseDebugManager.LogError("特效层时间配置错误" + transform.name);
            return;
        }

        mb_fInvLifeTime = 1.0f / mb_fLifeTime;

        mb_fLastPlayTime = 0.0f;

        mb_vInitPos = transform.localPosition;
        mb_vInitRot = transform.localRotation;
        mb_vInitScale = transform.localScale;
        // A layer that starts later is hidden here, and Play shows it again once the time reaches
        // its window.
        if (mb_fStarTime > 0.0f)
        {
            transform.gameObject.SetActive(false);
        }
        else
        {
            transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 激活
    /// </summary>
    public virtual void Active()
    {
        // Needed before replaying from time zero, since a leftover loop count would be subtracted
        // from the new phase.
        mb_fPhase = 0.0f;
        mb_iLoopedCount = 0;
    }

    /// <summary>
    /// 失效
    /// </summary>
    public virtual void Deactive()
    {
        transform.localPosition = mb_vInitPos;
        transform.localRotation = mb_vInitRot;
        transform.localScale = mb_vInitScale;
    }

    /// <summary>
    /// 播放不同
    /// </summary>
    public virtual bool Play(float fDeltaTime)
    {
        // The argument is used as a time measured from the same origin as mb_fStarTime, not as a
        // per-frame step.
        mb_fLastPlayTime = fDeltaTime;
        bool bTimeValid = _udpatePlayTime(fDeltaTime);
        if (!bTimeValid)
            return false;

        if (!transform.gameObject.activeInHierarchy)
        {
            transform.gameObject.SetActive(true);
        }

        // Facing runs before rotation so that the Y-curve spin in _updateRotate is applied on top
        // of the orientation just aimed at the camera.
        if (mb_bForceFaceCamera)
        {
            _faceCamera();
        }

        if (mb_bTranslateEnabled)
        {
            _updateTranslate();
        }

        if (mb_bRotationEnabled)
        {
            _updateRotate();
        }

        if (mb_bScaleEnabled)
        {
            _updateScale();
        }
        return true;
    }

    void _faceCamera()
    {
        Camera vCamMain = Camera.main;
        // Points the local Y axis at the main camera, so a flat mesh lying in its XZ plane shows
        // its face to the camera.
        transform.up = vCamMain.transform.position - transform.position;
    }

    bool _udpatePlayTime(float fDeltaTime)
    {
        // Example: start 1 and end 3 give an inverse lifetime of 0.5. With no loops, time 2 gives
        // phase 0.5 and time 3.2 gives 1.1; with looping on, that sets the phase to 0 and the
        // count to 1, so time 3.4 then gives 1.2 - 1 = 0.2. Each call raises the count by at most
        // one.
        mb_fPhase = (fDeltaTime - mb_fStarTime) * mb_fInvLifeTime - mb_iLoopedCount;
        if (mb_fPhase <= 0.0f)
        {
            mb_fPhase = 0.0f;
            return false;
        }

        if (mb_fPhase >= 1.0f)
        {
            if (!mb_bLoop)
            {
                mb_fPhase = 1.0f;
                return false;
            }
            mb_fPhase = 0.0f;
            ++mb_iLoopedCount;
        }
        return true;
    }

    void _updateTranslate()
    {
        if (!mb_bTranslateEnabled)
            return;
        // An axis without a curve of at least two keys gets zero offset and stays at its initial
        // position; a single-key curve is ignored here, as in the other curve checks.
        Vector3 vOffset = new Vector3();
        //更新特效的位移
        if (mb_vTranslateAnimCurve_PosX != null && mb_vTranslateAnimCurve_PosX.length > 1)
        {
            vOffset.x = mb_vTranslateAnimCurve_PosX.Evaluate(mb_fPhase);
        }

        if (mb_vTranslateAnimCurve_PosY != null && mb_vTranslateAnimCurve_PosY.length > 1)
        {
            vOffset.y = mb_vTranslateAnimCurve_PosY.Evaluate(mb_fPhase);
        }

        if (mb_vTranslateAnimCurve_PosZ != null && mb_vTranslateAnimCurve_PosZ.length > 1)
        {
            vOffset.z = mb_vTranslateAnimCurve_PosZ.Evaluate(mb_fPhase);
        }
        transform.localPosition = mb_vInitPos + vOffset;
    }

    void _updateRotate()
    {
        if (!mb_bRotationEnabled)
            return;
        //更新旋转
        if (mb_bForceFaceCamera)
        {
            //开启了朝向摄像机后，只会绕Y轴转能转
            if (mb_vRotAnimCurve_RotY != null && mb_vRotAnimCurve_RotY.length > 1)
            {
                float fRotY = mb_vRotAnimCurve_RotY.Evaluate(mb_fPhase);
                Quaternion qRotY = Quaternion.Euler(0, fRotY, 0);
                // Post-multiplying adds to the rotation that _faceCamera set this frame, turning
                // the layer about its own Y axis by the curve value in degrees.
                transform.localRotation = transform.localRotation * qRotY;
            }
        }
        else
        {
            Vector3 rotAxis = new Vector3();
            if (mb_vRotAnimCurve_RotX != null && mb_vRotAnimCurve_RotX.length > 1)
            {
                rotAxis.x = mb_vRotAnimCurve_RotX.Evaluate(mb_fPhase);
            }
            if (mb_vRotAnimCurve_RotY != null && mb_vRotAnimCurve_RotY.length > 1)
            {
                rotAxis.y = mb_vRotAnimCurve_RotY.Evaluate(mb_fPhase);
            }
            if (mb_vRotAnimCurve_RotZ != null && mb_vRotAnimCurve_RotZ.length > 1)
            {
                rotAxis.z = mb_vRotAnimCurve_RotZ.Evaluate(mb_fPhase);
            }

            // Euler angles in degrees are applied in parent space on top of the initial rotation,
            // so the result depends only on the phase and does not build up across frames.
            Quaternion rotDelta = Quaternion.Euler(rotAxis);
            transform.localRotation = rotDelta * mb_vInitRot;
        }
    }

    void _updateScale()
    {
        if (!mb_bScaleEnabled)
            return;

        //更新缩放
        if (mb_bUniformScale)
        {
            // With uniform scale only the X curve is used; if that curve is missing, the scale is
            // left as it is rather than reset.
            if (mb_vScaleAnimCurve_ScaleX != null && mb_vScaleAnimCurve_ScaleX.length > 1)
            {
                float fDeltaScale = mb_vScaleAnimCurve_ScaleX.Evaluate(mb_fPhase);

                transform.localScale = fDeltaScale * mb_vInitScale;
            }
        }
        else
        {
            // Axes without a curve keep a factor of 1; for example, initial scale (2,2,2) with an
            // X curve value of 0.5 gives (1,2,2).
            Vector3 vDeltaScale = new Vector3(1.0f, 1.0f, 1.0f);
            if (mb_vScaleAnimCurve_ScaleX != null && mb_vScaleAnimCurve_ScaleX.length > 1)
            {
                vDeltaScale.x = mb_vScaleAnimCurve_ScaleX.Evaluate(mb_fPhase);
            }
            if (mb_vScaleAnimCurve_ScaleY != null && mb_vScaleAnimCurve_ScaleY.length > 1)
            {
                vDeltaScale.y = mb_vScaleAnimCurve_ScaleY.Evaluate(mb_fPhase);
            }
            if (mb_vScaleAnimCurve_ScaleZ != null && mb_vScaleAnimCurve_ScaleZ.length > 1)
            {
                vDeltaScale.z = mb_vScaleAnimCurve_ScaleZ.Evaluate(mb_fPhase);
            }
            vDeltaScale.x *= mb_vInitScale.x;
            vDeltaScale.y *= mb_vInitScale.y;
            vDeltaScale.z *= mb_vInitScale.z;

            transform.localScale = vDeltaScale;
        }
    }
}
