// Stand-in for the game's game server (quests and Facebook tasks), not the server itself:
// the TaskList rows of data/GameLogicData.sql, each task's progress computed from the player's
// state, and its reward given once.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_S2C_TASK_ASSET_INFO lists every TaskList row with its progress; MSG_C2S_TASK_REWARD
/// {TaskID} gives a finished task's Reward (x a BaseEventType) once (then TaskState 1, "done today"). A task's
/// TaskFinishCondition "x y z" picks what counts: x 1 wins, 2 player level, 3 honor, 4 cards
/// owned, 5 Facebook actions reported (MSG_C2S_FACEBOOK_TASK_ACTION of subtype y); other x count 0.
/// </summary>
public class QuestsFeature : IServerFeature
{
    public const int TASK_DONE = 1;
    public const int REFUSED = 1;

    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, Dictionary<int, int>> mb_vFacebookCounts = new System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, Dictionary<int, int>>();

    public void Register(GameServerHost vHost)
    {
        ConfigRows.Init(vHost);
        vHost.Register(GameServerMessageType.MSG_C2S_TASK_REWARD, _reward);
        vHost.Register(GameServerMessageType.MSG_C2S_FACEBOOK_TASK_ACTION, _facebook);
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => Push(s, p));
    }

    /// <summary>The current count of a task's condition for the player.</summary>
    public static int Count(ServerPlayer p, ST_Vector3Int_PB vCondition)
    {
        switch (vCondition.X)
        {
            case 1: return p.mb_iWinCount;
            case 2: return p.mb_iLevel;
            case 3: return p.mb_iHonor;
            case 4: return p.mb_vCards.Count;
            case 5:
                int n;
                return mb_vFacebookCounts.GetValue(p, k => new Dictionary<int, int>()).TryGetValue(vCondition.Y, out n) ? n : 0;
            default: return 0;
        }
    }

    public static ST_TaskAssetEntry_PB Entry(ServerPlayer p, object[] r)
    {
        int iID = ConfigRows.Int(r[0]);
        int iCount = Count(p, ConfigRows.Vector(r[7]));
        ST_TaskAssetEntry_PB e = new ST_TaskAssetEntry_PB();
        e.TaskID = iID;
        e.TaskState = ProgressStore.Of(p).mb_vClaimedTasks.Contains(iID) ? TASK_DONE : (int)ST_TaskAssetEntry_PB.ETaskState.TS_ONGOING;
        e.CurConditionCount = Math.Min(iCount, ConfigRows.Int(r[8]));
        e.Parameter = iCount;
        return e;
    }

    /// <summary>MSG_S2C_TASK_ASSET_INFO: every TaskList row with its progress.</summary>
    public static void Push(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_TaskAssetInfo_PB m = new MSG_S2C_TaskAssetInfo_PB();
        foreach (object[] r in ConfigRows.Instance.Rows("TaskList"))
            m.TaskList.Add(Entry(p, r));
        s.SendGame(GameServerMessageType.MSG_S2C_TASK_ASSET_INFO, m);
    }

    private void _reward(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        int iID = s.Read<MSG_C2S_TaskReward_PB>(bBody).TaskID;
        object[] vRow = null;
        foreach (object[] r in ConfigRows.Instance.Rows("TaskList"))
        {
            if (ConfigRows.Int(r[0]) == iID)
                vRow = r;
        }
        ProgressStore.Progress g = ProgressStore.Of(p);
        if (vRow == null || g.mb_vClaimedTasks.Contains(iID) || Entry(p, vRow).CurConditionCount < ConfigRows.Int(vRow[8]))
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_TASK_REWARD, REFUSED, "领取失败");
            Push(s, p);
            return;
        }
        g.mb_vClaimedTasks.Add(iID);
        StuffGiver.Give(s, p, new[] { Stuff(ConfigRows.Vector(vRow[9])) });
        Push(s, p);
    }

    /// <summary>A TaskList Reward (x a BaseEventType: 1 chest, 2 cash, 3 card) as a stuff vector
    /// (1 cash, 2 card, 3 chest).</summary>
    public static ST_Vector3Int_PB Stuff(ST_Vector3Int_PB v)
    {
        int x = v.X == (int)BaseEventType.P_REWARD_CHEST ? StuffGiver.STUFF_CHEST : v.X == (int)BaseEventType.P_REWARD_CASH ? StuffGiver.STUFF_CASH : v.X == (int)BaseEventType.P_REWARD_CARD ? StuffGiver.STUFF_CARD : 0;
        return new ST_Vector3Int_PB { X = x, Y = v.Y, Z = v.Z };
    }

    private void _facebook(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_FacebookTask_PB m = s.Read<MSG_C2S_FacebookTask_PB>(bBody);
        Dictionary<int, int> v = mb_vFacebookCounts.GetValue(p, k => new Dictionary<int, int>());
        int n;
        v.TryGetValue(m.TaskTypeID, out n);
        v[m.TaskTypeID] = n + Math.Max(0, m.Count);
        Push(s, p);
    }
}
