// Stand-in for the game's game server (the player's progression rules), not the server itself:
// exp from card level-ups raises the player's level by the PlayerLevelUp rows, honor moves the
// arena by the ArenaList rows, and gold handed out flies in; each change is pushed as the client's
// feedback messages (PLAYER_LEVELUP, ADD_EXP/ADD_GOLD_ANIMATION, ARENA_CHANGE) before the assets
// (exp after the PLAYER_PROPERTY push that the top bar's count-up starts from).
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// The progression rules other features call after they change a player.
/// </summary>
public class ProgressionFeature : IServerFeature
{
    public void Register(GameServerHost vHost)
    {
        // An arena change that a battle result made while the player was away is shown after the next sync.
        vHost.Feature<SyncFeature>().Steps.Add((s, p) =>
        {
            if (p.mb_iArenaChangeFrom != 0 && p.mb_iArenaChangeFrom != p.mb_iArenaLevel)
                s.SendGame(GameServerMessageType.MSG_S2C_ARENA_CHANGE, new MSG_S2C_ArenaChange_PB { OldLevel = p.mb_iArenaChangeFrom, NewLevel = p.mb_iArenaLevel });
            p.mb_iArenaChangeFrom = 0;
        });
    }

    /// <summary>
    /// Adds exp: the PLAYER_PROPERTY push of the exp and level before the gain, ADD_EXP_ANIMATION
    /// (the client's top bar counts the gain up from there and keeps the result), then a level-up
    /// for each PlayerLevelUp row whose exp is reached (exp counts in total, as the client's
    /// ConfigHelper reads it) and PLAYER_LEVELUP with the old and new level.
    /// </summary>
    public static void AddExp(ServerSession s, ServerPlayer p, int iExp)
    {
        if (iExp <= 0)
            return;
        AssetPushes.PlayerProperty(s, p);
        s.SendGame(GameServerMessageType.MSG_S2C_ADD_EXP_ANIMATION, new MSG_S2C_AddExpAnimation_PB { AddCount = iExp });
        p.mb_iExp += iExp;
        int iOld = p.mb_iLevel;
        while (true)
        {
            object[] vRow = ConfigRows.Instance.Row("PlayerLevelUp", p.mb_iLevel);
            object[] vNext = ConfigRows.Instance.Row("PlayerLevelUp", p.mb_iLevel + 1);
            if (vRow == null || vNext == null || ConfigRows.Int(vRow[2]) == 0 || p.mb_iExp < ConfigRows.Int(vRow[3]))
                break;
            ++p.mb_iLevel;
        }
        if (p.mb_iLevel != iOld)
        {
            MSG_S2C_PlayerLevelUp_PB m = new MSG_S2C_PlayerLevelUp_PB();
            m.OldLevel = iOld;
            m.NewLevel = p.mb_iLevel;
            m.LevelUpTime = (ulong)StuffGiver.Now();
            s.SendGame(GameServerMessageType.MSG_S2C_PLAYER_LEVELUP, m);
        }
    }

    /// <summary>
    /// Gold given as a gift: the flying coins (ADD_GOLD_ANIMATION, which the client also adds to its
    /// gold), then the CASH push with the true total.
    /// </summary>
    public static void AddGold(ServerSession s, ServerPlayer p, int iGold)
    {
        if (iGold <= 0)
            return;
        p.mb_ulGold += (ulong)iGold;
        s.SendGame(GameServerMessageType.MSG_S2C_ADD_GOLD_ANIMATION, new MSG_S2C_AddGoldAnimation_PB { AddCount = iGold });
        AssetPushes.Cash(s, p);
    }

    /// <summary>
    /// Sets honor; the arena is the highest ArenaList row whose StartHonor is reached. A change of
    /// arena is pushed as ARENA_CHANGE before the BATTLE asset. For the battle feature's results.
    /// </summary>
    public static void SetHonor(ServerSession s, ServerPlayer p, int iHonor)
    {
        p.mb_iHonor = Math.Max(0, iHonor);
        p.mb_iHighestHonor = Math.Max(p.mb_iHighestHonor, p.mb_iHonor);
        int iOld = p.mb_iArenaLevel;
        int iArena = p.mb_iArenaLevel = ArenaFor(p.mb_iHonor);
        if (iArena != iOld)
            s.SendGame(GameServerMessageType.MSG_S2C_ARENA_CHANGE, new MSG_S2C_ArenaChange_PB { OldLevel = iOld, NewLevel = iArena });
        AssetPushes.Battle(s, p);
    }

    /// <summary>The highest ArenaList row whose StartHonor the honor reaches (arena 1 at least).</summary>
    public static int ArenaFor(int iHonor)
    {
        int iArena = 1;
        foreach (object[] vRow in ConfigRows.Instance.Rows("ArenaList"))
        {
            if (iHonor >= ConfigRows.Int(vRow[5]) && ConfigRows.Int(vRow[0]) > iArena)
                iArena = ConfigRows.Int(vRow[0]);
        }
        return iArena;
    }
}
