// Stand-in for the game's game server (the asset pushes), not the server itself: each push is
// built from the player's state; features call them again after they change that state.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// One method per asset push the client's ToolKitNWGameServerSession reads into PlayerAsset.
/// </summary>
public static class AssetPushes
{
    /// <summary>Sent in MSG_S2C_SYSTEM_CONFIG: gold a clan costs to create.</summary>
    public const int CREATE_CLAN_COST = 1000;
    /// <summary>Seconds for one energy point to come back.</summary>
    public const int ENERGY_SECONDS = 600;

    /// <summary>MSG_S2C_PLAYER_PROPERTY: level, exp, name, creation time.</summary>
    public static void PlayerProperty(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_Player_Property_PB m = new MSG_S2C_Player_Property_PB();
        m.PlayerLevel = p.mb_iLevel;
        m.Exp = p.mb_iExp;
        m.CharName = p.mb_sCharName ?? "";
        m.CreateTime = p.mb_ulCreateTime;
        s.SendGame(GameServerMessageType.MSG_S2C_PLAYER_PROPERTY, m);
    }

    /// <summary>MSG_S2C_CASH_ASSET_INFO: gold (cash type 1) and diamonds (2).</summary>
    public static void Cash(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_CashAssetInfo_PB m = new MSG_S2C_CashAssetInfo_PB();
        m.CashList.Add(new ST_CashAssetEntry_PB { CashType = (int)AssetHelper.CurrencyEnum.MONEY, Count = p.mb_ulGold });
        m.CashList.Add(new ST_CashAssetEntry_PB { CashType = (int)AssetHelper.CurrencyEnum.DIAMOND, Count = p.mb_ulDiamond });
        s.SendGame(GameServerMessageType.MSG_S2C_CASH_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_SYSTEM_CONFIG.</summary>
    public static void SystemConfig(ServerSession s)
    {
        MSG_S2C_SystemConfig_PB m = new MSG_S2C_SystemConfig_PB();
        m.CreateClanCost = CREATE_CLAN_COST;
        s.SendGame(GameServerMessageType.MSG_S2C_SYSTEM_CONFIG, m);
    }

    /// <summary>MSG_S2C_CARD_ASSET_INFO: owned cards, the decks and the current deck.</summary>
    public static void Cards(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_CardAsset_PB m = new MSG_S2C_CardAsset_PB();
        foreach (ServerCard c in p.mb_vCards)
        {
            m.CardList.Add(new ST_CardAssetEntry_PB
            {
                CardType = c.mb_iType,
                CardLevel = c.mb_iLevel,
                CardFragment = c.mb_iFragment,
                CardState = (int)ST_CardAssetEntry_PB.ECardState.ECARDSTATE_NORMAL,
                NewCard = c.mb_bNew,
            });
        }
        foreach (List<int> vDeck in p.mb_vDecks)
        {
            ST_BattleDeck_PB d = new ST_BattleDeck_PB();
            d.CardTypeList.AddRange(vDeck);
            m.BattleDeckList.Add(d);
        }
        m.CurBattleDeck = p.mb_iCurDeck;
        s.SendGame(GameServerMessageType.MSG_S2C_CARD_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_BATTLE_ASSET_INFO: honor, wins, arena.</summary>
    public static void Battle(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_BattleAsset_PB m = new MSG_S2C_BattleAsset_PB();
        m.WinCount = p.mb_iWinCount;
        m.ThreeCrownWinCount = p.mb_iThreeCrownWinCount;
        m.HighestHonorCount = p.mb_iHighestHonor;
        m.CurHonorCount = p.mb_iHonor;
        m.CurFavoriteCard = p.mb_iFavoriteCard != 0 ? p.mb_iFavoriteCard : (p.mb_vCards.Count > 0 ? p.mb_vCards[0].mb_iType : 0);
        m.ArenaLevel = p.mb_iArenaLevel;
        s.SendGame(GameServerMessageType.MSG_S2C_BATTLE_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_TRAINING_ASSET_INFO: the tutorial step reached.</summary>
    public static void Training(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_TrainingAsset_PB m = new MSG_S2C_TrainingAsset_PB();
        m.TrainingProgress = p.mb_iTrainingStep;
        s.SendGame(GameServerMessageType.MSG_S2C_TRAINING_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_CHEST_ASSET_INFO: the chest slots; bNew plays the new-chest animation
    /// for the last one.</summary>
    public static void Chests(ServerSession s, ServerPlayer p, bool bNew = false)
    {
        MSG_S2C_ChestAsset_PB m = new MSG_S2C_ChestAsset_PB();
        foreach (ServerChest c in p.mb_vChests)
            m.ChestList.Add(new ST_ChestEntry_PB { ChestType = c.mb_iType, Level = c.mb_iLevel, RecvTime = c.mb_iRecvTime });
        m.NewChest = bNew && m.ChestList.Count > 0;
        s.SendGame(GameServerMessageType.MSG_S2C_CHEST_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_ENERGY_ASSET_INFO: energy, its cap, seconds to the next point.</summary>
    public static void Energy(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_EnergyAssetInfo_PB m = new MSG_S2C_EnergyAssetInfo_PB();
        m.EnergyCount = p.mb_iEnergy;
        m.MaxEnergyCount = p.mb_iMaxEnergy;
        m.LeftTime = p.mb_iEnergy >= p.mb_iMaxEnergy ? 0 : ENERGY_SECONDS;
        s.SendGame(GameServerMessageType.MSG_S2C_ENERGY_ASSET_INFO, m);
    }

    /// <summary>MSG_S2C_BUY_ASSET_INFO: energy purchases left today.</summary>
    public static void BuyAsset(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_BuyAssetInfo_PB m = new MSG_S2C_BuyAssetInfo_PB();
        m.EnergyRemainBuyCount = p.mb_iEnergyBuyLeft;
        s.SendGame(GameServerMessageType.MSG_S2C_BUY_ASSET_INFO, m);
    }
}
