/*
 * Tracks live pooled visual effects under integer IDs and retires them. AllocGfx takes an instance
 * from the shared prefab pool and places it under a bind node. It then registers the instance with
 * a pooled record that holds its expiry and play speed. Each frame, Update plays every surviving
 * effect and collects the ones whose object is gone, inactive or expired. UnRegisterActiveGfx then
 * returns both the object and its record to their pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ShadingGfxManager : MonoBehaviour
{
    /// <summary>
    /// Static counter shared by every manager instance. It is incremented before use, so the first
    /// ID is 1 and 0 stays free as AllocGfx's failure value.
    /// </summary>
    protected static int mb_iGfxID;

    private ToolKitBaseMemoryPool<ShadingGFXAttachedData> mb_vGfxAttachedDataPool;

    public Dictionary<int, ShadingGFXAttachedData> mb_vGfxAttackedDataMap =
        new Dictionary<int, ShadingGFXAttachedData>();

    /// <summary>
    /// Scratch list reused by DestroyAllGfx and the per-frame update. IDs are gathered here first
    /// because removing from the map while enumerating it would throw.
    /// </summary>
    private List<int> mb_vDestoryGfxIDList = new List<int>();

    private float mb_fUIGfxScale;

    #region Singleton Pattern

    private static ShadingGfxManager instance = null;

    // Singleton for single instance
    public static ShadingGfxManager Instance
    {
        get
        {
            // The lookup repeats on each access while nothing is cached. If no GameObject named
            // ShadingGFXManager exists, this returns null.
            if (instance == null)
            {
                var vGo = GameObject.Find("ShadingGFXManager");
                if (vGo != null)
                    instance = vGo.GetComponent<ShadingGfxManager>();
            }
            return instance;
        }
    }

    #endregion Singleton Pattern

    #region Shading GFX Attached Data Manage Related

    public class ShadingGFXAttachedData
    {
        public ShadingGfx mb_vGfx;
        public bool mb_bAutoDestory;
        public float mb_fDestoryTime;
        public float mb_fPlaySpeed;

        public ShadingGFXAttachedData()
        {
            Reuse();
        }

        // Reuse release control logic
        public void Reuse()
        {
            // Every field goes back to its default. This runs on construction and again after each
            // pool Alloc, so a recycled record never carries an earlier effect's expiry or speed.
            mb_vGfx = null;
            mb_bAutoDestory = false;
            mb_fDestoryTime = 0;
            mb_fPlaySpeed = 0;
        }
    }

    public ShadingGFXAttachedData _allocGfxAttachedData()
    {
        return new ShadingGFXAttachedData();
    }

    #endregion Shading GFX Attached Data Manager Related

    // Get Global UI Gfx Play Scale
    public float UIGfxScale
    {
        set { mb_fUIGfxScale = value; }
        get { return mb_fUIGfxScale; }
    }

    // Init Gfx Manager Fuction
    public void Init()
    {
        // Gfx const data pool
        mb_vGfxAttachedDataPool = new ToolKitBaseMemoryPool<ShadingGFXAttachedData>();
        // Must run before any RegisterActiveGfx or AllocGfx call, because those draw records from
        // this pool and the field is null until now.
        mb_vGfxAttachedDataPool.Init(_allocGfxAttachedData, 50, 10);
    }

    // Gfx Manager Register An Active Gfx
    public int RegisterActiveGfx(ShadingGfx vGfx, bool bAutoDestory, float fDestoryTime = 0f, float fPlaySpeed = 1f)
    {
        ShadingGFXAttachedData vAttedData = mb_vGfxAttachedDataPool.Alloc();
        vAttedData.Reuse();
        vAttedData.mb_vGfx = vGfx;
        vAttedData.mb_bAutoDestory = bAutoDestory;
        vAttedData.mb_fDestoryTime = fDestoryTime;
        vAttedData.mb_fPlaySpeed = fPlaySpeed;
        // If a record already sits under the new ID it is replaced rather than added, so
        // Dictionary.Add never throws here.
        mb_iGfxID++;
        if (mb_vGfxAttackedDataMap.ContainsKey(mb_iGfxID))
            mb_vGfxAttackedDataMap[mb_iGfxID] = vAttedData;
        else
            mb_vGfxAttackedDataMap.Add(mb_iGfxID, vAttedData);
        return mb_iGfxID;
    }

    // Gfx Manager UnRegister An Active Gfx
    public void UnRegisterActiveGfx(int iGfxID)
    {
        // Unknown or already removed IDs fall through without effect.
        if (mb_vGfxAttackedDataMap.ContainsKey(iGfxID))
        {
            ShadingGFXAttachedData vAttachedData = mb_vGfxAttackedDataMap[iGfxID];
            mb_vGfxAttackedDataMap.Remove(iGfxID);
            if (vAttachedData.mb_vGfx != null)
            {
                vAttachedData.mb_vGfx.gameObject.transform.parent = null;
                vAttachedData.mb_vGfx.Deactive();
                ToolKitBasePrefabPoolManager.Instance.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX,
                    vAttachedData.mb_vGfx.gameObject);
            }
            vAttachedData.mb_vGfx = null;
            mb_vGfxAttachedDataPool.Dealloc(vAttachedData);
        }
    }

    // Gfx Manager Destroy All Gfx
    public void DestroyAllGfx()
    {
        mb_vDestoryGfxIDList.Clear();
        foreach (int iGfxID in mb_vGfxAttackedDataMap.Keys)
        {
            mb_vDestoryGfxIDList.Add(iGfxID);
        }
        foreach (int iGfxID in mb_vDestoryGfxIDList)
        {
            UnRegisterActiveGfx(iGfxID);
        }
    }

    // Alloc A Shading.Gfx From Shading.Gfx Manager
    // fGfxCanStayTime == 0 infinite time
    public int AllocGfx(string vResName, Transform vBindNode, float fGfxCanStayTime,
        Vector3 vTranslate, Quaternion vRotate, float fScale)
    {
        // 0 is the failure result, returned when the prefab pool yields nothing or the object has
        // no ShadingGfx component.
        int iGfxID = 0;
        // Step 1 : Gfx Manager - Active Gfx
        var vRes = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, vResName,
            null) as GameObject;
        if (null == vRes)
            return iGfxID;
        var vGfx = vRes.GetComponent<ShadingGfx>();

        if (null == vGfx)
            return iGfxID;

        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        vGfx.Init();
        vGfx.transform.parent = vBindNode;
        vGfx.transform.localPosition = vTranslate;
        vGfx.transform.localRotation = vRotate;
        vGfx.transform.localScale = Vector3.one * fScale;
        vGfx.Active(fCurrentTime, 0);
        // Play Time Control
        if (!fGfxCanStayTime.Equals(0f))
        {
            iGfxID = RegisterActiveGfx(vGfx, true, fCurrentTime + fGfxCanStayTime, 1f);
        }
        else
        {
            iGfxID = RegisterActiveGfx(vGfx, false, 0f, 1f);
        }

        // Step 2: Return ID
        return iGfxID;
    }

    // Move Gfx Once When Need to Refresh Position
    public void MoveGfx(int iGfxID, Vector3 vLocation)
    {
        // Unknown IDs are ignored. The position is local to the bind node set in AllocGfx.
        ShadingGFXAttachedData vAttachedData = FindGfxAttachedData(iGfxID);
        if (vAttachedData != null)
        {
            ShadingGfx vGfx = vAttachedData.mb_vGfx;
            vGfx.transform.localPosition = vLocation;
        }
    }

    // Gfx Manager Find A Active Gfx By GfxID, For Rotate Control or Other Control
    public ShadingGFXAttachedData FindGfxAttachedData(int iGfxID)
    {
        if (mb_vGfxAttackedDataMap.ContainsKey(iGfxID))
            return mb_vGfxAttackedDataMap[iGfxID];
        return null;
    }

    // Update Function For Active Gfx Control
    private void Update()
    {
        // With ExecuteInEditMode this also runs in the editor, so registered effects advance and
        // expire there too.
        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
        _updateGfxAttachedDataList(fCurrentTime);
    }

    // Update Actived Gfx List
    private void _updateGfxAttachedDataList(float fCurrentTime)
    {
        mb_vDestoryGfxIDList.Clear();
        foreach (var kvp in mb_vGfxAttackedDataMap)
        {
            bool bWillDestory = false;
            int iGfxID = kvp.Key;
            ShadingGFXAttachedData vAttachedData = kvp.Value;
            if (bWillDestory == false && vAttachedData == null)
                bWillDestory = true;
            // An effect whose object was destroyed or deactivated elsewhere is dropped here, and
            // its record is recycled.
            if (null == vAttachedData.mb_vGfx || vAttachedData.mb_vGfx.gameObject.activeInHierarchy == false)
                bWillDestory = true;
            // The comparison is strict: with expiry 15.0 the effect still plays at time 15.0 and
            // is removed on the first frame after that.
            if (bWillDestory == false && vAttachedData.mb_bAutoDestory && vAttachedData.mb_fDestoryTime < fCurrentTime)
                bWillDestory = true;
            if (bWillDestory)
            {
                mb_vDestoryGfxIDList.Add(iGfxID);
                continue;
            }
            // Survivors play at the stored speed, which AllocGfx always sets to 1.
            vAttachedData.mb_vGfx.Play(fCurrentTime, vAttachedData.mb_fPlaySpeed);
        }

        foreach (int iGfxID in mb_vDestoryGfxIDList)
        {
            UnRegisterActiveGfx(iGfxID);
        }
    }
}
