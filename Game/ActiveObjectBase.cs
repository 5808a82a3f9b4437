/*
 * Holds the battle logic and display state of a unit that can fight: values read from its
 * character-type config, HP and death, the queue of requested skills, skill flags and levels, and
 * the pooled display model. Init runs once to find the transform controller and location node.
 * Reuse clears every listed field so a pooled unit can be set up again, and InitLogicData reloads
 * config for the type in mb_iCharType. CreateShadingData then builds the model named during
 * InitLogicData. Skills pass through PendingSkill, CheckPendSkill and PrepareExecuteSkill, and
 * subclasses override ExecuteSkill. Hit effects attached by BeAttack are pruned in UpdateLogic
 * once the effect manager stops finding them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

// 主动单位相关基类

public class ActiveObjectBase : LogicUnitObjectBase
{
    /// <summary>
    /// One queued skill request: the skill type, a locked target id or ground location, the time it
    /// was queued, and how long it stays valid after that. PendingSkill sets its status to
    /// SPS_PENDING.
    /// </summary>
    public class PendingSkillEntry
    {
        public Int32 _iSkillTypeID;
        public UInt32 _uiLockedTargetID;
        public Vector3d _vLockedLocation;
        /// <summary>
        /// Process time when PendingSkill queued the entry. CheckPendSkill drops the entry once the
        /// current time is strictly greater than this plus _fPendingValidTime.
        /// </summary>
        public Fix64 _fStartPendingTime;
        public Fix64 _fPendingValidTime;
        public SkillHelper.SkillPendingStatus _ePendingStatus;
    }

    [NonSerialized]
    public List<PendingSkillEntry> mb_vPendingSkillList = new List<PendingSkillEntry>();

    [NonSerialized]
    public AOStateControllerBase mb_vStateController;
    [NonSerialized]
    public TransControlPathFinding mb_vTransControl;
    [NonSerialized]
    public ActiveObjectAttributeMap mb_vAttributeMap = new ActiveObjectAttributeMap();
    [NonSerialized]
    public SkillBuffMap mb_vSkillBuffMap = new SkillBuffMap();
    [NonSerialized]
    public Dictionary<Int32, Int32> mb_vSkillCounterMap = new Dictionary<Int32, Int32>();
    [NonSerialized]
    public List<Int32> mb_vSkillTypeIDList = new List<Int32>();

    /// <summary>
    /// Key into the character-type table. Reuse sets it to 0, so it must be assigned again before
    /// InitLogicData runs.
    /// </summary>
    [NonSerialized]
    public Int32 mb_iCharType = 0;

    [NonSerialized]
    protected Dictionary<String, List<UInt32>> mb_vSkillTargetList = new Dictionary<String, List<UInt32>>();

    // 当前攻击动作的结束时间点
    [NonSerialized]
    public Fix64 mb_fSkillAttackEndTime = Fix64.Zero;
    [NonSerialized]
    public bool mb_bVisible = true;

    [NonSerialized]
    public Fix64 mb_fDeadTime;
    [NonSerialized]
    public bool mb_bIsDead = false;
    [NonSerialized]
    public Int64 mb_lActiveObjectFlag = 0;
    [NonSerialized]
    public Fix64 mb_fCurrentHeightOffset;
    [NonSerialized]
    protected Int32 mb_iHP = 0;
    [NonSerialized]
    protected UInt32 mb_uiCurrentEnemyCharID = 0;
    /// <summary>
    /// Bits currently set by AddSkillFlag. CleanAllSkillFlag moves them into mb_uiCleanSkillFlag,
    /// and those bits build up there until Reuse.
    /// </summary>
    [NonSerialized]
    protected UInt32 mb_uiSkillFlag = 0;
    [NonSerialized]
    protected UInt32 mb_uiCleanSkillFlag = 0;
    [NonSerialized]
    public UInt32 mb_uiOwnerID = 0;

    [NonSerialized]
    protected Fix64 mb_fBeAttackTime = Fix64.Zero;
    /// <summary>
    /// Process time of the last hit flash. BeAttack only flashes again once
    /// mb_fConfig_BeAttackFlashInterval has passed since this time.
    /// </summary>
    [NonSerialized]
    protected Fix64 mb_fBeAttackFlashTime = Fix64.Zero;
    /// <summary>
    /// Hit effects currently attached, keyed by resource name, with the attachment id as the value.
    /// The key keeps the same effect from being attached twice until UpdateBeAttackGFX removes it.
    /// </summary>
    [NonSerialized]
    protected Dictionary<String, Int32> mb_vBeAttackGFX = new Dictionary<String, Int32>();


    [NonSerialized]
    public Int32 mb_iConfig_ActiveObjectType = 0;
    [NonSerialized]
    public Fix64 mb_fConfig_RotSpeed;
    [NonSerialized]
    public Fix64 mb_fConfig_MoveSpeed;
    [NonSerialized]
    public Fix64 mb_fConfig_Radius;
    [NonSerialized]
    public Fix64 mb_fConfig_BuildingSize;
    [NonSerialized]
    public Fix64 mb_fConfig_Height;
    [NonSerialized]
    public Fix64 mb_fConfig_Weight;
    [NonSerialized]
    public Fix64 mb_fConfig_HeightOffset;
    [NonSerialized]
    public Fix64 mb_fConfig_BeAttackInterval;
    [NonSerialized]
    public Fix64 mb_fConfig_BeAttackFlashInterval;
    [NonSerialized]
    public Int32 mb_iConfig_WorkableMask;
    [NonSerialized]
    public float mb_fConfig_GfxScale = 0.0f;
    [NonSerialized]
    public String mb_vConfig_GfxBindType;
    [NonSerialized]
    public Int32 mb_iConfig_SpecDeathGfxRate = 0;
    [NonSerialized]
    public String mb_vConfig_SpecDeathGfxName;
    [NonSerialized]
    public String mb_vConfig_SpecDeathAudioName;

    // 形状缩放
    [NonSerialized]
    public Fix64 mb_fConfig_ShapeScale;
    [NonSerialized]
    public Int32 mb_iConfig_BloodType = 0;

    [NonSerialized]
    public String mb_vShadingDataResName;

    // 最后一次技能直接打出的死亡特效
    [NonSerialized]
    public String mb_vLastHitSkillDeadthGfxName;

    [NonSerialized]
    public Vector3d mb_vLastAnimAccumulateTranslate;
    [NonSerialized]
    public Fix64 mb_fLastAnimAccumulateTime;
    [NonSerialized]
    public bool mb_bAnimEnd = false;
    /// <summary>
    /// The child named "LocationNode", or the root transform if there is no such child. The model
    /// is parented here, and CurrentHeightOffset raises it along local Y.
    /// </summary>
    [NonSerialized]
    protected Transform mb_vLocaionNode = null;

    /// <summary>
    /// Set on the first animation translation and cleared only by Reuse.
    /// </summary>
    [NonSerialized]
    public bool mb_bAnimationMove = false;

    [NonSerialized]
    public bool mb_bNeedAutoPathing = false;
    [NonSerialized]
    public bool mb_bAutoPathing = false;
    // 当前的阴影是否进行了关闭操作( -1为关闭，0和1为阴影等级)
    [NonSerialized]
    public Int32 mb_iConfig_ShadowLevel = 0;
    [NonSerialized]
    public PendingSkillEntry mb_vCurrentExecuteSkillEntry = null;
    // 在直接攻击级别,指示是否允许自由移动
    [NonSerialized]
    public bool mb_bSkillAttackFreeMove = false;
    [NonSerialized]
    protected Dictionary<Int32, Int32> mb_vSkillLevelMap = new Dictionary<Int32, Int32>();
    [NonSerialized]
    public UInt32 mb_uiTauntTarget = 0;
    [NonSerialized]
    public Fix64 mb_fInvisibleEndTime;
    [NonSerialized]
    public bool mb_bFullHealth = true;

    /// <summary>
    /// Root-motion callback attached to the model in CreateShadingData. It marks that animation has
    /// moved the unit, then hands the translation to GameControllerHelper.
    /// </summary>
    public void OnAnimTranslate(Vector3d vTranslate)
    {
        if (mb_bAnimationMove == false)
        {
            mb_bAnimationMove = true;
        }
        GameControllerHelper.AnimTranslate(this, vTranslate);
    }
    /// <summary>
    /// Animation-start callback attached to the model. It passes whether the unit may move freely
    /// during the animation.
    /// </summary>
    public void OnBeginPlayAnim(bool bFreeMove)
    {
        GameControllerHelper.AnimTranslateBegin(this, bFreeMove);
    }
    /// <summary>
    /// Animation-end callback. It turns path finding back on in the transform controller.
    /// </summary>
    public void OnEndPlayAnim()
    {
        mb_vTransControl.EnablePathFinding(true);
    }

    public UInt32 CurrentEnemyCharID
    {
        set
        {
            if (value != mb_uiCurrentEnemyCharID)
            {
                mb_uiCurrentEnemyCharID = value;
            }
        }
        get { return mb_uiCurrentEnemyCharID; }
    }

    /// <summary>
    /// The setter does nothing when the value equals the current HP. Zero or less is clamped to 0
    /// and marks the unit dead, stamping mb_fDeadTime only on the first death; a positive value
    /// clears the dead flag. Example with max HP 100: setting 40 from 100 fires LET_FIRST_BEATTACK
    /// once, and it will not fire again until Reuse restores mb_bFullHealth. Setting 130 stays at
    /// 130 until the last step clamps it to 100.
    /// </summary>
    public virtual Int32 HP
    {
        set
        {
            if (value != mb_iHP)
            {
                mb_iHP = value;
                if (mb_iHP <= 0)
                {
                    mb_iHP = 0;
                    if (!mb_bIsDead)
                    {
                        mb_bIsDead = true;
                        mb_fDeadTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
                    }
                }
                else if (mb_bIsDead) // 如果HP大于0, 并且死亡标记为真, 那么可能出现了火球术(Dot),判断为非死亡
                {
                    mb_bIsDead = false;
                }
                // Max HP is read from the attribute map on every set. The first-hit test uses the
                // value before the clamp to max.
                int iMAXHP = GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_HP);
                if (mb_iHP < iMAXHP && mb_bFullHealth)
                {
                    mb_bFullHealth = false;
                    LogicEventManager.Instance.TriggerLogicEvent(LogicEventManager.LogicEventType.LET_FIRST_BEATTACK, this);
                }
                if (mb_iHP > iMAXHP)
                {
                    mb_iHP = iMAXHP;
                }
            }
        }
        get
        {
            return mb_iHP;
        }
    }

    public virtual String Name
    {
        get
        {
            return mb_vName;
        }

        set
        {
            mb_vName = value;
        }
    }


    /// <summary>
    /// Requires a TransControlPathFinding component on the same GameObject. Reuse,
    /// PrepareExecuteSkill and the height-offset setter all use the controller and location node
    /// found here, so Init must run before them.
    /// </summary>
    public override void Init()
    {
        base.Init();

        mb_vTransControl = GetComponent<TransControlPathFinding>();
        mb_vTransControl.Owner = this;
        mb_vSkillBuffMap.mb_vOwner = this;
        mb_vLocaionNode = transform.Find("LocationNode");
        if (null == mb_vLocaionNode)
        {
            mb_vLocaionNode = transform;
        }
        // Makes sure the node starts out shown, because ChangeActiveObjectVisible hides a unit by
        // deactivating this node.
        mb_vLocaionNode.gameObject.SetActive(true);
    }
    public Transform LocationNode
    {
        get { return mb_vLocaionNode; }
    }
    /// <summary>
    /// Shape scale applies only while a model exists. For example, height 2 and scale 1.5 give 3
    /// with a model and 2 without one. Weight, radius and building size below follow the same rule.
    /// </summary>
    public Fix64 CurrentHeight
    {
        get
        {
            if (mb_vShadingData != null)
            {
                return mb_fConfig_Height * mb_fConfig_ShapeScale;
            }
            return mb_fConfig_Height;
        }
    }

    public virtual Fix64 CurrentWeight
    {
        get
        {
            if (mb_vShadingData != null)
            {
                return mb_fConfig_Weight * mb_fConfig_ShapeScale;
            }
            return mb_fConfig_Weight;
        }
    }
    /// <summary>
    /// Height of the top of the unit: its scaled height plus the current vertical offset of the
    /// location node.
    /// </summary>
    public Fix64 CurrentHeader
    {
        get
        {
            return CurrentHeight + mb_fCurrentHeightOffset;
        }
    }

    public Fix64 CurrentRadius
    {
        get
        {
            if (mb_vShadingData != null)
            {
                return Fix64.FastMul(mb_fConfig_Radius, mb_fConfig_ShapeScale);
            }
            return mb_fConfig_Radius;
        }
    }

    public Fix64 CurrentBuildingSize
    {
        get
        {
            if (mb_vShadingData != null)
            {
                return mb_fConfig_BuildingSize * mb_fConfig_ShapeScale;
            }
            return mb_fConfig_BuildingSize;
        }
    }
    /// <summary>
    /// Shadow footprint is three times the radius, so radius 0.5 gives 1.5. This value is passed to
    /// the shadow effect when it is opened.
    /// </summary>
    public Fix64 CurrentShadowSize
    {
        get
        {
            return CurrentRadius * 3;
        }
    }

    /// <summary>
    /// Moves only the location node's local Y, so the model rises while the logic position stays
    /// the same. Needs Init to have found the node first.
    /// </summary>
    public Fix64 CurrentHeightOffset
    {
        set
        {
            mb_vLocaionNode.localPosition = new Vector3(0.0f, (float)value, 0.0f);
            mb_fCurrentHeightOffset = value;
        }
        get
        {
            return mb_fCurrentHeightOffset;
        }
    }

    // 改变主动单位的显示状态
    public void ChangeActiveObjectVisible(bool bVisible)
    {
        if (mb_bVisible != bVisible)
        {
            mb_bVisible = bVisible;
            if (bVisible == false)
            {
                mb_vLocaionNode.gameObject.SetActive(false);
                // 关闭阴影
                ShadingHelper.CloseModelShadowEffect(transform);
                GUIManager.Instance.UnregisterAOGUI(this);
            }
            else
            {
                mb_vLocaionNode.gameObject.SetActive(true);
                // 更新材质列表
                if (null != mb_vShadingData)
                {
                    mb_vShadingData.UpdateExclusiveMaterialList();
                }

                ShadingHelper.OpenModelShadowEffect(transform, mb_iConfig_ShadowLevel, (float)CurrentShadowSize);
                GameControllerHelper.RegisterAOGUIInfo(this);
            }
        }
    }

    /// <summary>
    /// Returns the unit to a blank state so a pooled object can be set up again. The controller and
    /// the attribute and buff maps are reset by their own Reuse methods.
    /// </summary>
    public override void Reuse()
    {
        base.Reuse();

        mb_vTransControl.Reuse();

        mb_iCharType = 0;
        mb_lGroupID = 0;
        mb_iLevel = 0;

        mb_fDeadTime = Fix64.Zero;
        mb_bIsDead = false;
        mb_lActiveObjectFlag = 0;
        mb_uiOwnerID = 0;

        mb_iConfig_ActiveObjectType = 0;
        mb_fConfig_RotSpeed = Fix64.Zero;
        mb_fConfig_MoveSpeed = Fix64.Zero;
        mb_fConfig_Radius = Fix64.Zero;
        mb_fConfig_Height = Fix64.Zero;
        mb_fConfig_Weight = Fix64.Zero;
        mb_fConfig_HeightOffset = Fix64.Zero;
        mb_fConfig_ShapeScale = Fix64.Zero;
        mb_fCurrentHeightOffset = Fix64.Zero;
        mb_iConfig_BloodType = 0;

        mb_vPendingSkillList.Clear();
        mb_vCurrentExecuteSkillEntry = null;

        mb_vAttributeMap.Reuse();
        mb_vSkillBuffMap.Reuse();

        mb_iHP = 0;
        mb_uiCurrentEnemyCharID = 0;

        mb_vSkillTypeIDList.Clear();
        mb_vSkillCounterMap.Clear();

        mb_uiSkillFlag = 0;
        mb_uiCleanSkillFlag = 0;

        mb_vLastAnimAccumulateTranslate = Vector3d.zero;
        mb_fLastAnimAccumulateTime = Fix64.Zero;
        // Reset to INVALID_STRING so that a later InitLogicData chooses the friendly or enemy
        // resource again, unless a caller assigns a name before that.
        mb_vLastHitSkillDeadthGfxName = GameControllerHelper.INVALID_STRING;
        mb_vName = String.Empty;
        mb_bAnimationMove = false;

        // Without config, a unit can walk on ground areas only. InitLogicData widens this mask.
        mb_iConfig_WorkableMask = GameControllerHelper.GROUND_WALKABLE_MASK;
        mb_fConfig_GfxScale = 0.0f;
        mb_vConfig_GfxBindType = string.Empty;

        mb_vSkillTargetList.Clear();
        mb_vSkillLevelMap.Clear();
        mb_bNeedAutoPathing = false;

        mb_bAutoPathing = false;
        
        mb_iConfig_ShadowLevel = 0;

        mb_fSkillAttackEndTime = Fix64.Zero;
        mb_bSkillAttackFreeMove = false;
        mb_uiTauntTarget = 0;

        mb_bVisible = true;
        mb_fInvisibleEndTime = Fix64.Zero;

        mb_fBeAttackTime = Fix64.Zero;
        mb_fBeAttackFlashTime = Fix64.Zero;
        mb_vBeAttackGFX.Clear();

        mb_vShadingDataResName = GameControllerHelper.INVALID_STRING;

        mb_bFullHealth = true;
        mb_fConfig_BuildingSize = Fix64.Zero;
    }

    /// <summary>
    /// Fills the config fields from the character-type entry for mb_iCharType. If there is no
    /// entry, it logs an error and returns, leaving the values Reuse set.
    /// </summary>
    public virtual void InitLogicData()
    {
        ConfigCharType.DataEntry pCharType = ToolKitBaseDBManager.Instance.ConfigInfoCharType.GetEntryPtr(mb_iCharType);
        if (pCharType == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find CharType CSV Data:" + mb_iCharType);
            return;
        }
        mb_vName = pCharType.mb_vName;
        mb_iConfig_ActiveObjectType = pCharType.mb_iActiveObjectType;
        mb_fConfig_RotSpeed = pCharType.mb_fRotSpeed;
        mb_fConfig_MoveSpeed = Fix64.Create(pCharType.mb_iMoveSpeed, 100);
        mb_fConfig_Radius = Fix64.Create(pCharType.mb_iShapeRadius, 100);
        mb_fConfig_Height = Fix64.Create(pCharType.mb_iShapeHeight, 100);
        mb_fConfig_Weight = pCharType.mb_fShapeWeight;
        mb_fConfig_HeightOffset = Fix64.Create(pCharType.mb_iInitHeight, 100);
        mb_iConfig_SpecDeathGfxRate = pCharType.mb_iSpecDeathRate;
        mb_vConfig_SpecDeathGfxName = pCharType.mb_vSpecDeathGfx;
        mb_vConfig_SpecDeathAudioName = pCharType.mb_vSpecDeathAudio;
        // Assigned through the property rather than the field, so the location node is moved to
        // the initial height as well.
        CurrentHeightOffset = mb_fConfig_HeightOffset;
        mb_fConfig_BeAttackInterval = pCharType.mb_fBeAttackInterval;
        mb_fConfig_BeAttackFlashInterval = pCharType.mb_fBeAttackFlashInterval;

        mb_bIsDead = false;
        mb_lActiveObjectFlag = 0;
        // Placeholder HP written to the field directly. No max-HP clamp or event happens here.
        mb_iHP = 10;

        Int32 iAreaMask = GameControllerHelper.GetDefaultWalkAreaMask((Int32)mb_lGroupID);
        // Walkable areas are the group's default mask combined by OR with the flags parsed from
        // the config's work-area string.
        mb_iConfig_WorkableMask = iAreaMask | GameControllerHelper.ParseMaskStr(pCharType.mb_vWorkArea);

        mb_fConfig_GfxScale = (float)ToolKitBaseHelper.ConvertCM2M(pCharType.mb_iGfxScale);
        mb_vConfig_GfxBindType = pCharType.mb_vGfxBindType;
        mb_fConfig_ShapeScale = pCharType.mb_fShapeScale;
        mb_iConfig_ShadowLevel = pCharType.mb_iShadowLevel;
        mb_iConfig_BloodType = pCharType.mb_iBloodType;
        mb_fConfig_BuildingSize = Fix64.Create(pCharType.mb_iBuildingSize, 100);
        // Picks the model only if none was assigned. Units in BattleManager's LogicSide group use
        // the friendly resource, and all others use the enemy one.
        if( mb_vShadingDataResName == GameControllerHelper.INVALID_STRING )
        {
            if (mb_lGroupID == BattleManager.Instance.LogicSide)
            {
                mb_vShadingDataResName = pCharType.mb_vResNameFriend;
            }
            else
            {
                mb_vShadingDataResName = pCharType.mb_vResNameEnemy;
            }
        }
        // Skill ids are split on '|', so "101|102" appends 101 and then 102. Int32.Parse throws on
        // a piece that is not a number. Ids are appended, not replaced, so the list relies on
        // Reuse having cleared it.
        String vSkillTypeIDList = pCharType.mb_vSkillTypeIDList;
        if (vSkillTypeIDList != GameControllerHelper.INVALID_STRING)
        {
            String[] vSkillList = vSkillTypeIDList.Split('|');
            foreach (String vSkillIDStr in vSkillList)
            {
                Int32 iSkillTypeId = Int32.Parse(vSkillIDStr);
                mb_vSkillTypeIDList.Add(iSkillTypeId);
            }
        }
    }

    /// <summary>
    /// Takes a model from the prefab pool under mb_vShadingDataResName. It logs and stops if the
    /// pool cannot allocate one or the object has no ShadingModel. Otherwise it wires the animation
    /// callbacks, parents the model to the location node with a zeroed local transform, scales it
    /// by the shape scale and opens the shadow.
    /// </summary>
    public override void CreateShadingData()
    {
        ToolKitBasePrefabPoolManager pPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == pPoolManager)
        {
            return;
        }

        GameObject pResultObject = pPoolManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_MODEL, mb_vShadingDataResName, null) as GameObject;
        if (null == pResultObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create ShadingData :" + mb_vShadingDataResName);
            return;
        }

        mb_vShadingData = pResultObject.GetComponent<ShadingModel>();
        if (null == mb_vShadingData)
        {
            ToolKitBaseDebugManager.LogError("ShadingData have error script :" + mb_vShadingDataResName);
            return;
        }
        mb_vShadingData.Init();
        mb_vShadingData.mb_vAnimTranslateCallBack = OnAnimTranslate;
        mb_vShadingData.mb_vBeginPlayAnimCallBack = OnBeginPlayAnim;
        mb_vShadingData.mb_vEndPlayAnimCallBack = OnEndPlayAnim;
        mb_vShadingData.transform.parent = LocationNode;
        mb_vShadingData.transform.localPosition = Vector3.zero;
        mb_vShadingData.transform.localRotation = Quaternion.identity;
        mb_vShadingData.transform.localScale = Vector3.one * (float)mb_fConfig_ShapeScale;
        ShadingHelper.OpenModelShadowEffect(transform, mb_iConfig_ShadowLevel, (float)CurrentShadowSize);
        mb_vShadingData.mb_fModelHeight = (float)mb_fConfig_Height;
        mb_vShadingData.mb_vHostRootNode = gameObject;
    }

    /// <summary>
    /// Closes the shadow even when no model exists. Otherwise it clears the model's back references
    /// and runtime state and returns the model to the pool.
    /// </summary>
    public override void DestoryShadingData()
    {
        ShadingHelper.CloseModelShadowEffect(transform);
        if (null == mb_vShadingData)
        {
            return;
        }
        mb_vShadingData.mb_vHostRootNode = null;
        mb_vShadingData.mb_fModelHeight = 0;

        ToolKitBasePrefabPoolManager pPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == pPoolManager)
        {
            return;
        }
        mb_vShadingData.ClearRuntime();
        pPoolManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_MODEL, mb_vShadingData.gameObject);
        mb_vShadingData = null;
    }

    /// <summary>
    /// Rebuilds the model only when the resource name changes or bForce is set. The old model goes
    /// back to the pool before the new one is created.
    /// </summary>
    public void ChangeShadingData(String vTargetShadingDataResName, bool bForce)
    {
        if (bForce || (mb_vShadingDataResName != vTargetShadingDataResName))
        {
            DestoryShadingData();
            mb_vShadingDataResName = vTargetShadingDataResName;
            CreateShadingData();
        }
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);
        // 更新受击特效
        UpdateBeAttackGFX();
    }

    /// <summary>
    /// Returns the attribute's final value from the attribute map, for example max HP used by the
    /// HP setter.
    /// </summary>
    public Int32 GetAttribute(GameControllerHelper.ActiveObjectAttributeType eAttributeType)
    {
        return mb_vAttributeMap.GetAttributeFinalValue((Int32)eAttributeType);
    }

    // 满血状态
    public void FullHP()
    {
        mb_bIsDead = false;
        Int32 iMaxHP = GetAttribute(GameControllerHelper.ActiveObjectAttributeType.ATT_HP);
        if (iMaxHP > 0)
        {
            HP = iMaxHP;
        }
    }

    //////////////////////////////////technic///////////////////////////////////////
    public virtual bool PendingSkill(Int32 iSkillTypeID, UInt32 uiLockedTargetID, Vector3d vLockedLocation, Fix64 fPendingValidTime)
    {
        foreach (PendingSkillEntry entry in mb_vPendingSkillList)
        {
            if (entry._iSkillTypeID == iSkillTypeID)
            {
                return false;
            }
        }

        ConfigSkillList.DataEntry pSkillManagerData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(iSkillTypeID);
        if (pSkillManagerData == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Skill CSV Entry : " + iSkillTypeID);
            return false;
        }

        if (pSkillManagerData.mb_iSkillMaxCount > 0 && (mb_vSkillCounterMap.ContainsKey(pSkillManagerData.mb_iID) &&
            mb_vSkillCounterMap[pSkillManagerData.mb_iID] >= pSkillManagerData.mb_iSkillMaxCount))
        {
            ToolKitBaseDebugManager.LogError("Max Trigger Count Reached!!!");
            return false;
        }

        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        PendingSkillEntry vEntry = new PendingSkillEntry();

        vEntry._iSkillTypeID = iSkillTypeID;
        vEntry._uiLockedTargetID = uiLockedTargetID;
        vEntry._vLockedLocation = vLockedLocation;
        vEntry._fStartPendingTime = fCurrentTime;
        vEntry._fPendingValidTime = fPendingValidTime;
        vEntry._ePendingStatus = SkillHelper.SkillPendingStatus.SPS_PENDING;

        mb_vPendingSkillList.Add(vEntry);

        return true;
    }

    public virtual void ClearPendingSkill()
    {
        mb_vPendingSkillList.Clear();
    }

    /// <summary>
    /// Chooses where the skill aims from the skill table's target type, then compares the distance
    /// with the skill's range. When out of range, it sets a new move target on the controller and
    /// returns a hold result. Type 0 aims at the unit's own position, types 1 and 3 at the locked
    /// actor, and type 2 at the locked ground location. Type 5 turns the unit toward the location
    /// in place.
    /// </summary>
    public virtual ResultDefine PrepareExecuteSkill(PendingSkillEntry vSkillEntry, Fix64 fCurrentTime)
    {
        Vector3d vCurrentLocation = mb_vTransControl.CurrentLocation;

        WorldManager pWorldManager = WorldManager.Instance;

        ConfigSkillList.DataEntry pSkillManagerData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(vSkillEntry._iSkillTypeID);
        if (pSkillManagerData == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Prepare Skill Without CSV Entry:" + vSkillEntry._iSkillTypeID);
            return ResultDefine.RE_ERROR;
        }
        Vector3d vTargetLocation = Vector3d.zero;
        // Range limits are given in centimetres and converted to metres. A limit of zero turns off
        // that side of the check.
        Fix64 fMinDistance = ToolKitBaseHelper.ConvertCM2M(pSkillManagerData.mb_iMinDistance);
        Fix64 fMaxDistance = ToolKitBaseHelper.ConvertCM2M(pSkillManagerData.mb_iMaxDistance);
        Fix64 fTargetActorRadus = Fix64.Zero;
        switch (pSkillManagerData.mb_iTargetType)
        {
            //1- 敌方 2- “地面位置” 3- 待确认 4- 待确认 5- 自己原地旋转
            case 0:
                {

                    vTargetLocation = mb_vTransControl.CurrentLocation;
                }
                break;
            case 1:
            case 3:
                {
                    if (vSkillEntry._uiLockedTargetID != GameControllerHelper.INVALID_ACTOR_ID)
                    {
                        ActiveObjectBase pActiveObject = GameControllerHelper.FindActiveObject(vSkillEntry._uiLockedTargetID);
                        // Fails the whole preparation if the locked target no longer passes
                        // GameControllerHelper's status check.
                        bool bResult = GameControllerHelper.CheckTargetStatusValid(this, pActiveObject);
                        if (!bResult)
                        {
                            return ResultDefine.RE_ERROR;
                        }
                        vTargetLocation = pActiveObject.Position;
                        fTargetActorRadus = pActiveObject.CurrentRadius;
                    }
                }
                break;
            case 2:
                {
                    vTargetLocation = vSkillEntry._vLockedLocation;
                }
                break;
            case 5:
                {
                    vTargetLocation = mb_vTransControl.CurrentLocation;
                    mb_vTransControl.RotateSpeed = mb_fConfig_RotSpeed;
                    mb_vTransControl.FaceToLocation(vSkillEntry._vLockedLocation, true);
                }
                break;
            default:
                break;

        }
        Fix64 fDistance = vCurrentLocation.Distance(vTargetLocation);
        // Subtracting the target's radius measures range to the edge of the target rather than to
        // its centre.
        fDistance -= fTargetActorRadus;
        if (fDistance < fMinDistance && fMinDistance != Fix64.Zero)
        {
            // fGap is negative, so the new move target lies behind the unit. For example, distance
            // 1 and minimum 3 give -2, which places the target 2 m back along the current forward
            // direction.
            Fix64 fGap = fDistance - fMinDistance;
            mb_vTransControl.TargetLocation = mb_vTransControl.CurrentLocation + mb_vTransControl.CurrentForwardDir * fGap;
            return ResultDefine.RE_PREPARE_SKILL_HOLD_TOO_NEAR;
        }
        else if (fDistance > fMaxDistance && fMaxDistance != Fix64.Zero)
        {
            // Too far away, so the unit is sent toward the target's location. Preparation succeeds
            // once the distance is within range.
            mb_vTransControl.TargetLocation = vTargetLocation;
            return ResultDefine.RE_PREPARE_SKILL_HOLD_TOO_FAR;
        }
        return ResultDefine.RE_SUCCESS;
    }

    /// <summary>
    /// The base class cannot execute any skill and always reports failure.
    /// </summary>
    public virtual bool ExecuteSkill(PendingSkillEntry vSkillEntry)
    {
        return false;
    }
    //////////////////////////////////technic///////////////////////////////////////

    public virtual void BeAttack(String vGfxResName, Int32 iBindType, Fix64 fTime)
    {
        if (null == mb_vShadingData)
        {
            // 没有关联显示对象, 不播放技能受击特效
            return;
        }

        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        if (fCurrentTime >= mb_fBeAttackFlashTime + mb_fConfig_BeAttackFlashInterval)
        {
            mb_fBeAttackFlashTime = fCurrentTime;

            // 闪白特效
            bool bIsFriend = mb_lGroupID == BattleManager.Instance.LogicSide;
            if (bIsFriend)
            {
                mb_vShadingData.EnableAdditiveColor(GameControllerHelper.LOGIC_BLUE, Color.black, 1, 0.1f);
            }
            else
            {
                mb_vShadingData.EnableAdditiveColor(GameControllerHelper.LOGIC_RED, Color.black, 1, 0.1f);
            }
        }

        if (null != vGfxResName && vGfxResName != GameControllerHelper.INVALID_STRING)
        {
            if (!mb_vBeAttackGFX.ContainsKey(vGfxResName))
            {
                // 创建一个受击特效
                Int32 iAttachedGfxID = mb_vShadingData.AttachGfx(vGfxResName, mb_vConfig_GfxBindType, ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE, (float)fTime, iBindType > 0, Vector3.zero, Quaternion.identity,
                    mb_fConfig_GfxScale, 1.0f);
                mb_vBeAttackGFX.Add(vGfxResName, iAttachedGfxID);
            }
        }
    }
    /// <summary>
    /// Switches the model's legacy Animation between animating only while its renderers are visible
    /// and animating all the time. Does nothing when there is no model or no Animation component.
    /// </summary>
    public void SetAnimationCull(bool bCull)
    {
        if (null == mb_vShadingData)
        {
            return;
        }
        Animation pAnimation = mb_vShadingData.GetComponent<Animation>();
        if (null == pAnimation)
        {
            return;
        }
        if (bCull)
        {
            pAnimation.cullingType = AnimationCullingType.BasedOnRenderers;
        }
        else
        {
            pAnimation.cullingType = AnimationCullingType.AlwaysAnimate;
        }
    }
    /// <summary>
    /// An index outside the list logs an error that includes the char type, then returns 0.
    /// </summary>
    public Int32 GetSkillTypeIDBySkillIndex(Int32 iIndex)
    {
        if (iIndex < 0 || iIndex >= mb_vSkillTypeIDList.Count)
        {
            ToolKitBaseDebugManager.LogError("试图访问无效技能 " + mb_iCharType);
            return 0;
        }
        return mb_vSkillTypeIDList[iIndex];
    }

    /// <summary>
    /// Linear search that returns the first matching index, or -1 if the skill is not in the list.
    /// </summary>
    public Int32 GetSkillIndexBySkillTypeID(Int32 iSkillTypeID)
    {
        for (Int32 i = 0; i < mb_vSkillTypeIDList.Count; i++)
        {
            if (iSkillTypeID == mb_vSkillTypeIDList[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The enum value is converted to Int32 and then widened to Int64. Setting ORs it in, and
    /// clearing ANDs with its complement: for flag 4, set gives |= 4 and clear gives &amp;= ~4.
    /// </summary>
    public void SetActiveObjectFlag(GameControllerHelper.ActiveObjectFlagType eActiveObjectFlagType, bool bIsSet)
    {
        if (bIsSet)
        {
            Int64 lFlag = (Int32)eActiveObjectFlagType;
            mb_lActiveObjectFlag |= lFlag;
        }
        else
        {
            Int64 lFlag = ~((Int32)eActiveObjectFlagType);
            mb_lActiveObjectFlag &= lFlag;
        }
    }

    /// <summary>
    /// Empty hook for subclasses to record collision hits.
    /// </summary>
    public virtual void RecordSkillCollisionTarget(UInt32 uiAttackerID, Int32 iSourceID, Int32 iSkillTypeID, Int32 iCollisionFuncID, UInt32 uiTargetID)
    {
    }

    /// <summary>
    /// The key joins the three parts with underscores, so skill 12, hit point "A" and func 3 become
    /// "12_A_3". The list reference itself is stored, and it replaces any earlier list under that
    /// key.
    /// </summary>
    public void SetSkillTargetList(Int32 iSkillID, String vHitPoint, Int32 iFuncID, List<UInt32> vTargetList)
    {
        String vKey = iSkillID + "_" + vHitPoint + "_" + iFuncID;
        if (mb_vSkillTargetList.ContainsKey(vKey))
        {
            mb_vSkillTargetList[vKey] = vTargetList;
        }
        else
        {
            mb_vSkillTargetList.Add(vKey, vTargetList);
        }
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller affect it. When the key is
    /// missing, it returns a new empty list that is not stored.
    /// </summary>
    public List<UInt32> GetSkillTargetList(Int32 iSkillID, String vHitPoint, Int32 iFuncID)
    {
        String vKey = iSkillID + "_" + vHitPoint + "_" + iFuncID;
        List<UInt32> vTargetList = new List<UInt32>();
        if (mb_vSkillTargetList.ContainsKey(vKey))
        {
            vTargetList = mb_vSkillTargetList[vKey];
        }

        return vTargetList;
    }

    /// <summary>
    /// Adds the level or overwrites an existing one for the skill.
    /// </summary>
    public void InitSkillLevel(Int32 iSkillID, Int32 iSkillLevel)
    {
        if (mb_vSkillLevelMap.ContainsKey(iSkillID))
        {
            mb_vSkillLevelMap[iSkillID] = iSkillLevel;
        }
        else
        {
            mb_vSkillLevelMap.Add(iSkillID, iSkillLevel);
        }
    }

    /// <summary>
    /// Uses an explicitly set level first. Failing that, an NPC falls back to its own unit level,
    /// and any other unit to level 1.
    /// </summary>
    public Int32 FindSkillLevel(Int32 iSkillID)
    {
        if (mb_vSkillLevelMap.ContainsKey(iSkillID))
        {
            return mb_vSkillLevelMap[iSkillID];
        }
        else
        {
            if (GameControllerHelper.IS_NPC_ID(mb_uiID))
            {
                return mb_iLevel;
            }
        }
        return 1;
    }

    /// <summary>
    /// Looks up the level-up entry for the skill at its current level. A missing entry gives a
    /// cooldown of 999.
    /// </summary>
    public Int32 GetSkillCD(Int32 iSkillID)
    {
        Int32 iSkillLevel = FindSkillLevel(iSkillID);

        ConfigSkillLevelUp.DataEntry pDataEntry = ConfigHelper.FindSkillLevelUpEntry(iSkillID, iSkillLevel);
        if (null == pDataEntry)
        {
            return 999;
        }
        return pDataEntry.mb_iSkillCD;
    }

    public bool IsPendingSkill()
    {
        return mb_vPendingSkillList.Count > 0 ? true : false;
    }

    /// <summary>
    /// Removes at most one expired entry per call and returns RE_ERROR in that same call. For
    /// example, an entry queued at 5 and valid for 2 is dropped at time 7.5. The loop returns right
    /// after RemoveAt, so the count cached in i is never used after the list shrinks. If nothing
    /// expired and the queue is not empty, the first entry is prepared.
    /// </summary>
    public ResultDefine CheckPendSkill(Fix64 fCurrentTime)
    {
        for (Int32 i = mb_vPendingSkillList.Count, j = 0; j < i; j++)
        {
            PendingSkillEntry vSkillEntry = mb_vPendingSkillList[j];
            if (fCurrentTime > vSkillEntry._fStartPendingTime + vSkillEntry._fPendingValidTime)
            {
                // 超时,直接移除
                mb_vPendingSkillList.RemoveAt(j);
                return ResultDefine.RE_ERROR;
            }
        }
        if (mb_vPendingSkillList.Count <= 0)
        {
            return ResultDefine.RE_ERROR;
        }
        PendingSkillEntry vSourceEntry = mb_vPendingSkillList[0];
        if (vSourceEntry == null)
        {
            return ResultDefine.RE_ERROR;
        }
        return PrepareExecuteSkill(vSourceEntry, fCurrentTime);
    }

    /// <summary>
    /// True if any of the given bits are currently set.
    /// </summary>
    public bool GetSkillFlag(UInt32 uiSkillFlag)
    {
        return ((mb_uiSkillFlag & uiSkillFlag) != 0);
    }

    /// <summary>
    /// Moves all current bits into the cleaned set and clears the current ones.
    /// </summary>
    public void CleanAllSkillFlag()
    {
        mb_uiCleanSkillFlag |= mb_uiSkillFlag;
        mb_uiSkillFlag = 0;
    }

    /// <summary>
    /// Sets the given bits when bFlag is true and clears them otherwise.
    /// </summary>
    public void AddSkillFlag(UInt32 uiSkillFlag, bool bFlag)
    {
        if (bFlag)
        {
            mb_uiSkillFlag |= uiSkillFlag;
        }
        else
        {
            mb_uiSkillFlag &= ~(uiSkillFlag);
        }
    }

    /// <summary>
    /// Removes at most one entry per call whose attachment the effect manager can no longer find.
    /// The break right after Remove is needed, because continuing a foreach over a dictionary that
    /// has just been changed would throw.
    /// </summary>
    protected void UpdateBeAttackGFX()
    {
        foreach (KeyValuePair<String, Int32> kv in mb_vBeAttackGFX)
        {
            Int32 iAttachedGfxID = kv.Value;

            ShadingGfxManager.ShadingGFXAttachedData pGfxData = ShadingGfxManager.Instance.FindGfxAttachedData(iAttachedGfxID);
            if (null == pGfxData)
            {
                mb_vBeAttackGFX.Remove(kv.Key);
                break;
            }
        }
    }
}
