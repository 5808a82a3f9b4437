// Stand-in for the game's game server (daily sign-in), not the server itself: the sign-in
// calendar of each player from the SignRewardList rows of data/GameLogicData.sql.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_C2S_SIGN gives today's SignRewardList reward once a day; MSG_C2S_SIGN_ACC_REWARD {day}
/// gives the accumulated reward of a row whose day count the month's signs have reached, once.
/// Days count from the player's first day here (day 1); every MAX_DAY days a new period starts.
/// </summary>
public class SignInFeature : IServerFeature
{
    public const int REFUSED = 1;

    public void Register(GameServerHost vHost)
    {
        ConfigRows.Init(vHost);
        vHost.Register(GameServerMessageType.MSG_C2S_SIGN, _sign);
        vHost.Register(GameServerMessageType.MSG_C2S_SIGN_ACC_REWARD, _accReward);
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => Push(s, p));
    }

    private static int _today() { return StuffGiver.Now() / 86400; }

    /// <summary>The calendar day (1-based) of the player today; starts the calendar on first use.</summary>
    private static int _curDay(ProgressStore.Progress g)
    {
        if (g.mb_iFirstSignTime == 0)
            g.mb_iFirstSignTime = _today() * 86400;
        return _today() - g.mb_iFirstSignTime / 86400 + 1;
    }

    private static int _period(int iCurDay) { return (iCurDay - 1) / ConfigSignRewardList.MAX_DAY + 1; }
    private static int _dayInPeriod(int iCurDay) { return (iCurDay - 1) % ConfigSignRewardList.MAX_DAY + 1; }

    /// <summary>The SignRewardList row of a period and day, or null.</summary>
    public static object[] Row(int iPeriod, int iDay)
    {
        foreach (object[] r in ConfigRows.Instance.Rows("SignRewardList"))
        {
            if (ConfigRows.Int(r[1]) == iPeriod && ConfigRows.Int(r[3]) == iDay)
                return r;
        }
        return null;
    }

    /// <summary>MSG_S2C_SIGN_ASSET_INFO from the player's calendar (a new period clears the month).</summary>
    public static void Push(ServerSession s, ServerPlayer p)
    {
        ProgressStore.Progress g = ProgressStore.Of(p);
        int iCurDay = _curDay(g);
        int iPeriodStart = (_period(iCurDay) - 1) * ConfigSignRewardList.MAX_DAY;
        if (g.mb_vSignDays.Count > 0 && g.mb_iLastSignDay < iPeriodStart + 1)
        {
            g.mb_vSignDays.Clear();
            g.mb_vAccRewardDays.Clear();
        }
        MSG_S2C_SignAssetInfo_PB m = new MSG_S2C_SignAssetInfo_PB();
        m.FirstSignTime = g.mb_iFirstSignTime;
        m.CurMonthStartTime = g.mb_iFirstSignTime + iPeriodStart * 86400;
        m.SignCount = g.mb_vSignDays.Count;
        m.CurDay = iCurDay;
        m.HistorySignDay.AddRange(g.mb_vSignDays);
        m.AccRewardGetDay.AddRange(g.mb_vAccRewardDays);
        m.CanSignToday = g.mb_iLastSignDay != iCurDay && Row(_period(iCurDay), _dayInPeriod(iCurDay)) != null;
        s.SendGame(GameServerMessageType.MSG_S2C_SIGN_ASSET_INFO, m);
    }

    private void _sign(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        ProgressStore.Progress g = ProgressStore.Of(p);
        int iCurDay = _curDay(g);
        object[] r = Row(_period(iCurDay), _dayInPeriod(iCurDay));
        if (g.mb_iLastSignDay == iCurDay || r == null)
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_SIGN, REFUSED, "已签到");
            Push(s, p);
            return;
        }
        Push(s, p); // starts a new period's month if one began
        g.mb_iLastSignDay = iCurDay;
        g.mb_vSignDays.Add(_dayInPeriod(iCurDay));
        List<ST_Vector3Int_PB> vGiven = StuffGiver.Give(s, p, new[] { ConfigRows.Vector(r[2]) });
        Push(s, p);
        StuffGiver.SendStuffList(s, StuffSourceFrom.SSF_SIGN, vGiven);
    }

    private void _accReward(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        int iDay = s.Read<MSG_C2S_SignAccReward_PB>(bBody).day;
        ProgressStore.Progress g = ProgressStore.Of(p);
        object[] r = Row(_period(_curDay(g)), iDay);
        ST_Vector3Int_PB vAcc = r == null ? null : ConfigRows.Vector(r[4]);
        if (vAcc == null || vAcc.X == 0 || g.mb_vSignDays.Count < iDay || g.mb_vAccRewardDays.Contains(iDay))
        {
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_SIGN_ACC_REWARD, REFUSED, "领取失败");
            return;
        }
        g.mb_vAccRewardDays.Add(iDay);
        List<ST_Vector3Int_PB> vGiven = StuffGiver.Give(s, p, new[] { vAcc });
        Push(s, p);
        StuffGiver.SendStuffList(s, StuffSourceFrom.SSF_ACCSIGN, vGiven);
    }
}
