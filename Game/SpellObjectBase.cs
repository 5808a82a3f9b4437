/*
 * Runs a spell that spawns either a bullet or a trigger at its target location on its first update
 * and then waits for that child to disappear. InitLogicData reads the spell's config entry and
 * picks the child kind from the first '|'-separated token of its function parameters. UpdateLogic
 * then moves from waiting to spelling, or straight to finish when no child was made. While
 * spelling, it polls the bullet or trigger manager until the child's ID is no longer found. A
 * spell graphic is spawned when spelling begins and is released by DestorySpell.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellObjectBase : LogicUnitObjectBase
{
    public enum SpellFuncType
    {
        SFT_NONE = 0,
        SFT_BULLET,
        SFT_TRIGGER,
    }
    public enum SpellStage
    {
        SS_WAITING = 0,
        SS_SPELLING,
        SS_FINISH,
    }

    public int mb_iSpellTypeID;
    [System.NonSerialized]
    public ActiveObjectAttributeMap mb_vAttributeMap = new ActiveObjectAttributeMap();

    private SpellFuncType mb_eSpellFuncType = SpellFuncType.SFT_NONE;
    private string [] mb_vSpellFuncPara = null;

    private Vector3d mb_vTargetLocation;
    private SpellStage mb_eStage = SpellStage.SS_WAITING;
    /// <summary>
    /// ID of the spawned bullet or trigger. Reuse sets it to INVALID_ACTOR_ID and only DoSpell
    /// changes it, which is how UpdateLogic tells whether a child was made.
    /// </summary>
    private uint mb_uiChildID;
    private string mb_vSpellGfx;
    /// <summary>
    /// Handle from ShadingGfxManager for the spell graphic, or INVALID_GFX_ID when none is
    /// allocated.
    /// </summary>
    private int mb_iGfx;

    public SpellObjectBase()
    {

    }
    // SET AND GET
    public Vector3d CurrentLocation
    {
        set
        {
            gameObject.transform.position = value.ToVector3();
            // Position's setter also writes the transform and moves any physics view, so this
            // property reads and writes the same stored position.
            Position = value;
        }

        get
        {
            return Position;
        }
    }

    public Vector3d TargetLocation
    {
        set
        {
            mb_vTargetLocation = value;
        }

        get
        {
            return mb_vTargetLocation;
        }
    }

    public SpellStage Stage
    {
        get
        {
            return mb_eStage;
        }
    }

    public override void Init()
    {
        base.Init();
        mb_iLogicObjectType = (int)LogicObjectType.LT_SPELL;

        mb_eStage = SpellStage.SS_WAITING;
        mb_iGfx = GameControllerHelper.INVALID_GFX_ID;
        mb_vSpellGfx = GameControllerHelper.INVALID_STRING;
    }
        
	public override void Reuse()
	{
        base.Reuse();

        mb_eSpellFuncType = SpellFuncType.SFT_NONE;
        mb_vSpellFuncPara = null;
        mb_iSpellTypeID = (int)GameControllerHelper.INVALID_CHAR_TYPE;
        mb_iLevel = 0;
        mb_lGroupID = GameControllerHelper.INVALID_GROUP_ID;
        mb_vTargetLocation = Vector3d.zero;
        mb_uiChildID = GameControllerHelper.INVALID_ACTOR_ID;

        mb_vAttributeMap.Reuse();
	}


    // INIT DATA
    public virtual void InitLogicData()
    {
        ConfigSpellFunc.DataEntry _kEntry = ToolKitBaseDBManager.Instance.ConfigInfoSpellFunc.GetEntryPtr(mb_iSpellTypeID);
        if (_kEntry != null)
        {
            mb_vSpellGfx = _kEntry.mb_vSpellGfx;

            // The whole split array, including the type token at index 0, is later passed to
            // SkillHelper. A first token other than "Bullet" or "Trigger" leaves the function type
            // as it was (SFT_NONE after Reuse), so the spell spawns nothing and finishes on its
            // first update.
            mb_vSpellFuncPara = _kEntry.mb_vSpellFuncPara.Split('|');
            switch (mb_vSpellFuncPara[0])
            {
                case "Bullet":
                    {
                        mb_eSpellFuncType = SpellFuncType.SFT_BULLET;
                        break;
                    }
                case "Trigger":
                    {
                        mb_eSpellFuncType = SpellFuncType.SFT_TRIGGER;
                        break;
                    }
            }
        }
        else
        {
            ToolKitBaseDebugManager.LogError("Can not find Spell Type " + mb_iSpellTypeID);
        }
    }

    // UPDATE LOGIC
    public override void UpdateLogic( Fix64 fCurrentTime )
    {
        // Unlike the base version this does not call base.UpdateLogic, so the shading model's
        // effects are not advanced here.
        switch (mb_eStage)
        {
            case SpellStage.SS_WAITING :
                {
                    // DoSpell runs once per wait, since both branches below leave SS_WAITING in
                    // this same update.
                    DoSpell();

                    if (mb_uiChildID != GameControllerHelper.INVALID_ACTOR_ID)
                    {
                        mb_eStage = SpellStage.SS_SPELLING;
                        DoSpellGfx();
                    }
                    else
                    {
                        mb_eStage = SpellStage.SS_FINISH;
                    }
                    break;
                }
            case SpellStage.SS_SPELLING :
                {
                    bool bFinish = CheckFinishSpell();
                    if (bFinish)
                    {
                        mb_eStage = SpellStage.SS_FINISH;
                    }
                    break;
                }
            case SpellStage.SS_FINISH :
                {
                    break;
                }
        }
    }

    public void DestorySpell()
    {
        // clean shadingdata
        if (mb_iGfx != GameControllerHelper.INVALID_GFX_ID)
        {
            ShadingGfxManager.Instance.UnRegisterActiveGfx( mb_iGfx );
        }
    }

    private void DoSpell()
    {
        switch (mb_eSpellFuncType)
        {
            case SpellFuncType.SFT_BULLET :
                {
                    DoSpellBullet();        
                    break;
                }
            case SpellFuncType.SFT_TRIGGER :
                {
                    DoSpellTrigger();
                    break;
                }
        }
    }

    private void DoSpellGfx()
    {
        // The graphic goes under the world GFX node at the target location with no rotation, and
        // its handle is kept for DestorySpell.
        if (mb_vSpellGfx != GameControllerHelper.INVALID_STRING )
        {
            mb_iGfx = ShadingGfxManager.Instance.AllocGfx(
                mb_vSpellGfx, 
                WorldManager.Instance.mb_vGFXNode.transform,
                0,
                mb_vTargetLocation.ToVector3(), 
                Quaternion.identity,
                1f);
        }
    }

    private void DoSpellBullet()
    {
        // The bullet is created with INVALID_ACTOR_ID as the first argument and this spell as the
        // last. The returned ID becomes the child that CheckFinishSpell polls.
        mb_uiChildID = SkillHelper.BulletEffect(GameControllerHelper.INVALID_ACTOR_ID, mb_vTargetLocation, mb_vSpellFuncPara, this);

        // The attribute row for this spell type and level supplies the effect level given to the
        // child.
        ConfigSpellAttribute.DataEntry _kAttributeEntry = ConfigHelper.FindSpellAttributeCSVEntry(mb_iSpellTypeID, mb_iLevel);
        int iEffectLevel = _kAttributeEntry.mb_iEffectLevel;
        BulletBase _kBullet = BulletManager.Instance.FindBullet(mb_uiChildID);
        if (_kBullet)
        {
            _kBullet.mb_iLevel = iEffectLevel;
        }       
    }

    private void DoSpellTrigger()
    {
        // The trigger's collision area is a single circle centred on the target location.
        ToolKitShapeCircle _kShape = new ToolKitShapeCircle();
        _kShape.vCenter = mb_vTargetLocation;
        List<ToolKitShapeBase> _kShapeList = new List<ToolKitShapeBase>();
        _kShapeList.Add(_kShape);

        mb_uiChildID = SkillHelper.TriggerEffect(null, mb_vSpellFuncPara, this, _kShapeList);

        ConfigSpellAttribute.DataEntry _kAttributeEntry = ConfigHelper.FindSpellAttributeCSVEntry(mb_iSpellTypeID, mb_iLevel);
        int iEffectLevel = _kAttributeEntry.mb_iEffectLevel;

        TriggerBase _kTrigger = TriggerManager.Instance.FindTrigger(mb_uiChildID);
        if (_kTrigger)
        {
            // InitLevelData overrides the trigger's lifetime, step time, count limit, collision
            // functions and create graphic from its level-up table.
            _kTrigger.InitLevelData( iEffectLevel );
        }
    }

    private bool CheckFinishSpell()
    {
        // A child counts as finished once its manager no longer finds it by ID. With no function
        // type the default returns false, so the stage would stay SS_SPELLING.
        switch (mb_eSpellFuncType)
        {
            case SpellFuncType.SFT_BULLET :
                {
                    BulletBase _kBullet = BulletManager.Instance.FindBullet(mb_uiChildID);
                    if ( _kBullet != null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            case SpellFuncType.SFT_TRIGGER :
                {
                    TriggerBase _kTrigger = TriggerManager.Instance.FindTrigger(mb_uiChildID);
                    if (_kTrigger != null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

            default :
                {
                    return false;
                }
        }
    }

    public int GetAttribute(GameControllerHelper.ActiveObjectAttributeType eAttributeType)
    {
        return mb_vAttributeMap.GetAttributeFinalValue( (int)eAttributeType );
    }
}
