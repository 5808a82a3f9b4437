/*
 * Holds one dictionary of ToolKitBasePrefabPool objects per PrefabType, keyed by resource name and
 * built by Init from lists set in the inspector. Init pairs each config with a type-specific
 * static loader and must run before Alloc, Dealloc or InitScenePrefabPool, because the maps start
 * null. Alloc picks the map by type, finds the pool by name and asks it for an object, passing the
 * current process time from ToolKitBaseTimeManager. Dealloc and Destroy go the other way,
 * recovering the resource name from the object's name, so returned objects must carry a name of
 * the form name|suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A scene component reached through Instance by GameObject name; its inspector lists define every
/// pool.
/// </summary>
public class ToolKitBasePrefabPoolManager : MonoBehaviour
{
    /*
     * 定义各种PrefabType
     * */
    public enum PrefabType
    {
        /// <summary>
        /// Values run from 0 for PT_LOGIC to 7 for PT_ANIMATION, so PT_MAX_COUNT equals 8, the
        /// number of real types; it has no list or map and falls to the default branch of
        /// FindPoolConfig and FindPoolMap, which log and return null.
        /// </summary>
        PT_LOGIC,
        PT_GFX,
        PT_MODEL,
        PT_MATERIAL,
        PT_GUI,
        PT_AUDIO,
        PT_TEXTURE,

        PT_ANIMATION,

        PT_MAX_COUNT,
    }

    /*
     * 定义一个Pool类
     * */
    [System.Serializable]
    public class PrefabPoolConfig
    {
        /// <summary>
        /// Key of this pool in its map; _Dealloc also expects instance names to start with it
        /// followed by '|'.
        /// </summary>
        public string mb_vResName;
        /// <summary>
        /// Handed to the pool's Init together with the loader callback for this type.
        /// </summary>
        public string mb_vResPathName;

        //加载时立刻生成内存对象,并且生成mb_iPreInstanceCount个实例
        public bool mb_bLoadImmediate;
        //池子初始化时候的实例个数
        public int mb_iPreInstanceCount;
        //池子最大容量，超过这个数运行时不能生成新实例
        public int mb_iMaxCanInstanceCount;
        //是否每次都从头开始找可以复用的实例，是的话生成效率会比较慢
        public bool mb_bLoopReuse;
        //实例存活时间
        public float mb_fInstanceLifeTime;
    }

    //////////////////////////////////////////////////////////////////////////
    /*
     * 项目需要所有资源预先定义在这里        
     * */
    public List<PrefabPoolConfig> mb_vLogicPrefabPoolConfigList = new List<PrefabPoolConfig>();
    /// <summary>
    /// One list per PrefabType, serialized by Unity so entries are set in the inspector; Init reads
    /// each list once, in declaration order, to build the matching map.
    /// </summary>
    public List<PrefabPoolConfig> mb_vGfxPrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vModelPrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vMaterialPrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vGUIPrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vAudioPrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vTexturePrefabPoolConfigList = new List<PrefabPoolConfig>();
    public List<PrefabPoolConfig> mb_vAnimationPrefabPoolConfigList = new List<PrefabPoolConfig>();

    //////////////////////////////////////////////////////////////////////////
    /*
     * 定义单例
     * */
    static ToolKitBasePrefabPoolManager instance;
    /// <summary>
    /// Looks up a scene object named ToolKitBasePrefabPoolManager on first use. If no such object
    /// exists, the GetComponent call throws; if the object lacks the component, instance stays null
    /// and the search repeats on every access.
    /// </summary>
    public static ToolKitBasePrefabPoolManager Instance
    {
        get
        {
            if (instance == null)
            {
               GameObject script = GameObject.Find("ToolKitBasePrefabPoolManager");
               instance = script.GetComponent<ToolKitBasePrefabPoolManager>();
            }

            return instance;
        }
    }

    //////////////////////////////////////////////////////////////////////////

    
    /*
     * 定义具体实现内容,
     * */
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vLogicPrefabPoolMap;
    /// <summary>
    /// These maps are not serialized, so they are null until Init runs; before that FindPoolMap
    /// returns null and Alloc and _Dealloc return without doing anything or logging.
    /// </summary>
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vGfxPrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vModelPrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vMaterialPrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vGUIPrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vAudioPrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vTexturePrefabPoolMap;
    [System.NonSerialized]
    public Dictionary<string, ToolKitBasePrefabPool> mb_vAnimationPrefabPoolMap;

    /// <summary>
    /// Maps a resource name to a count for the model pools; InitScenePrefabPool refreshes only
    /// names found here, passing the int as Refresh's second argument.
    /// </summary>
    Dictionary<string, int> vCacheModleList;
    /// <summary>
    /// Same role for the Gfx pools.
    /// </summary>
    Dictionary<string, int> vCacheGfxList;

    /// <summary>
    /// Recreates every map and the two caches, so a second call drops the earlier pools from the
    /// maps. Each config becomes one pool; Dictionary.Add throws if two entries in one list share a
    /// mb_vResName, or if that name is null.
    /// </summary>
    public void Init()
    {
        // All prefab can made in Editor Mode
        mb_vLogicPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vGfxPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vModelPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vMaterialPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vGUIPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vAudioPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        mb_vTexturePrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
		mb_vAnimationPrefabPoolMap = new Dictionary<string, ToolKitBasePrefabPool>();
        vCacheModleList = new Dictionary<string, int>();
        vCacheGfxList = new Dictionary<string, int>();


        foreach (PrefabPoolConfig vConfig in mb_vLogicPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_Logic);
            mb_vLogicPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vGfxPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_Gfx);
            mb_vGfxPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vModelPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_Model);
            mb_vModelPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vMaterialPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_Material);
            mb_vMaterialPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vGUIPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_GUI);
            mb_vGUIPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vAudioPrefabPoolConfigList)
        {
            // Audio and texture pools are the only ones created with bUseInstance false.
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, false, vConfig.mb_bLoadImmediate, _loadResource_Audio);
            mb_vAudioPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vTexturePrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, false, vConfig.mb_bLoadImmediate, _loadResource_Texture);
            mb_vTexturePrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }

        foreach (PrefabPoolConfig vConfig in mb_vAnimationPrefabPoolConfigList)
        {
            ToolKitBasePrefabPool vTempPool = _createPrefabPool(vConfig, true, vConfig.mb_bLoadImmediate, _loadResource_Animation);
            mb_vAnimationPrefabPoolMap.Add(vConfig.mb_vResName, vTempPool);
        }
    }

    public void DumpResource()
    {
    }

    public void DestroyScenePrefabPool()
    {
    }

    /// <summary>
    /// Needs Init first, since it iterates the model and Gfx maps directly and a null map throws.
    /// Pools whose names are absent from the cache dictionaries are left untouched.
    /// </summary>
    public void InitScenePrefabPool()
    {
        foreach (KeyValuePair<string, ToolKitBasePrefabPool> vItem in mb_vModelPrefabPoolMap)
        {
            if (vCacheModleList.ContainsKey(vItem.Key))
            {
                vItem.Value.Refresh(true, vCacheModleList[vItem.Key]);
            }
        }

        foreach (KeyValuePair<string, ToolKitBasePrefabPool> vItem in mb_vGfxPrefabPoolMap)
        {
            if (vCacheGfxList.ContainsKey(vItem.Key))
            {
                vItem.Value.Refresh(true, vCacheGfxList[vItem.Key]);
            }
        }
    }

    /// <summary>
    /// Returns null without calling any pool when the name is null, the type has no map, the name
    /// is not in the map or its pool entry is null; the last two cases are logged.
    /// </summary>
    public Object Alloc(PrefabType ePrefabType, string vResName, Transform vParent = null)
    {
        // Checked first because Dictionary.ContainsKey throws on a null key.
        if (null == vResName)
        {
            return null;
        }

        Dictionary<string, ToolKitBasePrefabPool> vPoolMap = FindPoolMap(ePrefabType);
        if (null == vPoolMap)
        {
            return null;
        }
        if (!vPoolMap.ContainsKey(vResName))
        {
            ToolKitBaseDebugManager.LogError("Can't Find Pool  : " + vResName);
            return null;
        }
        ToolKitBasePrefabPool vPool = vPoolMap[vResName];
        if (null == vPool)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Pool  : " + vResName);
            return null;
        }
        // GUI requests pass false as the pool's third Alloc argument and every other type passes
        // true. All of them pass the time from ToolKitBaseTimeManager's last UpdateLogic.
        if (ePrefabType == PrefabType.PT_GUI)
        {
            return vPool.Alloc(ToolKitBaseTimeManager.Instance.GetProcessTimeFix64(), vParent, false);
        }
        else
        {
            

            return vPool.Alloc(ToolKitBaseTimeManager.Instance.GetProcessTimeFix64(), vParent, true);
        }
    }

    public void Dealloc(PrefabType ePrefabType, Object vObject)
    {
        _Dealloc(ePrefabType, vObject, false);
    }

    /// <summary>
    /// Returns the object to its pool like Dealloc, then calls DestroyAll on that whole pool, not
    /// only on this object.
    /// </summary>
    public void Destroy(PrefabType ePrefabType, Object vObject)
    {
        _Dealloc(ePrefabType, vObject, true);
    }

    /// <summary>
    /// Finds the pool from the object's name: the text before the first '|' is the resource name.
    /// Example: "Hero|3" splits into "Hero" and "3" and goes back to the "Hero" pool; a name with
    /// no '|' is logged and ignored. A null object throws when its name is read.
    /// </summary>
    public void _Dealloc(PrefabType ePrefabType, Object vObject, bool bDestroy)
    {

        Dictionary<string, ToolKitBasePrefabPool> vPoolMap = FindPoolMap(ePrefabType);
        if (null == vPoolMap)
        {
            return;
        }
        string[] vNameParse = vObject.name.Split('|');
        if (vNameParse.Length < 2)
        {
            ToolKitBaseDebugManager.LogError("Instance have error name  : " + vObject.name);
            return;
        }
        string vResName = vNameParse[0];
        // An unknown name returns without a log, unlike Alloc, so objects named for another type's
        // map are left as they are.
        if (!vPoolMap.ContainsKey(vResName))
        {
            return;
            
        }
        ToolKitBasePrefabPool vPool = vPoolMap[vResName];
        if (null == vPool)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Pool  : " + vResName);

            return;
        }

        // GUI objects pass true as the second Dealloc argument, matching the GUI special case in
        // Alloc.
        vPool.Dealloc(vObject, ePrefabType == PrefabType.PT_GUI);

        if (bDestroy)
        {
            vPool.DestroyAll();
        }
    }

    /// <summary>
    /// Maps each type to its serialized config list; PT_MAX_COUNT and any value outside the enum
    /// log an error and return null.
    /// </summary>
    public List<PrefabPoolConfig> FindPoolConfig(PrefabType ePrefabType)
    {
        switch (ePrefabType)
        {
            case PrefabType.PT_LOGIC:
                return mb_vLogicPrefabPoolConfigList;

            case PrefabType.PT_GFX:
                return mb_vGfxPrefabPoolConfigList;

            case PrefabType.PT_MODEL:
                return mb_vModelPrefabPoolConfigList;

            case PrefabType.PT_MATERIAL:
                return mb_vMaterialPrefabPoolConfigList;

            case PrefabType.PT_GUI:
                return mb_vGUIPrefabPoolConfigList;

            case PrefabType.PT_AUDIO:
                return mb_vAudioPrefabPoolConfigList;

            case PrefabType.PT_TEXTURE:
                return mb_vTexturePrefabPoolConfigList;

			case PrefabType.PT_ANIMATION:
				return mb_vAnimationPrefabPoolConfigList;

            default:
                ToolKitBaseDebugManager.LogError("Can't Find Pool Config List : " + ePrefabType.ToString());
                return null;
        }
    }

    /// <summary>
    /// Same mapping as FindPoolConfig but for the runtime maps; a null result can also mean Init
    /// has not run yet, and that case is not logged.
    /// </summary>
    public Dictionary<string, ToolKitBasePrefabPool> FindPoolMap(PrefabType ePrefabType)
    {
        switch (ePrefabType)
        {
            case PrefabType.PT_LOGIC:
                return mb_vLogicPrefabPoolMap;

            case PrefabType.PT_GFX:
                return mb_vGfxPrefabPoolMap;

            case PrefabType.PT_MODEL:
                return mb_vModelPrefabPoolMap;

            case PrefabType.PT_MATERIAL:
                return mb_vMaterialPrefabPoolMap;

            case PrefabType.PT_GUI:
                return mb_vGUIPrefabPoolMap;

            case PrefabType.PT_AUDIO:
                return mb_vAudioPrefabPoolMap;

            case PrefabType.PT_TEXTURE:
                return mb_vTexturePrefabPoolMap;

			case PrefabType.PT_ANIMATION:
				return mb_vAnimationPrefabPoolMap;

            default:
                ToolKitBaseDebugManager.LogError("Can't Find Pool Map : " + ePrefabType.ToString());
                return null;
        }
    }

    /// <summary>
    /// Builds one pool; bUseInstance and the loader come from the caller, every other setting from
    /// the config fields.
    /// </summary>
    protected ToolKitBasePrefabPool _createPrefabPool(PrefabPoolConfig vConfig, bool bUseInstance,bool mb_bLoadImmediate, ToolKitBasePrefabPool.LoadResource vLoadResourceCallBack)
    {

        // if not playing, can't LoadResource at once
        if (!Application.isPlaying)
        {
            mb_bLoadImmediate = false;
        }

        ToolKitBasePrefabPool vPool = new ToolKitBasePrefabPool();
        vPool.Init(vConfig.mb_vResName, vConfig.mb_vResPathName, vLoadResourceCallBack, bUseInstance, mb_bLoadImmediate,
            vConfig.mb_iPreInstanceCount, vConfig.mb_iMaxCanInstanceCount, vConfig.mb_bLoopReuse, vConfig.mb_fInstanceLifeTime);

        return vPool;
    }

    /*
     * 定义各种资源的LoadResource类型，在Pool初始化之前被调用
     * */
    static public Object _loadResource_Logic(string vPrefabResName)
    {
        // The as cast yields null for assets that exist but are not GameObjects, so those are
        // handled the same way as missing ones.
        GameObject vPrefabResFile = Resources.Load(vPrefabResName) as GameObject;
        if (null == vPrefabResFile)
            return null;

        return vPrefabResFile;
    }

    static public Object _loadResource_Gfx(string vPrefabResName)
    {
        GameObject vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadGfx(vPrefabResName) as GameObject;
        if (null == vPrefabResFile)
            return null;

        // Init runs on the component of the loaded prefab asset itself, once per load.
        ShadingGfx vShadingGfx = vPrefabResFile.GetComponent<ShadingGfx>();
        if (null != vShadingGfx)
        {
            vShadingGfx.Init();
        }
        return vPrefabResFile;
    }

    static public Object _loadResource_Model(string vPrefabResName)
    {
        GameObject vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadModel(vPrefabResName) as GameObject;
        if (null != vPrefabResFile)
        {
            ShadingModel vShadingModel = vPrefabResFile.GetComponent<ShadingModel>();
            if (null != vShadingModel)
            {
                vShadingModel.Init();
            }
        }
        return vPrefabResFile;
    }

    /// <summary>
    /// Returns null for every name, so material pools get no resource from this loader.
    /// </summary>
    static public Object _loadResource_Material(string vPrefabResName)
    {
        return null;
    }

    static public Object _loadResource_GUI(string vPrefabResName)
    {
        GameObject vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadGUI(vPrefabResName) as GameObject;
        return vPrefabResFile;
    }

    /// <summary>
    /// Audio, texture and animation loaders return the asset as a plain Object with no GameObject
    /// cast, so any asset type the bundle manager returns passes through.
    /// </summary>
    static public Object _loadResource_Audio(string vPrefabResName)
    {
        Object vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadAudio(vPrefabResName);
        return vPrefabResFile;
    }



    static public Object _loadResource_Texture(string vResourceName)
    {
        Object vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadTexture(vResourceName);

        return vPrefabResFile;

    }

    static public Object _loadResource_Animation(string vResourceName)
    {
        Object vPrefabResFile = ToolKitBaseAssetBundleManager.Instance.LoadAnimation(vResourceName);

        return vPrefabResFile;
    }
    ///////////////////////////////////////
}
