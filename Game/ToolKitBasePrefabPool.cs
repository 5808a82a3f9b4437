/*
 * Pools copies of one resource loaded through a caller-supplied delegate. In instance mode it
 * clones the resource and keeps two lists: active entries stamped with their allocation time, and
 * idle copies that sit deactivated under the "PoolNode" or "GUIPoolNode" scene objects. Alloc
 * takes from the idle list or creates a copy, and Dealloc moves a copy back. In shared mode Alloc
 * hands out the loaded object itself and Dealloc does nothing. Init must run first, because it
 * creates both lists. A positive instance cap limits the active count, and loop reuse then hands
 * out the oldest active copy again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolKitBasePrefabPool
{
    public delegate UnityEngine.Object LoadResource(string vPrefabResName);

    public string mb_vPrefabResName;
    public string mb_vPrefabResPath;
    protected UnityEngine.Object mb_vPrefabObject;
    /// <summary>
    /// Zero or less means no cap, because every check requires a value above 0.
    /// </summary>
    protected int mb_vMaxCanInstanceCount;
    protected bool mb_bLoopReuseInstance;
    /// <summary>
    /// Zero turns AutoRecycle into a no-op.
    /// </summary>
    protected float mb_fInstanceLifeTime;
    protected float mb_fLastRecycleTime;

    /// <summary>
    /// Entries are appended, so the list stays ordered from oldest to newest allocation. Loop reuse
    /// relies on this to take the oldest.
    /// </summary>
    public struct ActiveInstanceEntry
    {
        public Fix64 mb_fActiveTime;
        public UnityEngine.Object mb_vInstance;
    }

    public List<ActiveInstanceEntry> mb_vActiveInstanceList;
    public List<UnityEngine.Object> mb_vDeactiveInstanceList;

    private LoadResource mb_vLoadCallBack;
    protected bool mb_bUseInstance;

    protected Transform mb_vPoolNode;
    protected Transform mb_vGUIPoolNode;

    public ToolKitBasePrefabPool()
    {
    }

    public void Init(string vPrefabResName, string vPrefabResPath, LoadResource vLoadCallBack, bool bUseInstance, bool bLoadImmediate, int iPreInstanceCount, int iMaxCanInstanceCount, bool bLoopReuse = false, float fInstanceLifeTime = 0.0f)
    {
        mb_vPrefabResName = vPrefabResName;
        mb_vPrefabResPath = vPrefabResPath;
        mb_vLoadCallBack = vLoadCallBack;
        mb_vPrefabObject = null;
        mb_vMaxCanInstanceCount = iMaxCanInstanceCount;
        mb_bLoopReuseInstance = bLoopReuse;
        mb_fInstanceLifeTime = fInstanceLifeTime;

        mb_vActiveInstanceList = new List<ActiveInstanceEntry>();
        mb_vDeactiveInstanceList = new List<UnityEngine.Object>();

        mb_bUseInstance = bUseInstance;

        mb_fLastRecycleTime = 0.0f;

        var poolNode = GameObject.Find("PoolNode");
        if (null != poolNode)
        {
            mb_vPoolNode = poolNode.transform;
        }
        var guiPoolNode = GameObject.Find("GUIPoolNode");
        if (null != guiPoolNode)
        {
            mb_vGUIPoolNode = guiPoolNode.transform;
        }

        if (bLoadImmediate)
        {
            // If loading fails, the lists already exist, so the pool stays usable and Alloc
            // retries the load later.
            var bLoadable = _loadPrefab();
            if (bLoadable == false)
            {
                ToolKitBaseDebugManager.LogError("Can't Load Prefab:" + mb_vPrefabResName);
                return;
            }

            var iInstanceCount = iPreInstanceCount;
            if (iMaxCanInstanceCount > 0)
            {
                // With iPreInstanceCount=8 and a cap of 5, five copies are made. With the cap at
                // 0, eight are made.
                iInstanceCount = Mathf.Min(iPreInstanceCount, iMaxCanInstanceCount);
            }

            if (mb_bUseInstance)
            {
                for (var i = 0; i < iInstanceCount; ++i)
                {
                    var vInstance = _instance();
                    if (null != vInstance)
                    {
                        mb_vDeactiveInstanceList.Add(vInstance);
                        var vGameObj = vInstance as GameObject;
                        if (null != vGameObj)
                        {
                            vGameObj.transform.parent = mb_vPoolNode;
                            vGameObj.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resizes the idle list to the requested count, limited by the cap, loading the resource first
    /// if it is not loaded. Active copies are not counted.
    /// </summary>
    public void Refresh(bool bLoadImmediate, int iPreInstanceCount)
    {
        if (bLoadImmediate)
        {
            if (null == mb_vPrefabObject)
            {
                _loadPrefab();
            }

            var iInstanceCount = iPreInstanceCount;
            if (mb_vMaxCanInstanceCount > 0)
            {
                iInstanceCount = Mathf.Min(iPreInstanceCount, mb_vMaxCanInstanceCount);
            }

            if (mb_bUseInstance)
            {
                // Surplus idle copies are destroyed from the front. With 7 idle and a target of 4,
                // the first three are destroyed.
                while (mb_vDeactiveInstanceList.Count > iInstanceCount)
                {
                    var vInstance = mb_vDeactiveInstanceList[0];
                    mb_vDeactiveInstanceList.RemoveAt(0);
                    UnityEngine.Object.Destroy(vInstance);
                }

                while (mb_vDeactiveInstanceList.Count < iInstanceCount)
                {
                    var vInstance = _instance();
                    if (null != vInstance)
                    {
                        mb_vDeactiveInstanceList.Add(vInstance);
                        var vGameObj = vInstance as GameObject;
                        if (null != vGameObj)
                        {
                            vGameObj.transform.parent = mb_vPoolNode;
                            vGameObj.SetActive(false);
                        }
                    }
                    else
                    {
                        ToolKitBaseDebugManager.LogError("Can not Instance " + mb_vPrefabResName);
                        // Stops on the first failed clone, so the loop cannot spin forever when
                        // the resource cannot be instantiated.
                        break;
                    }
                }
            }
        }
    }

    public void DestroyDeactive()
    {
        // Idle entries may be GameObjects or other asset types; all are destroyed.
        foreach (UnityEngine.Object vObj in mb_vDeactiveInstanceList)
        {
            UnityEngine.Object.Destroy(vObj);
        }
        mb_vDeactiveInstanceList.Clear();
    }

    /// <summary>
    /// Idle copies are always destroyed. The resource reference is dropped only when nothing is
    /// active, and the next Alloc then reloads it through the callback.
    /// </summary>
    public void DestroyAll()
    {
        DestroyDeactive();

        if (mb_vActiveInstanceList.Count == 0)
        {
            mb_vPrefabObject = null;
        }
    }

    public UnityEngine.Object Alloc(Fix64 fCurrentTime, Transform vParent, bool bAutoActive)
    {
        if (null == mb_vPrefabObject)
        {
            _loadPrefab();
        }

        if (mb_bUseInstance)
        {
            // Idle copies are reused before any new clone is made.
            if (mb_vDeactiveInstanceList.Count > 0)
            {
                var vDeactiveInstance = mb_vDeactiveInstanceList[0];
                mb_vDeactiveInstanceList.RemoveAt(0);

                var vActiveEntry = new ActiveInstanceEntry { mb_fActiveTime = fCurrentTime, mb_vInstance = vDeactiveInstance };
                mb_vActiveInstanceList.Add(vActiveEntry);

                var vGameObj = vDeactiveInstance as GameObject;
                if (null != vGameObj)
                {
                    // Setting Transform.parent keeps the world pose. Restoring the saved local
                    // values makes the copy take its stored local offsets relative to vParent
                    // instead.
                    var vLocalPos = vGameObj.transform.localPosition;
                    var vLocalRot = vGameObj.transform.localRotation;
                    var vLocalScale = vGameObj.transform.localScale;
                    vGameObj.transform.parent = vParent;
                    if (bAutoActive)
                    {
                        vGameObj.SetActive(true);
                    }
                    vGameObj.transform.localPosition = vLocalPos;
                    vGameObj.transform.localRotation = vLocalRot;
                    vGameObj.transform.localScale = vLocalScale;
                }
                return vDeactiveInstance;
            }
            else
            {
                // At the cap, with loop reuse on, the oldest active copy is moved to the end with
                // a new timestamp and returned as is. It is not reparented or reactivated, and it
                // may still be in use by whoever allocated it earlier.
                if (mb_vMaxCanInstanceCount > 0 && mb_vActiveInstanceList.Count >= mb_vMaxCanInstanceCount)
                {
                    if (!mb_bLoopReuseInstance) return null;

                    var vActiveEntry = mb_vActiveInstanceList[0];
                    mb_vActiveInstanceList.RemoveAt(0);
                    vActiveEntry.mb_fActiveTime = fCurrentTime;
                    mb_vActiveInstanceList.Add(vActiveEntry);
                    return vActiveEntry.mb_vInstance;
                }
                else
                {
                    // A new copy is reparented and activated only when bAutoActive is true.
                    // Otherwise it is returned where Instantiate placed it.
                    var vInstance = _instance();
                    if (null == vInstance) return null;

                    var vNewEntry = new ActiveInstanceEntry { mb_fActiveTime = fCurrentTime, mb_vInstance = vInstance };
                    mb_vActiveInstanceList.Add(vNewEntry);

                    if (bAutoActive)
                    {
                        var vGameObj = vInstance as GameObject;
                        if (null != vGameObj)
                        {
                            var vLocalPos = vGameObj.transform.localPosition;
                            var vLocalRot = vGameObj.transform.localRotation;
                            var vLocalScale = vGameObj.transform.localScale;
                            vGameObj.transform.parent = vParent;
                            if (bAutoActive)
                            {
                                vGameObj.SetActive(true);
                            }
                            vGameObj.transform.localPosition = vLocalPos;
                            vGameObj.transform.localRotation = vLocalRot;
                            vGameObj.transform.localScale = vLocalScale;
                        }
                    }
                    return vInstance;
                }
            }
        }
        else
        {
            // Shared mode returns the loaded object, which is null if loading failed.
            return mb_vPrefabObject;
        }
    }

    public void Dealloc(UnityEngine.Object vObject, bool bGUI = false)
    {
        if (mb_bUseInstance)
        {
            // Outside play mode the object is destroyed at once, because Unity allows only
            // DestroyImmediate in edit mode.
            if (Application.isPlaying)
            {
                var bFind = false;
                for (var i = 0; i < mb_vActiveInstanceList.Count; ++i)
                {
                    var vInstanceEntity = mb_vActiveInstanceList[i];
                    // Entries whose object was destroyed elsewhere compare as null under Unity's
                    // equality. They are dropped, and the index steps back so the next entry is
                    // not skipped.
                    if (null == vInstanceEntity.mb_vInstance)
                    {
                        ToolKitBaseDebugManager.LogError("Find Null Instance:" + mb_vPrefabResName);
                        mb_vActiveInstanceList.RemoveAt(i);
                        --i;
                        continue;
                    }

                    if (vInstanceEntity.mb_vInstance == vObject)
                    {
                        bFind = true;
                        mb_vActiveInstanceList.Remove(vInstanceEntity);

                        var vGameObj = vObject as GameObject;
                        if (null != vGameObj)
                        {
                            // The copy is deactivated before it is reparented. Its child named
                            // "LocationNode", if present, is reset to zero so the next user starts
                            // from the origin.
                            vGameObj.SetActive(false);
                            var vLocalPos = vGameObj.transform.localPosition;
                            var vLocalRot = vGameObj.transform.localRotation;
                            var vLocalScale = vGameObj.transform.localScale;

                            var vLocationNode = vGameObj.transform.Find("LocationNode");
                            if (null != vLocationNode)
                            {
                                vLocationNode.localPosition = Vector3.zero;
                            }

                            if (bGUI)
                            {
                                vGameObj.transform.parent = mb_vGUIPoolNode;
                            }
                            else
                            {
                                vGameObj.transform.parent = mb_vPoolNode;
                            }
                            vGameObj.transform.localPosition = vLocalPos;
                            vGameObj.transform.localRotation = vLocalRot;
                            vGameObj.transform.localScale = vLocalScale;
                        }
                        mb_vDeactiveInstanceList.Add(vObject);
                        break;
                    }
                }

                // An object that this pool does not track is only logged. It is neither destroyed
                // nor added to the idle list.
                if (false == bFind)
                {
                    ToolKitBaseDebugManager.LogError("Can't Manager Prefab:" + mb_vPrefabResName);
                }
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(vObject);
            }
        }
    }

    /// <summary>
    /// When a lifetime is set, destroys every idle copy at once, or in shared mode the loaded
    /// object. Active copies are left untouched.
    /// </summary>
    public void AutoRecycle()
    {
        if (mb_fInstanceLifeTime.Equals(0.0f))
        {
            return;
        }

        if (mb_bUseInstance)
        {
            foreach (var vInstance in mb_vDeactiveInstanceList)
            {
                UnityEngine.Object.Destroy(vInstance);
            }
            mb_vDeactiveInstanceList.Clear();
        }
        else
        {
            if (null != mb_vPrefabObject)
            {
                UnityEngine.Object.Destroy(mb_vPrefabObject);
                mb_vPrefabObject = null;
            }
        }
    }

    protected bool _loadPrefab()
    {
        if (null == mb_vLoadCallBack)
        {
            return false;
        }

        mb_vPrefabObject = mb_vLoadCallBack(mb_vPrefabResPath);

        if (null == mb_vPrefabObject)
        {
            return false;
        }
        // Both modes rename the loaded object to the resource name, and shared mode adds a
        // trailing "|".
        mb_vPrefabObject.name = mb_vPrefabResName;

        if (!mb_bUseInstance)
        {
            mb_vPrefabObject.name += "|";
        }

        return true;
    }

    protected UnityEngine.Object _instance()
    {
        if (null == mb_vPrefabObject)
        {
            return null;
        }

        UnityEngine.Object vInstance = UnityEngine.Object.Instantiate(mb_vPrefabObject);
        if (null == vInstance)
        {
            return null;
        }
        // Each clone gets the resource name plus "|" in place of Unity's default clone name.
        vInstance.name = mb_vPrefabResName + "|";

        return vInstance;
    }
}
