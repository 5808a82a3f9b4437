/*
 * Serializable settings for one effect fired at an animation phase: attach node, mode and offset,
 * resource and stay time. The trigger flag is not serialized, and the effect ID starts invalid.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadingAnimationEventFX
{
    public float mb_fPhase;
    public bool mb_bBindToDummyNode = true;
    public string mb_vDummyNode;
    public ShadingGfx.AttachedGFXMode mb_eAttachedMode;
    public Vector3 mb_vAttachedTranslate = Vector3.zero;
    public Vector3 mb_vAttachedRotate = Vector3.zero;
    public float mb_fAttachedScale = 1;

    public string mb_vGfxResName;
    public float mb_fGfxStayTime;
    [NonSerialized]
    public bool mb_bIsTrigger;
    public int mb_iGfxID = ShadingHelper.INVALID_GFX_ID;
}
