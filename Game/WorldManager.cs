/// <summary>
/// Holds the logical world of the running scene. Init finds or creates the named root GameObjects,
/// and each logic object is parented under the root for its type and kept in an ID lookup table.
/// ChangeScene checks the scene config, keeps the control objects alive across the load, clears
/// every runtime manager through ResetWorld, records the new scene IDs and sets the control state
/// before loading. Init must run before objects are added or looked up, because it creates both the
/// roots and the table.
/// </summary>
public class WorldManager
{
    /// <summary>
    /// Created when the type is initialised, so Instance never returns null.
    /// </summary>
    private static readonly WorldManager instance = new WorldManager();
    public static WorldManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The setter changes the resource ID without loading anything; ChangeScene sets it together
    /// with the logic type.
    /// </summary>
    public int CurrentSceneResID
    {
        get
        {
            return mb_iCurrentSceneResID;
        }

        set
        {
            mb_iCurrentSceneResID = value;
        }
    }


    public int CurrentSceneLogicType
    {
        get
        {
            return mb_iCurrentSceneLogicType;
        }
    }

    public Vector2Int mb_vCenter = new Vector2Int(705, 945);
    public Vector2Int mb_vSize = new Vector2Int(1000, 1700);

    public UnityEngine.GameObject mb_vGFXNode = null;
    public UnityEngine.GameObject mb_vPoolNode = null;
    public UnityEngine.GameObject mb_vShowNodeRoot = null;
    public UnityEngine.GameObject mb_vShowNodeDataRoot = null;
    //这个影子场景给2D UI用, 因为原先3D的场景在2D UI的渲染管线中无效
    private UnityEngine.GameObject mb_vShowNodeStandAloneRoot = null;
    public UnityEngine.Vector3 mb_vBlueAttackPoint1 = new UnityEngine.Vector3(7.05f, 0, 8.05f);
    public UnityEngine.Vector3 mb_vBlueAttackPoint2 = new UnityEngine.Vector3(4.15f, 0, 8.05f);
    public UnityEngine.Vector3 mb_vBlueAttackPoint3 = new UnityEngine.Vector3(9.8f, 0, 8.05f);
    public UnityEngine.Vector3 mb_vBlueDefendLeftPoint = new UnityEngine.Vector3(6.95f, 0, 7f);
    public UnityEngine.Vector3 mb_vBlueDefendRightPoint = new UnityEngine.Vector3(7.15f, 0, 7f);
    public UnityEngine.Vector3 mb_vRedAttackPoint1 = new UnityEngine.Vector3(7.05f, 0, 10.95f);
    public UnityEngine.Vector3 mb_vRedAttackPoint2 = new UnityEngine.Vector3(4.15f, 0, 10.95f);
    public UnityEngine.Vector3 mb_vRedAttackPoint3 = new UnityEngine.Vector3(9.8f, 0, 10.95f);
    public UnityEngine.Vector3 mb_vRedDefendLeftPoint = new UnityEngine.Vector3(7.15f, 0, 11.9f);
    public UnityEngine.Vector3 mb_vRedDefendRightPoint = new UnityEngine.Vector3(6.95f, 0, 11.9f);
    public UnityEngine.Transform ShowNodeStandAloneRoot
    {
        get
        {
            return this.mb_vShowNodeStandAloneRoot.transform;
        }
    }

    
    public Fix64 mb_fTerrianHight = Fix64.Create(6, 100);

    /// <summary>
    /// Root objects already in the scene are reused as they are, with their existing parents; only
    /// newly created roots are placed under SceneRoot, while SceneRoot and GfxNode stay top level.
    /// A new table is created each time, so calling Init again drops every registered object.
    /// </summary>
    public void Init()
    {
        // GameObject.Find returns only active objects, so an inactive SceneRoot causes a second
        // one to be created.
        mb_vSceneRoot = UnityEngine.GameObject.Find("SceneRoot");
        if (mb_vSceneRoot == null)
        {
            mb_vSceneRoot = new UnityEngine.GameObject();
            mb_vSceneRoot.name = "SceneRoot";
            mb_vSceneRoot.transform.parent = null;
        }

        mb_vGFXNode = UnityEngine.GameObject.Find("GfxNode");
        if (null == mb_vGFXNode)
        {
            mb_vGFXNode = new UnityEngine.GameObject();
            mb_vGFXNode.name = "GfxNode";
            mb_vGFXNode.transform.parent = null;
        }

        mb_vGameNPCRoot = UnityEngine.GameObject.Find("GameNPCRoot");
        if(null == mb_vGameNPCRoot)
        {
            mb_vGameNPCRoot = new UnityEngine.GameObject();
            mb_vGameNPCRoot.name = "GameNPCRoot";
            mb_vGameNPCRoot.transform.parent = mb_vSceneRoot.transform;
        }

        mb_vSpellRoot = UnityEngine.GameObject.Find("SpellRoot");
        if (null == mb_vSpellRoot)
        {
            mb_vSpellRoot = new UnityEngine.GameObject();
            mb_vSpellRoot.name = "SpellRoot";
            mb_vSpellRoot.transform.parent = mb_vSceneRoot.transform;
        }

        mb_vBulletRoot = UnityEngine.GameObject.Find("BulletRoot");
        if (null == mb_vBulletRoot)
        {
            mb_vBulletRoot = new UnityEngine.GameObject();
            mb_vBulletRoot.name = "BulletRoot";
            mb_vBulletRoot.transform.parent = mb_vSceneRoot.transform;
        }

        mb_vTriggerRoot = UnityEngine.GameObject.Find("TriggerRoot");
        if (null == mb_vTriggerRoot)
        {
            mb_vTriggerRoot = new UnityEngine.GameObject();
            mb_vTriggerRoot.name = "TriggerRoot";
            mb_vTriggerRoot.transform.parent = mb_vSceneRoot.transform;
        }

        mb_vPoolNode = UnityEngine.GameObject.Find("PoolNode");
        if (null == mb_vPoolNode)
        {
            mb_vPoolNode = new UnityEngine.GameObject();
            mb_vPoolNode.name = "PoolNode";
            mb_vPoolNode.transform.parent = mb_vSceneRoot.transform;
        }

        mb_vLogicObjectTable = new System.Collections.Hashtable();

        // Sets both scene IDs to -1, so CurrentMainCity is false until a scene is loaded.
        Reuse();

        mb_eQuality = ShadingHelper.QualitySettingType.QST_GOOD;
    }

    public void Reuse()
    {
        mb_iCurrentSceneResID = -1;
        mb_iCurrentSceneLogicType = -1;
    }

    /// <summary>
    /// Only NPC, spell, bullet and trigger types have roots here; any other type logs an error and
    /// returns null, which makes AddLogicObjectToWorld fail.
    /// </summary>
    public UnityEngine.Transform FindDefaultNode(int iLogicObjectType)
    {
        UnityEngine.GameObject vNeedFind = null;

        switch (iLogicObjectType)
        {
            case (int)EnumLogicObject.TYPE_NPC:
                vNeedFind = mb_vGameNPCRoot;
                break;
            case (int)EnumLogicObject.TYPE_SPELL:
                vNeedFind = mb_vSpellRoot;
                break;
            case (int)EnumLogicObject.TYPE_BULLET:
                vNeedFind = mb_vBulletRoot;
                break;
            case (int)EnumLogicObject.TYPE_TRIGGER:
                vNeedFind = mb_vTriggerRoot;
                break;
            default:
                ToolKitBaseDebugManager.LogError("Can't Find Default Node" + iLogicObjectType);
                return null;
        }

        return vNeedFind.transform;
        
    }

    /// <summary>
    /// The duplicate check and root lookup both run before any change, so a rejected object is
    /// neither reparented nor registered.
    /// </summary>
    public bool AddLogicObjectToWorld(LogicUnitObjectBase vLogicObject)
    {
        uint uiLogicObjectID = vLogicObject.mb_uiID;
        int iLogicObjectType = vLogicObject.mb_iLogicObjectType;
        if (mb_vLogicObjectTable.ContainsKey(uiLogicObjectID))
        {
            ToolKitBaseDebugManager.LogError("Duplicate Add Object To World with ID:" + uiLogicObjectID);
            return false;
        }

        UnityEngine.Transform vParent = FindDefaultNode(iLogicObjectType);
        if (null == vParent)
        {
            return false;
        }

        //加入节点树,并加入查询哈希表
        vLogicObject.transform.parent = vParent;
        mb_vLogicObjectTable.Add(uiLogicObjectID, vLogicObject);
        return true;
    }

    /// <summary>
    /// Removal also detaches the object to the scene top level by clearing its parent.
    /// </summary>
    public bool RemoveLogicObjectFromWorld(LogicUnitObjectBase vLogicObject)
    {
        if (null == vLogicObject)
        {
            return false;
        }
        uint uiLogicObjectID = vLogicObject.mb_uiID;

        if (false == mb_vLogicObjectTable.ContainsKey(uiLogicObjectID))
        {
            ToolKitBaseDebugManager.LogError("Can't Remove Object From World with ID:" + uiLogicObjectID);
            return false;
        }

        //从节点树,并从查询哈希表中删除
        vLogicObject.transform.parent = null;
        mb_vLogicObjectTable.Remove(uiLogicObjectID);
        return true;

    }

    /// <summary>
    /// A Hashtable indexer yields null for a missing key, so an unknown ID returns null, and so
    /// does any call made before Init.
    /// </summary>
    public LogicUnitObjectBase FindLogicObject(uint uiID)
    {
        if (null != mb_vLogicObjectTable)
        {
            return mb_vLogicObjectTable[uiID] as LogicUnitObjectBase;
        }

        return null;
    }

    public bool ChangeScene(int iSceneResID)
    {
        ConfigSceneList.DataEntry vCSVEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(iSceneResID);
        if (null == vCSVEntry)
        {
            ToolKitBaseDebugManager.LogError("can't find scene res :" + iSceneResID);
            return false;
        }
        //关键GameObject类对象不能被释放
        UnityEngine.Object.DontDestroyOnLoad(ControlCenter.Instance.gameObject);
        UnityEngine.Object.DontDestroyOnLoad(ToolKitBaseDebugManager.Instance.gameObject);

        // Clears the old world before the new scene IDs are recorded.
        ResetWorld();

        mb_iCurrentSceneLogicType = vCSVEntry.mb_iSceneLogicType;
        mb_iCurrentSceneResID = vCSVEntry.mb_iID;
 
        StateControllerBase vControlCenterStateController = ControlCenter.Instance.GetComponent<StateControllerBase>();
        // Reads the logic type written just above, so it must stay after that assignment.
        if (WorldManager.Instance.CurrentMainCity())
        {
            vControlCenterStateController.FixCurrentState(EnumGameControlState.CONTROL_MAIN_CITY_STATE, ToolKitBaseTimeManager.Instance.GetProcessTimeFix64());
        }
        else
        {
            vControlCenterStateController.FixCurrentState(EnumGameControlState.CONTROL_BATTLE_STATE, ToolKitBaseTimeManager.Instance.GetProcessTimeFix64());
        }
        
        ToolKitSceneLoader.Instance.Load(iSceneResID);
        return true;
    }

    public void ChangeToMainCity()
    {
        ChangeScene(GameControllerHelper.MAIN_CITY_RES_ID);

    }
    public void ResetWorld()
    {
        //需要清理的内容：
        //特效GFX的实体与播放器、缓存，不清理无法更换相同gfx资源
        //Buff效果的实体、缓存，不清理BUFF标记错误，无法在改变状态时自动移除
        //NPC的实体与缓存，不清理黄金城门替换模型无效
        //法术的缓存,不清理无法成功创建
        //子弹的实体与缓存，不清理跨场景飞行效果不正常

        BuffManager.Instance.DestroyAllBuff();
        ShadingGfxManager.Instance.DestroyAllGfx();
        NPCManager.Instance.DestoryAllNPC();
        PreNPCManager.Instance.DestoryAllPreNPC();
        SpellManager.Instance.DestoryAllSpell();
        BulletManager.Instance.DestoryAllBullet();
        TriggerManager.Instance.DestroyAllTrigger();
        PhysicsManager.Instance.Init();
        GUIManager.Instance.Clear();
    }
    /// <summary>
    /// Needs at least one AstarPath under "Pathing", inactive ones included, and uses the first one
    /// found. It wakes that component, applies every GraphUpdateScene, then calls UpdateLogic.
    /// </summary>
    public void RefreshPathing()
    {
        UnityEngine.GameObject vPathObject = UnityEngine.GameObject.Find("Pathing");
        if (null == vPathObject)
        {
            return;
        }

        AstarPath[] AstarPathList = vPathObject.GetComponentsInChildren<AstarPath>(true);
        AstarPathList[0].OnAwake();

        Pathfinding.GraphUpdateScene[] vUpdateSceneList = vPathObject.transform.GetComponentsInChildren<Pathfinding.GraphUpdateScene>(true);
        for(int i=0; i<vUpdateSceneList.Length; i++)
        {
            vUpdateSceneList[i].Apply();
        }
        AstarPathList[0].UpdateLogic();

    }
    /// <summary>
    /// Blue gets a 180 degree turn about Y and a different Z position; both sides use the same X,
    /// height and 30 degree tilt.
    /// </summary>
    public void ResetMap(bool bBlue)
    {
        UnityEngine.GameObject vMapObject = UnityEngine.GameObject.Find("Map");
        if (vMapObject == null)
        {
            ToolKitBaseDebugManager.LogError("Can not find Map");
            return;
        }
        //如果是 蓝方需要翻转180度

        if (bBlue)
        {
            vMapObject.transform.position = new UnityEngine.Vector3((float)7.05, (float)-5.5, (float)11.9);
            vMapObject.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(30,180,0));
        }
        else
        {
            vMapObject.transform.position = new UnityEngine.Vector3((float)7.05, (float)-5.5, (float)7.1);
            vMapObject.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(30, 0, 0));
        }

        
        //播放地图动画
        UnityEngine.GameObject vAnimationObject = UnityEngine.GameObject.Find("/Map/Animation");
        if (vAnimationObject != null)
        {
            // Recovery hides the animation object; otherwise it is activated and its default clip
            // is played.
            if(mb_bRecovery == false)
            {
                vAnimationObject.SetActive(true);
                UnityEngine.Animation vAnimationObjectAnim = vAnimationObject.GetComponent<UnityEngine.Animation>();
                vAnimationObjectAnim.Play(vAnimationObjectAnim.clip.name);
            }
            else
            {
                vAnimationObject.SetActive(false);
            }
            
        }
    }

    public bool CurrentMainCity()
    {
        return this.mb_iCurrentSceneLogicType == (int)EnumSceneLogic.LOGIC_MAIN_CITY;
    }

    //逻辑世界要用到的场景
    private UnityEngine.GameObject mb_vSceneRoot = null;
    private UnityEngine.GameObject mb_vGameNPCRoot = null;
    private UnityEngine.GameObject mb_vSpellRoot = null;
    private UnityEngine.GameObject mb_vBulletRoot = null;
    private UnityEngine.GameObject mb_vTriggerRoot = null;

    private System.Collections.Hashtable mb_vLogicObjectTable = null;

    private int mb_iCurrentSceneResID;
    private int mb_iCurrentSceneLogicType;

    /// <summary>
    /// Read by ResetMap to decide whether the map intro animation plays.
    /// </summary>
    public bool mb_bRecovery;

    public ShadingHelper.QualitySettingType mb_eQuality;
}
