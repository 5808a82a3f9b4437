// Stand-in for the game's game server (events and the first recharge), not the server itself:
// the events listed here go out as MSG_S2C_ACTIVITY_CONFIG_INFO after the sync; each player's progress
// (level, cards owned, a settled recharge) as MSG_S2C_ACTIVITY_ASSET_INFO; a finished step's reward is
// given once.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_C2S_ACTIVITY_GET_REWARD {ActivityDBID, ActivityRewardIndex} gives a finished step's rewards once
/// (MSG_S2C_STUFLIST SSF_ACTIVITY), pushes the progress again and tells of it in the marquee. A step's state is 0 under way, 1
/// finished (can be claimed), 2 claimed; its progress is FinishState.X of the record.
/// </summary>
public class ActivityFeature : IServerFeature
{
    public const int REFUSED = 1;
    /// <summary>ActivityType the client reads as the first recharge (GetActivityConfigInfo(10002)).</summary>
    public const int TYPE_FIRST_RECHARGE = 10002;
    public const int DBID_LEVEL = 1001;
    public const int DBID_CARDS = 1002;
    public const int DBID_FIRST_RECHARGE = 1003;

    /// <summary>An event: its config as the client gets it and how a player's progress is counted.</summary>
    private class Event
    {
        public ST_ActivityConfigInfo_PB mb_vConfig;
        public Func<ServerPlayer, int> mb_vProgress;
    }

    private GameServerHost mb_vHost;
    private readonly List<Event> mb_vEvents = new List<Event>();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        // Level-up steps (template 3) and a card collection (template 2), shown as tabs; the first recharge
        // (order 150: no tab, GUIFirstRecharge shows it) counts a settled recharge order of the player.
        _add(DBID_LEVEL, 1, 1, 3, "Level up", "Reach the levels below for rewards.", p => p.mb_iLevel,
            new[] { "Reach level 2", "Reach level 3", "Reach level 5" }, new[] { 2, 3, 5 },
            new[] { "1 1 100", "1 1 200|1 2 5", "1 2 20" });
        _add(DBID_CARDS, 2, 2, 2, "Card collector", "Own more cards for rewards.", p => p.mb_vCards.Count,
            new[] { "Own 5 cards", "Own 20 cards" }, new[] { 5, 20 },
            new[] { "1 1 300", "1 2 50" });
        _add(DBID_FIRST_RECHARGE, TYPE_FIRST_RECHARGE, 150, 1, "First recharge", "Double value on your first recharge.", _recharged,
            new[] { "First recharge" }, new[] { 1 },
            new[] { "1 2 100|1 1 1000" });
        vHost.Register(GameServerMessageType.MSG_C2S_ACTIVITY_GET_REWARD, _getReward);
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => { PushConfig(s); Push(s, p); });
    }

    private void _add(int iDBID, int iType, int iOrder, int iTemplate, string sName, string sAbstract, Func<ServerPlayer, int> vProgress, string[] vTitles, int[] vTotals, string[] vRewards)
    {
        ST_ActivityConfigInfo_PB c = new ST_ActivityConfigInfo_PB
        {
            ActivityDBID = iDBID, ActivityType = iType, Order = iOrder, IsOpen = true, Icon = "", Name = sName,
            Abstract = sAbstract, Descript = sAbstract, BeginTime = 0, EndTime = 0, LeftTime = 0, TempID = iTemplate, SkipID = 0,
        };
        c.SubTitleList.AddRange(vTitles);
        c.Total.AddRange(vTotals);
        c.RewardList.AddRange(vRewards);
        mb_vEvents.Add(new Event { mb_vConfig = c, mb_vProgress = vProgress });
    }

    /// <summary>1 once a recharge order of the player was settled (RechargeFeature), else 0.</summary>
    private int _recharged(ServerPlayer p)
    {
        foreach (RechargeFeature.Order o in mb_vHost.Feature<RechargeFeature>().Orders.Values)
        {
            if (o.mb_uiUID == p.mb_uiUID && o.mb_bGranted)
                return 1;
        }
        return 0;
    }

    private static long _key(int iDBID, int iIndex) { return ((long)iDBID << 16) | (uint)iIndex; }

    /// <summary>The state of a step: 2 claimed, 1 reached, 0 under way.</summary>
    private static int _state(ProgressStore.Progress g, Event e, int iIndex, int iProgress)
    {
        if (g.mb_vClaimedActivity.Contains(_key(e.mb_vConfig.ActivityDBID, iIndex)))
            return (int)GameControllerHelper.ActivityState.AS_RECEIVED;
        return iProgress >= e.mb_vConfig.Total[iIndex] ? (int)GameControllerHelper.ActivityState.AS_FINISH : 0;
    }

    public void PushConfig(ServerSession s)
    {
        MSG_S2C_ActivityConfigInfo_PB m = new MSG_S2C_ActivityConfigInfo_PB();
        foreach (Event e in mb_vEvents)
            m.ActivityConfigInfoList.Add(e.mb_vConfig);
        s.SendGame(GameServerMessageType.MSG_S2C_ACTIVITY_CONFIG_INFO, m);
    }

    /// <summary>MSG_S2C_ACTIVITY_ASSET_INFO: per event, each step's progress (X, capped at its total) and state (Z).</summary>
    public void Push(ServerSession s, ServerPlayer p)
    {
        ProgressStore.Progress g = ProgressStore.Of(p);
        MSG_S2C_ActivityRecordAssetInfo_PB m = new MSG_S2C_ActivityRecordAssetInfo_PB();
        foreach (Event e in mb_vEvents)
        {
            int iProgress = e.mb_vProgress(p);
            ST_ActivityRecordEntry_PB r = new ST_ActivityRecordEntry_PB { ActivityDBID = e.mb_vConfig.ActivityDBID, SystemTime = StuffGiver.Now() };
            for (int i = 0; i < e.mb_vConfig.Total.Count; ++i)
            {
                r.ParameterList.Add(e.mb_vConfig.Total[i]);
                r.FinishState.Add(new ST_Vector3Int_PB { X = Math.Min(iProgress, e.mb_vConfig.Total[i]), Y = e.mb_vConfig.Total[i], Z = _state(g, e, i, iProgress) });
            }
            m.ActivityRecordList.Add(r);
        }
        s.SendGame(GameServerMessageType.MSG_S2C_ACTIVITY_ASSET_INFO, m);
    }

    private void _getReward(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_GetActivityReward_PB r = s.Read<MSG_C2S_GetActivityReward_PB>(bBody);
        Event e = mb_vEvents.Find(v => v.mb_vConfig.ActivityDBID == r.ActivityDBID);
        ProgressStore.Progress g = ProgressStore.Of(p);
        int i = r.ActivityRewardIndex;
        if (e == null || i < 0 || i >= e.mb_vConfig.Total.Count || _state(g, e, i, e.mb_vProgress(p)) != (int)GameControllerHelper.ActivityState.AS_FINISH)
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_ACTIVITY_GET_REWARD, REFUSED, "领取失败");
            Push(s, p);
            return;
        }
        g.mb_vClaimedActivity.Add(_key(e.mb_vConfig.ActivityDBID, i));
        List<ST_Vector3Int_PB> vStuff = new List<ST_Vector3Int_PB>();
        foreach (string sPart in e.mb_vConfig.RewardList[i].Split('|'))
            vStuff.Add(ConfigRows.Vector(sPart));
        List<ST_Vector3Int_PB> vGiven = StuffGiver.Give(s, p, vStuff);
        Push(s, p);
        StuffGiver.SendStuffList(s, StuffSourceFrom.SSF_ACTIVITY, vGiven);
        // The marquee tells of the claim (MSG_S2C_SHOW_LAMP).
        MSG_S2C_ShowLamp_PB vLamp = new MSG_S2C_ShowLamp_PB();
        vLamp.Lamps.Add(new ST_Lamp_PB { Priority = 2, RetWoring = new ST_Wording_PB { WordTempID = 0, WordTemp = (p.mb_sCharName ?? "") + ": " + e.mb_vConfig.SubTitleList[i] + "!" } });
        s.SendGame(GameServerMessageType.MSG_S2C_SHOW_LAMP, vLamp);
    }
}
