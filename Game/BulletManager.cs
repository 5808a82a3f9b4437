/*
 * Tracks live bullets built from pooled logic prefabs, keyed by ID in a dictionary and kept in
 * order in a list. CreateBullet takes a prefab chosen by the config prototype, initialises it and
 * adds it to the world. Each tick Update checks lifetime, penetration count and height above the
 * terrain. A bullet that fails a check explodes and is torn down after the loop; the rest run
 * their own logic. DestoryBullet and DestoryAllBullet undo the world registration and hand the
 * objects back to the prefab pool. Init must run before any other member.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager
{
    /// <summary>
    /// Created eagerly when the class is first used.
    /// </summary>
    private static BulletManager instance = new BulletManager();

    public static BulletManager Instance
    {
        get
        {
            return instance;
        }
    }

    //(key, <子弹ID，子弹类>)
    protected Dictionary<uint, BulletBase> mb_vDataEntries;
    //子弹列表
    protected List<BulletBase> mb_vBulletList;
    //待删除子弹列表
    protected List<uint> mb_vRemoveBulletIDList;
    //临时数据
    protected List<BulletBase> mb_vTempDataList;

    //not really a unique ID
    public static uint mb_uiBulletID = GameControllerHelper.BULLET_ID_BEGIN;

    public void Init()
    {
        mb_vDataEntries = new Dictionary<uint, BulletBase>();
        mb_vBulletList = new List<BulletBase>();
        mb_vRemoveBulletIDList = new List<uint>();
        mb_vTempDataList = new List<BulletBase>();
    }

    /// <summary>
    /// Does nothing unless both the world and the prefab pool exist. Each bullet loses its world
    /// entry, shading data and sound before its object goes back to the pool.
    /// </summary>
    public void DestoryAllBullet()
    {
        WorldManager vWorld = WorldManager.Instance;
        if (vWorld == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find WorldManager");
            return;
        }

        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            ToolKitBaseDebugManager.LogError("Can't Find PrefabPoolManager");
            return;
        }

        foreach (BulletBase vBullet in mb_vDataEntries.Values)
        {
            vWorld.RemoveLogicObjectFromWorld(vBullet);
            vBullet.DestoryShadingData();

            vBullet.StopBulletSound();

            vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vBullet.gameObject);
        }

        mb_vDataEntries.Clear();
        mb_vBulletList.Clear();
    }

    /// <summary>
    /// The ID counter advances before any check, so a failed creation still uses up an ID.
    /// </summary>
    public BulletBase CreateBullet(int iBulletTypeID)
    {
        //分配丢弃UID
        uint uiID = mb_uiBulletID++;

        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return null;
        }

        ConfigBulletList.DataEntry pCsvEntry = ToolKitBaseDBManager.Instance.ConfigInfoBulletList.GetEntryPtr(iBulletTypeID);
        if (pCsvEntry == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Bullet Entry " + iBulletTypeID);
            return null;
        }

        GameObject pLogicObject = null;

        #region create bullet by type
        // Only these two prototypes map to a prefab; any other value leaves pLogicObject null and
        // takes the error return below.
        if (pCsvEntry.mb_vProtoType == "StraightMove")
        {
            pLogicObject = vPrefabManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "BulletStraight", null) as GameObject;
        }
        else if (pCsvEntry.mb_vProtoType == "ParabolaMove")
        {
            pLogicObject = vPrefabManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "BulletParabola", null) as GameObject;
        }
        #endregion

        if (null == pLogicObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create Bullet");
            return null;
        }

        BulletBase pLogicEntry = pLogicObject.GetComponent<BulletBase>();
        if (null == pLogicEntry)
        {
            ToolKitBaseDebugManager.LogError("Bullet have error script");
            return null;
        }

        // ID and type are assigned after Reuse and Init but before InitLogicData and
        // CreateShadingData run.
        pLogicEntry.Reuse();
        pLogicEntry.Init();

        pLogicEntry.mb_uiID = uiID;
        pLogicEntry.mb_iBulletTypeID = iBulletTypeID;
        pLogicEntry.InitLogicData();
        pLogicEntry.CreateShadingData();

        pLogicEntry.PlayBulletSound();

        // The indexer overwrites any existing entry with the same ID, for example after the
        // counter wraps.
        mb_vDataEntries[uiID] = pLogicEntry;
        mb_vBulletList.Add(pLogicEntry);

        WorldManager.Instance.AddLogicObjectToWorld(pLogicEntry);

        return pLogicEntry;
    }

    public BulletBase FindBullet(uint uiID)
    {
        if (mb_vDataEntries.ContainsKey(uiID))
        {
            return mb_vDataEntries[uiID];
        }

        return null;
    }

    /// <summary>
    /// An unknown ID is logged but teardown still goes ahead. The bullet leaves the dictionary and
    /// list only after its object is returned to the pool.
    /// </summary>
    public void DestoryBullet(BulletBase vBulletLogic)
    {
        uint uiID = vBulletLogic.mb_uiID;
        if (!mb_vDataEntries.ContainsKey(uiID))
        {
            ToolKitBaseDebugManager.LogError("Can't Manager Bullet :" + uiID);
        }

        vBulletLogic.DestoryShadingData();

        vBulletLogic.StopBulletSound();

        WorldManager.Instance.RemoveLogicObjectFromWorld(vBulletLogic);

        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return;
        }

        vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vBulletLogic.gameObject);

        mb_vDataEntries.Remove(uiID);
        mb_vBulletList.Remove(vBulletLogic);
    }

    public void Update(Fix64 fCurrentTime)
    {
        // The snapshot fixes which bullets this tick visits.
        mb_vTempDataList.Clear();
        for (int i = 0; i < mb_vBulletList.Count; i++)
        {
            mb_vTempDataList.Add(mb_vBulletList[i]);
        }

        for (int i = 0; i < mb_vTempDataList.Count; i++)
        {
            BulletBase vBullet = mb_vTempDataList[i];

            //超过最大生命时间,移除子弹
            bool bShouldRemove = false;

            //超时时间到
            if (!bShouldRemove && fCurrentTime > vBullet.mb_fStartTime + vBullet.mb_fLifeTime)
            {
                bShouldRemove = true;
            }

            //穿透计数已达到终点
            if (!bShouldRemove && vBullet.mb_iPenetrateCount >= vBullet.mb_iPenetrateMaxCount)
            {
                bShouldRemove = true;
            }

            //计算碰撞情况
            Fix64 fHeight = ShadingHelper.GetTerrainHeight();
            // Bullets flagged to stick to the terrain are exempt from the height check. The others
            // are removed once their height above the terrain drops below the explosion threshold.
            if (!bShouldRemove && !vBullet.mb_vTransControl.mb_bStickOnTerrain)
            {
                if (vBullet.Position.y - fHeight < GameControllerHelper.BULLET_EXPLOSE_TERRAIN_HEIGHT)
                {
                    bShouldRemove = true;
                }
            }

            if (bShouldRemove)
            {
                // Explosive runs now, but destruction waits until after the loop, so the
                // collections are not changed while they are walked.
                vBullet.Explosive(fCurrentTime);
                mb_vRemoveBulletIDList.Add(vBullet.mb_uiID);
            }
            else
            {
                vBullet.UpdateLogic(fCurrentTime);
            }
        }

        foreach (uint uiBulletID in mb_vRemoveBulletIDList)
        {
            // IDs whose bullet is already gone are skipped; a repeated ID finds nothing after its
            // first destroy.
            BulletBase vBullet = FindBullet(uiBulletID);
            if (null == vBullet)
            {
                continue;
            }

            DestoryBullet(vBullet);
        }

        mb_vRemoveBulletIDList.Clear();
    }

    /// <summary>
    /// Only circle and rectangle shapes are tested; any other shape type matches no bullet. IDs
    /// come back in list order.
    /// </summary>
    public List<uint> LockInShape(ToolKitShapeBase vShape)
    {
        List<uint> vResultList = new List<uint>();

        for (int i = 0; i < mb_vBulletList.Count; i++)
        {
            BulletBase vBullet = mb_vBulletList[i];
            bool bLock = false;

            switch (vShape._eShapeType)
            {
                case ShapeType.ST_CIRCLE:
                    bLock = vBullet.LockInShape(vShape as ToolKitShapeCircle);
                    break;
                case ShapeType.ST_RECT:
                    bLock = vBullet.LockInShape(vShape as ToolKitShapeRect);
                    break;
            }

            if (bLock)
            {
                vResultList.Add(vBullet.mb_uiID);
            }
        }

        return vResultList;
    }
}
