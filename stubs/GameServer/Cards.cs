// Stand-in for the game's game server (the card collection), not the server itself: card level-up
// paid in gold and fragments by the CardLevelUp row of the card's rarity, cards put into a deck,
// the current deck changed, new cards marked seen.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// The card collection: CARD_LEVELUP, CARD_USE, CHANGE_BATTLE_DECK, VIEW_NEW_CARD.
/// </summary>
public class CardsFeature : IServerFeature
{
    /// <summary>Cards a battle deck holds.</summary>
    public const int DECK_SIZE = 8;

    private GameServerHost mb_vHost;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_CARD_LEVELUP, _levelUp);
        vHost.Register(GameServerMessageType.MSG_C2S_CARD_USE, _use);
        vHost.Register(GameServerMessageType.MSG_C2S_CHANGE_BATTLE_DECK, _changeDeck);
        vHost.Register(GameServerMessageType.MSG_C2S_VIEW_NEW_CARD, _viewNew);
    }

    /// <summary>The CardLevelUp row for a card type at a level (matched by the type's rarity, as
    /// the client's ConfigHelper.FindCardLevelUpEntry does), or null.</summary>
    public static object[] LevelUpRow(int iCardType, int iLevel)
    {
        int iRarity = Rarity(iCardType);
        if (iRarity < 0)
            return null;
        foreach (object[] vRow in ConfigRows.Instance.Rows("CardLevelUp"))
        {
            if (ConfigRows.Int(vRow[1]) == iRarity && ConfigRows.Int(vRow[2]) == iLevel)
                return vRow;
        }
        return null;
    }

    /// <summary>The Rarity of a CardType row, -1 if there is no such card.</summary>
    public static int Rarity(int iCardType)
    {
        foreach (object[] vRow in ConfigRows.Instance.Rows("CardType"))
        {
            if (ConfigRows.Int(vRow[0]) == iCardType)
                return ConfigRows.Int(vRow[12]);
        }
        return -1;
    }

    /// <summary>
    /// Raises a card one level if its row allows it and the player has the fragments and gold;
    /// replies CARD_LEVELUP {CardType, FromLevel}, pushes CARD and CASH, then the exp the row
    /// gives. A refusal is logged and changes nothing (the client checks gold before it asks).
    /// </summary>
    private void _levelUp(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_CardLevelUp_PB vRequest = s.Read<MSG_C2S_CardLevelUp_PB>(b);
        ServerCard c = p.FindCard(vRequest.CardType);
        object[] vRow = c == null ? null : LevelUpRow(c.mb_iType, c.mb_iLevel);
        string sRefusal = c == null ? "card not owned" : vRow == null || ConfigRows.Int(vRow[3]) == 0 ? "no higher level"
            : c.mb_iFragment < ConfigRows.Int(vRow[4]) ? "too few fragments" : p.mb_ulGold < (ulong)ConfigRows.Int(vRow[5]) ? "too little gold" : null;
        if (sRefusal != null)
        {
            mb_vHost.Log(s + ": card level-up of " + vRequest.CardType + " refused: " + sRefusal);
            return;
        }
        int iFrom = c.mb_iLevel;
        c.mb_iFragment -= ConfigRows.Int(vRow[4]);
        p.mb_ulGold -= (ulong)ConfigRows.Int(vRow[5]);
        c.mb_iLevel++;
        c.mb_bNew = false;
        mb_vHost.Log(s + ": card " + c.mb_iType + " level " + iFrom + " -> " + c.mb_iLevel);
        AssetPushes.Cards(s, p);
        AssetPushes.Cash(s, p);
        s.SendGame(GameServerMessageType.MSG_S2C_CARD_LEVELUP, new MSG_S2C_CardLevelUp_PB { CardType = c.mb_iType, FromLevel = iFrom });
        ProgressionFeature.AddExp(s, p, ConfigRows.Int(vRow[6]));
    }

    /// <summary>
    /// Puts an owned card into a deck: BattleCardType 0 adds it to a deck with room, else it
    /// replaces that card. Replies CARD_USE and pushes CARD.
    /// </summary>
    private void _use(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_CardUse_PB vRequest = s.Read<MSG_C2S_CardUse_PB>(b);
        if (vRequest.BattleDeckIndex < 0 || vRequest.BattleDeckIndex >= p.mb_vDecks.Count || p.FindCard(vRequest.OwnCardType) == null)
        {
            mb_vHost.Log(s + ": card use refused: deck " + vRequest.BattleDeckIndex + ", card " + vRequest.OwnCardType);
            return;
        }
        List<int> vDeck = p.mb_vDecks[vRequest.BattleDeckIndex];
        int iAt = vDeck.IndexOf(vRequest.BattleCardType);
        if (vDeck.Contains(vRequest.OwnCardType) || (vRequest.BattleCardType == 0 ? vDeck.Count >= DECK_SIZE : iAt < 0))
        {
            mb_vHost.Log(s + ": card use refused: card " + vRequest.OwnCardType + " for " + vRequest.BattleCardType + " in deck " + vRequest.BattleDeckIndex);
            return;
        }
        if (vRequest.BattleCardType == 0)
            vDeck.Add(vRequest.OwnCardType);
        else
            vDeck[iAt] = vRequest.OwnCardType;
        mb_vHost.Log(s + ": card " + vRequest.OwnCardType + " into deck " + vRequest.BattleDeckIndex + (vRequest.BattleCardType == 0 ? "" : " for " + vRequest.BattleCardType));
        AssetPushes.Cards(s, p);
        s.SendGame(GameServerMessageType.MSG_S2C_CARD_USE, new MSG_S2C_CardUse_PB { OwnCardType = vRequest.OwnCardType, BattleCardType = vRequest.BattleCardType });
    }

    /// <summary>The deck battles use from now on (no reply: the client has already switched).</summary>
    private void _changeDeck(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        int iDeck = s.Read<MSG_C2S_ChangeBattleDeck_PB>(b).CurBattleDeck;
        if (iDeck >= 0 && iDeck < p.mb_vDecks.Count)
            p.mb_iCurDeck = iDeck;
    }

    /// <summary>A new card has been looked at: it is no longer new (no reply).</summary>
    private void _viewNew(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        ServerCard c = p == null ? null : p.FindCard(s.Read<MSG_C2S_ViewNewCard_PB>(b).CardID);
        if (c != null)
            c.mb_bNew = false;
    }
}
