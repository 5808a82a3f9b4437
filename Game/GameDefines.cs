/// <summary>
/// Result codes shared with the servers (rename replies) and used by the skill checks of the
/// battle logic. RE_SUCCESS is 0, as the servers send it.
/// </summary>
public enum ResultDefine
{
    RE_SUCCESS                      = 0,
    RE_ERROR                        = 1,

    RE_NAME_ALREADY_USED            = 2,
    RE_NAME_TOO_SHORT               = 3,
    RE_NAME_TOO_LONG                = 4,
    RE_NAME_INVALID                 = 5,
    RE_NAME_ILLEGAL                 = 6,

    // the skill waits: its target is out of its range
    RE_PREPARE_SKILL_HOLD           = 7,
    RE_PREPARE_SKILL_HOLD_TOO_FAR   = 8,
    RE_PREPARE_SKILL_HOLD_TOO_NEAR  = 9,
}

/// <summary>
/// Char types (CharType table ids) of the towers. They are ints, not an enum, because they are
/// compared with mb_iCharType and passed to NPCManager.FindByCharType. NPCManager.UpdateBattleCrown
/// and ToolKitBaseSpawnHelper.SpawnTower use the same numbers: 10003 the king tower, 10004 the
/// tower on scene point 1 (left), 10005 the tower on scene point 2 (right).
/// </summary>
public static class GameObjectType
{
    public const int TOWER_KING         = 10003;
    public const int QUEUE_LEFT_TOWER   = 10004;
    public const int QUEUE_RIGHT_TOWER  = 10005;
}

/// <summary>
/// Kind of a logic object, as kept in LogicUnitObjectBase.mb_iLogicObjectType; the same numbers as
/// LogicUnitObjectBase.LogicObjectType.
/// </summary>
public enum EnumLogicObject
{
    TYPE_NPC        = (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC,
    TYPE_SPELL      = (int)LogicUnitObjectBase.LogicObjectType.LT_SPELL,
    TYPE_BULLET     = (int)LogicUnitObjectBase.LogicObjectType.LT_BULLET,
    TYPE_TRIGGER    = (int)LogicUnitObjectBase.LogicObjectType.LT_TRIGGER,
}

/// <summary>
/// Second name of the logic object kinds (see EnumLogicObject).
/// </summary>
public class LogicObjectDefine
{
    public enum LogicObjectType
    {
        LOT_ACTIVE_NPC  = (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC,
        LOT_BULLET      = (int)LogicUnitObjectBase.LogicObjectType.LT_BULLET,
    }
}

/// <summary>
/// Third name of the logic object kinds (see EnumLogicObject).
/// </summary>
public class GameStructInfo
{
    public enum LOGIC_OBJECT_TYPE
    {
        OBJECT_TYPE_NPC = (int)LogicUnitObjectBase.LogicObjectType.LT_GAME_NPC,
    }
}

/// <summary>
/// Active object types of the CharType table (column ActiveObjectType, kept in
/// ActiveObjectBase.mb_iConfig_ActiveObjectType). The AI filters targets with 1 &lt;&lt; type, and
/// NPCManager.CheckBuildingCollision lets only type 3 block a building drop, so 3 is the building
/// (towers included).
/// </summary>
public class ActiveObjectDefine
{
    public enum ActiveObjectType
    {
        // walks straight for the enemy king tower point (ActiveObjectNPC.MoveToDefaultLocation)
        AOT_TOWER_CRYSTAL   = 2,
        // building, towers included: blocks drops and walking (ActiveObjectNPC.RefreshBuilding)
        AOT_TOWER_BUILDING  = 3,
    }
}

/// <summary>
/// Second name of the active object types (see ActiveObjectDefine.ActiveObjectType).
/// </summary>
public enum EnumActiveObjectType
{
    AOT_BUILDING = (int)ActiveObjectDefine.ActiveObjectType.AOT_TOWER_BUILDING,
}

/// <summary>
/// States an NPC is put in when it is spawned; the ids the state factory registers them under.
/// </summary>
public enum ActiveObjectStateIDEnum
{
    ACTOR_OBJECT_STATE_PLAYBORN = (int)StateUnitFactory.StateType.StateType_NPC_BORN,
    ACTOR_OBJECT_STATE_DEPLOY   = (int)StateUnitFactory.StateType.StateType_NPC_DEPLOY,
}

/// <summary>
/// Scene logic type of a SceneList row (column SceneLogicType).
/// </summary>
public enum EnumSceneLogic
{
    LOGIC_MAIN_CITY = 1,
}

/// <summary>
/// States of the ControlCenter's game state controller that WorldManager enters when a scene
/// starts loading: the loading state (which goes on to the main city) and the wait-battle state
/// (which goes on to the battle). Nothing else enters those two states.
/// </summary>
public static class EnumGameControlState
{
    public const int CONTROL_MAIN_CITY_STATE    = (int)StateUnitFactory.StateType.StateType_Game_Loading;
    public const int CONTROL_BATTLE_STATE       = (int)StateUnitFactory.StateType.StateType_Game_WaitBattle;
}

/// <summary>
/// GAME_STATE_CLEAR is the "no state" id: FixCurrentState turns it into the controller's default
/// state (login).
/// </summary>
public static class GameState
{
    public const int GAME_STATE_CLEAR = (int)StateUnitFactory.StateType.StateType_NONE;
}

public class SpellHelper
{
    /// <summary>
    /// Char types of NPCs with a role for spells. A spell starts at the conjurer of its side,
    /// which is the king tower: the one NPC every side keeps until the battle ends.
    /// </summary>
    public static class NPCType
    {
        public const int NT_CONJURER = GameObjectType.TOWER_KING;
    }
}

public class BulletDefine
{
    /// <summary>
    /// How a bullet is aimed (BulletBase.mb_iTargetType): along its forward direction, at an
    /// actor, or at a position.
    /// </summary>
    public enum BULLET_TARGET_TYPE
    {
        BTT_FORWARD     = 0,
        BTT_AO_TARGET   = 1,
        BTT_POS_TARGET  = 2,
    }
}

public class AttributeNode
{
    /// <summary>
    /// Attributes of an active object; ATTR_INVALID is their count and sizes the attribute arrays.
    /// The same numbers as GameControllerHelper.ActiveObjectAttributeType.
    /// </summary>
    public enum ATTR_TYPE
    {
        ATTR_HP                     = 0,
        ATTR_DAMAGE                 = 1,
        ATTR_SPEED_RATE             = 2,
        ATTR_SPELL_BUILD_DAMAGE     = 3,
        ATTR_SPELL_CHAR_DAMAGE      = 4,
        ATTR_INVALID                = 5,
    }
}

public class ConfigNpcList
{
    public class DataEntry
    {
        /// <summary>
        /// Char types of the three towers of a side.
        /// </summary>
        public enum CharType
        {
            CHAR_KING   = GameObjectType.TOWER_KING,
            CHAR_LEFT   = GameObjectType.QUEUE_LEFT_TOWER,
            CHAR_RIGHT  = GameObjectType.QUEUE_RIGHT_TOWER,
        }
    }
}
