// Stand-in for the game's game server (its debug-command facility and the load-test robots'
// accounts), not the server itself: MSG_C2S_DEBUG_COMMANDLINE applied to the player for test and
// robot accounts only, an account robot<ID> (password "123") for each Bot row, and BATTLE_FINISH to
// the robot program's clients at a battle's end.
using System;
using System.Collections.Generic;
using System.Globalization;
using Protocol;

/// <summary>
/// The debug commands the robot program and the client's debug tools send (GUIDebugLine,
/// GUIBattleTopLeft.OnClickDebug, Robot.InitRobot/RefreshHonor): "addcard type count",
/// "addcash type count" (1 gold, 2 diamonds), "addexp n", "addhonor n" (may be negative),
/// "setstep n" (the tutorial step). Several commands may come in one line, separated by ';'.
/// Only an account marked for it (ServerPlayer.mb_bDebug: "debug = 1" in accounts.txt, and the robot
/// accounts made here) may use them; any other is refused with OPERATION_RESULT and nothing changes.
/// </summary>
public class DebugFeature : IServerFeature
{
    /// <summary>The robot program's account names: this prefix and the Bot row's ID.</summary>
    public const string ROBOT_PREFIX = "robot";
    /// <summary>The robot program's password (Robot.Init).</summary>
    public const string ROBOT_PASSWORD = "123";
    /// <summary>OPERATION_RESULT codes: not a test or robot account; a command it cannot run.</summary>
    public const int REFUSED_NOT_TESTER = 1;
    public const int REFUSED_BAD_COMMAND = 2;

    private GameServerHost mb_vHost;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, _command);
        // The accounts are in by now (Start loads them before the features register).
        int iMade = 0;
        foreach (object[] vRow in ConfigRows.Instance.Rows("Bot"))
        {
            string sName = ROBOT_PREFIX + ConfigRows.Int(vRow[0]);
            if (vHost.Players.FindByName(sName) != null)
                continue;
            ServerPlayer vRobot = vHost.Players.CreateNew(sName, MD5Algorithm.Encrypt(ROBOT_PASSWORD));
            vRobot.mb_bDebug = true;
            ++iMade;
        }
        if (iMade > 0)
            vHost.Log(iMade + " robot accounts (" + ROBOT_PREFIX + "<Bot ID>)");
        // The robot program goes back to the game server only on BATTLE_FINISH (it ignores
        // TRANSFER_MAIN); the battle feature sends it to seats that asked with Robot set, so here
        // the robot accounts' other seats (stress mode asks without it) get it as well.
        BattleFeature vBattles = vHost.Feature<BattleFeature>();
        if (vBattles != null)
            vBattles.Ended += _finishRobots;
    }

    /// <summary>Whether the account is one of the robot program's (a robot&lt;ID&gt; made for a Bot row).</summary>
    public static bool IsRobot(ServerPlayer p)
    {
        return p != null && p.mb_bDebug && p.mb_sUserName.StartsWith(ROBOT_PREFIX, StringComparison.Ordinal);
    }

    private void _finishRobots(ServerBattle vBattle)
    {
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            if (!vSide.mb_bRobot && vSide.mb_vSession != null && IsRobot(vSide.mb_vPlayer))
                vSide.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_BATTLE_FINISH, null);
        }
    }

    private void _command(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_DebugCommand vRequest = s.Read<MSG_C2S_DebugCommand>(b);
        string sLine = vRequest.debugCommandList ?? "";
        if (!p.mb_bDebug)
        {
            mb_vHost.Log(s + ": debug command refused (not a test account): " + sLine);
            StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, REFUSED_NOT_TESTER, "debug commands are for test accounts");
            return;
        }
        foreach (string sCommand in sLine.Split(';', '\n'))
        {
            if (sCommand.Trim().Length == 0)
                continue;
            string sError = Run(s, p, sCommand.Trim());
            mb_vHost.Log(s + ": debug " + sCommand.Trim() + (sError == null ? "" : " refused: " + sError));
            if (sError != null)
                StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, REFUSED_BAD_COMMAND, sError);
        }
    }

    /// <summary>
    /// Runs one command on the player and pushes what it changed; returns null, or why it was not run.
    /// </summary>
    public static string Run(ServerSession s, ServerPlayer p, string sCommand)
    {
        string[] v = sCommand.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        long[] n = new long[v.Length];
        for (int i = 1; i < v.Length; ++i)
        {
            if (!long.TryParse(v[i], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n[i]))
                return "not a number: " + v[i];
        }
        switch (v[0])
        {
            case "addcard":
                if (v.Length != 3 || n[2] <= 0 || n[2] > int.MaxValue)
                    return "addcard <card type> <count>";
                if (CardsFeature.Rarity((int)n[1]) < 0)
                    return "no card type " + n[1];
                StuffGiver.Give(s, p, new[] { new ST_Vector3Int_PB { X = StuffGiver.STUFF_CARD, Y = (int)n[1], Z = (int)n[2] } });
                return null;
            case "addcash":
                if (v.Length != 3 || (n[1] != (int)AssetHelper.CurrencyEnum.MONEY && n[1] != (int)AssetHelper.CurrencyEnum.DIAMOND))
                    return "addcash <1 gold | 2 diamonds> <count>";
                if (n[1] == (int)AssetHelper.CurrencyEnum.DIAMOND)
                    p.mb_ulDiamond = (ulong)Math.Max(0, (long)p.mb_ulDiamond + n[2]);
                else
                    p.mb_ulGold = (ulong)Math.Max(0, (long)p.mb_ulGold + n[2]);
                AssetPushes.Cash(s, p);
                return null;
            case "addexp":
                if (v.Length != 2 || n[1] <= 0 || n[1] > int.MaxValue)
                    return "addexp <exp>";
                ProgressionFeature.AddExp(s, p, (int)n[1]);
                return null;
            case "addhonor":
                if (v.Length != 2)
                    return "addhonor <honor, may be negative>";
                ProgressionFeature.SetHonor(s, p, (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, p.mb_iHonor + n[1])));
                return null;
            case "setstep":
                if (v.Length != 2 || n[1] < 0 || n[1] > int.MaxValue)
                    return "setstep <tutorial step>";
                p.mb_iTrainingStep = (int)n[1];
                // As the tutorial's own end does: past its battles the player is asked for a name.
                if (p.mb_iTrainingStep >= AssetHelper.MAX_TRAINING_TUTORIAL && p.mb_iPlayerState < (int)GameControllerHelper.PlayerState.PS_BEFORE_NAME)
                    p.mb_iPlayerState = (int)GameControllerHelper.PlayerState.PS_BEFORE_NAME;
                AssetPushes.Training(s, p);
                return null;
            default:
                return "unknown debug command " + v[0];
        }
    }
}
