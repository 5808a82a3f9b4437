/*
 * Turns skill configuration text into collision shapes and per-collision effect records, gathers
 * the ids of units inside a shape placed around a base unit, and applies named effects such as
 * damage, heal, buffs, bullets, summons, triggers, sounds and stuns to those ids. Configured
 * lengths and offsets are written as integers in hundredths and converted to Fix64 with
 * Fix64.Create(n, 100); angles and a few heights are whole numbers. DoEffectOnTargets selects a
 * handler from the first token of an effect array, and each handler checks that array's length
 * before parsing the rest. Damage and heal handlers build a skill event: each target's value comes
 * from ComputeNormalEvent, is scaled by a percent, is adjusted by event listeners, and is then
 * registered with SkillEventManager. Temporary shapes are taken from and returned to
 * ToolKitBaseCacheManager, and event ids come from the static counter
 * SkillEventManager.ms_uiClientSkillEventID.
 */
using System.Collections.Generic;

using Fix64 = Pathfinding.Fix64;

public class SkillHelper
{
    public enum SkillHitResult
    {
        SHR_MISS = 0x00000000,
        SHR_NORMAL,
        SHR_CRITICAL,
    }
    public enum SkillEventDamageParameter
    {
        SEDP_DAMAGE_RESULT = 0,
        SEDP_FINAL_DAMAGE = 1,
        SEDP_CURRENT_HP = 2,
    }
    /// <summary>
    /// Read as an integer from effect field 2 by SummonEffect and TriggerEffect. SummonEffect
    /// handles ATTACKER and COLLISION, and TriggerEffect also handles TARGET and SKILL_TARGET. For
    /// any other value, both use the configured offset unchanged as a world position.
    /// </summary>
    public enum SkillRelativeLocationType
    {
        SRL_RELATIVE = 0x00000000,
        SRL_RELATIVE_ATTACKER,
        SRL_RELATIVE_TARGET,
        SRL_RELATIVE_COLLISION,
        SRL_RELATIVE_OWNER,
        SRL_RELATIVE_SKILL_TARGET,
    }

    public enum TargetType
    {
        TT_NONE = 0x00000000,
        TT_TARGET,
        TT_LOCATION,
        TT_OWNER,
        TT_ROOKIE_ATTCH,
        TT_FACE_LOCATION,
    }
    public enum SkillIndex
    {
        Skill1 = 0x00000000,
        Skill2,
        Skill3,
        Dodge,
        SpecDodge,
    }

    /// <summary>
    /// _ExecuteSkill always creates new pending entries with SPS_PENDING.
    /// </summary>
    public enum SkillPendingStatus
    {
        SPS_PENDING = 0x00000000,
        SPS_HOLDING,
    }

    public enum SecondHandType 
    { 
        SHT_LEFT = 0x00000000, 
        SHT_RIGHT 
    }

    public enum SkillAttackType
    {
        SAT_NORMAL_ATTACK = 0x00000000,
        SAT_SKILL_ATTCK,
        SAT_SKILL_PRE,
        SAT_SKILL_TARGET,
        SAT_DODGE,
        SAT_SPEC_DODGE,
    }

    public static uint SK_IMMORTAL = 1;
    public static int SkillEquipMaxCount = 5;
    public static float SkillButtonInterval = 0.2f;
    public static int InvalidSkillTypeID = -1;

    /// <summary>
    /// DoEffectOnTargets compares these names with vEffect[0]; the other handled names (DeathGFX,
    /// HitSound, Trigger, Dizzy and so on) are written there as literals.
    /// </summary>
    public static string SKILL_DAMAGE_EFFECT = "SkillDamage";
    public static string SKILL_ATTACH_BUFF_EFFECT = "AttachBuff";
    public static string SKILL_DETACH_BUFF_EFFECT = "DetachBuff";
    public static string SKILL_COLLECT_GOLD_EFFECT = "CollectGold";
    public static string SKILL_SUMMON_EFFECT = "Summon";
    public static string SKILL_FIRST_SUMMON_EFFECT = "FirstSummon";
    public static string SKILL_HEAL_EFFECT = "Heal";
    public static string SKILL_BULLET_EFFECT = "Bullet";
    public static string SKILL_ADD_FOOD_EFFECT = "AddFood";

    public static string SKILL_EVENT_PARAMETER_DAMAGE_TYPE = "Event Damage Type";
    public static string SKILL_EVENT_PARAMETER_HIT_RESULT = "Event Hit Result";
    public static string SKILL_EVENT_PARAMETER_FINAL_DAMAGE = "Event Final Damage";
    public static string SKILL_EVENT_PARAMETER_CURRENT_HP = "Event Current HP";

    public static string SKILL_EVENT_PARAMETER_RECOVERY_TYPE = "Event Recovery Type";
    public static string SKILL_EVENT_PARAMETER_RECOVERY_FINAL = "Event Recovery Final";

    /// <summary>
    /// Parameter names grouped by event kind: four for damage events and two for recovery events,
    /// in declaration order.
    /// </summary>
    public static string[] ms_kDamageEventParameter = new string[]{ SKILL_EVENT_PARAMETER_DAMAGE_TYPE, SKILL_EVENT_PARAMETER_HIT_RESULT, SKILL_EVENT_PARAMETER_FINAL_DAMAGE, SKILL_EVENT_PARAMETER_CURRENT_HP };
    public static string[] ms_kRecoveryEventParameter = new string[]{ SKILL_EVENT_PARAMETER_RECOVERY_TYPE, SKILL_EVENT_PARAMETER_RECOVERY_FINAL };

    public enum SpecialSkillTransportorType
    {
        SSTT_ATTACK = 0x00000000,
        SSTT_DEFEND,
        SSTT_ASSIST,
    }
    /// <summary>
    /// ToolKitBaseHelper.ParseParameterList splits the text into (shape name, parameters) pairs,
    /// and parameter 0 of each pair is a shape id. Shapes that share an id are collected into one
    /// list in input order, so a single id can carry several shapes. Circle, Fan and Rect are
    /// built; any other name adds nothing. An entry with the wrong parameter count is logged and
    /// skipped, while text that is not an integer makes int.Parse throw and aborts the whole parse.
    /// </summary>
    public static Dictionary<int, List<ToolKitShapeBase>> ParseCollisionShapeDescript( string vString )
    {
       Dictionary<int, List<ToolKitShapeBase>> lReturn = new Dictionary<int, List<ToolKitShapeBase>>();

        // The invalid marker yields an empty map without parsing.
        if (vString == GameControllerHelper.INVALID_STRING)
        {
            return lReturn;
        }

        List<KeyValuePair<string, string[]>> lParameterList = ToolKitBaseHelper.ParseParameterList(vString);
        foreach (KeyValuePair<string, string[]> kParameter in lParameterList)
        {
            // The shape id is parsed before the name is checked, so every entry, including one
            // with an unknown name, needs an integer first parameter.
            string lShapeName = kParameter.Key;
            string[] lShapeParameter = kParameter.Value;

            // Get Shape ID
            int lShapeID = int.Parse(lShapeParameter[0]);

            // Circle layout: id, radius, x, z, top, bottom, all in hundredths; for example, a
            // radius of 150 becomes 1.5.
            if (lShapeName == "Circle")
            {
                if (lShapeParameter.Length != 6)
                {
                    ToolKitBaseDebugManager.LogError("Skill Circle Shape Format Error " + vString);
                    continue;
                }
                ToolKitShapeCircle lCircle = new ToolKitShapeCircle();
                // Fix64.Create(n, 100) is the hundredths conversion used for every scaled field in
                // this class.
                Fix64 lRadius = Fix64.Create(int.Parse(lShapeParameter[1]), 100);
                Fix64 lPosX = Fix64.Create(int.Parse(lShapeParameter[2]), 100);
                Fix64 lPosZ = Fix64.Create(int.Parse(lShapeParameter[3]), 100);
                Fix64 lTop = Fix64.Create(int.Parse(lShapeParameter[4]), 100);
                Fix64 lBottom = Fix64.Create(int.Parse(lShapeParameter[5]), 100);
                // The shape sits on the ground plane at y = 0; vHeight stores bottom in x and top
                // in y.
                lCircle.vCenter.x = lPosX;
                lCircle.vCenter.y = Fix64.Zero;
                lCircle.vCenter.z = lPosZ;
                lCircle.fRadius = lRadius;
                lCircle.vHeight.x = lBottom;
                lCircle.vHeight.y = lTop;


                // Appends to an existing list for this id, or starts a new list for it.
                if (lReturn.ContainsKey(lShapeID) == true)
                {
                    List<ToolKitShapeBase> lShapeList = lReturn[lShapeID];
                    lShapeList.Add(lCircle);
                }
                else
                {
                    List<ToolKitShapeBase> lShapeList = new List<ToolKitShapeBase>();
                    lShapeList.Add(lCircle);
                    lReturn[lShapeID] = lShapeList;
                }
            }

            // Fan layout: id, angle, radius, Y rotation, x, z, top, bottom. The names tested are
            // distinct, so at most one of these three independent ifs runs for an entry.
            if (lShapeName == "Fan")
            {
                if (lShapeParameter.Length != 8)
                {
                    ToolKitBaseDebugManager.LogError("Skill Fan Shape Format Error " + vString);
                    continue;
                }

                ToolKitShapeFan lFan = new ToolKitShapeFan();
                // Angle and rotation are whole numbers and are not divided by 100, unlike the
                // lengths and positions.
                Fix64 lAngle = (Fix64)int.Parse(lShapeParameter[1]);
                Fix64 lRadius = Fix64.Create(int.Parse(lShapeParameter[2]), 100);
                Fix64 lRotWithY = (Fix64)(int)int.Parse(lShapeParameter[3]);
                Fix64 lPosX = Fix64.Create(int.Parse(lShapeParameter[4]), 100);
                Fix64 lPosZ = Fix64.Create(int.Parse(lShapeParameter[5]), 100);
                Fix64 lTop = Fix64.Create(int.Parse(lShapeParameter[6]), 100);
                Fix64 lBottom = Fix64.Create(int.Parse(lShapeParameter[7]), 100);
                lFan.vCenter.x = lPosX;
                lFan.vCenter.y = Fix64.Zero;
                lFan.vCenter.z = lPosZ;
                lFan.fRadius = lRadius;
                lFan.fAngle = lAngle;
                lFan.fRotWithY = lRotWithY;
                lFan.vHeight.x = lBottom;
                lFan.vHeight.y = lTop;



                if (lReturn.ContainsKey(lShapeID) == true)
                {
                    List<ToolKitShapeBase> lShapeList = lReturn[lShapeID];
                    lShapeList.Add(lFan);
                }
                else
                {
                    List<ToolKitShapeBase> lShapeList = new List<ToolKitShapeBase>();
                    lShapeList.Add(lFan);
                    lReturn[lShapeID] = lShapeList;
                }
            }
            // Rect layout: id, width, length, Y rotation, x, z, top, bottom.
            if (lShapeName == "Rect")
            {
                if (lShapeParameter.Length != 8)
                {
                    ToolKitBaseDebugManager.LogError("Skill Rect Shape Format Error " + vString);
                    continue;
                }
                ToolKitShapeRect lRect = new ToolKitShapeRect();
                Fix64 lHalfWidth = Fix64.Create(int.Parse(lShapeParameter[1]), 100);
                Fix64 lHalfLength = Fix64.Create(int.Parse(lShapeParameter[2]), 100);
                Fix64 lRotWithY = (Fix64)(int)int.Parse(lShapeParameter[3]);
                Fix64 lPosX = Fix64.Create(int.Parse(lShapeParameter[4]), 100);
                Fix64 lPosZ = Fix64.Create(int.Parse(lShapeParameter[5]), 100);
                // For rectangles, top and bottom are whole numbers, not hundredths as they are for
                // circles and fans.
                Fix64 lTop = (Fix64)(int)int.Parse(lShapeParameter[6]);
                Fix64 lBottom = (Fix64)(int)int.Parse(lShapeParameter[7]);

                lRect.vBase.x = lPosX;
                lRect.vBase.y = Fix64.Zero;
                lRect.vBase.z = lPosZ;
                // The parsed values are halved before being stored as half extents; for example, a
                // width of 400 parses to 4 and is stored as 2.
                lRect.fHalfWidth = lHalfWidth * Fix64.Half;
                lRect.fHalfLength = lHalfLength * Fix64.Half;
                lRect.fRotWithY = lRotWithY;
                lRect.vHeight.x = lBottom;
                lRect.vHeight.y = lTop;

                if (lReturn.ContainsKey(lShapeID) == true)
                {
                    List<ToolKitShapeBase> lShapeList = lReturn[lShapeID];
                    lShapeList.Add(lRect);
                }
                else
                {
                    List<ToolKitShapeBase> lShapeList = new List<ToolKitShapeBase>();
                    lShapeList.Add(lRect);
                    lReturn[lShapeID] = lShapeList;
                }
            }
        }

        return lReturn;
    }

    /// <summary>
    /// Parsed behaviour of one collision: a filter id, a maximum count and the raw parameter arrays
    /// of each Effect entry. Filter and count stay 0 when the text omits them.
    /// </summary>
    public class CollisionFunc
    {
        public int m_iFilterID;
        public int m_iMaxCount;
        public List<string[]> m_vEffectList = new List<string[]>();
    }

    /// <summary>
    /// Input format is entries joined by '&amp;', each of the form "collisionId:parameters". The
    /// parameters are split into name/value pairs, and the names Filter, Count and Effect are
    /// recognised. The invalid marker returns an empty map.
    /// </summary>
    public static Dictionary<int, CollisionFunc> ParseCollisionFuncDescript( string vString )
    {
        Dictionary<int, CollisionFunc> lReturn = new Dictionary<int, CollisionFunc>();

        if (vString == GameControllerHelper.INVALID_STRING)
        {
            return lReturn;
        }

        // Splitting on '&' runs before any check, so each piece is validated and parsed on its
        // own.
        string[] lSplitWithAnd = vString.Split('&');
        foreach (string lFuncString in lSplitWithAnd)
        {
            string[] lSplit = lFuncString.Split(':');
            // A piece needs exactly one ':'; any other count is logged and that piece is skipped.
            if (lSplit.Length != 2)
            {
                ToolKitBaseDebugManager.LogError("Skill Func Format Error" + lFuncString);
                continue;
            }
            // A collision id that is not numeric makes int.Parse throw and stops the whole parse.
            int lCollisionID = int.Parse(lSplit[0]);

            CollisionFunc lNewFunc = new CollisionFunc();

            // The same pair parser used for shapes reads the part after the colon.
            List<KeyValuePair<string, string[]>> lParameterList = ToolKitBaseHelper.ParseParameterList(lSplit[1]);
            foreach (KeyValuePair<string, string[]> kParameter in lParameterList)
            {
                string lName = kParameter.Key;
                string[] lString = kParameter.Value;

                // Filter
                if (lName == "Filter")
                {
                    // Only the first value is read, and a later Filter overwrites an earlier one.
                    lNewFunc.m_iFilterID = int.Parse(lString[0]);
                }

                // Count
                if (lName == "Count")
                {
                    // Only the first value is read, and a later Count overwrites an earlier one.
                    lNewFunc.m_iMaxCount = int.Parse(lString[0]);
                }
                else if (lName == "Effect")
                {
                    // Each Effect pair appends its whole value array, so several effects are kept
                    // in the order they appear in the text.
                    lNewFunc.m_vEffectList.Add(lString);
                }
            }

            // Dictionary.Add throws ArgumentException when two pieces share a collision id.
            lReturn.Add(lCollisionID, lNewFunc);
        }

        return lReturn;
    }

    /// <summary>
    /// Adds to vShapeCollistionTargetList the ids of units that fall inside vShape once it is
    /// placed relative to vBaseObject. Afterwards, every id in vExlusiveTargetList is removed from
    /// it. Only rectangles and circles are tested; any other shape type adds nothing, but the
    /// exclusion pass still runs on the list. The template shape is never moved; a pooled copy is
    /// placed and then returned to the cache.
    /// </summary>
    public static void LockTargetInCollisionShape( List<uint> vShapeCollistionTargetList, List<uint> vExlusiveTargetList, ToolKitShapeBase vShape, LogicUnitObjectBase vBaseObject )
    {
        switch (vShape._eShapeType)
        {
            case (ShapeType.ST_RECT):
                {
                    ToolKitShapeRect lShapeRect = vShape as ToolKitShapeRect;
                    // The template is cloned into a pooled shape so that only the copy gets the
                    // world position and axis.
                    ToolKitShapeRect lNewShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_RECT) as ToolKitShapeRect;
                    lShapeRect.Clone(lNewShape);
                    lNewShape.vBase = SkillHelper.ComputeLocationLogicObject(vBaseObject, lShapeRect.vBase);
                    // The rectangle's axis is the base unit's forward direction rotated about Y by
                    // the configured angle, then normalised.
                    lNewShape.vAxis = Vector3d.RotateWithY(vBaseObject.Forward, lShapeRect.fRotWithY);
                    lNewShape.vAxis.Normalize();
                    // The rectangle test is delegated to GameControllerHelper, which fills the
                    // target list itself.
                    GameControllerHelper.LockTargetInShapeRect(lNewShape, vShapeCollistionTargetList);
                    ToolKitBaseCacheManager.Instance.DeallocShape(lNewShape);
                    break;
                }
            case (ShapeType.ST_CIRCLE):
                {
                    ToolKitShapeCircle lShapeCircle = vShape as ToolKitShapeCircle;
                    ToolKitShapeCircle lNewShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_CIRCLE) as ToolKitShapeCircle;
                    lShapeCircle.Clone(lNewShape);
                    lNewShape.vCenter = SkillHelper.ComputeLocationLogicObject(vBaseObject, lShapeCircle.vCenter);
                    // The circle is converted to the physics system's integer units. The centre is
                    // the integer vector times 10, and Fix64 lengths are multiplied by 100,
                    // truncated to int, and then multiplied by 10.
                    Vector2Int lCenter = lNewShape.vCenter.ToVector2Int() * 10;
                    // Truncation happens before the factor of 10, so anything below a hundredth is
                    // lost; for example, a radius of 1.234 becomes 123 and then 1230.
                    int lRadius = (int)(lNewShape.fRadius * 100) * 10;
                    // The height range is (top, top + bottom) in the same units; for example, top
                    // 2 and bottom 1 give (2000, 3000).
                    Vector2Int lHeight = new Vector2Int((int)(lNewShape.vHeight.y * 100) * 10, (int)((lNewShape.vHeight.y + lNewShape.vHeight.x) * 100) * 10);
                    Circle lCircle = new Circle(lCenter, lRadius, lHeight);
                    // Each narrow-phase hit is mapped to its attached unit, and the unit's id is
                    // added only if it is not already in the list.
                    List<PhysicsObject> lTargetList = PhysicsManager.Instance.GetCollisionsNarrow(lCircle);
                    for( int i = 0; i < lTargetList.Count; ++i)
                    {
                        LogicUnitObjectBase lTargetObject = lTargetList[i].GetAttached<LogicUnitObjectBase>();
                        if (vShapeCollistionTargetList.Contains(lTargetObject.mb_uiID) == false)
                        {
                            vShapeCollistionTargetList.Add(lTargetObject.mb_uiID);
                        }
                    }
                    
                    // The pooled copy is returned only after the query has finished with it.
                    ToolKitBaseCacheManager.Instance.DeallocShape(lNewShape);
                    break;
                }
        }

        // Remove Exlusive Object
        for (int i = vExlusiveTargetList.Count, j = 0; j < i; ++j)
        {
            // The count is captured once because the exclusive list itself is not modified.
            // List.Remove drops a single occurrence of each excluded id.
            uint lExlusiveTargetID = vExlusiveTargetList[j];
            if (vShapeCollistionTargetList.Contains(lExlusiveTargetID) == true)
            {
                vShapeCollistionTargetList.Remove(lExlusiveTargetID);
            }
        }
    }


    /// <summary>
    /// Damage and heal share _ComputeEvent and differ only in the event type passed to listeners.
    /// </summary>
    private static void _ComputeDamage( uint uiEventSrcActiveObjectID, List<uint> vEventDesActiveObjectIDList, int iDamageBase, List<int> vEventDesActiveObjectDamage )
    {
        _ComputeEvent(uiEventSrcActiveObjectID, vEventDesActiveObjectIDList, iDamageBase, vEventDesActiveObjectDamage, SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE);
    }
    private static void _ComputeHeal(uint uiEventSrcActiveObjectID, List<uint> vEventDesActiveObjectIDList, int iHealBase, List<int> vEventDesActiveObjectHeal)
    {
        _ComputeEvent(uiEventSrcActiveObjectID, vEventDesActiveObjectIDList, iHealBase, vEventDesActiveObjectHeal, SkillEventBase.SkillEventType.SETE_SKILL_HEAL);
    }
    /// <summary>
    /// For each target id in order, appends one computed value to vEventDesActiveObjectBase. A
    /// target that is missing, is not an ActiveObjectBase, is dead, or has the ignore-event flag
    /// adds no entry, so the output holds one value per accepted target.
    /// </summary>
    private static void _ComputeEvent( uint uiEventSrcActiveObjectID, List<uint> vEventDesActiveObjectIDList,  int iEventBase, List<int> vEventDesActiveObjectBase, SkillEventBase.SkillEventType eEventType)
    {
        WorldManager lWorldManager = WorldManager.Instance;

        // If the source unit no longer exists, nothing is appended for any target.
        LogicUnitObjectBase lAttacker = WorldManager.Instance.FindLogicObject(uiEventSrcActiveObjectID);
        if (null == lAttacker)
        {
            return;
        }

        for (int i = 0; i < vEventDesActiveObjectIDList.Count; ++i)
        {
            uint lTargetID = vEventDesActiveObjectIDList[i];
            LogicUnitObjectBase lTargetBase = lWorldManager.FindLogicObject(lTargetID);
            if (null == lTargetBase)
            {
                continue;
            }
            ActiveObjectBase lActiveObjectTarget = lTargetBase as ActiveObjectBase;
            if (null == lActiveObjectTarget)
            {
                continue;
            }
            if (lActiveObjectTarget.mb_bIsDead == true)
            {
                continue;
            }
            // Units flagged AFT_IGNORE_EVENT get no value, even though they are alive.
            if (GameControllerHelper.ActiveObjectFlagCheck(GameControllerHelper.ActiveObjectFlagType.AFT_IGNORE_EVENT, lActiveObjectTarget.mb_lActiveObjectFlag) == true)
            {
                continue;
            }

            // The base value depends on the kind of source unit (NPC, spell or bullet); see
            // ComputeNormalEvent.
            int lEvent = ComputeNormalEvent(lAttacker, lActiveObjectTarget);

            // The percent is applied in Fix64 and then rounded; for example, a base of 45 at 120
            // percent gives 1.2 × 45 = 54.
            Fix64 lMod = (Fix64)iEventBase / (Fix64)100;
            lEvent = (int)Fix64.Round(lMod * lEvent);

            // For a bullet, listeners receive the bullet's owner as the source while that owner
            // can still be found; otherwise they receive the bullet itself.
            LogicUnitObjectBase lEventSrc = lAttacker;
            if (lAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_BULLET)
            {
                BulletBase lBullet = lAttacker as BulletBase;
                LogicUnitObjectBase lOwner = GameControllerHelper.FindActiveObject(lBullet.mb_uiOwnerID);
                if ( lOwner != null)
                {
                    lEventSrc = lOwner;
                }
            }

            // The listener result is added to the scaled value as an adjustment, and only the
            // adjusted value is stored.
            lEvent += SkillEventManager.Instance.UpdateEventListener( eEventType, lEvent, lEventSrc, lActiveObjectTarget);
            vEventDesActiveObjectBase.Add(lEvent);
        }
    }

    /// <summary>
    /// Effect format is [name] or [name, percent], and the percent defaults to 100. When there are
    /// targets, a damage event is allocated, filled with one value per accepted target, and
    /// registered.
    /// </summary>
    private static void _DamageEffect( List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vAttacker )
    {
        if ((vEffect.Length != 1) && (vEffect.Length != 2))
        {
            ToolKitBaseDebugManager.LogError("SkillDamage Formate Error ");
            return;
        }

        int lPercent = 100;
        if (vEffect.Length == 2)
        {
            lPercent = int.Parse(vEffect[1]);
        }

        SkillEventManager lEventManager = SkillEventManager.Instance;
        if (lEventManager == null)
        {
            return;
        }

        // With no targets, no event is allocated and the client event id is not consumed.
        if (vTargetList.Count > 0)
        {
            // Post-increment gives this event the current counter value and moves the shared
            // counter on.
            SkillEventBase lSkillEvent = lEventManager.AllocSkillEvent(SkillEventManager.ms_uiClientSkillEventID++);
            lSkillEvent.mb_eEventType = SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE;
            lSkillEvent.mb_uiEventSrcActiveObjectID = vAttacker.mb_uiID;
            // The event stores a reference to the caller's list rather than a copy, so later
            // changes to that list are visible through the event.
            lSkillEvent.mb_vEventDesActiveObjectIDList = vTargetList;
            // Values are filled before registration, so the manager receives a complete event.
            _ComputeDamage(vAttacker.mb_uiID, vTargetList, lPercent, lSkillEvent.mb_vEventBaseList);
            lEventManager.RegisterSkillEvent(lSkillEvent);
        }
    }

    /// <summary>
    /// Same flow and format as _DamageEffect, but it builds a SETE_SKILL_HEAL event, and listeners
    /// see the heal type.
    /// </summary>
    private static void _HealEffect(List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vAttacker)
    {
        if ((vEffect.Length != 1) && (vEffect.Length != 2))
        {
            ToolKitBaseDebugManager.LogError("SkillDamage Formate Error ");
            return;
        }

        int lPercent = 100;
        if (vEffect.Length == 2)
        {
            lPercent = int.Parse(vEffect[1]);
        }

        SkillEventManager lEventManager = SkillEventManager.Instance;
        if (lEventManager == null)
        {
            return;
        }

        if (vTargetList.Count > 0)
        {
            SkillEventBase lSkillEvent = lEventManager.AllocSkillEvent(SkillEventManager.ms_uiClientSkillEventID++);
            lSkillEvent.mb_eEventType = SkillEventBase.SkillEventType.SETE_SKILL_HEAL;
            lSkillEvent.mb_uiEventSrcActiveObjectID = vAttacker.mb_uiID;
            lSkillEvent.mb_vEventDesActiveObjectIDList = vTargetList;
            _ComputeHeal(vAttacker.mb_uiID, vTargetList, lPercent, lSkillEvent.mb_vEventBaseList);
            lEventManager.RegisterSkillEvent(lSkillEvent);
        }
    }

    /// <summary>
    /// Format is [name, gfx name]. The gfx name is stored on every listed unit that resolves to an
    /// ActiveObjectBase, whether it is alive or dead.
    /// </summary>
    private static void _DeathGFX( List<uint> vTargetList, string[] vEffect)
    {
        // An empty target list returns before the format check, so a malformed entry is not logged
        // in that case.
        if (vTargetList.Count <= 0)
        {
            return;
        }
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("Skill Death GFX error ");
            return;
        }
        string lGfxName = vEffect[1];
        foreach(uint lTargetUID in vTargetList)
        {
            LogicUnitObjectBase lLogic = WorldManager.Instance.FindLogicObject(lTargetUID);
            ActiveObjectBase lTarget = lLogic as ActiveObjectBase;
            if (null != lTarget)
            {
                lTarget.mb_vLastHitSkillDeadthGfxName = lGfxName;
            }
        }
    }

    /// <summary>
    /// Format is [name] or [name, gfx, random count, random radius]. With one element, BeAttack
    /// receives the invalid gfx marker, a count of 0 and a radius of 0. Dead, missing and
    /// non-active targets are skipped.
    /// </summary>
    private static void _BeAttackEffect( List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vSource )
    {
        if ((vEffect.Length != 1) && (vEffect.Length != 4))
        {
            ToolKitBaseDebugManager.LogError("BeAttack Formate Error ");
            return;
        }

        // If field 1 equals the invalid marker, fields 2 and 3 are not parsed and the defaults of
        // 0 remain.
        string lGfxName = (vEffect.Length == 4) ? vEffect[1] : GameControllerHelper.INVALID_STRING;
        int lGfxRandomCount = 0;
        Fix64 lGfxRandomRadius = Fix64.Zero;
        if( lGfxName != GameControllerHelper.INVALID_STRING )
        {
            lGfxRandomCount = int.Parse( vEffect[2] );
            lGfxRandomRadius = Fix64.Parse( vEffect[3] );
        }        

        WorldManager lWorldManager = WorldManager.Instance;

        foreach (uint lTargetID in vTargetList)
        {
            LogicUnitObjectBase lTargetBase = lWorldManager.FindLogicObject(lTargetID);
            if (null == lTargetBase)
            {
                continue;
            }

            ActiveObjectBase lTarget = lTargetBase as ActiveObjectBase;
            if (null == lTarget)
            {
                continue;
            }

            if (lTarget.mb_bIsDead == true)
            {
                continue;
            }

            // Called once per live target, with the same gfx settings for every target.
            lTarget.BeAttack( lGfxName,lGfxRandomCount,lGfxRandomRadius);
        }

    }
        

    /// <summary>
    /// Shakes the camera once when at least one target was hit; how many targets were hit does not
    /// matter.
    /// </summary>
    private static void _BeAttackShakeEffect(List<uint> vTargetList, string[] vEffect, ActiveObjectBase vAttacker, int iSkillTypeID )
    {
        if (vTargetList.Count > 0)
        {
            _CameraShakeEffect( vEffect );
        }

    }

    /// <summary>
    /// Explosion sound plays even with no targets, while HitSound below requires at least one.
    /// </summary>
    private static void _ExploseSoundEffect(List<uint> vTargetList, string[] vEffect)
    {
        _SoundEffect(vTargetList, vEffect);
    }

    private static void _HitSoundEffect(List<uint> vTargetList, string[] vEffect)
    {
        if (vTargetList.Count < 1)
        {
            return;
        }
        _SoundEffect(vTargetList, vEffect);
    }

    /// <summary>
    /// Format is [name, clip] or [name, clip, volume]. The sound plays once on the player be-attack
    /// channel, however many targets there are.
    /// </summary>
    private static void _SoundEffect(List<uint> vTargetList, string[] vEffect)
    {
        if ((vEffect.Length != 2) && (vEffect.Length != 3))
        {
            ToolKitBaseDebugManager.LogError("Sound Formate Error ");
            return;
        }
        
        float lVolume = 1.0f;
        if (vEffect.Length == 3)
        {
            // Invariant culture makes '.' the decimal separator regardless of system locale; the
            // volume defaults to 1.0.
            lVolume = float.Parse(vEffect[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_PLAYER_BEATTACK, vEffect[1], lVolume, 1, null);
    }

    /// <summary>
    /// Format is [name, r, g, b, power, time scale, time adjust], with decimals in invariant
    /// culture. Rim lighting is enabled on the source unit, not on the targets.
    /// </summary>
    private static void _RimEffect( string[] vEffect, LogicUnitObjectBase vAttacker )
    {
        if (vEffect.Length != 7)
        {
            ToolKitBaseDebugManager.LogError("Rim Formate Error ");
            return;
        }

        UnityEngine.Color lColor = new UnityEngine.Color();
        lColor.r = float.Parse(vEffect[1], System.Globalization.CultureInfo.InvariantCulture);
        lColor.g = float.Parse(vEffect[2], System.Globalization.CultureInfo.InvariantCulture);
        lColor.b = float.Parse(vEffect[3], System.Globalization.CultureInfo.InvariantCulture);
        // Alpha is fixed at 1, so the configuration cannot change it.
        lColor.a = 1.0f;

        float lPower = float.Parse(vEffect[4], System.Globalization.CultureInfo.InvariantCulture);
        float lTimeScale = float.Parse(vEffect[5], System.Globalization.CultureInfo.InvariantCulture);
        float lTimeAdjust = float.Parse(vEffect[6], System.Globalization.CultureInfo.InvariantCulture);

        // The source is looked up again by id as an active object; when that lookup fails, nothing
        // is shaded.
        ActiveObjectBase lAttacker = GameControllerHelper.FindActiveObject(vAttacker.mb_uiID);
        if( lAttacker != null )
        {
            lAttacker.mb_vShadingData.EnableRimLight( lColor, lPower, lTimeScale, lTimeAdjust );
        }
        
    }

    /// <summary>
    /// Format is [name, integer light type, time]. Dynamic light is enabled on the source unit.
    /// </summary>
    private static void _FlashEffect( string[] vEffect, LogicUnitObjectBase vAttacker )
    {
        if (vEffect.Length != 3)
        {
            ToolKitBaseDebugManager.LogError("Flash Formate Error ");
            return;
        }
        int lType = int.Parse(vEffect[1]);
        float lTime = float.Parse(vEffect[2], System.Globalization.CultureInfo.InvariantCulture);

        ActiveObjectBase lAttacker = GameControllerHelper.FindActiveObject(vAttacker.mb_uiID);
        if (lAttacker != null)
        {
            lAttacker.mb_vShadingData.EnableDynamicLight(lType, lTime);
        }
        
    }

    /// <summary>
    /// Bullet aim comes from an NPC source's currently executing skill entry, not from vTargetList.
    /// When there is no live locked target, or the source is not an NPC, the target id stays
    /// invalid and the location stays zero. BulletEffect then rejects LockTarget and LockLocation
    /// bullets.
    /// </summary>
    private static void _CharBullet( List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vAttacker )
    {
        uint lTargetID = GameControllerHelper.INVALID_ACTOR_ID;
        Vector3d lTargetLocation = Vector3d.zero;

        if (vAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
        {
            ActiveObjectNPC lAttackNPC = vAttacker as ActiveObjectNPC;

            // A locked target that is dead or cannot be found leaves the defaults in place.
            ActiveObjectBase lLockedTarget = WorldManager.Instance.FindLogicObject(lAttackNPC.mb_vCurrentExecuteSkillEntry._uiLockedTargetID) as ActiveObjectBase;
            if (lLockedTarget != null && lLockedTarget.mb_bIsDead == false)
            {
                lTargetID = lLockedTarget.mb_uiID;
                lTargetLocation = lLockedTarget.mb_vTransControl.CurrentLocation;

                // Z方向上指向目标的中心高度
                lTargetLocation.y += lLockedTarget.CurrentHeightOffset;
            }
        }

       // Any bullet id returned is discarded here.
       BulletEffect( lTargetID, lTargetLocation, vEffect, vAttacker );
    }

    /// <summary>
    /// Format is [name, buff id, duration]. For each target id, a separate buff instance is
    /// allocated and registered with the parsed duration lRime.
    /// </summary>
    private static void _AttachBuff(List<uint> vTargetList, string[] vEffect)
    {

        if (vEffect.Length != 3)
        {
            ToolKitBaseDebugManager.LogError("Buff Formate Error ");
        }

        int lBuffID = int.Parse(vEffect[1]);
        Fix64 lRime = Fix64.Parse(vEffect[2]);

        for (int i = 0; i < vTargetList.Count; ++i)
        {
            // Allocation happens inside the loop, so targets never share a buff object.
            BuffBase lBuff = BuffManager.Instance.AllocBuff(lBuffID);
            ActiveObjectBase lActiveObject = GameControllerHelper.FindActiveObject( vTargetList[i] );
            BuffManager.Instance.RegisterBuff(lBuff, lActiveObject, lRime);
        }
    }
    
    /// <summary>
    /// Format is [name, buff id]. The buff with that id is unregistered from each listed unit.
    /// </summary>
    private static void _DetachBuff(List<uint> vTargetList, string[] vEffect)
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("Buff Formate Error ");
        }

        int lBuffID = int.Parse(vEffect[1]);
        for (int i = 0; i < vTargetList.Count; ++i)
        {
            ActiveObjectBase lActiveObject = GameControllerHelper.FindActiveObject(vTargetList[i]);
            BuffManager.Instance.UnRegisterBuff(lBuffID, lActiveObject);
        }
    }

    /// <summary>
    /// Parses a 10-field bullet effect, spawns the bullet beside vAttacker, and returns its id, or
    /// INVALID_ACTOR_ID if the format is wrong or the lock mode has no usable target. In the
    /// example format, bullet 10 locks a target and spawns at offset (0.6, 3.0, 0.1). Its direction
    /// is turned 60 about Y, its speed is 1.0, it may penetrate 1 unit, and its lifetime is 10.
    /// </summary>
    public static uint BulletEffect( uint uiTargetID, Vector3d vTargetLocation, string[] vEffect, LogicUnitObjectBase vAttacker )
    {      
        // Format {10,LockTarget,60,300,10,60,100,1,10}
        if (vEffect.Length != 10)
        {
            ToolKitBaseDebugManager.LogError("Bullet Formate Error ");
            return GameControllerHelper.INVALID_ACTOR_ID;
        }

        // Field 2 picks the lock mode: LockTarget, LockDir or LockLocation. For any other key this
        // method sets no target type.
        int lBulletID = int.Parse(vEffect[1]);
        string lBulletLockKey = vEffect[2];

        Fix64 lPositionX = Fix64.Create(int.Parse(vEffect[3]), 100);
        Fix64 lPositionY = Fix64.Create(int.Parse(vEffect[4]), 100);
        Fix64 lPositionZ = Fix64.Create(int.Parse(vEffect[5]), 100);

        // Rotation and penetration count are whole numbers; the speed is in hundredths.
        int lBulletDirY = int.Parse(vEffect[6]);
        Fix64 lBulletMoveSpeed = Fix64.Create(int.Parse(vEffect[7]), 100);
        int lBulletMaxCount = int.Parse(vEffect[8]);

        // Lifetime is parsed directly as Fix64 text, not in hundredths.
        Fix64 lLifeTime = Fix64.Parse(vEffect[9]);

        BulletBase lBullet = BulletManager.Instance.CreateBullet(lBulletID);

        // The owner id lets _ComputeEvent and ComputeEventBullet resolve the bullet's owner later.
        lBullet.mb_uiOwnerID = vAttacker.mb_uiID;
        if (vAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
        {
            // An NPC owner's damage attribute is copied when the bullet is created;
            // ComputeEventBullet falls back to this copy once the owner is gone.
            lBullet.mb_iDamage = SkillHelper.ComputeEventActiveObject(vAttacker as ActiveObjectBase);
        }
        else
        {
            lBullet.mb_iDamage = 0;
        }

        lBullet.mb_fMoveSpeed = lBulletMoveSpeed;
        lBullet.mb_iPenetrateMaxCount = lBulletMaxCount;
        // Start time comes from the process clock, the same clock _ExecuteSkill and _DizzyEffect
        // use.
        lBullet.mb_fStartTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        lBullet.mb_fLifeTime = lLifeTime;
        lBullet.mb_lGroupID = vAttacker.mb_lGroupID;
        lBullet.mb_iLevel = vAttacker.mb_iLevel;

        if (lBulletLockKey == "LockTarget")
        {
            // With no locked target, the bullet that was just created is destroyed again and the
            // invalid id is returned.
            if (uiTargetID == GameControllerHelper.INVALID_ACTOR_ID)
            {
                BulletManager.Instance.DestoryBullet(lBullet);
                return GameControllerHelper.INVALID_ACTOR_ID;
            }
            lBullet.mb_iTargetType = (int)BulletDefine.BULLET_TARGET_TYPE.BTT_AO_TARGET;
            lBullet.mb_uiTargetID = uiTargetID;
            lBullet.mb_vTargetLocation = vTargetLocation;
        }
        else if (lBulletLockKey == "LockDir")
        {
            // LockDir flies along the initial forward direction; the target location is set to the
            // attacker's position.
            lBullet.mb_iTargetType = (int)BulletDefine.BULLET_TARGET_TYPE.BTT_FORWARD;
            lBullet.mb_uiTargetID = GameControllerHelper.INVALID_ACTOR_ID;
            lBullet.mb_vTargetLocation = vAttacker.Position;
        }
        else if (lBulletLockKey == "LockLocation")
        {
            // A zero vector means "no location", so a target exactly at the origin is also
            // rejected and the bullet is destroyed.
            if (vTargetLocation == Vector3d.zero)
            {
                BulletManager.Instance.DestoryBullet(lBullet);
                return GameControllerHelper.INVALID_ACTOR_ID;
            }
            lBullet.mb_iTargetType = (int)BulletDefine.BULLET_TARGET_TYPE.BTT_POS_TARGET;
            lBullet.mb_uiTargetID = GameControllerHelper.INVALID_ACTOR_ID;
            lBullet.mb_vTargetLocation = vTargetLocation;
        }


        // The spawn offset is placed in the attacker's frame, using its position and facing.
        Vector3d lPositionDelta = new Vector3d(lPositionX, lPositionY, lPositionZ);
        lPositionDelta = ComputeLocationLogicObject(vAttacker, lPositionDelta);
        // NPC attackers spawn their bullets raised by their current height offset.
        if (vAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
        {
            ActiveObjectNPC lAttackNPC = vAttacker as ActiveObjectNPC;
            lPositionDelta.y += lAttackNPC.mb_fCurrentHeightOffset;
        }

        // The path is cleared and both current and target location are set to the spawn point
        // before the facing is set.
        lBullet.mb_vTransControl.ClearMovePath();
        lBullet.mb_vTransControl.CurrentLocation = lPositionDelta;
        lBullet.mb_vTransControl.TargetLocation  = lPositionDelta;
        lBullet.mb_vTransControl.RotateSpeed = (Fix64)5;

        // The initial direction is the attacker's forward turned about Y by field 6.
        Vector3d lBulletDir = Vector3d.RotateWithY(vAttacker.Forward, lBulletDirY);
        lBullet.mb_vTransControl.CurrentForwardDir = lBulletDir;
        return lBullet.mb_uiID;
    }

    /// <summary>
    /// Same 7-field format as SummonEffect. The summon happens only if no NPC of that character
    /// type exists in the attacker's group; otherwise the invalid id is returned.
    /// </summary>
    public static uint FirstSummon( string[] vEffect, LogicUnitObjectBase vAttacker, List<ToolKitShapeBase> vShapeList)
    {
        if (vEffect.Length != 7)
        {
            ToolKitBaseDebugManager.LogError("FirstSummon Formate Error ");
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        int lCharTypeID = int.Parse(vEffect[1]);

        // Check whether exist
        ActiveObjectNPC lTargetNPC = NPCManager.Instance.FindByCharType(lCharTypeID, (int)vAttacker.mb_lGroupID);
        // SummonEffect validates the fields again and performs the spawn.
        if (lTargetNPC == null)
        {
            return SkillHelper.SummonEffect(vEffect, vAttacker, vShapeList);
        }

        return GameControllerHelper.INVALID_ACTOR_ID;
    }

    /// <summary>
    /// Format is [name, amount]. The amount is added to the battle UI's bottom process bar. Returns
    /// 0 on success and the invalid id on a format error.
    /// </summary>
    public static uint AddFood( string[] vEffect, LogicUnitObjectBase vAttacker)
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("AddFood Formate Error ");
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        int lValue = int.Parse(vEffect[1]);
            
        // Add All Food        
        GUIBattleProcessBar lFoodBar = GUIBattleManager.Instance.BattleBottom.mb_vProcessBar;
        // Goes through GUIBattleManager, so the change applies to the UI bar directly, not to a
        // unit.
        lFoodBar.AddLeft(lValue);

        return 0;
    }

    /// <summary>
    /// Fields are [1] character type, [2] relative type, [3..5] offset in hundredths, and [6]
    /// passive flag. The spawn level is the attacker's level, unless an NPC attacker's attribute
    /// entry gives a nonzero summon level. The summoned unit joins the attacker's group and faces
    /// that group's default direction. Returns the spawn result.
    /// </summary>
    public static uint SummonEffect( string[] vEffect, LogicUnitObjectBase vAttacker, List<ToolKitShapeBase> vShapeList )
    {
        if (vEffect.Length != 7)
        {
            ToolKitBaseDebugManager.LogError("Summon Formate Error ");
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        int lCharTypeID = int.Parse(vEffect[1]);
        int lRelativeType = int.Parse(vEffect[2]);

        Fix64 lPositionX = Fix64.Create(int.Parse(vEffect[3]), 100);
        Fix64 lPositionY = Fix64.Create(int.Parse(vEffect[4]), 100);
        Fix64 lPositionZ = Fix64.Create(int.Parse(vEffect[5]), 100);

        // Any nonzero value makes the summon passive.
        bool lbPassive = (int.Parse(vEffect[6]) == 0) ? false : true;

        Vector3d lPositionDelta = new Vector3d(lPositionX, lPositionY, lPositionZ);
        // ATTACKER places the offset in the attacker's frame. COLLISION uses a collision shape's
        // position. Any other type keeps the raw offset as a world position.
        if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_ATTACKER)
        {
            lPositionDelta = ComputeLocationLogicObject(vAttacker, lPositionDelta);
        }
        else if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_COLLISION)
        {
            // The first shape with a nonzero position wins. An empty shape list keeps the raw
            // offset, but if every shape yields zero the spawn point becomes zero.
            // ComputeLocationRelateColision also sets y to 0 on each shape it examines.
            for (int i = 0; i < vShapeList.Count; ++i)
            {
                ToolKitShapeBase lShape = vShapeList[i];
                lPositionDelta = ComputeLocationRelateColision(lShape);
                if (lPositionDelta != Vector3d.zero)
                {
                    break;
                }
            }
        }

        // The attacker's own level is the default when no summon level is configured.
        int lLevel = vAttacker.mb_iLevel;

        if (vAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
        {
            ActiveObjectBase lNPCActiveObject = vAttacker as ActiveObjectBase;
            ConfigCharAttribute.DataEntry lAttrDataEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(lNPCActiveObject.mb_iCharType, lNPCActiveObject.mb_iLevel);
            // A summon level of 0 in the attribute entry means "use the attacker's level".
            if (lAttrDataEntry.mb_iSummonLevel != 0)
            {
                lLevel = lAttrDataEntry.mb_iSummonLevel;
            }
        }
        
        // Facing comes from the group, not from the attacker.
        return ToolKitBaseSpawnHelper.ActiveSpawn(lCharTypeID, lLevel, (int)vAttacker.mb_lGroupID, lPositionDelta, GameControllerHelper.FindDefaultDirByGroup((int)vAttacker.mb_lGroupID), Fix64.Zero, lbPassive);      
    }

    /// <summary>
    /// Uses the same 7-field layout as SummonEffect, but field 1 is passed to
    /// TriggerManager.CreateTrigger as the trigger id, and field 6 is a Y rotation for the
    /// trigger's facing. The trigger is placed, faces the attacker's turned forward, is given zero
    /// speed, and its id is returned. Any failed lookup returns the invalid id.
    /// </summary>
    public static uint TriggerEffect(List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vAttacker, List<ToolKitShapeBase> vShapeList)
    {
        if (vEffect.Length != 7)
        {
            ToolKitBaseDebugManager.LogError("Trigger Formate Error ");
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        int lCharTypeID = int.Parse(vEffect[1]);
        int lRelativeType = int.Parse(vEffect[2]);

        Fix64 lPositionX = Fix64.Create(int.Parse(vEffect[3]), 100);
        Fix64 lPositionY = Fix64.Create(int.Parse(vEffect[4]), 100);
        Fix64 lPositionZ = Fix64.Create(int.Parse(vEffect[5]), 100);

        int lbPassive = int.Parse(vEffect[6]);

        Vector3d lPositionDelta = new Vector3d(lPositionX, lPositionY, lPositionZ);
        if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_ATTACKER)
        {
            lPositionDelta = ComputeLocationLogicObject(vAttacker, lPositionDelta);
        }

        // Relative types are distinct values, so only one of these independent ifs applies.
        if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_TARGET)
        {
            // Only the first target is used; if it is missing or dead, the whole effect returns
            // the invalid id. An empty list keeps the raw offset.
            foreach( uint lTargetUID in vTargetList)
            {
                ActiveObjectBase lTargetObject = GameControllerHelper.FindActiveObject(lTargetUID);
                if (null == lTargetObject)
                {
                    return GameControllerHelper.INVALID_ACTOR_ID;
                }
                if (lTargetObject.mb_bIsDead == true)
                {
                    return GameControllerHelper.INVALID_ACTOR_ID;
                }
                // The offset is placed in the target's frame, using the target's position and
                // facing.
                lPositionDelta = ComputeLocationLogicObject(lTargetObject, lPositionDelta);
                break;
            }
        }

        if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_COLLISION)
        {
            for (int i = 0; i < vShapeList.Count; ++i)
            {
                ToolKitShapeBase lShape = vShapeList[i];
                lPositionDelta = ComputeLocationRelateColision(lShape);
                if (lPositionDelta != Vector3d.zero)
                {
                    break;
                }
            }
        }

        // SKILL_TARGET only works for NPC attackers and uses the locked target of their current
        // skill; for other attackers the raw offset is kept.
        if (lRelativeType == (int)SkillRelativeLocationType.SRL_RELATIVE_SKILL_TARGET)
        {
            if (vAttacker.mb_iLogicObjectType == (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
            {
                ActiveObjectNPC lAttackNPC = vAttacker as ActiveObjectNPC;
                uint lTargetID = lAttackNPC.mb_vCurrentExecuteSkillEntry._uiLockedTargetID;
                ActiveObjectBase lTargetObject = GameControllerHelper.FindActiveObject(lTargetID);
                if (null == lTargetObject)
                {
                    return GameControllerHelper.INVALID_ACTOR_ID;
                }
                if (lTargetObject.mb_bIsDead == true)
                {
                    return GameControllerHelper.INVALID_ACTOR_ID;
                }
                lPositionDelta = ComputeLocationLogicObject(lTargetObject, lPositionDelta);
            }
        }

        
        // The facing is the attacker's forward rotated by field 6, even when the position is
        // relative to a target.
        Vector3d lTargetFaceDir = vAttacker.Forward;
        lTargetFaceDir = Vector3d.RotateWithY(lTargetFaceDir, lbPassive);
        
        TriggerManager lTriggerManager = TriggerManager.Instance;
        // If no trigger can be created for this id, the error is logged and the invalid id is
        // returned.
        TriggerBase lTrigger = lTriggerManager.CreateTrigger((uint)lCharTypeID);
        if (null == lTrigger)
        {
            ToolKitBaseDebugManager.LogError("Can't Trigger Bullet :" + lCharTypeID);
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        lTrigger.mb_uiOwnerID = vAttacker.mb_uiID;
        lTrigger.mb_vTransControl.ClearMovePath();
        lTrigger.mb_vTransControl.CurrentLocation = lPositionDelta;
        // The facing is set through the transform control's owner.
        lTrigger.mb_vTransControl.Owner.Forward = lTargetFaceDir;
        // Zero speed keeps the trigger where it was placed.
        lTrigger.mb_vTransControl.MoveSpeed = Fix64.Zero;
        return lTrigger.mb_uiID;
    }


    /// <summary>
    /// Stuns each live NPC target: its queued skills are dropped and a running attack or skill is
    /// cut back to idle, so its next attack starts over. Units being born or dying are left alone.
    /// </summary>
    private static void _DizzyEffect(List<uint> vTargetList)
    {
        // The time is read once, so every stunned target enters idle with the same timestamp.
        Fix64 lCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        for (int i = 0; i < vTargetList.Count; ++i)
        {
            ActiveObjectNPC lNPC = NPCManager.Instance.FindGameNPC(vTargetList[i]);
            if (lNPC == null || lNPC.mb_bIsDead)
            {
                continue;
            }
            int lStateType = lNPC.mb_vStateController.mb_eCurrentStateType;
            if (lStateType == GameControllerHelper.AO_STATE_NPC_BORN_UNIT_TYPEID || lStateType == GameControllerHelper.AO_STATE_DEAD_UNIT_TYPEID)
            {
                continue;
            }
            lNPC.mb_vPendingSkillList.Clear();
            lNPC.mb_vStateController.FixCurrentState(GameControllerHelper.AO_STATE_IDLE_UNIT_TYPEID, lCurrentTime);
        }
    }

    /// <summary>
    /// Kills each live active target by setting HP to 0; missing or already-dead ids are skipped.
    /// </summary>
    private static void _DeathEffect(List<uint> vTargetList)
    {
        for (int i = 0; i < vTargetList.Count; ++i)
        {
            uint lActorID = vTargetList[i];
            ActiveObjectBase lActiveObjectBase = GameControllerHelper.FindActiveObject(lActorID);
            if (lActiveObjectBase != null && lActiveObjectBase.mb_bIsDead == false)
            {
                // Whatever HP = 0 sets off is handled by the unit's HP setter.
                lActiveObjectBase.HP = 0;
            }
        }
    }

    /// <summary>
    /// Format is [name, shake time]. The integer time goes to the camera's PlayShake.
    /// </summary>
    private static void _CameraShakeEffect( string[] vEffect )
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("_CameraShakeEffect Format Error ");
        }

        int lTimeDelta = int.Parse(vEffect[1]);

        // Shakes to the left when the logic side is not the blue side.
        bool lIsLeft = !BattleManager.Instance.LogicBlueSide();
        ControlCenter.Instance.mb_vCamera.PlayShake(lTimeDelta, lIsLeft);
    }

    /// <summary>
    /// Makes each listed live NPC that is not already in a skill state start the skill named in
    /// field 1, through _ExecuteSkill. The target, not the effect source, becomes the skill's
    /// caster.
    /// </summary>
    private static void _TriggerSkill(List<uint> vTargetList, string[] vEffect)
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("_TriggerSkill Format Error ");
        }

        // SkillType
        for (int i = 0; i < vTargetList.Count; ++i)
        {
            ActiveObjectNPC lActiveObject = NPCManager.Instance.FindGameNPC(vTargetList[i]);
            if (lActiveObject != null && lActiveObject.mb_bIsDead == false)
            {
                // Targets whose current state id is a skill type id are left alone, so a running
                // skill is not interrupted.
                if( GameControllerHelper.IS_SKILL_TYPE_ID((uint)lActiveObject.mb_vStateController.mb_eCurrentStateType) == false )
                {
                    _ExecuteSkill(lActiveObject, vEffect);
                }
            }
        }

    }
    
    /// <summary>
    /// Format is [name, skill type id]. Only NPC sources act: a pending entry with no locked target
    /// or location is handed to the NPC's ExecuteSkill.
    /// </summary>
    private static void _ExecuteSkill( LogicUnitObjectBase vSource, string[] vEffect )
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("_ExecuteSkill Format Error ");
        }
        if (vSource.mb_iLogicObjectType != (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC)
        {
            return;
        }
        ActiveObjectNPC lNPC = vSource as ActiveObjectNPC;

        int lSkillTypeID = int.Parse(vEffect[1]);

        // If the NPC's current state already equals this skill type id, nothing is queued, so the
        // same skill is not started twice in a row.
        if (lNPC.mb_vStateController.mb_eCurrentStateType != lSkillTypeID)
        {
            ActiveObjectBase.PendingSkillEntry lSkillEntry = new ActiveObjectBase.PendingSkillEntry();
            lSkillEntry._iSkillTypeID = lSkillTypeID;
            // With no locked target or location, the skill has to choose its own target.
            lSkillEntry._uiLockedTargetID = GameControllerHelper.INVALID_ACTOR_ID;
            lSkillEntry._vLockedLocation = Vector3d.zero;
            lSkillEntry._fStartPendingTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
            // The entry stays valid for the shared PENDING_SKILL_VALID_TIME, counted from the
            // start time set just above.
            lSkillEntry._fPendingValidTime = GameControllerHelper.PENDING_SKILL_VALID_TIME;
            lSkillEntry._ePendingStatus = SkillHelper.SkillPendingStatus.SPS_PENDING;
            lNPC.ExecuteSkill(lSkillEntry);
        }
    }
    public static void _InvisibleEffect( List<uint> vTargetList, string[] vEffect)
    {
    }

    /// <summary>
    /// Format is [name, skill gfx id]. The id is looked up in the skill gfx config, and the
    /// configured effect is attached to the source unit with its configured offset, rotation, time,
    /// bind flag and scale.
    /// </summary>
    public static void _AttachSkillGfxEffect(LogicUnitObjectBase vAttacker, string[] vEffect)
    {
        if (vEffect.Length != 2)
        {
            ToolKitBaseDebugManager.LogError("_AttachSkillGfxEffect Error" + vEffect.Length);
        }

        ActiveObjectBase lAttacker = GameControllerHelper.FindActiveObject(vAttacker.mb_uiID);
        if (lAttacker != null)
        {
            int lSkillGfxID = int.Parse(vEffect[1]);
            ConfigSkillGfxList.DataEntry lEntry = ToolKitBaseDBManager.Instance.ConfigInfoSkillGfxList.GetEntryPtr(lSkillGfxID);
            if (lEntry != null)
            {
                // Position and rotation are stored in config as integer vectors and converted with
                // ConvertCoordinateFromVec3Int.
                Vector3d lLocationOffset = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(lEntry.mb_vPostion);
                Vector3d lRotation = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(lEntry.mb_vRotation);
                // The rotation vector is used as Euler angles, and AGM_TRANSLATE_ROTATE applies
                // both offset and rotation.
                lAttacker.mb_vShadingData.AttachGfxByAnimation(lEntry.mb_vGfxResName, lEntry.mb_vGfxBindNodeName, ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE, lEntry.mb_fTime, lEntry.mb_bBind, lLocationOffset.ToVector3(), UnityEngine.Quaternion.Euler( lRotation.ToVector3() ),lEntry.mb_fScale,1.0f);
            }
            else
            {
                ToolKitBaseDebugManager.LogError("Can not find Skill Gfx " + lSkillGfxID);
            }
        }
    }

    /// <summary>
    /// Entry point for one effect array. vEffect[0] selects a handler, and an unrecognised name
    /// does nothing. vEffect must have at least one element, because element 0 is read before any
    /// check. Ids returned by the summon, trigger and food handlers are discarded.
    /// </summary>
    public static void DoEffectOnTargets(List<uint> vTargetList, string[] vEffect, LogicUnitObjectBase vSource, List<ToolKitShapeBase> vShapeList)
    {
        // Each handler checks the array length for its own format.
        string lEffectName = vEffect[0];

        if (lEffectName == SKILL_DAMAGE_EFFECT)
        {
            _DamageEffect(vTargetList, vEffect, vSource);
        }
        else if (lEffectName == SKILL_HEAL_EFFECT)
        {
            _HealEffect(vTargetList, vEffect, vSource);
        }
        else if (lEffectName == "DeathGFX")
        {
            _DeathGFX(vTargetList, vEffect);
        }
        else if (lEffectName == "HitSound")
        {
            _HitSoundEffect(vTargetList, vEffect );
        }
        else if (lEffectName == "ExploseSound")
        {
            _ExploseSoundEffect(vTargetList, vEffect);
        }
        else if (lEffectName == "BeAttack")
        {
            _BeAttackEffect(vTargetList, vEffect, vSource);
        }
        else if (lEffectName == "Rim")
        {
            _RimEffect(vEffect, vSource );
        }
        else if (lEffectName == "Flash")
        {
            _FlashEffect(vEffect, vSource);
        }
        else if (lEffectName == SKILL_BULLET_EFFECT)
        {
            _CharBullet(vTargetList, vEffect, vSource);
        }
        else if (lEffectName == SKILL_ATTACH_BUFF_EFFECT)
        {
            _AttachBuff(vTargetList, vEffect);
        }
        else if (lEffectName == SKILL_DETACH_BUFF_EFFECT)
        {
            _DetachBuff(vTargetList, vEffect);
        }
        else if (lEffectName == SKILL_SUMMON_EFFECT)
        {
            SummonEffect( vEffect, vSource, vShapeList );
        }
        else if (lEffectName == SKILL_FIRST_SUMMON_EFFECT)
        {
            FirstSummon( vEffect, vSource, vShapeList );
        }
        else if (lEffectName == "Trigger")
        {
            TriggerEffect( vTargetList, vEffect, vSource, vShapeList);
        }
        else if (lEffectName == "Dizzy")
        {
            _DizzyEffect(vTargetList);
        }
        else if( lEffectName == "Death" )
        {
            _DeathEffect(vTargetList);
        }
        else if( lEffectName == "SkillGfx" )
        {
            _AttachSkillGfxEffect(vSource, vEffect);
        }
        else if (lEffectName == "CameraShake")
        {
            _CameraShakeEffect(vEffect);
        }
        else if (lEffectName == "ExecuteSkill")
        {
            _ExecuteSkill( vSource, vEffect );
        }
        else if (lEffectName == "TriggerSkill")
        {
            _TriggerSkill(vTargetList, vEffect );
        }
        else if (lEffectName == SKILL_ADD_FOOD_EFFECT)
        {
            AddFood(vEffect, vSource);
        }
    }

#region Caculate Logic

    /// <summary>
    /// Base value of an event from the kind of source. NPCs use their damage attribute, spells use
    /// a per-target-kind attribute, and bullets defer to their owner. Any other source type yields
    /// 0.
    /// </summary>
    public static int ComputeNormalEvent( LogicUnitObjectBase vAttacker, ActiveObjectBase vTarget )
    {
        switch ((LogicUnitObjectBase.LogicObjectType)(vAttacker.mb_iLogicObjectType))
        {
            case LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC:
                {
                    return ComputeEventActiveObject(vAttacker as ActiveObjectBase);
                }
            case LogicUnitObjectBase.LogicObjectType.LT_SPELL:
                {
                    return ComputeEventSpell(vAttacker as SpellObjectBase, vTarget);
                }
            case LogicUnitObjectBase.LogicObjectType.LT_BULLET:
                {
                    return ComputeEventBullet(vAttacker as BulletBase, vTarget);
                }
        }
        // Every source type not listed above yields 0.
        return 0;
    }

    /// <summary>
    /// While the owner exists, the value is computed from the owner through ComputeNormalEvent. If
    /// the owner is gone, the damage copied at creation is used, which BulletEffect sets only for
    /// NPC owners and otherwise leaves at 0.
    /// </summary>
    public static int ComputeEventBullet(BulletBase vBullet, ActiveObjectBase vTarget)
    {
        LogicUnitObjectBase lAttacker = WorldManager.Instance.FindLogicObject(vBullet.mb_uiOwnerID);
        if (lAttacker != null)
        {
            // The current attributes of a living owner take precedence over the copy stored at
            // creation.
            return ComputeNormalEvent( lAttacker, vTarget );
        }

        return vBullet.mb_iDamage;   
    }

    public static int ComputeEventActiveObject(ActiveObjectBase vAttacker)
    {
        int lDamage = vAttacker.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_DAMAGE);
        return lDamage;
    }

    /// <summary>
    /// Targets that CheckTowerCharType accepts receive building damage; all others receive
    /// character damage.
    /// </summary>
    public static int ComputeEventSpell( SpellObjectBase vSpell, ActiveObjectBase vTarget)
    {
        if (GameControllerHelper.CheckTowerCharType((int)vTarget.mb_iCharType) == true)
        {
            return vSpell.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_SPELL_BUILD_DAMAGE);
        }
        else
        {
            return vSpell.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_SPELL_CHAR_DAMAGE);
        }
    }

    /// <summary>
    /// Offset from the object's frame to world space. Vector3d.Translate applies the offset
    /// relative to the object's forward direction, and the object's position is then added. Shapes,
    /// bullets, summons and triggers all use this.
    /// </summary>
    public static Vector3d ComputeLocationLogicObject(LogicUnitObjectBase vActiveObject, Vector3d vStartPosition)
    {
        return vActiveObject.Position + Vector3d.Translate(vStartPosition, vActiveObject.Forward);
    }

    /// <summary>
    /// Returns the ground-plane position of a circle, fan or rectangle; any other shape type gives
    /// zero. SummonEffect and TriggerEffect treat a zero result as "no position".
    /// </summary>
    public static Vector3d ComputeLocationRelateColision(ToolKitShapeBase vShape )
    {
        switch( vShape._eShapeType )
        {
            case (ShapeType.ST_CIRCLE):
                {
                    ToolKitShapeCircle lCircleShape = vShape as ToolKitShapeCircle;
                    // This writes y = 0 into the caller's shape object, not into a copy.
                    lCircleShape.vCenter.y = 0;
                    return lCircleShape.vCenter;
                }
            case (ShapeType.ST_FAN):
                {
                    ToolKitShapeFan lFanShape = vShape as ToolKitShapeFan;
                    lFanShape.vCenter.y = 0;
                    return lFanShape.vCenter;
                }
            case (ShapeType.ST_RECT):
                {
                    ToolKitShapeRect lRectShape = vShape as ToolKitShapeRect;
                    lRectShape.vBase.y = 0;
                    return lRectShape.vBase;
                }
        }
        return Vector3d.zero;
    }
 
    /// <summary>
    /// Returns pooled clones of the templates with only their centre or base moved into
    /// vRelateObject's frame. Rotation and axis fields keep the template values. The clones come
    /// from ToolKitBaseCacheManager.AllocShape, the pool to which LockTargetInCollisionShape
    /// returns its copies with DeallocShape. Shapes of other types are left out of the result.
    /// </summary>
    public static List<ToolKitShapeBase> ComputeCollisionShape( LogicUnitObjectBase vRelateObject, List<ToolKitShapeBase> vShapeList )
    {
        List<ToolKitShapeBase> lReturn = new List<ToolKitShapeBase>();
        foreach (ToolKitShapeBase lShape in vShapeList)
        {
            switch (lShape._eShapeType)
            {
                case (ShapeType.ST_CIRCLE):
                {
                    ToolKitShapeCircle lCircleShape = lShape as ToolKitShapeCircle;
                    // Clone copies the template into the pooled object so the template itself is
                    // never moved.
                    ToolKitShapeCircle lNewShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_CIRCLE) as ToolKitShapeCircle;
                    lCircleShape.Clone(lNewShape);
                    lNewShape.vCenter = SkillHelper.ComputeLocationLogicObject(vRelateObject, lCircleShape.vCenter);
                    lReturn.Add(lNewShape);
                    break;
                }
                case (ShapeType.ST_FAN ):
                {
                    ToolKitShapeFan lFanShape = lShape as ToolKitShapeFan;
                    ToolKitShapeFan lNewShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_FAN) as ToolKitShapeFan;
                    lFanShape.Clone(lNewShape);
                    lNewShape.vCenter = SkillHelper.ComputeLocationLogicObject(vRelateObject, lFanShape.vCenter);
                    lReturn.Add(lNewShape);
                    break;
                }
                case (ShapeType.ST_RECT ):
                {
                    ToolKitShapeRect lRectShape = lShape as ToolKitShapeRect;
                    ToolKitShapeRect lNewShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_RECT) as ToolKitShapeRect;
                    lRectShape.Clone(lNewShape);
                    lNewShape.vBase = SkillHelper.ComputeLocationLogicObject(vRelateObject, lRectShape.vBase);
                    lReturn.Add(lNewShape);
                    break;
                }

            }
        }
        return lReturn;
    }

#endregion
    /// <summary>
    /// Holds the values for a fly movement. Reuse zeroes every field, including the move direction,
    /// so a used instance starts again from zero.
    /// </summary>
    public class PlayerFlyParameter
    {
        public float mb_fFlyStartHeightOffset;
        public float mb_fFlyStartHeight;
        public float mb_fV1;
        public float mb_fV0;
        public float mb_fT0;
        public float mb_fT1;
        public float mb_fYMax;
        public float mb_fLastXZ;
        public float mb_fFlyType;
        public UnityEngine.Vector3 mb_vMoveDir = UnityEngine.Vector3.zero;

        public void Reuse()
        {
            mb_fFlyStartHeightOffset = 0.0f;
            mb_fFlyStartHeight = 0.0f;
            mb_fV1 = 0.0f;
            mb_fV0 = 0.0f;
            mb_fT0 = 0.0f;
            mb_fT1 = 0.0f;
            mb_fYMax = 0.0f;
            mb_fLastXZ = 0.0f;
            mb_vMoveDir = UnityEngine.Vector3.zero;
            mb_fFlyType = 0.0f;
        }
    }

    /// <summary>
    /// 判断技能Hold状态
    /// </summary>
    public static bool SkillHold(ResultDefine eResult)
    {
        // All three hold results count as holding, including the too-near and too-far variants.
        if (eResult == ResultDefine.RE_PREPARE_SKILL_HOLD 
            || eResult == ResultDefine.RE_PREPARE_SKILL_HOLD_TOO_NEAR || eResult == ResultDefine.RE_PREPARE_SKILL_HOLD_TOO_FAR)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 随机选择技能音效
    /// </summary>
    /// <param name="vSkillAudio">技能配置数据</param>
    public static string FindRandomSkillAudio(ConfigSkillAudioConfig.DataEntry vSkillAudio)
    {
        // An index of 0 or 1 selects the first or second clip; any other value selects the third.
        int lIndex = ToolKitBaseHelper.RandomInt(0, 3);

        if (0 == lIndex)
        {
            return vSkillAudio.mb_vAudio1;
        }
        else if (1 == lIndex)
        {
            return vSkillAudio.mb_vAudio2;
        }
        else
        {
            return vSkillAudio.mb_vAudio3;
        }
    }


    /// <summary>
    /// Sub-type read from vAttr.Y when vAttr.X is ATT_HP. ChangeAttrHP acts on the first four
    /// values; the max-HP values match no case and change nothing.
    /// </summary>
    public enum AttrHpType
    {
        AHT_INC_LEFT_HP = 0x00000000,
        AHT_DES_LEFT_HP,
        AHT_INC_LEFT_HP_PERCENT,
        AHT_DES_LEFT_HP_PERCENT,
        AHT_INC_MAX_HP,
        AHT_DES_MAX_HP,
    }

    public enum AttrSpeedRateType
    {
        ASPT_INC_SPEED_RATE_PERCENT = 0x00000000,
        ASPT_DES_SPEED_RATE_PERCENT,
    }
    
    public enum AttrSpeedType
    {
        AST_INC_SPEED = 0x00000000,
        AST_DES_SPEED,
        AHT_INC_SPEED_PERCENT,
        AHT_DES_SPEED_PERCENT,
    }

    /// <summary>
    /// 改变属性
    /// </summary>
    public static void ChangeAttr(Protocol.ST_Vector3Int_PB vAttr, ActiveObjectBase vTarget, uint uiAttrID)
    {
        // The attribute change is packed into three ints: X is the attribute type, Y the sub-type,
        // and Z the amount. Only HP and speed rate are acted on, and every other type is ignored.
        GameControllerHelper.ActiveObjectAttributeType lType = (GameControllerHelper.ActiveObjectAttributeType)vAttr.X;

        switch (lType)
        {
            case GameControllerHelper.ActiveObjectAttributeType.ATT_HP:
            {
                    ChangeAttrHP(vAttr, vTarget, uiAttrID);
                }
                break;
            case GameControllerHelper.ActiveObjectAttributeType.ATT_SPEED_RATE:
            {
                    ChangeAttrSpeedRate(vAttr, vTarget, uiAttrID);
                }
                break;

            default:
                break;
        }       
    }

    /// <summary>
    /// Flat cases add Z to HP or subtract it. Percent cases treat Z as ten-thousandths of the
    /// ATT_HP attribute and floor the result. For example, an ATT_HP of 2000 with Z = 1500 gives
    /// 0.15 × 2000 = 300.
    /// </summary>
    private static void ChangeAttrHP(Protocol.ST_Vector3Int_PB vAttr, ActiveObjectBase vTarget, uint uiAttrID)
    {
        AttrHpType lType = (AttrHpType)vAttr.Y;

        switch (lType)
        {
            case AttrHpType.AHT_INC_LEFT_HP:
                {
                    vTarget.HP += vAttr.Z;
                }
                break;
            case AttrHpType.AHT_DES_LEFT_HP:
                {
                    vTarget.HP -= vAttr.Z;
                }
                break;
            case AttrHpType.AHT_INC_LEFT_HP_PERCENT:
                {
                    int lMaxHp = vTarget.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_HP);
                    // Flooring drops fractions; for example, an ATT_HP of 333 with Z = 100 gives
                    // 3.33, which becomes 3.
                    int lChangeHp =(int) Fix64.Floor(lMaxHp * Fix64.Create(vAttr.Z, 10000));
                    vTarget.HP += lChangeHp;
                }
                break;
            case AttrHpType.AHT_DES_LEFT_HP_PERCENT:
                {
                    int lMaxHp = vTarget.GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_HP);
                    int lChangeHp = (int)Fix64.Floor(lMaxHp * Fix64.Create(vAttr.Z, 10000));
                    vTarget.HP -= lChangeHp;
                }
                break;
        }        
    }

    /// <summary>
    /// The increase case registers a new append map under uiAttrID that adds Z percent to
    /// ATT_SPEED_RATE, then recomputes the target's attributes.
    /// </summary>
    private static void ChangeAttrSpeedRate(Protocol.ST_Vector3Int_PB vAttr, ActiveObjectBase vTarget, uint uiAttrID)
    {
        AttrSpeedRateType lType = (AttrSpeedRateType)vAttr.Y;

        switch (lType)
        {
            case AttrSpeedRateType.ASPT_INC_SPEED_RATE_PERCENT:
                {
                    int lIncSpeedPercent = vAttr.Z;
                    // A fresh map is built on each call; the attribute map keeps it under
                    // uiAttrID.
                    ActiveObjectAttributeAppendMap lMap = new ActiveObjectAttributeAppendMap();
                    lMap.AddAttributePercentFunc((int)GameControllerHelper.ActiveObjectAttributeType.ATT_SPEED_RATE, lIncSpeedPercent);
                    vTarget.mb_vAttributeMap.AddAttributeAppendMap(uiAttrID, lMap);
                    // Recomputing after the add is what makes the new percentage show up in the
                    // unit's derived attributes.
                    vTarget.mb_vAttributeMap.RecomputeAll();
                }
                break;
            case AttrSpeedRateType.ASPT_DES_SPEED_RATE_PERCENT:
                {

                }
                break;
        }
    }
}
