/*
 * Holds one logic event's config, with its hit collision and collision function descriptions
 * parsed into maps keyed by collision function ID. Init must run before EventProcess. For each
 * key, EventProcess gathers targets inside every shape, lifted to the active object's height. It
 * then filters them by relationship, randomly keeps up to a maximum count, and applies each of the
 * function's effects to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogicEvent
{
    public int mb_iConfig_EventID;
    public int mb_iConfig_EventType;
    public int mb_iConfig_EventCharType;
    public string mb_vConfig_EventPara;

    /// <summary>
    /// Keys are collision function IDs, and the same key looks up the function in
    /// mb_vConfig_CollisionFuncMap.
    /// </summary>
    protected Dictionary<int, List<ToolKitShapeBase>> mb_vCollisionShapeMap;
    protected Dictionary<int, SkillHelper.CollisionFunc> mb_vConfig_CollisionFuncMap;

    public LogicEvent()
    {

    }

    public void Init(ConfigLogicEventList.DataEntry csvEntry)
    {
        mb_iConfig_EventID = csvEntry.mb_iID;
        mb_iConfig_EventType = csvEntry.mb_iEventType;
        mb_iConfig_EventCharType = csvEntry.mb_iCharType;
        mb_vConfig_EventPara = csvEntry.mb_iEventPara;
        mb_vCollisionShapeMap    = SkillHelper.ParseCollisionShapeDescript(csvEntry.mb_vHitCollision);
        mb_vConfig_CollisionFuncMap = SkillHelper.ParseCollisionFuncDescript(csvEntry.mb_vCollisionFunc);
    }

    public void EventProcess(ActiveObjectBase vActiveObject)
    {
        // 1  创建碰撞体并进行碰撞判定
        foreach (KeyValuePair<int, List<ToolKitShapeBase>> vMapItem in mb_vCollisionShapeMap)
        {
            int iCollisionFuncID = vMapItem.Key;
            List<ToolKitShapeBase> vCollisionParamList = vMapItem.Value;

            // 判定 目标符合条件 
            List<uint> vTargetListAllFit = new List<uint>();
            List<uint> vCurrentTargetList = new List<uint>();
            // The shapes are stored config objects changed in place, so the height added here must
            // be subtracted again after the lookup or it would build up on every call.
            foreach( ToolKitShapeBase vPara in vCollisionParamList )
            {
                //  抬高相对位置 让锚点 在技能自身脚下
                vPara.vHeight.y += vActiveObject.mb_fCurrentHeightOffset;
                vPara.vHeight.y += vActiveObject.Position.y;

                // 找出碰撞形状中的对象
                vCurrentTargetList.Clear();
                // Each shape's hits go into the cleared per-shape list and are then appended, so
                // vTargetListAllFit gathers results across all shapes under this key.
                SkillHelper.LockTargetInCollisionShape(vCurrentTargetList, vTargetListAllFit, vPara, vActiveObject);
                vTargetListAllFit.AddRange(vCurrentTargetList);

                // 恢复相对位置
                vPara.vHeight.y -= vActiveObject.mb_fCurrentHeightOffset;
                vPara.vHeight.y -= vActiveObject.Position.y;
            }

            // A key with shapes but no matching function logs an error and skips only that key;
            // the remaining keys still run.
            if (! mb_vConfig_CollisionFuncMap.ContainsKey(iCollisionFuncID) )
            {
                ToolKitBaseDebugManager.LogError("Logic Event Can't Find Collision Func Event ID " + mb_iConfig_EventID + " FuncID " + iCollisionFuncID );
                continue;
            }
            SkillHelper.CollisionFunc vFunc = mb_vConfig_CollisionFuncMap[iCollisionFuncID];

            // 考虑关系
            GameControllerHelper.FilterActiveObjectList(vActiveObject, vTargetListAllFit, vFunc.m_iFilterID);

            //考虑数量
            List<uint> vTargetListAfterFilt = ToolKitBaseHelper.PickRandomInList<uint>(vTargetListAllFit, vFunc.m_iMaxCount);

            // 2  对碰撞体内的目标影响
            foreach (string[] vEffect in vFunc.m_vEffectList)
            {
                // Every effect gets the same randomly picked targets along with this key's shape
                // list.
                SkillHelper.DoEffectOnTargets(vTargetListAfterFilt, vEffect, vActiveObject, vCollisionParamList);
            }
        }
    }
}
