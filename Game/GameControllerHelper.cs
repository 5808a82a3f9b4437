using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// The game's shared defines and helpers: invalid values, ID ranges, state-unit type IDs, walk
/// masks, tunables, audio resource names, and the battle and economy helper functions that the
/// logic, the sessions and the screens share.
/// </summary>
public static class GameControllerHelper
{
    #region Enums

    /// <summary>
    /// Index into the attribute arrays of ActiveObjectAttributeMap; matches AttributeNode.ATTR_TYPE
    /// (ATTR_HP = 0 … ATTR_SPELL_CHAR_DAMAGE = 4, ATTR_INVALID = 5).
    /// </summary>
    public enum ActiveObjectAttributeType
    {
        ATT_HP = 0,
        ATT_DAMAGE = 1,
        ATT_SPEED_RATE = 2,
        ATT_SPELL_BUILD_DAMAGE = 3,
        ATT_SPELL_CHAR_DAMAGE = 4,
    }

    /// <summary>
    /// Bit flags kept in ActiveObjectBase.mb_lActiveObjectFlag.
    /// </summary>
    public enum ActiveObjectFlagType
    {
        AFT_IGNORE_EVENT = 1,
    }

    /// <summary>
    /// Activity task state, sent by the server in FinishState[0].Z.
    /// </summary>
    public enum ActivityState
    {
        AS_FINISH = 1,
        AS_RECEIVED = 2,
    }

    /// <summary>
    /// Battle side as the server sends it in ST_BattelePlayerEntry_PB.LogicSide.
    /// </summary>
    public enum BattleLogicSide
    {
        BLS_BLUE = 0,
        BLS_RED = 1,
    }

    public enum BattleMode
    {
        FM_NORMAL = 0,
        FM_FUNMODE = 1,
    }

    /// <summary>
    /// Card kind from the CardType table's Type column (the same numbers as GUIHelper.CardType).
    /// </summary>
    public enum CardFuncType
    {
        CFT_SINGLE = 1,
        CFT_ARMY = 2,
        CFT_SPELL = 3,
        CFT_BUILDING = 4,
    }

    /// <summary>
    /// CUS_CAN_NOT: the card can never go up from here (not owned, max level, no config row).
    /// CUS_NOT_CAN_UPGRADE: not enough fragments yet. CUS_NOT_ENOUGH_GOLD: fragments are there,
    /// gold is short.
    /// </summary>
    public enum CardUpgradeState
    {
        CUS_CAN_UPGRADE = 0,
        CUS_NOT_ENOUGH_GOLD = 1,
        CUS_NOT_CAN_UPGRADE = 2,
        CUS_CAN_NOT = 3,
    }

    /// <summary>
    /// Chest kind; the code only ever casts it from the server's or the config's int.
    /// </summary>
    public enum ChestType
    {
    }

    /// <summary>
    /// Which of the two NPCs ActiveObjectCollision moved.
    /// </summary>
    public enum CollisionResult
    {
        CR_NONE = 0,
        CR_FIRST = 1,
        CR_SECOND = 2,
        CR_BOTH = 3,
    }

    public enum HitPointState
    {
        HPS_VALID = 0,
        HPS_INVALID_MASK = 1,
        HPS_INVALID_POINT = 2,
    }

    /// <summary>
    /// ST_KeyFrameAction_PB.OpType; 0 is playing a card.
    /// </summary>
    public enum PlayerActionType
    {
        PAT_CARD = 0,
    }

    /// <summary>
    /// Player naming flow, sent by the server in the login reply.
    /// </summary>
    public enum PlayerState
    {
        PS_NEW = 0,
        PS_AFTER_CREATE = 1,
        PS_BEFORE_NAME = 2,
        PS_AFTER_NAME = 3,
    }

    /// <summary>
    /// Pay channel; the ShopDiamond table's ChannelID column uses the same numbers.
    /// </summary>
    public enum RechargeChannelID
    {
        RCID_GOOGLE = 1,
        RCID_BELDARA = 2,
    }

    public enum RechargeState
    {
        RECHARGE_STATE_NONE = 0,
        RECHARGE_STATE_PRE,
        RECHARGE_STATE_RECHARGING,
        RECHARGE_STATE_FINISH,
        RECHARGE_STATE_TIMEOUT,
    }

    /// <summary>
    /// MSG_C2S_BuyShop_PB.ShopType. A chest is bought with 2 (GUIChestDialog); the reply to a
    /// card purchase comes back as ST_UNIT, so it is the same number as ST_CARD.
    /// </summary>
    public enum ShopType
    {
        ST_CARD = 1,
        ST_UNIT = ST_CARD,
        ST_CHEST = 2,
        ST_GOLD = 3,
        ST_DIAMOND = 4,
    }

    /// <summary>
    /// SkillList TargetType column; 0 aims at the caster itself.
    /// </summary>
    public enum TargetType
    {
        TARGET_SELF = 0,
    }

    /// <summary>
    /// Index into the tournament award list.
    /// </summary>
    public enum TournamentRewardType
    {
        TRT_FIRST = 0,
        TRT_SECOND = 1,
        TRT_FOURTH = 2,
        TRT_EIGHTH = 3,
    }

    #endregion

    #region Invalid values and ID ranges

    public const uint INVALID_ACTOR_ID = 0;
    /// <summary>
    /// The config tables' "none" marker.
    /// </summary>
    public const string INVALID_STRING = "xx";
    /// <summary>
    /// ShadingGfxManager.AllocGfx returns 0 when it fails.
    /// </summary>
    public const int INVALID_GFX_ID = 0;
    public const long INVALID_GROUP_ID = -1;
    public const int INVALID_CHAR_TYPE = 0;
    public const int INVALID_SIDE = -1;

    /// <summary>
    /// Each kind of logic object counts its IDs up from its own base, so an ID tells its kind.
    /// </summary>
    public const uint NPC_ID_BEGIN = 1;
    public const uint PRE_NPC_ID_BEGIN = 10000000;
    public const uint SPELL_ID_BEGIN = 20000000;
    public const uint BULLET_ID_BEGIN = 30000000;
    public const uint TRIGGER_ID_BEGIN = 40000000;
    public const uint BUFF_ID_BEGIN = 50000000;

    #endregion

    #region State-unit type IDs (StateUnitFactory.StateType)

    public const int GAME_STATE_LOGIN_UINT_TYPEID = (int)StateUnitFactory.StateType.StateType_Game_Login;
    public const int GAME_STATE_LOADING_UINT_TYPEID = (int)StateUnitFactory.StateType.StateType_Game_Loading;
    public const int GAME_STATE_WAITBATTLE_UINT_TYPEID = (int)StateUnitFactory.StateType.StateType_Game_WaitBattle;
    public const int GAME_STATE_BATTLE_UINT_TYPEID = (int)StateUnitFactory.StateType.StateType_Game_Battle;
    public const int GAME_STATE_MAINCITY_UINT_TYPEID = (int)StateUnitFactory.StateType.StateType_Game_MainCity;

    public const int AO_STATE_IDLE_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_IDLE;
    public const int AO_STATE_CHASE_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_CHASE;
    /// <summary>
    /// Dying: AOStateUnitNPCDead, entered when HP reaches zero.
    /// </summary>
    public const int AO_STATE_DIE_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_DEAD;
    public const int AO_STATE_NPC_BORN_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_BORN;
    public const int AO_STATE_NPC_QUICKRUNSTART_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_QUICK_CHASE;
    /// <summary>
    /// The deploy wait (AOStateUnitNPCDeploy) that follows the born state; like born, death and
    /// AI leave it alone.
    /// </summary>
    public const int AO_STATE_DEAD_UNIT_TYPEID = (int)StateUnitFactory.StateType.StateType_NPC_DEPLOY;
    /// <summary>
    /// MINTYPEID + 1 is the skill state unit (StateType_SkillState).
    /// </summary>
    public const int AO_NPC_STATE_SKILL_UINT_MINTYPEID = (int)StateUnitFactory.StateType.StateType_SkillState - 1;

    #endregion

    #region Walk masks (A* tag bits)

    /// <summary>
    /// One bit per A* tag: tag n is the mask 1 &lt;&lt; n. The map's graph carries these tags.
    /// </summary>
    public const int GROUND_WALKABLE_MASK = 1 << 0;
    public const int BLUE_LEFT_WALKABLE_MASK = 1 << 1;
    public const int BLUE_RIGHT_WALKABLE_MASK = 1 << 2;
    public const int RED_LEFT_WALKABLE_MASK = 1 << 3;
    public const int RED_RIGHT_WALKABLE_MASK = 1 << 4;
    public const int BRIDGE_LEFT_WALKABLE_MASK = 1 << 5;
    public const int BRIDGE_RIGHT_WALKABLE_MASK = 1 << 6;
    public const int BLUE_QUEUE_LEFT_WALKABLE_MASK = 1 << 7;
    public const int BLUE_QUEUE_RIGHT_WALKABLE_MASK = 1 << 8;
    public const int RED_QUEUE_LEFT_WALKABLE_MASK = 1 << 9;
    public const int RED_QUEUE_RIGHT_WALKABLE_MASK = 1 << 10;
    public const int BLUE_BUILDING_WALKABLE_MASK = 1 << 11;
    public const int RED_BUILDING_WALKABLE_MASK = 1 << 12;

    /// <summary>
    /// Unity layers that the battle ground's click colliders sit on.
    /// </summary>
    public static readonly string[] CLICK_LAYERS = new string[] { "Ground" };

    #endregion

    #region Battle sides and areas

    public const int BLUE_SIDE = (int)BattleLogicSide.BLS_BLUE;
    public const int RED_SIDE = (int)BattleLogicSide.BLS_RED;

    public static readonly Color LOGIC_BLUE = new Color(0.2f, 0.4f, 1.0f, 1.0f);
    public static readonly Color LOGIC_RED = new Color(1.0f, 0.25f, 0.25f, 1.0f);

    /// <summary>
    /// Gfx resource names of the card-drop area shown in battle.
    /// </summary>
    public const string BATTLE_AREA_FULL = "BattleAreaFull";
    public const string BATTLE_AREA_HALF = "BattleAreaHalf";
    public const string BATTLE_AREA_LEFT_EMPTY = "BattleAreaLeftEmpty";
    public const string BATTLE_AREA_RIGHT_EMPTY = "BattleAreaRightEmpty";

    #endregion

    #region Tunables

    /// <summary>
    /// One logic step, in seconds; equal to Time.fixedDeltaTime (0.02), which the process time
    /// advances by per step.
    /// </summary>
    public static readonly Fix64 MAX_APP_UPDATE_INTERVAL = Fix64.Create(1, 50);
    /// <summary>
    /// Logic steps per key frame at 0.02 s a step (one key frame a second).
    /// </summary>
    public const int DEFAULT_BATTLE_FRAME_STEP = 50;

    /// <summary>
    /// Squared distance (m²) under which a new move target counts as the current one.
    /// </summary>
    public static readonly Fix64 MOVEMENT_STOP_DISTANCE_SQR = Fix64.Create(1, 100);
    /// <summary>
    /// Least time between two straight-line movement updates.
    /// </summary>
    public static readonly Fix64 MOVEMENT_UPDATE_INTERVAL = Fix64.Create(1, 100);
    public static readonly Fix64 STRAIGHT_MOVEMENT_STOP_DISTANCE = Fix64.Create(5, 100);
    public static readonly Fix64 PATHING_MOVEMENT_STOP_DISTANCE = Fix64.Create(25, 100);
    /// <summary>
    /// How long a queued skill stays valid, in seconds.
    /// </summary>
    public static readonly Fix64 PENDING_SKILL_VALID_TIME = Fix64.One;
    /// <summary>
    /// Move speed multiplier while a move-to-target skill runs.
    /// </summary>
    public static readonly Fix64 SKILL_MOVE_TARGET_RATE = Fix64.Create(2, 1);
    /// <summary>
    /// A bullet this close above the terrain explodes.
    /// </summary>
    public static readonly Fix64 BULLET_EXPLOSE_TERRAIN_HEIGHT = Fix64.Create(1, 10);

    public const float DEFAULT_TARGET_CHANGE_TIME = 1.0f;
    /// <summary>
    /// Seconds of chasing before a unit starts its quick run.
    /// </summary>
    public const float QUICK_CHASE_TRIGGER_TIME = 3.0f;
    /// <summary>
    /// Attribute percents are in units of 1/10000; a base map carries 10000 (100 %).
    /// </summary>
    public const double ATTRIBUTE_PERCENT_VALUE_INT_2_DOUBLE = 0.0001;
    public const int ATTRIBUTE_PERCENT_BASE = 10000;

    public const int MAX_COLLISION_COUNT = 4;
    /// <summary>
    /// Upper bound (exclusive) of percentage rolls.
    /// </summary>
    public const int MAX_RATE_NUMBER = 100;
    public const int MAX_SKILL_HITPOINT_COUNT = 16;

    /// <summary>
    /// SceneList ID of the main city.
    /// </summary>
    public const int MAIN_CITY_RES_ID = 1;

    /// <summary>
    /// State-controller run-time parameter keys of the quick chase.
    /// </summary>
    public const string QUICK_CHASE_CHECK_FLAG = "QuickChaseCheckFlag";
    public const string QUICK_CHASE_RUNTIME_PARA = "QuickChaseRunTimePara";

    /// <summary>
    /// Name shown for a player who has not chosen one yet.
    /// </summary>
    public const string DEFAULT_NAME = "Player";

    /// <summary>
    /// Key of the base attribute map that spawning attaches to each unit and spell.
    /// </summary>
    private const uint BASE_ATTRIBUTE_MAP_ID = 0;
    private const int CARD_STATE_NORMAL = 1;
    private const int TOWER_CHAR_TYPE_MIN = 10001;
    private const int TOWER_CHAR_TYPE_MAX = 10005;

    #endregion

    #region Audio resource names

    public const string AUDIO_60S_LEFT = "60s_left";
    public const string AUDIO_ADD_GOLD = "add_gold";
    public const string AUDIO_ADD_TIME = "add_time";
    public const string AUDIO_ARENA_LVUP = "arena_lvup";
    public const string AUDIO_BATTLE_BEGIN = "battle_begin";
    public const string AUDIO_BATTLE_DRAW = "battle_draw";
    public const string AUDIO_BATTLE_ENDING = "battle_ending";
    public const string AUDIO_BATTLE_ENEMY_ARENA_DOWN = "battle_enemy_arena_down";
    public const string AUDIO_BATTLE_KING_DOWN = "battle_king_down";
    public const string AUDIO_BATTLE_LOSE = "battle_lose";
    public const string AUDIO_BATTLE_MINE_ARENA_DOWN = "battle_mine_arena_down";
    public const string AUDIO_BATTLE_OVER = "battle_over";
    public const string AUDIO_BATTLE_WIN = "battle_win";
    public const string AUDIO_CARD_BORN = "card_born";
    public const string AUDIO_CARD_LEVELUP = "card_levelup";
    public const string AUDIO_CARD_READY = "card_ready";
    public const string AUDIO_CHANGE_CARD = "change_card";
    public const string AUDIO_CHANGE_SCENE = "change_scene";
    public const string AUDIO_CHEST_DIALOG_JUMP = "chest_dialog_jump";
    public const string AUDIO_CHEST_OPEN_CARD_NORMAL = "chest_open_card_normal";
    public const string AUDIO_CHEST_OPEN_CARD_RARE = "chest_open_card_rare";
    public const string AUDIO_CHEST_OPEN_CARD_EPIC = "chest_open_card_epic";
    public const string AUDIO_CHEST_OPEN_CARD_LEGENDARY = "chest_open_card_legendary";
    public const string AUDIO_CHEST_OPEN_CARD_RESOURCE = "chest_open_card_resource";
    public const string AUDIO_CHEST_OPEN_CHEST_NORMAL = "chest_open_chest_normal";
    public const string AUDIO_CHEST_OPEN_CHEST_RARE = "chest_open_chest_rare";
    public const string AUDIO_CHEST_OPEN_CHEST_EPIC = "chest_open_chest_epic";
    public const string AUDIO_CHEST_OPEN_CHEST_LEGENDARY = "chest_open_chest_legendary";
    public const string AUDIO_CLICK1 = "click1";
    public const string AUDIO_CLICK2 = "click2";
    public const string AUDIO_CLICK3 = "click3";
    public const string AUDIO_CLICK_CARD1 = "click_card1";
    public const string AUDIO_CLICK_CARD2 = "click_card2";
    public const string AUDIO_CLOCK_FINISH = "clock_finish";
    /// <summary>
    /// The crown index is appended to AUDIO_CROWN_GET_LAST ("crown_get_last1" …).
    /// </summary>
    public const string AUDIO_CROWN_GET = "crown_get";
    public const string AUDIO_CROWN_GET_LAST = "crown_get_last";
    public const string AUDIO_DIGITAL_GRADIENT = "digital_gradient";
    public const string AUDIO_ERROR = "error";
    public const string AUDIO_FOOD_PLUS_ONE = "food_plus_one";
    public const string AUDIO_FOOD_USE = "food_use";
    public const string AUDIO_GETSTUFF = "getstuff";
    public const string AUDIO_GUI_HIDE = "gui_hide";
    public const string AUDIO_MAIN_TAB_CHANGE = "main_tab_change";
    public const string AUDIO_MATCHING = "matching";
    public const string AUDIO_PLAYER_LEVELUP = "player_levelup";
    public const string AUDIO_PREPARE_CARD = "prepare_card";
    public const string AUDIO_SHOP_BUY_CARD_NORMAL = "shop_buy_card_normal";
    public const string AUDIO_SHOP_BUY_CARD_RARE = "shop_buy_card_rare";
    public const string AUDIO_SHOP_BUY_CARD_EPIC = "shop_buy_card_epic";
    public const string AUDIO_SHOP_BUY_CARD_LEGENDARY = "shop_buy_card_legendary";
    public const string AUDIO_SHOP_BUY_COPPER = "shop_buy_copper";
    public const string AUDIO_SHOP_BUY_GOLD = "shop_buy_gold";
    public const string AUDIO_TUTORIAL_HAND = "tutorial_hand";

    #endregion

    #region ID and side tests

    public static bool IS_NPC_ID(uint uiID)
    {
        return uiID >= NPC_ID_BEGIN && uiID < PRE_NPC_ID_BEGIN;
    }

    /// <summary>
    /// Skill type IDs double as state types; they lie in StateType_SKILL_BEGIN..SKILL_END.
    /// </summary>
    public static bool IS_SKILL_TYPE_ID(long lTypeID)
    {
        return lTypeID >= (long)StateUnitFactory.StateType.StateType_SKILL_BEGIN &&
               lTypeID <= (long)StateUnitFactory.StateType.StateType_SKILL_END;
    }

    public static bool ActiveObjectFlagCheck(ActiveObjectFlagType eFlagType, long lFlags)
    {
        return (lFlags & (long)eFlagType) != 0;
    }

    public static bool BlueSideGroup(int iGroup)
    {
        return iGroup == BLUE_SIDE;
    }

    /// <summary>
    /// The side of a battle player, from BattleManager's player list; INVALID_SIDE if the UID is
    /// not in the battle.
    /// </summary>
    public static int FindLogicSideByUID(int iUID)
    {
        List<ST_BattelePlayerEntry_PB> vPlayerList = BattleManager.Instance.PlayerList;
        if (null == vPlayerList)
        {
            return INVALID_SIDE;
        }
        for (int i = 0; i < vPlayerList.Count; i++)
        {
            if (vPlayerList[i].UID == iUID)
            {
                return vPlayerList[i].LogicSide;
            }
        }
        return INVALID_SIDE;
    }

    public static bool BlueSideUID(int iUID)
    {
        return FindLogicSideByUID(iUID) == BLUE_SIDE;
    }

    /// <summary>
    /// Facing in degrees about Y: blue looks up the map, red down it.
    /// </summary>
    public static int FindDefaultDirByGroup(int iGroup)
    {
        return BlueSideGroup(iGroup) ? 0 : 180;
    }

    /// <summary>
    /// The crown towers (king and the two queue towers of either side).
    /// </summary>
    public static bool CheckTowerCharType(int iCharType)
    {
        return iCharType >= TOWER_CHAR_TYPE_MIN && iCharType <= TOWER_CHAR_TYPE_MAX;
    }

    #endregion

    #region Masks

    /// <summary>
    /// Where a player may drop cards when a battle starts: the two lanes of their own half.
    /// </summary>
    public static int GetDefaultBattleAreaMask(bool bBlueSide)
    {
        if (bBlueSide)
        {
            return BLUE_LEFT_WALKABLE_MASK | BLUE_RIGHT_WALKABLE_MASK;
        }
        return RED_LEFT_WALKABLE_MASK | RED_RIGHT_WALKABLE_MASK;
    }

    /// <summary>
    /// Where a unit of the side may walk: everything but the building footprints, which only a
    /// char type's own work-area string opens.
    /// </summary>
    public static int GetDefaultWalkAreaMask(int iSide)
    {
        int iMask = GROUND_WALKABLE_MASK |
                    BLUE_LEFT_WALKABLE_MASK | BLUE_RIGHT_WALKABLE_MASK |
                    RED_LEFT_WALKABLE_MASK | RED_RIGHT_WALKABLE_MASK |
                    BRIDGE_LEFT_WALKABLE_MASK | BRIDGE_RIGHT_WALKABLE_MASK |
                    BLUE_QUEUE_LEFT_WALKABLE_MASK | BLUE_QUEUE_RIGHT_WALKABLE_MASK |
                    RED_QUEUE_LEFT_WALKABLE_MASK | RED_QUEUE_RIGHT_WALKABLE_MASK;
        if (iSide == INVALID_SIDE)
        {
            return GROUND_WALKABLE_MASK;
        }
        return iMask;
    }

    public static int ExcludeBridgeMask(int iMask)
    {
        return iMask & ~(BRIDGE_LEFT_WALKABLE_MASK | BRIDGE_RIGHT_WALKABLE_MASK);
    }

    /// <summary>
    /// The A* tag of a one-bit mask (its lowest set bit); -1 for 0.
    /// </summary>
    public static int MaskToTag(int iMask)
    {
        for (int i = 0; i < 32; i++)
        {
            if ((iMask & (1 << i)) != 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A CharType work-area cell: "xx" or empty for none, else '|'-separated numbers (masks) or
    /// names (GROUND, BLUE_LEFT, …, RED_BUILDING, BUILDING for both footprints, BRIDGE for both
    /// bridges).
    /// </summary>
    public static int ParseMaskStr(string vMaskStr)
    {
        if (string.IsNullOrEmpty(vMaskStr) || vMaskStr == INVALID_STRING)
        {
            return 0;
        }
        int iMask = 0;
        string[] vParts = vMaskStr.Split('|');
        for (int i = 0; i < vParts.Length; i++)
        {
            string vPart = vParts[i].Trim();
            if (vPart.Length == 0)
            {
                continue;
            }
            int iValue;
            if (int.TryParse(vPart, out iValue))
            {
                iMask |= iValue;
                continue;
            }
            switch (vPart.ToUpperInvariant())
            {
                case "GROUND": iMask |= GROUND_WALKABLE_MASK; break;
                case "BLUE_LEFT": iMask |= BLUE_LEFT_WALKABLE_MASK; break;
                case "BLUE_RIGHT": iMask |= BLUE_RIGHT_WALKABLE_MASK; break;
                case "RED_LEFT": iMask |= RED_LEFT_WALKABLE_MASK; break;
                case "RED_RIGHT": iMask |= RED_RIGHT_WALKABLE_MASK; break;
                case "BRIDGE_LEFT": iMask |= BRIDGE_LEFT_WALKABLE_MASK; break;
                case "BRIDGE_RIGHT": iMask |= BRIDGE_RIGHT_WALKABLE_MASK; break;
                case "BRIDGE": iMask |= BRIDGE_LEFT_WALKABLE_MASK | BRIDGE_RIGHT_WALKABLE_MASK; break;
                case "BLUE_QUEUE_LEFT": iMask |= BLUE_QUEUE_LEFT_WALKABLE_MASK; break;
                case "BLUE_QUEUE_RIGHT": iMask |= BLUE_QUEUE_RIGHT_WALKABLE_MASK; break;
                case "RED_QUEUE_LEFT": iMask |= RED_QUEUE_LEFT_WALKABLE_MASK; break;
                case "RED_QUEUE_RIGHT": iMask |= RED_QUEUE_RIGHT_WALKABLE_MASK; break;
                case "BLUE_BUILDING": iMask |= BLUE_BUILDING_WALKABLE_MASK; break;
                case "RED_BUILDING": iMask |= RED_BUILDING_WALKABLE_MASK; break;
                case "BUILDING": iMask |= BLUE_BUILDING_WALKABLE_MASK | RED_BUILDING_WALKABLE_MASK; break;
                default:
                    ToolKitBaseDebugManager.LogError("Unknown walk area: " + vPart);
                    break;
            }
        }
        return iMask;
    }

    #endregion

    #region Path graph queries

    /// <summary>
    /// Whether the path graph's tag at the position is in the mask.
    /// </summary>
    public static bool CheckPositionReach(Vector3 vPosition, int iMask)
    {
        int iTag = 0;
        if (!FindPositionTag(vPosition, ref iTag))
        {
            return false;
        }
        return (iMask & (1 << iTag)) != 0;
    }

    /// <summary>
    /// The path graph's tag at the position; false when no graph is active.
    /// </summary>
    public static bool FindPositionTag(Vector3 vPosition, ref int iTag)
    {
        if (null == AstarPath.active)
        {
            return false;
        }
        iTag = AstarPath.active.GetTag(vPosition);
        return iTag >= 0 && iTag < 32;
    }

    /// <summary>
    /// Finds where the pointer hits the battle ground. HPS_VALID when the point is inside the mask
    /// and clear of buildings of the given size, HPS_INVALID_MASK when it is not, and
    /// HPS_INVALID_POINT when the pointer misses the ground.
    /// </summary>
    public static HitPointState FindHitPoint(ref Vector3 vPosition, int iMask, Fix64 fSize)
    {
        Camera vCamera = Camera.main;
        if (null == vCamera)
        {
            return HitPointState.HPS_INVALID_POINT;
        }
        RaycastHit vHit;
        int iLayer = LayerMask.GetMask(CLICK_LAYERS);
        if (!Physics.Raycast(vCamera.ScreenPointToRay(Input.mousePosition), out vHit, float.PositiveInfinity, iLayer))
        {
            return HitPointState.HPS_INVALID_POINT;
        }
        vPosition = vHit.point;
        if (CheckPositionReach(vPosition, iMask) && !NPCManager.Instance.CheckBuildingCollision(vPosition, fSize))
        {
            return HitPointState.HPS_VALID;
        }
        return HitPointState.HPS_INVALID_MASK;
    }

    #endregion

    #region Actors

    public static ActiveObjectBase FindActiveObject(uint uiID)
    {
        if (INVALID_ACTOR_ID == uiID)
        {
            return null;
        }
        return WorldManager.Instance.FindLogicObject(uiID) as ActiveObjectBase;
    }

    /// <summary>
    /// A target stays valid while it lives, is visible, and is not the attacker itself.
    /// </summary>
    public static bool CheckTargetStatusValid(ActiveObjectBase vSelf, ActiveObjectBase vTarget)
    {
        if (null == vTarget || null == vSelf)
        {
            return false;
        }
        if (vTarget.mb_bIsDead || vTarget.HP <= 0 || !vTarget.mb_bVisible)
        {
            return false;
        }
        return vTarget.mb_uiID != vSelf.mb_uiID;
    }

    /// <summary>
    /// Born or still in the deploy wait that follows it.
    /// </summary>
    public static bool NPCBornState(ActiveObjectBase vActiveObject)
    {
        if (null == vActiveObject || null == vActiveObject.mb_vStateController)
        {
            return false;
        }
        int iState = vActiveObject.mb_vStateController.mb_eCurrentStateType;
        return iState == AO_STATE_NPC_BORN_UNIT_TYPEID || iState == AO_STATE_DEAD_UNIT_TYPEID;
    }

    /// <summary>
    /// A new skill may be queued only by a living, deployed unit that runs no skill and has none
    /// queued.
    /// </summary>
    public static bool CanPendingSkill(ActiveObjectNPC vNPC)
    {
        if (null == vNPC || vNPC.mb_bIsDead || null == vNPC.mb_vStateController)
        {
            return false;
        }
        if (NPCBornState(vNPC) || vNPC.mb_vStateController.mb_eCurrentStateType == AO_STATE_DIE_UNIT_TYPEID)
        {
            return false;
        }
        if (IS_SKILL_TYPE_ID(vNPC.mb_vStateController.mb_eCurrentStateType))
        {
            return false;
        }
        return vNPC.mb_vPendingSkillList.Count == 0;
    }

    /// <summary>
    /// Drops from the list every ID that the FilterFunc row excludes for the owner. A filter ID
    /// with no row leaves the list as it is.
    /// </summary>
    public static void FilterActiveObjectList(LogicUnitObjectBase vOwner, List<uint> vIDList, int iFilterID)
    {
        if (null == vOwner || null == vIDList)
        {
            return;
        }
        ConfigFilterFunc.DataEntry vConfig = ToolKitBaseDBManager.Instance.ConfigInfoFilterFunc.GetEntryPtr(iFilterID);
        if (null == vConfig)
        {
            return;
        }
        ActiveObjectFilterEntry vFilter = ActiveObjectFilterManager.Instance.GetActiveObjectFilter(iFilterID);

        uint uiSelfID = vOwner.mb_uiID;
        BulletBase vBullet = vOwner as BulletBase;
        if (null != vBullet)
        {
            uiSelfID = vBullet.mb_uiOwnerID;
        }
        TriggerBase vTrigger = vOwner as TriggerBase;
        if (null != vTrigger)
        {
            uiSelfID = vTrigger.mb_uiOwnerID;
        }

        for (int i = vIDList.Count - 1; i >= 0; --i)
        {
            ActiveObjectBase vTarget = FindActiveObject(vIDList[i]);
            if (null == vTarget || _filterOut(vOwner, uiSelfID, vTarget, vConfig, vFilter))
            {
                vIDList.RemoveAt(i);
            }
        }
    }

    private static bool _filterOut(LogicUnitObjectBase vOwner, uint uiSelfID, ActiveObjectBase vTarget,
                                   ConfigFilterFunc.DataEntry vConfig, ActiveObjectFilterEntry vFilter)
    {
        bool bFriend = vTarget.mb_lGroupID == vOwner.mb_lGroupID;
        bool bSelf = vTarget.mb_uiID == uiSelfID;
        if (vConfig.mb_bOnlySelf && !bSelf)
        {
            return true;
        }
        if (vConfig.mb_bExcludeSelf && bSelf)
        {
            return true;
        }
        if (vConfig.mb_bExcludeFriend && bFriend)
        {
            return true;
        }
        if (vConfig.mb_bExcludeNonFriend && !bFriend)
        {
            return true;
        }
        if (vConfig.mb_bExcludeBorn && NPCBornState(vTarget))
        {
            return true;
        }
        if (null == vFilter)
        {
            return false;
        }
        long lType = vTarget.mb_iConfig_ActiveObjectType;
        long lCharType = vTarget.mb_iCharType;
        if (vFilter.mb_vExcludeType.Contains(lType))
        {
            return true;
        }
        if (vFilter.mb_vExcludeNonType.Count > 0 && !vFilter.mb_vExcludeNonType.Contains(lType))
        {
            return true;
        }
        if (vFilter.mb_vExcludeCharType.Contains(lCharType))
        {
            return true;
        }
        if (vFilter.mb_vExcludeNonCharType.Count > 0 && !vFilter.mb_vExcludeNonCharType.Contains(lCharType))
        {
            return true;
        }
        return false;
    }

    public static void LockTargetInShapeRect(ToolKitShapeRect vShape, List<uint> vTargetList)
    {
        NPCManager.Instance.LockInShape(vShape, vTargetList);
    }

    /// <summary>
    /// Pushes two overlapping NPCs apart on the ground plane. A unit that cannot move stays; two
    /// movers share the push in inverse proportion to their weight.
    /// </summary>
    public static CollisionResult ActiveObjectCollision(ActiveObjectNPC vFirst, ActiveObjectNPC vSecond)
    {
        if (null == vFirst || null == vSecond || vFirst.mb_bIsDead || vSecond.mb_bIsDead)
        {
            return CollisionResult.CR_NONE;
        }
        Vector3d vDelta = vSecond.Position - vFirst.Position;
        vDelta.y = Fix64.Zero;
        Fix64 fMinDistance = vFirst.CurrentRadius + vSecond.CurrentRadius;
        Fix64 fDistanceSqr = vDelta.SqrMagnitude();
        if (fDistanceSqr >= fMinDistance * fMinDistance)
        {
            return CollisionResult.CR_NONE;
        }

        bool bFirstMove = vFirst.CanMove();
        bool bSecondMove = vSecond.CanMove();
        if (!bFirstMove && !bSecondMove)
        {
            return CollisionResult.CR_NONE;
        }

        Fix64 fDistance = Fix64.Sqrt(fDistanceSqr);
        Vector3d vDir;
        if (fDistance > Fix64.Zero)
        {
            vDir = vDelta / fDistance;
        }
        else
        {
            // Same spot: the ID order picks a fixed direction, so every client pushes alike.
            vDir = vFirst.mb_uiID < vSecond.mb_uiID ? Vector3d.forward : -Vector3d.forward;
        }
        Fix64 fOverlap = fMinDistance - fDistance;

        Fix64 fFirstPart = Fix64.Zero;
        if (bFirstMove && bSecondMove)
        {
            Fix64 fFirstWeight = vFirst.CurrentWeight;
            Fix64 fSecondWeight = vSecond.CurrentWeight;
            Fix64 fTotal = fFirstWeight + fSecondWeight;
            fFirstPart = fTotal > Fix64.Zero ? fSecondWeight / fTotal : Fix64.Half;
        }
        else if (bFirstMove)
        {
            fFirstPart = Fix64.One;
        }
        Fix64 fSecondPart = Fix64.One - fFirstPart;

        bool bFirstMoved = false;
        bool bSecondMoved = false;
        if (fFirstPart > Fix64.Zero)
        {
            vFirst.mb_vTransControl.CurrentLocation = vFirst.mb_vTransControl.CurrentLocation - vDir * (fOverlap * fFirstPart);
            bFirstMoved = true;
        }
        if (fSecondPart > Fix64.Zero)
        {
            vSecond.mb_vTransControl.CurrentLocation = vSecond.mb_vTransControl.CurrentLocation + vDir * (fOverlap * fSecondPart);
            bSecondMoved = true;
        }

        if (bFirstMoved && bSecondMoved)
        {
            return CollisionResult.CR_BOTH;
        }
        return bFirstMoved ? CollisionResult.CR_FIRST : CollisionResult.CR_SECOND;
    }

    /// <summary>
    /// Spawn-time path set-up: a unit that moves path-finds over its walk mask; one that does not
    /// (towers, buildings) keeps the AI path off.
    /// </summary>
    public static void InitNPCMovement(ActiveObjectNPC vNPC)
    {
        TransControlPathFinding vTransControl = vNPC.mb_vTransControl;
        if (null == vTransControl)
        {
            return;
        }
        if (vNPC.CanMove() && null != vTransControl.mb_vAIPath && null != vTransControl.mb_vSeeker)
        {
            vTransControl.InitPathFinding(vNPC.CurrentRadius, true, true, vNPC.mb_iConfig_WorkableMask, 0, vNPC.mb_fConfig_RotSpeed);
        }
        else
        {
            vTransControl.RotateSpeed = vNPC.mb_fConfig_RotSpeed;
            vTransControl.DisableAIPath();
        }
    }

    /// <summary>
    /// Base attributes of a unit from CharAttribute (type, level): max HP, damage, and a speed rate
    /// of 1.
    /// </summary>
    public static void LoadActiveObjectAttributeBase(ActiveObjectNPC vNPC)
    {
        ActiveObjectAttributeAppendMap vBaseMap = _newBaseAttributeMap();
        ConfigCharAttribute.DataEntry vEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vNPC.mb_iCharType, vNPC.mb_iLevel);
        if (null == vEntry)
        {
            ToolKitBaseDebugManager.LogError("Can't Find CharAttribute: " + vNPC.mb_iCharType + " level " + vNPC.mb_iLevel);
        }
        else
        {
            vBaseMap.AddAttributeValueFunc((int)ActiveObjectAttributeType.ATT_HP, vEntry.mb_iMaxHP);
            vBaseMap.AddAttributeValueFunc((int)ActiveObjectAttributeType.ATT_DAMAGE, vEntry.mb_iNormalDamage);
        }
        vBaseMap.AddAttributeValueFunc((int)ActiveObjectAttributeType.ATT_SPEED_RATE, ATTRIBUTE_PERCENT_BASE);
        vNPC.mb_vAttributeMap.RemoveAttributeAppendMap(BASE_ATTRIBUTE_MAP_ID);
        vNPC.mb_vAttributeMap.AddAttributeAppendMap(BASE_ATTRIBUTE_MAP_ID, vBaseMap);
    }

    /// <summary>
    /// Base attributes of a spell from SpellAttribute (type, level): damage to buildings and to
    /// units.
    /// </summary>
    public static void LoadSpellAttributeBase(SpellObjectBase vSpell)
    {
        ActiveObjectAttributeAppendMap vBaseMap = _newBaseAttributeMap();
        ConfigSpellAttribute.DataEntry vEntry = ConfigHelper.FindSpellAttributeCSVEntry(vSpell.mb_iSpellTypeID, vSpell.mb_iLevel);
        if (null == vEntry)
        {
            ToolKitBaseDebugManager.LogError("Can't Find SpellAttribute: " + vSpell.mb_iSpellTypeID + " level " + vSpell.mb_iLevel);
        }
        else
        {
            vBaseMap.AddAttributeValueFunc((int)ActiveObjectAttributeType.ATT_SPELL_BUILD_DAMAGE, vEntry.mb_iSpellTowerDamage);
            vBaseMap.AddAttributeValueFunc((int)ActiveObjectAttributeType.ATT_SPELL_CHAR_DAMAGE, vEntry.mb_iSpellDamage);
        }
        vSpell.mb_vAttributeMap.RemoveAttributeAppendMap(BASE_ATTRIBUTE_MAP_ID);
        vSpell.mb_vAttributeMap.AddAttributeAppendMap(BASE_ATTRIBUTE_MAP_ID, vBaseMap);
    }

    /// <summary>
    /// A map with 100 % on every attribute, so the final value is the sum of the values.
    /// </summary>
    private static ActiveObjectAttributeAppendMap _newBaseAttributeMap()
    {
        ActiveObjectAttributeAppendMap vMap = new ActiveObjectAttributeAppendMap();
        for (int i = 0; i < (int)AttributeNode.ATTR_TYPE.ATTR_INVALID; i++)
        {
            vMap.AddAttributePercentFunc(i, ATTRIBUTE_PERCENT_BASE);
        }
        return vMap;
    }

    /// <summary>
    /// Move speed from the CharType table (m/s); the state speed rate scales it.
    /// </summary>
    public static Fix64 GetAttriButeSpeed(ActiveObjectBase vActiveObject)
    {
        return vActiveObject.mb_fConfig_MoveSpeed;
    }

    /// <summary>
    /// The speed-rate attribute as a factor (10000 = 1), never below zero.
    /// </summary>
    public static Fix64 GetAttriButeSpeedRate(ActiveObjectBase vActiveObject)
    {
        int iRate = vActiveObject.GetAttribute(ActiveObjectAttributeType.ATT_SPEED_RATE);
        if (iRate <= 0)
        {
            return Fix64.Zero;
        }
        return Fix64.Create(iRate, ATTRIBUTE_PERCENT_BASE);
    }

    /// <summary>
    /// An animation starts: its translation curve counts from zero again; bFreeMove leaves the
    /// unit to its path while it plays.
    /// </summary>
    public static void AnimTranslateBegin(ActiveObjectBase vActiveObject, bool bFreeMove)
    {
        vActiveObject.mb_bSkillAttackFreeMove = bFreeMove;
        vActiveObject.mb_vLastAnimAccumulateTranslate = Vector3d.zero;
        vActiveObject.mb_fLastAnimAccumulateTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
    }

    /// <summary>
    /// Root motion: vTranslate is the curve's offset from the animation start in the unit's own
    /// frame; the step since the last call moves the unit along its facing, path finding paused
    /// until the animation ends.
    /// </summary>
    public static void AnimTranslate(ActiveObjectBase vActiveObject, Vector3d vTranslate)
    {
        if (vActiveObject.mb_bSkillAttackFreeMove || vActiveObject.mb_bIsDead || null == vActiveObject.mb_vTransControl)
        {
            return;
        }
        Vector3d vStep = vTranslate - vActiveObject.mb_vLastAnimAccumulateTranslate;
        vActiveObject.mb_vLastAnimAccumulateTranslate = vTranslate;
        vActiveObject.mb_fLastAnimAccumulateTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        vStep.y = Fix64.Zero;
        if (!vStep.NotZero())
        {
            return;
        }
        vActiveObject.mb_vTransControl.EnablePathFinding(false);
        Vector3d vWorldStep = Vector3d.Translate(vStep, vActiveObject.Forward);
        vActiveObject.mb_vTransControl.CurrentLocation = vActiveObject.mb_vTransControl.CurrentLocation + vWorldStep;
    }

    /// <summary>
    /// Head-up HP bar, friend or enemy colour by side.
    /// </summary>
    public static void RegisterAOGUIInfo(ActiveObjectBase vActiveObject)
    {
        if (vActiveObject.mb_lGroupID == BattleManager.Instance.LogicSide)
        {
            GUIManager.Instance.RegisterAOGUI(vActiveObject, GUIManager.AOHeadTagType.HT_FRIEND_BLOOD);
        }
        else
        {
            GUIManager.Instance.RegisterAOGUI(vActiveObject, GUIManager.AOHeadTagType.HT_ENEMY_BLOOD);
        }
    }

    public static void PlaySpecDeathAudio(ActiveObjectBase vActiveObject)
    {
        string vAudioName = vActiveObject.mb_vConfig_SpecDeathAudioName;
        if (string.IsNullOrEmpty(vAudioName) || vAudioName == INVALID_STRING)
        {
            return;
        }
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_HIGH, vAudioName, 1.0f, 1, vActiveObject.gameObject);
    }

    #endregion

    #region Config cells

    /// <summary>
    /// A list of integer vectors, "x y z|x y z|…"; "xx" or empty gives an empty list.
    /// </summary>
    public static List<ST_Vector3Int_PB> GetVector3IntList(string vContent)
    {
        List<ST_Vector3Int_PB> vList = new List<ST_Vector3Int_PB>();
        if (string.IsNullOrEmpty(vContent) || vContent == INVALID_STRING)
        {
            return vList;
        }
        string[] vParts = vContent.Split('|');
        for (int i = 0; i < vParts.Length; i++)
        {
            string vPart = vParts[i].Trim();
            if (vPart.Length == 0)
            {
                continue;
            }
            vList.Add(ToolKitBaseHelper.ParseVectorInt3Parameter(vPart));
        }
        return vList;
    }

    #endregion

    #region Economy

    public static bool EnoughMoney(int iCost)
    {
        return _enoughCash(AssetHelper.CurrencyEnum.MONEY, iCost);
    }

    public static bool EnoughDiamond(int iCost)
    {
        return _enoughCash(AssetHelper.CurrencyEnum.DIAMOND, iCost);
    }

    private static bool _enoughCash(AssetHelper.CurrencyEnum eCurrency, int iCost)
    {
        if (iCost <= 0)
        {
            return true;
        }
        PlayerAsset vPlayer = _currentPlayer();
        if (null == vPlayer || null == vPlayer.mb_vCashAsset)
        {
            return false;
        }
        return vPlayer.mb_vCashAsset.GetCash(eCurrency) >= (ulong)iCost;
    }

    private static PlayerAsset _currentPlayer()
    {
        ControlCenter vControlCenter = ControlCenter.Instance;
        if (null == vControlCenter)
        {
            return null;
        }
        return vControlCenter.mb_vPlayer;
    }

    /// <summary>
    /// Fragments a card needs to go up from the given level; 0 when it cannot.
    /// </summary>
    public static int CardLevelUpNeedFragment(int iCardType, int iLevel)
    {
        ConfigCardLevelUp.DataEntry vEntry = ConfigHelper.FindCardLevelUpEntry(iCardType, iLevel);
        if (null == vEntry)
        {
            return 0;
        }
        return vEntry.mb_iLevelUpCostFragment;
    }

    /// <summary>
    /// Checks an owned card against its CardLevelUp row (rarity, level): the row must allow a
    /// level-up, then the fragments, then the player's gold must cover its costs.
    /// </summary>
    public static CardUpgradeState CanCardUpgrade(int iCardType)
    {
        PlayerAsset vPlayer = _currentPlayer();
        if (null == vPlayer || null == vPlayer.mb_vCardAsset)
        {
            return CardUpgradeState.CUS_CAN_NOT;
        }
        ST_CardAssetEntry_PB vCard = vPlayer.mb_vCardAsset.GetCardAssetEntry(iCardType);
        if (null == vCard || vCard.CardState != CARD_STATE_NORMAL)
        {
            return CardUpgradeState.CUS_CAN_NOT;
        }
        ConfigCardLevelUp.DataEntry vLevelUp = ConfigHelper.FindCardLevelUpEntry(iCardType, vCard.CardLevel);
        if (null == vLevelUp || !vLevelUp.mb_bCanLevelUp)
        {
            return CardUpgradeState.CUS_CAN_NOT;
        }
        if (vCard.CardFragment < vLevelUp.mb_iLevelUpCostFragment)
        {
            return CardUpgradeState.CUS_NOT_CAN_UPGRADE;
        }
        if (!EnoughMoney(vLevelUp.mb_iLevelUpCostGold))
        {
            return CardUpgradeState.CUS_NOT_ENOUGH_GOLD;
        }
        return CardUpgradeState.CUS_CAN_UPGRADE;
    }

    #endregion

    #region Arena

    /// <summary>
    /// Localized arena name of an ArenaList row (the ID is the arena level); empty if none.
    /// </summary>
    public static string GetArenaName(int iArenaLevel)
    {
        ConfigArenaList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(iArenaLevel);
        return null == vEntry ? string.Empty : LangLocalize.Get(vEntry.mb_vName);
    }

    public static string GetArenaNickName(int iArenaLevel)
    {
        ConfigArenaList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(iArenaLevel);
        return null == vEntry ? string.Empty : LangLocalize.Get(vEntry.mb_vNickName);
    }

    public static string GetCurArenaName()
    {
        return GetArenaName(_currentArenaLevel());
    }

    /// <summary>
    /// Sprite name of the player's current arena.
    /// </summary>
    public static string GetCurArenaIcon()
    {
        ConfigArenaList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(_currentArenaLevel());
        return null == vEntry ? string.Empty : vEntry.mb_vIcon;
    }

    private static int _currentArenaLevel()
    {
        PlayerAsset vPlayer = _currentPlayer();
        if (null == vPlayer || null == vPlayer.mb_vBattleAsset)
        {
            return 0;
        }
        return vPlayer.mb_vBattleAsset.mb_iArenaLevel;
    }

    #endregion

    #region Text filter

    /// <summary>
    /// Masks every word of the IllegalLang tables found in the text (case ignored) with as many
    /// '*' as it has characters.
    /// </summary>
    public static void ProcessllegalStr(ref string vText)
    {
        if (string.IsNullOrEmpty(vText))
        {
            return;
        }
        ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
        foreach (ConfigIllegalLang_Chinese.DataEntry vEntry in vDBManager.ConfigInfoIllegalLangChinese.mb_vDataEntryTable.Values)
        {
            vText = _maskWord(vText, vEntry.mb_vItem);
        }
        foreach (ConfigIllegalLang_Vietnam.DataEntry vEntry in vDBManager.ConfigInfoIllegalLangVietnam.mb_vDataEntryTable.Values)
        {
            vText = _maskWord(vText, vEntry.mb_vVietnam);
        }
    }

    private static string _maskWord(string vText, string vWord)
    {
        if (string.IsNullOrEmpty(vWord) || vWord == INVALID_STRING)
        {
            return vText;
        }
        int iIndex = vText.IndexOf(vWord, StringComparison.OrdinalIgnoreCase);
        if (iIndex < 0)
        {
            return vText;
        }
        System.Text.StringBuilder vBuilder = new System.Text.StringBuilder(vText.Length);
        int iStart = 0;
        while (iIndex >= 0)
        {
            vBuilder.Append(vText, iStart, iIndex - iStart);
            vBuilder.Append('*', vWord.Length);
            iStart = iIndex + vWord.Length;
            iIndex = vText.IndexOf(vWord, iStart, StringComparison.OrdinalIgnoreCase);
        }
        vBuilder.Append(vText, iStart, vText.Length - iStart);
        return vBuilder.ToString();
    }

    #endregion
}
