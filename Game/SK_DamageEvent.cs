/*
 * Skill event subclass that declares only the normal and critical hit result codes.
 */
using UnityEngine;

class SK_DamageEvent : SkillEventBase
{
    public enum HitResultType
    {
        SDR_NORMAL_HIT = 1,
        SDR_CRITICAL_HIT = 2,
    }

}
