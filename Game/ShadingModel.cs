/*
 * Drives the look of one Unity character model: a table of shading animations keyed by
 * AnimationType, pooled dynamic light objects, attached effect objects, and material effects
 * (additive color flash, rim light, ghost). Init must run first. It builds the animation map from
 * the serialized list and spawns lights when playing. It also copies each renderer material that
 * has _AdditionColor into an exclusive list, so later effect changes touch only this model's
 * copies. Each frame, UpdateEffect advances the additive color, the lights and the rim light from
 * one process time, while the mb_ShadingOpt bit mask picks the shader keywords whenever a
 * material's keywords are rewritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadingModel : MonoBehaviour
{
    public enum AnimationType
    {
        IDLE,
        PREBORN,
        BORN,
        MOVE,
        ATTACK,
        SKILL_1,
        SKILL_2,
        SKILL_3,
        SKILL_4,
        DIZZY,
        PUNCH_DOWN,
        CLIMB_UP,
        DEAD,
        /// <summary>
        /// Also serves as the "nothing playing" value that mb_eCurrentPlayAnimationType starts
        /// with.
        /// </summary>
        ANIM_MAX,
    }

    /// <summary>
    /// Bit flags combined in mb_ShadingOpt: SPECIFIC_SHADING is 1 and GHOST is 8, so a mask of 9
    /// turns both keywords on.
    /// </summary>
    public enum SHADING_OPTION
    {
        SPECIFIC_SHADING = 0x1 << 0,
        GHOST = 0x1 << 3,
    }

    /// <summary>
    /// Bit mask of SHADING_OPTION values; EnableGhostEffect and DisableGhostEffect change it at
    /// runtime.
    /// </summary>
    public int mb_ShadingOpt = 0;
    /// <summary>
    /// Copied into material properties by UpdateMatShading only while the SPECIFIC_SHADING bit is
    /// set.
    /// </summary>
    public ShadingInfo mb_vSpecificShading;

    /// <summary>
    /// Additive color flash: the gradient is evaluated from the start time across a lifetime of
    /// step time times loop count.
    /// </summary>
    protected bool mb_bInAdditiveColorAnim = false;
    protected Gradient mb_vAdditiveColorAnim;
    protected float mb_fStartAdditiveColorTime = 0.0f;
    protected float mb_fAddiveiColorLiftTime = 0.0f;

    /// <summary>
    /// Rim light state; the last-time field is a duration, and the effect ends once
    /// elapsed/duration leaves the range 0 to 1.
    /// </summary>
    protected bool mb_bRimLightEnable = false;
    protected float mb_fRimLightStartTime = 0.0f;
    protected float mb_fRimLightLastTime = 0.0f;
    protected Color mb_vRimColor;
    protected float mb_fRimPower = 0.0f;
    protected float mb_fRimIntensity = 0.0f;

    protected bool mb_bGhostEnable = false;
    protected float mb_fGhostStartTime = 0.0f;
    protected float mb_fGhostLastTime = 0.0f;
    protected Color mb_vGhostColor;
    protected float mb_fGhostConfigPower = 0.0f;
    protected float mb_fGhostIntensity = 0.0f;

    public delegate void AnimTranslate(Vector3d vTranslate);
    public AnimTranslate mb_vAnimTranslateCallBack;

    /// <summary>
    /// Invoked by PlayAnimation when a new animation starts or play is forced, with that
    /// animation's free-move flag.
    /// </summary>
    public delegate void BeginPlayAnim(bool bFreeMove);
    public BeginPlayAnim mb_vBeginPlayAnimCallBack;

    /// <summary>
    /// Invoked by ClearAnimation just before the animation is cleared.
    /// </summary>
    public delegate void EndPlayAnim();
    public EndPlayAnim mb_vEndPlayAnimCallBack;

    /// <summary>
    /// Per-instance material copies made by CloneMaterial; created and filled only when Init runs
    /// while the application is playing.
    /// </summary>
    protected List<Material> mb_vExclusiveMaterialList;
    /// <summary>
    /// IDs of effects attached through AttachGfxByAnimation since the current animation began;
    /// cleared when another animation starts, and used to pass on play speed.
    /// </summary>
    protected List<int> mb_vCurrentAnimationAttachedGfxIDList;
    public Fix64 mb_fCurrentAnimationPlaySpeed;

    public List<ShadingAnimation> mb_vAnimationList = new List<ShadingAnimation>();
    /// <summary>
    /// Built from mb_vAnimationList by Init. PlayAnimation, ContainAnimation and ClearAnimation
    /// read this map, whereas HaveAnimationType, GetAnimation and RemoveAnimation scan the list, so
    /// the two can differ until Init runs again.
    /// </summary>
    protected Hashtable mb_vAnimationMap = new Hashtable();
    protected AnimationType mb_eCurrentPlayAnimationType = AnimationType.ANIM_MAX;

    public List<ShadingLightInfo> mb_vLightList = new List<ShadingLightInfo>();
    /// <summary>
    /// Light ID to pooled light GameObject, filled by InstanceDynamicLights.
    /// </summary>
    public Hashtable mb_vLightMap = new Hashtable();

    public GameObject mb_vObstacleNode;
    public List<GameObject> mb_vLightNodeList;
    public Transform mb_vDefaultBind;
    /// <summary>
    /// Set at runtime and used by AttachGfx to lift effects bound to the top bone.
    /// </summary>
    [NonSerialized]
    public float mb_fModelHeight;
    public GameObject mb_vHostRootNode;

    public void Init()
    {
        // Cleared first so a repeated Init does not hit existing keys; Hashtable.Add throws on a
        // duplicate key, so the list may hold each AnimationType only once.
        mb_vAnimationMap.Clear();
        int iAnimationListLen = mb_vAnimationList.Count;
        for (int i = 0; i < iAnimationListLen; ++i)
        {
            ShadingAnimation vAnimation = mb_vAnimationList[i];
            mb_vAnimationMap.Add(vAnimation.mb_eAnimationType, vAnimation);
        }

        // Lights and material copies are only made in play mode, which keeps edit-mode calls from
        // spawning pooled objects or cloning assets.
        if (Application.isPlaying)
            InstanceDynamicLights();

        foreach (DictionaryEntry item in mb_vAnimationMap)
        {
            ShadingAnimation vAnimation = item.Value as ShadingAnimation;
            if (null == vAnimation) continue;
            vAnimation.Init(transform);
        }

        mb_vAnimTranslateCallBack = null;

        if (Application.isPlaying)
        {
            // A fresh list on each Init; copies made by an earlier Init are no longer tracked
            // here.
            mb_vExclusiveMaterialList = new List<Material>();
            UpdateExclusiveMaterialList();
        }

        mb_bInAdditiveColorAnim = false;
        mb_vAdditiveColorAnim = new Gradient();
        mb_fStartAdditiveColorTime = 0.0f;
        mb_fAddiveiColorLiftTime = 0.0f;

        mb_vCurrentAnimationAttachedGfxIDList = new List<int>();
        mb_fCurrentAnimationPlaySpeed = Fix64.Zero;

        // GameObject.Find searches the whole scene by name; when nothing is found, mb_vDefaultBind
        // keeps its previous value.
        GameObject vGfxNode = GameObject.Find("GfxNode");
        if (null != vGfxNode)
        {
            mb_vDefaultBind = vGfxNode.transform;
        }
    }

    /// <summary>
    /// Works on the skinned renderers' shared material assets directly, not on the exclusive
    /// copies, so every object sharing those assets is affected.
    /// </summary>
    public void InitShadingOpts()
    {
        Renderer[] vRenders = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (vRenders == null)
        {
            return;
        }

        int iRenderCount = vRenders.Length;
        for (int i = 0; i < iRenderCount; ++i)
        {
            Renderer vRender = vRenders[i];
            if (null == vRender)
                continue;

            Material material = vRender.sharedMaterial;
            // Keywords are wiped first so that only the keywords enabled below remain.
            ResetMatShading(material);

            if (null != material)
            {
                if ((mb_ShadingOpt & (int)SHADING_OPTION.SPECIFIC_SHADING) != 0)
                    material.EnableKeyword("SPECIFIC_SHADE_ON");
                if ((mb_ShadingOpt & (int)SHADING_OPTION.GHOST) != 0)
                    material.EnableKeyword("GHOST_ON");
            }
        }
    }

    /// <summary>
    /// 重置所有渲染数据
    /// </summary>
    protected void ResetMatShading(Material mat)
    {
        if (null == mat)
        {
            return;
        }

        // Replaces the whole keyword array, dropping every keyword enabled before.
        mat.shaderKeywords = new string[1] { string.Empty };
    }

    public void UpdateMatOpt(Material mat)
    {
        if (null == mat)
        {
            return;
        }

        // Writes exactly one ON or OFF keyword per option; for example mask 8 gives
        // SPECIFIC_SHADE_OFF and GHOST_ON, and any other keywords on the material are dropped.
        mat.shaderKeywords = new string[2]
            {
                (mb_ShadingOpt & (int)SHADING_OPTION.SPECIFIC_SHADING) != 0 ? "SPECIFIC_SHADE_ON" : "SPECIFIC_SHADE_OFF",
                (mb_ShadingOpt & (int)SHADING_OPTION.GHOST) != 0 ? "GHOST_ON" : "GHOST_OFF"
            };
    }

    public void UpdateMatShading(Material mat)
    {
        if (null == mat)
        {
            return;
        }

        // Keywords are set before the color values, so the values below go in with the matching
        // variant already selected.
        UpdateMatOpt(mat);

        if ((mb_ShadingOpt & (int)SHADING_OPTION.SPECIFIC_SHADING) != 0)
        {
            mat.SetColor("_MainCol", mb_vSpecificShading.mb_vMainCol);
            // The shader's "Global" properties take the ambient color and weight.
            mat.SetColor("_GlobalCol", mb_vSpecificShading.mb_vAmbientCol);
            mat.SetColor("_FillCol", mb_vSpecificShading.mb_vFillCol);

            mat.SetFloat("_MainIntensity", mb_vSpecificShading.mb_fMainWeight);
            mat.SetFloat("_GlobalIntensity", mb_vSpecificShading.mb_fAmbientWeight);
            mat.SetFloat("_FillIntensity", mb_vSpecificShading.mb_fFillWeight);
            mat.SetFloat("_NativeIntensity", mb_vSpecificShading.mb_fNativeWeight);
        }
    }

    /// <summary>
    /// 初始化动态光影
    /// </summary>
    public void InstanceDynamicLights()
    {
        // With dynamic lights switched off nothing is spawned, so EnableDynamicLight later finds
        // no entry and returns.
        if (!ShadingSceneManager.Instance.mb_bDynamicLightsEnable)
            return;

        int iLightCount = mb_vLightList.Count;
        for (int i = 0; i < iLightCount; ++i)
        {
            ShadingLightInfo vLightInfo = mb_vLightList[i];
            // The Hashtable indexer yields null for a missing key, so only lights not yet spawned
            // are created and repeated calls add nothing twice.
            if (mb_vLightMap[vLightInfo.mb_vId] != null)
                continue;

            GameObject vLightObj = InitLight(vLightInfo);
            if (vLightObj != null)
            {
                mb_vLightMap.Add(vLightInfo.mb_vId, vLightObj);
            }
        }
    }

    /// <summary>
    /// Linear scan of the serialized list; returns the first match or null.
    /// </summary>
    public ShadingLightInfo FindLightById(int id)
    {
        foreach (ShadingLightInfo info in mb_vLightList)
        {
            if (info.mb_vId == id)
                return info;
        }
        return null;
    }

    /// <summary>
    /// Returns null when the attach node is not found by a recursive name search or when no pool
    /// manager exists; otherwise allocates a "LightSrc" prefab and binds its ShadingLightStatus to
    /// that node.
    /// </summary>
    public GameObject InitLight(ShadingLightInfo vLightInfo)
    {
        GameObject vLightObj = null;

        Transform vAttachNode = ToolKitBaseHelper.FindChildRecursive(this.transform, vLightInfo.mb_strAttachNode);
        if (null == vAttachNode)
            return vLightObj;

        ToolKitBasePrefabPoolManager vPoolMgr = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPoolMgr)
            return vLightObj;
        vLightObj = vPoolMgr.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "LightSrc", null) as GameObject;

        ShadingLightStatus vLightStatus = vLightObj.GetComponent<ShadingLightStatus>();
        vLightStatus.Init(vLightInfo, vAttachNode, -1);

        return vLightObj;
    }

    public void EnableDynamicLight(int iId, float fDuration)
    {
        // Zero or negative durations and unknown IDs are ignored; the start time is taken from the
        // process clock so the light's UpdateLight can measure elapsed time.
        if (fDuration <= 0.0f)
            return;

        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        GameObject vLightObj = mb_vLightMap[iId] as GameObject;
        if (vLightObj == null)
            return;

        ShadingLightStatus vLightStatus = vLightObj.GetComponent<ShadingLightStatus>();
        vLightStatus.EnableLight(fCurrentTime, fDuration);
    }

    public void UpdateDynamicLights(float fCurrentTime)
    {
        foreach (DictionaryEntry item in mb_vLightMap)
        {
            GameObject vLightObj = item.Value as GameObject;

            ShadingLightStatus vLightStatus = vLightObj.GetComponent<ShadingLightStatus>();
            if (vLightStatus == null)
                continue;

            vLightStatus.UpdateLight(fCurrentTime);
        }
    }

    /// <summary>
    /// Orders animations by ascending AnimationType value for Build.
    /// </summary>
    private int _animationCompare(ShadingAnimation r1, ShadingAnimation r2)
    {
        if (r1.mb_eAnimationType < r2.mb_eAnimationType)
            return -1;
        return 1;
    }

    /// <summary>
    /// Orders light infos by ascending ID for Build.
    /// </summary>
    private int _lightCompare(ShadingLightInfo r1, ShadingLightInfo r2)
    {
        if (r1.mb_vId < r2.mb_vId)
            return -1;
        return 1;
    }

    /// <summary>
    /// Sorts the serialized lists only; the maps are not rebuilt, so Init must run afterwards for
    /// the new order to reach them.
    /// </summary>
    public void Build()
    {
        mb_vAnimationList.Sort(_animationCompare);
        mb_vLightList.Sort(_lightCompare);
        Animation vAnimation = GetComponent<Animation>();
    }

    /// <summary>
    /// All three effects read the same time value, so one frame uses one clock.
    /// </summary>
    public void UpdateEffect(float fCurrentTime)
    {
        _updateAdditiveColor(fCurrentTime);
        UpdateDynamicLights(fCurrentTime);
        UpdateRimLight(fCurrentTime);
    }

    /// <summary>
    /// Scans the list rather than the map, so it reflects RemoveAnimation before Init runs again.
    /// </summary>
    public bool HaveAnimationType(AnimationType eAnimationType)
    {
        int iCount = mb_vAnimationList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            ShadingAnimation vAnimation = mb_vAnimationList[i];
            if (vAnimation.mb_eAnimationType == eAnimationType)
            {
                return true;
            }
        }
        return false;
    }

    public ShadingAnimation GetAnimation(AnimationType eAnimationType)
    {
        int iCount = mb_vAnimationList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            ShadingAnimation vAnimation = mb_vAnimationList[i];
            if (vAnimation.mb_eAnimationType == eAnimationType)
            {
                return vAnimation;
            }
        }
        return null;
    }

    public void RemoveAnimation(AnimationType eAnimationType)
    {
        // Removes only the first match; the break matters because the list shrinks while the
        // loop's count stays fixed. The animation map is left unchanged.
        int iCount = mb_vAnimationList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            ShadingAnimation vAnimation = mb_vAnimationList[i];
            if (vAnimation.mb_eAnimationType == eAnimationType)
            {
                mb_vAnimationList.Remove(vAnimation);
                break;
            }
        }
    }

    public void RemoveLight(int iLightId)
    {
        // Removes only the serialized info; a light already spawned stays in mb_vLightMap.
        int iCount = mb_vLightList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            ShadingLightInfo vLight = mb_vLightList[i];
            if (vLight.mb_vId == iLightId)
            {
                mb_vLightList.Remove(vLight);
                break;
            }
        }
    }

    public void ClearRuntime()
    {
        int iCount = mb_vAnimationList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            ShadingAnimation vAnimation = mb_vAnimationList[i];
            vAnimation.ClearRuntimeClip();
        }
    }

    /// <summary>
    /// When the type changes or bForce is set, the animation is reset, the begin callback fires and
    /// tracked effect IDs are dropped. Replaying the same type without force only calls Play again,
    /// keeping earlier effects tracked. BORN also asks Play to reset direction.
    /// </summary>
    public void PlayAnimation(AnimationType eAnimationType, Fix64 fSpeed, bool bLoop, bool bForce)
    {
        ShadingAnimation vAnimation = mb_vAnimationMap[eAnimationType] as ShadingAnimation;
        if (vAnimation == null)
            return;

        bool bResetDir = false;
        if (eAnimationType == AnimationType.BORN)
            bResetDir = true;

        if (mb_eCurrentPlayAnimationType != eAnimationType || bForce)
        {
            mb_eCurrentPlayAnimationType = eAnimationType;
            vAnimation.Reset();

            if (mb_vBeginPlayAnimCallBack != null)
            {
                mb_vBeginPlayAnimCallBack(vAnimation.mb_bFreeMove);
            }

            mb_vCurrentAnimationAttachedGfxIDList.Clear();
        }

        vAnimation.Play(fSpeed, bLoop, bForce, bResetDir);
        // The speed the animation settled on after Play is stored and pushed to the tracked
        // effects, so the two stay in step.
        mb_fCurrentAnimationPlaySpeed = vAnimation.mb_fPlaySpeed;

        _updateCurrentAnimationGfxPlaySpeed((float)mb_fCurrentAnimationPlaySpeed);
    }

    public bool ContainAnimation(AnimationType eAnimationType)
    {
        return mb_vAnimationMap.ContainsKey(eAnimationType);
    }

    /// <summary>
    /// Does not change mb_eCurrentPlayAnimationType, so playing the same type again without force
    /// skips the Reset step.
    /// </summary>
    public void ClearAnimation(AnimationType eAnimationType)
    {
        ShadingAnimation vAnimation = mb_vAnimationMap[eAnimationType] as ShadingAnimation;
        if (vAnimation == null)
            return;

        if (mb_vEndPlayAnimCallBack != null)
        {
            mb_vEndPlayAnimCallBack();
        }

        vAnimation.Clear();
    }

    /// <summary>
    /// 添加特效
    /// </summary>
    public int AttachGfxByAnimation(string vResName, string vDummyNodeName, ShadingGfx.AttachedGFXMode eAttachMode, float fGfxCanStayTime, bool bBindToDummy, Vector3 vTranslate, Quaternion vRotate, float fScale, float fPlaySpeed)
    {
        // AttachGfx returns 0 on failure, so only positive IDs are tracked for speed updates.
        int iAttachedGfxId = AttachGfx(vResName, vDummyNodeName, eAttachMode, fGfxCanStayTime, bBindToDummy, vTranslate, vRotate, fScale, fPlaySpeed);
        if (iAttachedGfxId > 0)
        {
            mb_vCurrentAnimationAttachedGfxIDList.Add(iAttachedGfxId);
        }

        return iAttachedGfxId;
    }

    /// <summary>
    /// 添加特效
    /// </summary>
    public int AttachGfx(string vResName, string vDummyNodeName, ShadingGfx.AttachedGFXMode eAttachMode, float fGfxCanStayTime, bool bBindToDummy, Vector3 vTranslate, Quaternion vRotate, float fScale, float fPlaySpeed)
    {
        // Stays 0 on every early return, which callers treat as failure.
        int iAttachedGfxId = 0;

        ShadingGfxManager vShadingGfxMgr = ShadingGfxManager.Instance;
        if (null == vShadingGfxMgr)
            return iAttachedGfxId;

        GameObject vGfxObj = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, vResName, null) as GameObject;
        if (null == vGfxObj)
            return iAttachedGfxId;

        ShadingGfx vGfx = vGfxObj.GetComponent<ShadingGfx>();
        if (null == vGfx)
            return iAttachedGfxId;

        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        vGfx.Init();

        // Falls back to the model root when no child has the dummy name.
        Transform vDummyNode = ToolKitBaseHelper.FindChildRecursive(this.transform, vDummyNodeName);
        if (null == vDummyNode)
            vDummyNode = transform;

        if (bBindToDummy)
        {
            vGfx.transform.parent = vDummyNode;
            vGfx.transform.localPosition = Vector3.zero;

            //特效是顶部的，需要偏移
            if (vDummyNodeName == ShadingHelper.TOP_BONE)
            {
                // For example, with a model height of 2 the effect sits at local y 2 and is then
                // moved up by TOP_HEIGHT_OFFSET in its own space.
                vGfx.transform.localPosition = new Vector3(0.0f, mb_fModelHeight, 0.0f);
                vGfx.transform.Translate(new Vector3(0.0f, ShadingHelper.TOP_HEIGHT_OFFSET, 0.0f), Space.Self);
            }

            vGfx.transform.localRotation = Quaternion.identity;
            vGfx.transform.localScale = Vector3.one;
        }
        else
        {
            vGfx.transform.parent = mb_vDefaultBind;
            // The model's world position is written as a local position under the default bind
            // node, so the effect lands on the model only when that node has no offset, rotation
            // or scale.
            vGfx.transform.localPosition = transform.position;
            vGfx.transform.localRotation = Quaternion.identity;
            vGfx.transform.localScale = Vector3.one;
        }

        vGfx.mb_eAttachedGfxMode = eAttachMode;

        // The caller's offset, rotation and scale are applied after placement in the effect's own
        // space; in the bound case the scale multiplies the unit scale set above.
        vGfx.transform.Translate(vTranslate, Space.Self);
        vGfx.transform.Rotate(vRotate.eulerAngles, Space.Self);
        vGfx.transform.localScale *= fScale;

        vGfx.Active(fCurrentTime, 0);

        // A stay time above 0.001 registers an expiry at now plus stay, e.g. 1.5 at time 10
        // expires at 11.5; otherwise no expiry is registered.
        if (fGfxCanStayTime > 0.001f)
        {
            iAttachedGfxId = vShadingGfxMgr.RegisterActiveGfx(vGfx, true, fCurrentTime + fGfxCanStayTime, fPlaySpeed);
        }
        else
        {
            iAttachedGfxId = vShadingGfxMgr.RegisterActiveGfx(vGfx, false, 0.0f, fPlaySpeed);
        }

        return iAttachedGfxId;
    }

    public void AttachSound(string vResName, float volume, int loop, GameObject ob = null)
    {
        // Plays on the ACT_SKILL_HIGH channel; StopSound addresses that same channel without a
        // sound name.
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_HIGH, vResName, volume, loop, ob);
    }

    public void StopSound()
    {
        ToolKitBaseAudioManager.Instance.Stop(ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_HIGH);
    }

    public void EnableAdditiveColor(Color vBeginColor, Color vEndColor, int iLoopCount, float fStepTime)
    {
        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
        // Ignored while a flash is running, so a new request neither restarts nor replaces it.
        if (!mb_bInAdditiveColorAnim)
        {
            mb_bInAdditiveColorAnim = true;
            mb_fStartAdditiveColorTime = fCurrentTime;
            // For example a step of 0.2 with 3 loops gives a 0.6 lifetime, and the gradient is
            // crossed once from begin to end over it.
            mb_fAddiveiColorLiftTime = fStepTime * iLoopCount;

            GradientColorKey vBeginColorKey = new GradientColorKey(vBeginColor, 0.0f);
            GradientColorKey vEndColorKey = new GradientColorKey(vEndColor, 1.0f);
            mb_vAdditiveColorAnim.colorKeys = new GradientColorKey[2] { vBeginColorKey, vEndColorKey };
        }
    }

    public void DisableAdditiveColor()
    {
        // The next _updateAdditiveColor call then writes black to _AdditionColor.
        mb_bInAdditiveColorAnim = false;
    }

    public void EnableRimLight(Color vColor, float fPower, float fIntensity, float fLastTime)
    {
        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        mb_bRimLightEnable = true;
        mb_fRimLightStartTime = fCurrentTime;
        mb_vRimColor = vColor;
        mb_fRimPower = fPower;
        mb_fRimIntensity = fIntensity;
        mb_fRimLightLastTime = fLastTime;

        // Values are pushed at once; UpdateRimLight only ends the effect by writing a black rim
        // color.
        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            mat.SetColor("_RimLightColor", mb_vRimColor);
            mat.SetFloat("_RimLightPower", mb_fRimPower);
            mat.SetFloat("_RimLightIntensity", mb_fRimIntensity);
        }
    }

    /// <summary>
    /// From the next UpdateRimLight on, the rim color is set to black each frame.
    /// </summary>
    public void DisableRimLgiht()
    {
        mb_bRimLightEnable = false;
    }

    public void EnableGhostEffect(Color vColor, float fPower, float fIntensity, float fWeight)
    {
        // The bit must be set before UpdateMatOpt, which rewrites each copy's keywords to include
        // GHOST_ON.
        mb_ShadingOpt |= (int)SHADING_OPTION.GHOST;

        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            UpdateMatOpt(mat);

            mat.SetColor("_GhostColor", vColor);
            mat.SetFloat("_GhostConfigPower", fPower);
            mat.SetFloat("_GhostIntensity", fIntensity);
            mat.SetFloat("_GhostWeight", fWeight);
        }
    }

    /// <summary>
    /// Changes only the weight, for fading the ghost in or out without touching its other
    /// properties.
    /// </summary>
    public void UpdateGhostEffectWeight(float fWeight)
    {
        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            mat.SetFloat("_GhostWeight", fWeight);
        }
    }

    public void DisableGhostEffect()
    {
        // Clearing the bit makes UpdateMatOpt switch each copy to GHOST_OFF; ghost property values
        // are left on the materials.
        mb_ShadingOpt &= ~(int)SHADING_OPTION.GHOST;

        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            UpdateMatOpt(mat);
        }
    }

    public void UpdateExclusiveMaterialList()
    {
        // Skinned renderers come first, then plain mesh renderers, both under this transform.
        Renderer[] vRenders = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (vRenders == null)
            return;

        int iRenderCount = vRenders.Length;
        for (int i = 0; i < iRenderCount; ++i)
        {
            Renderer vRender = vRenders[i];
            if (null == vRender)
                continue;

            CloneMaterial(vRender);
        }

        vRenders = transform.GetComponentsInChildren<MeshRenderer>();
        if (vRenders == null)
            return;

        iRenderCount = vRenders.Length;
        for (int i = 0; i < iRenderCount; ++i)
        {
            Renderer vRender = vRenders[i];
            if (null == vRender)
                continue;

            CloneMaterial(vRender);
        }
    }

    protected void CloneMaterial(Renderer vRender)
    {
        // Only materials with _AdditionColor get copies. A renderer whose shared material has the
        // same name as an existing copy is pointed at that copy, so renderers sharing one material
        // share one copy.
        if (null != vRender.sharedMaterial && vRender.sharedMaterial.HasProperty("_AdditionColor"))
        {
            foreach (Material mat in mb_vExclusiveMaterialList)
            {
                if (mat.name == vRender.sharedMaterial.name)
                {
                    vRender.sharedMaterial = mat;
                    return;
                }
            }

            Material vNewMat = new Material(vRender.sharedMaterial);
            // New copies get keywords and specific shading at once, so they match mb_ShadingOpt
            // before any effect runs.
            UpdateMatShading(vNewMat);
            mb_vExclusiveMaterialList.Add(vNewMat);
            vRender.sharedMaterial = vNewMat;
        }
    }

    public void EnableObstacle(bool bEnable)
    {
        // No-op when no obstacle node is assigned.
        if (null == mb_vObstacleNode)
            return;

        mb_vObstacleNode.SetActive(bEnable);
    }

    protected void _updateAdditiveColor(float fCurrentTime)
    {
        if (mb_bInAdditiveColorAnim)
        {
            // For example start 10, lifetime 0.6 and now 10.3 give 0.5, the middle of the
            // gradient.
            float alpha = (fCurrentTime - mb_fStartAdditiveColorTime) / mb_fAddiveiColorLiftTime;
            if (alpha < 0.0f || alpha > 1.0f)
            {
                // Ending returns without writing, so black is written by the else branch on the
                // next call.
                mb_bInAdditiveColorAnim = false;
                return;
            }
            Color vColor = mb_vAdditiveColorAnim.Evaluate(alpha);
            foreach (Material mat in mb_vExclusiveMaterialList)
            {
                mat.SetColor("_AdditionColor", vColor);
            }
        }
        else
        {
            foreach (Material mat in mb_vExclusiveMaterialList)
            {
                mat.SetColor("_AdditionColor", Color.black);
            }
        }
    }

    protected void UpdateRimLight(float fCurrentTime)
    {
        if (mb_bRimLightEnable)
        {
            // A zero or negative duration keeps the rim light on with no end.
            if (mb_fRimLightLastTime <= 0.0f)
                return;

            float alpha = (fCurrentTime - mb_fRimLightStartTime) / mb_fRimLightLastTime;
            if (alpha < 0.0f || alpha > 1.0f)
            {
                mb_bRimLightEnable = false;
                // Only the color is zeroed; power and intensity stay on the materials.
                foreach (Material mat in mb_vExclusiveMaterialList)
                {
                    mat.SetColor("_RimLightColor", Color.black);
                }
            }
        }
        else
        {
            foreach (Material mat in mb_vExclusiveMaterialList)
            {
                mat.SetColor("_RimLightColor", Color.black);
            }
        }
    }

    protected void _updateCurrentAnimationGfxPlaySpeed(float fPlaySpeed)
    {
        // IDs whose effect the manager no longer finds are skipped but stay in the list.
        if (mb_vCurrentAnimationAttachedGfxIDList.Count <= 0)
            return;

        ShadingGfxManager vGfxMgr = ShadingGfxManager.Instance;

        int iAttachedGfxCount = mb_vCurrentAnimationAttachedGfxIDList.Count;
        for (int i = 0; i < iAttachedGfxCount; ++i)
        {
            int iId = mb_vCurrentAnimationAttachedGfxIDList[i];
            ShadingGfxManager.ShadingGFXAttachedData vAttachedData = vGfxMgr.FindGfxAttachedData(iId);
            if (vAttachedData != null)
            {
                vAttachedData.mb_fPlaySpeed = fPlaySpeed;
            }
        }
    }

    /// <summary>
    /// 强行清除挂载在对象身上的特效组件
    /// </summary>
    public void CleanAllBindGfx()
    {
        // Deactivates rather than destroys each ShadingGfx below the model;
        // GetComponentsInChildren without includeInactive skips ones already inactive.
        ShadingGfx[] vGfxComp = GetComponentsInChildren<ShadingGfx>();
        foreach (ShadingGfx vComp in vGfxComp)
            vComp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Context-menu action that reapplies keywords and specific shading to every exclusive copy,
    /// e.g. after editing mb_vSpecificShading in the inspector.
    /// </summary>
    [ContextMenu("Refresh Mat Shading")]
    public void ResetMatShading()
    {
        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            UpdateMatShading(mat);
        }
    }

    /// <summary>
    /// Context-menu action that logs the specific-shading properties of each exclusive copy.
    /// </summary>
    [ContextMenu("Print Mat Shading")]
    public void PrintMatShading()
    {
        foreach (Material mat in mb_vExclusiveMaterialList)
        {
            Debug.Log("_MainCol:" + mat.GetColor("_MainCol"));
            Debug.Log("_GlobalCol:" + mat.GetColor("_GlobalCol"));
            Debug.Log("_FillCol:" + mat.GetColor("_FillCol"));

            Debug.Log("_MainIntensity:" + mat.GetFloat("_MainIntensity"));
            Debug.Log("_GlobalIntensity:" + mat.GetFloat("_GlobalIntensity"));
            Debug.Log("_FillIntensity:" + mat.GetFloat("_FillIntensity"));
            Debug.Log("_NativeIntensity:" + mat.GetFloat("_NativeIntensity"));
        }
    }
}
