/*
 * Spawns NPCs into the battle scene. ActiveSpawn creates one NPC and takes it through a fixed
 * set-up sequence: movement state, physics body, attributes and full HP, HUD, and then a starting
 * state chosen by bBorn. It returns the new actor's ID. SpawnTower, a GM helper, calls ActiveSpawn
 * ten times and places five character types at each side's spawn points, taken from the current
 * scene's config.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolKitBaseSpawnHelper
{

    #region GM
    /// <summary>
    /// 刷怪接口
    /// </summary>
    public static uint ActiveSpawn(int iCharType, int iLevel, int iGroupID, Vector3d vPostion, int iForwardDir, Fix64 fDeployTime, bool bBorn)
    {
        // On a failed create the method returns INVALID_ACTOR_ID before any other set-up runs, so
        // callers should test the result.
        ActiveObjectNPC rkNPC = NPCManager.Instance.CreateGameNPC(iCharType, iGroupID, iLevel);
        if (null == rkNPC)
        {
            return GameControllerHelper.INVALID_ACTOR_ID;
        }
        
        rkNPC.mb_vTransControl.ClearMovePath();
        //  设置Forward方向
        rkNPC.mb_vTransControl.InitForwardDir(
            Vector3d.RotateWithY(Vector3d.forward, (Fix64)iForwardDir)
        );
        //  设置CurrentLocation和TargetLocation
        rkNPC.mb_vTransControl.CurrentLocation = vPostion;
        // Current and target location are both set to the spawn point, so the NPC starts with no
        // distance left to move.
        rkNPC.mb_vTransControl.TargetLocation = vPostion;
        rkNPC.RefreshBuilding(true);
        //  NPC初始化完成
        GameControllerHelper.InitNPCMovement(rkNPC);
        //  转换为3D物件
        Vector3d sz = new Vector3d(rkNPC.CurrentHeightOffset, Fix64.Zero, rkNPC.CurrentHeightOffset + rkNPC.CurrentHeight);
        // The size vector packs the vertical extent as (offset, 0, offset + height); with an
        // offset of 1 and a height of 2 it is (1, 0, 3) before ToVector2Int converts it for the
        // physics body.
        Vector2Int v2sz = sz.ToVector2Int();
        rkNPC.CreatePhysicsObject(vPostion, rkNPC.CurrentRadius, ColliderEnum.Circle, rkNPC.CurrentWeight, v2sz);
        //  为NPC加载属性基础和相关配置
        GameControllerHelper.LoadActiveObjectAttributeBase(rkNPC);
        //  FullHP
        rkNPC.mb_vAttributeMap.RecomputeAll();
        // In this sequence FullHP comes after the attribute load and RecomputeAll, so it works
        // from the loaded values.
        rkNPC.FullHP();
        //  刷新HUD
        rkNPC.RegisterNPCGUI();
        rkNPC.mb_fDeployTime = fDeployTime;
        Fix64 fTimeStamp = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        // bBorn picks the starting state: PLAYBORN when true, DEPLOY when false. Both are stamped
        // with the current process time, and mb_fDeployTime is set just before.
        if (bBorn)
        {
            rkNPC.mb_vStateController.FixCurrentState(
                (int)ActiveObjectStateIDEnum.ACTOR_OBJECT_STATE_PLAYBORN,
                fTimeStamp);
        }
        else
        {
            rkNPC.mb_vStateController.FixCurrentState(
                (int)ActiveObjectStateIDEnum.ACTOR_OBJECT_STATE_DEPLOY,
                fTimeStamp);
        }
        return rkNPC.mb_uiID;
    }


    /// <summary>
    /// GM使用创建塔
    /// </summary>
    public static void SpawnTower()
    {
        // FindBattlePlayer(true) supplies BluebattlePlayerLevel and FindBattlePlayer(false)
        // supplies RedbattlePlayerLevel.
        Protocol.ST_BattelePlayerEntry_PB battlePlayerEntry = BattleManager.Instance.FindBattlePlayer(true);
        Protocol.ST_BattelePlayerEntry_PB bluepEntry = BattleManager.Instance.FindBattlePlayer(false);
        int BluebattlePlayerLevel = battlePlayerEntry.PlayerLevel;
        int RedbattlePlayerLevel = bluepEntry.PlayerLevel;
        ConfigSceneList.DataEntry dataEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(WorldManager.Instance.CurrentSceneResID);
        // Each side's point list must hold at least three points. Point 0 gets one unit and points
        // 1 and 2 get two units each, all at that side's player level.
        List<Protocol.ST_Vector3Int_PB> Point = GameControllerHelper.GetVector3IntList(dataEntry.mb_vBluePointList);
        Vector3d position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[0]);
        ToolKitBaseSpawnHelper.ActiveSpawn(10003, BluebattlePlayerLevel, 0, position, 0, Fix64.Zero, false);
        position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[1]);
        ToolKitBaseSpawnHelper.ActiveSpawn(10004, BluebattlePlayerLevel, 0, position, 0, Fix64.Zero, false);
        ToolKitBaseSpawnHelper.ActiveSpawn(10001, BluebattlePlayerLevel, 0, position, 0, Fix64.Zero, false);
        position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[2]);
        ToolKitBaseSpawnHelper.ActiveSpawn(10005, BluebattlePlayerLevel, 0, position, 0, Fix64.Zero, false);
        ToolKitBaseSpawnHelper.ActiveSpawn(10002, BluebattlePlayerLevel, 0, position, 0, Fix64.Zero, false);
        Point = GameControllerHelper.GetVector3IntList(dataEntry.mb_vRedPointList);
        position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[0]);
        // The red side uses group 1 and a forward direction of 180, where blue uses group 0 and 0.
        // All spawns pass zero deploy time and bBorn false, so every one starts in the DEPLOY
        // state.
        ToolKitBaseSpawnHelper.ActiveSpawn(10003, RedbattlePlayerLevel, 1, position, 180, Fix64.Zero, false);
        position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[1]);
        ToolKitBaseSpawnHelper.ActiveSpawn(10004, RedbattlePlayerLevel, 1, position, 180, Fix64.Zero, false);
        ToolKitBaseSpawnHelper.ActiveSpawn(10001, RedbattlePlayerLevel, 1, position, 180, Fix64.Zero, false);
        position = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(Point[2]);
        ToolKitBaseSpawnHelper.ActiveSpawn(10005, RedbattlePlayerLevel, 1, position, 180, Fix64.Zero, false);
        ToolKitBaseSpawnHelper.ActiveSpawn(10002, RedbattlePlayerLevel, 1, position, 180, Fix64.Zero, false);
    }
    #endregion 
}
