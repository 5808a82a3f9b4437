/*
 * Drives an effect layer built from a child model. On top of the base transform animation, it
 * plays an optional animation clip at a speed taken from a curve over the phase, and tints the
 * model's materials from a colour gradient. Init must run first: it finds the model, registers the
 * clip on its Animation component, and collects per-renderer material instances from both mesh and
 * skinned mesh renderers. Deactive restores a white tint.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class ShadingGfxLayerModel : ShadingGfxLayerBase
{
    public GameObject mb_vModel;

    public AnimationClip mb_vModelAnimClip;
    public AnimationCurve mb_vAnimSpeedCurve;

    public bool mb_bUseDiffuseColorGradient;
    public Gradient mb_vDiffuseColorGradient;

    Animation mb_vModelAnimation;
    ArrayList mb_vMaterialList;
    public override void Init()
    {
        base.Init();
        // A child named "Model" replaces any model assigned in the inspector.
        Transform tfModel = transform.FindChild("Model");
        if (null != tfModel)
        {
            mb_vModel = tfModel.gameObject;
        }
        if (null != mb_vModelAnimClip && null != mb_vModel)
        {
            mb_vModelAnimation = mb_vModel.GetComponent<Animation>();
            if (null == mb_vModelAnimation)
            {
                ToolKitBaseDebugManager.LogError("特效层无法找到动画组件" + transform.name);
                // Returning here leaves the material list unset on a first Init, so later tint
                // calls return without effect.
                return;
            }
            mb_vModelAnimation.playAutomatically = false;
            // Playback is driven by name from _updateAnim, so the clip is registered under
            // "ModelAnim" with automatic play turned off.
            mb_vModelAnimation.AddClip(mb_vModelAnimClip, "ModelAnim");
            mb_vModelAnimation.enabled = true;
        }
        else
        {
            mb_vModelAnimation = null;
        }

        mb_vMaterialList = new ArrayList();

        {
            MeshRenderer[] renderArray = mb_vModel.GetComponentsInChildren<MeshRenderer>();
            for (int index = 0, count = renderArray.Length; index < count; index++)
            {
                MeshRenderer render = renderArray[index];
                if (null == render)
                {
                    continue;
                }

                render.castShadows = false;
                render.receiveShadows = false;
                if (null != render.sharedMaterial && render.sharedMaterial.HasProperty("_DiffuseColor"))
                {
                    // 为了安全这里用个material，不要改sharedMaterial
                    mb_vMaterialList.Add(render.material);
                }
            }
        }

        {
            SkinnedMeshRenderer[] renderArray = mb_vModel.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int index = 0, count = renderArray.Length; index < count; index++)
            {
                SkinnedMeshRenderer render = renderArray[index];
                if (null == render)
                {
                    continue;
                }

                render.castShadows = false;
                render.receiveShadows = false;
                if (null != render.sharedMaterial && render.sharedMaterial.HasProperty("_DiffuseColor"))
                {
                    // 为了安全这里用个material，不要改sharedMaterial
                    mb_vMaterialList.Add(render.material);
                }
            }
        }

        // An optional ShadingModel on the model is initialised after the materials have been
        // collected.
        ShadingModel shadingModel = mb_vModel.GetComponent<ShadingModel>();
        if (null != shadingModel)
        {
            shadingModel.Init();
        }
    }

    /// <summary>
    /// 激活
    /// </summary>
    public override void Active()
    {
        base.Active();
    }

    /// <summary>
    /// 失效
    /// </summary>
    public override void Deactive()
    {
        base.Deactive();
        _setMaterailColor(Color.white);
    }

    /// <summary>
    /// 播放不同
    /// </summary>
    public override bool Play(float fDeltaTime)
    {
        bool bTimeValid = base.Play(fDeltaTime);
        if (!bTimeValid)
            return false;

        //更新动画
        _updateAnim(fDeltaTime);

        _updateDiffuseColor();
        return true;
    }

    void ResourceCollect(Renderer render)
    {
    }

    void _updateAnim(float fDeltaTime)
    {
        if (null != mb_vModelAnimation)
        {
            AnimationState animSt = mb_vModelAnimation.animation["ModelAnim"];
            float fModelAnimSpeed = 1.0f;
            // Without a curve of at least two keys, the clip plays at speed 1; the speed is
            // re-evaluated from the phase on every successful Play.
            if (mb_vAnimSpeedCurve != null && mb_vAnimSpeedCurve.length > 1)
            {
                fModelAnimSpeed = mb_vAnimSpeedCurve.Evaluate(mb_fPhase);
            }
            animSt.speed = fModelAnimSpeed;
            mb_vModelAnimation.Play("ModelAnim");
        }
    }

    void _updateDiffuseColor()
    {
        // With the gradient off, no colour is written during play, so the materials keep whatever
        // Init or Deactive left.
        if (!mb_bUseDiffuseColorGradient)
            return;

        Color vDiffuseColor = mb_vDiffuseColorGradient.Evaluate(mb_fPhase);
        _setMaterailColor(vDiffuseColor);
    }

    void _setMaterailColor(Color diffuseColor)
    {
        // Returns without effect when Init has not built the list or when no model was found.
        if (null == mb_vModel || mb_vMaterialList == null)
        {
            return;
        }
        for (int index = 0, count = mb_vMaterialList.Count; index < count; index++)
        {
            Material m = mb_vMaterialList[index] as Material;
            if (null != m)
            {
                m.SetColor("_DiffuseColor", diffuseColor);
            }
        }
    }
}
