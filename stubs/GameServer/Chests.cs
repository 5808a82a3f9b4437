// Stand-in for the game's game server (chests), not the server itself: a held chest opened, its
// contents rolled from its ChestDetail row (gold between MinCopper and MaxCopper, CardCount cards
// over CardTypeCount card types, rare and epic types by RareRate/EpicRate up to MaxRare/MaxEpic).
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Chests: OPEN_CHEST of a held chest; ShopFeature opens a bought one through Open.
/// </summary>
public class ChestsFeature : IServerFeature
{
    public const int STUFF_CASH = 1;
    public const int STUFF_CARD = 2;
    public const int RARITY_RARE = 2;
    public const int RARITY_EPIC = 3;

    private GameServerHost mb_vHost;
    private readonly Random mb_vRandom = new Random();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_OPEN_CHEST, _open);
    }

    /// <summary>The ChestDetail row of a chest type and level, or null.</summary>
    public static object[] DetailRow(int iType, int iLevel)
    {
        foreach (object[] vRow in ConfigRows.Instance.Rows("ChestDetail"))
        {
            if (ConfigRows.Int(vRow[1]) == iType && ConfigRows.Int(vRow[2]) == iLevel)
                return vRow;
        }
        return null;
    }

    private void _open(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_Open_Chest_PB vRequest = s.Read<MSG_C2S_Open_Chest_PB>(b);
        ServerChest vChest = p.mb_vChests.Find(c => c.mb_iType == vRequest.ChestType && c.mb_iLevel == vRequest.ChestLevel);
        if (vChest == null || DetailRow(vChest.mb_iType, vChest.mb_iLevel) == null)
        {
            mb_vHost.Log(s + ": open chest " + vRequest.ChestType + "/" + vRequest.ChestLevel + " refused: " + (vChest == null ? "not held" : "no ChestDetail row"));
            return;
        }
        p.mb_vChests.Remove(vChest);
        Open(s, p, vChest.mb_iType, vChest.mb_iLevel);
    }

    /// <summary>
    /// Rolls a chest's contents, gives them, replies OPEN_CHEST (each entry with the amount held
    /// before, which the client counts up from) and pushes CHEST, CARD and CASH.
    /// </summary>
    public void Open(ServerSession s, ServerPlayer p, int iType, int iLevel)
    {
        object[] vRow = DetailRow(iType, iLevel);
        MSG_S2C_OpenChest_PB m = new MSG_S2C_OpenChest_PB();
        m.ChestType = iType;
        int iGold = mb_vRandom.Next(ConfigRows.Int(vRow[6]), Math.Max(ConfigRows.Int(vRow[6]), ConfigRows.Int(vRow[7])) + 1);
        m.Items.Add(new ST_OpenChestEntry_PB { Current = p.mb_ulGold, Items = new ST_Vector3Int_PB { X = STUFF_CASH, Y = (int)AssetHelper.CurrencyEnum.MONEY, Z = iGold } });
        p.mb_ulGold += (ulong)iGold;

        List<int> vTypes = _rollTypes(Math.Max(1, ConfigRows.Int(vRow[11])), ConfigRows.Int(vRow[12]), ConfigRows.Int(vRow[13]), ConfigRows.Int(vRow[14]), ConfigRows.Int(vRow[15]));
        int iCards = Math.Max(vTypes.Count, ConfigRows.Int(vRow[10]));
        for (int i = 0; i < vTypes.Count; ++i)
        {
            int iCount = iCards / vTypes.Count + (i < iCards % vTypes.Count ? 1 : 0);
            ServerCard c = p.FindCard(vTypes[i]);
            m.Items.Add(new ST_OpenChestEntry_PB { Current = c == null ? 0UL : (ulong)c.mb_iFragment, Items = new ST_Vector3Int_PB { X = STUFF_CARD, Y = vTypes[i], Z = iCount } });
            if (c == null)
                p.mb_vCards.Add(new ServerCard { mb_iType = vTypes[i], mb_iLevel = 1, mb_iFragment = iCount - 1, mb_bNew = true });
            else
                c.mb_iFragment += iCount;
        }
        mb_vHost.Log(s + ": opened chest " + iType + "/" + iLevel + ": " + iGold + " gold, " + iCards + " cards of " + string.Join(",", vTypes));
        s.SendGame(GameServerMessageType.MSG_S2C_OPEN_CHEST, m);
        AssetPushes.Chests(s, p);
        AssetPushes.Cards(s, p);
        AssetPushes.Cash(s, p);
    }

    /// <summary>Distinct card types from CardType: each slot is epic or rare by its rate (percent)
    /// while the cap allows, else common (any other rarity).</summary>
    private List<int> _rollTypes(int iSlots, int iMaxRare, int iMaxEpic, int iRareRate, int iEpicRate)
    {
        Dictionary<int, List<int>> vByRarity = new Dictionary<int, List<int>>();
        foreach (object[] vRow in ConfigRows.Instance.Rows("CardType"))
        {
            int iRarity = ConfigRows.Int(vRow[12]);
            int iKey = iRarity == RARITY_RARE || iRarity == RARITY_EPIC ? iRarity : 1;
            if (!vByRarity.ContainsKey(iKey))
                vByRarity[iKey] = new List<int>();
            vByRarity[iKey].Add(ConfigRows.Int(vRow[0]));
        }
        List<int> vTypes = new List<int>();
        int iRare = 0, iEpic = 0;
        for (int i = 0; i < iSlots; ++i)
        {
            int iKey = 1;
            if (iEpic < iMaxEpic && mb_vRandom.Next(100) < iEpicRate) { iKey = RARITY_EPIC; ++iEpic; }
            else if (iRare < iMaxRare && mb_vRandom.Next(100) < iRareRate) { iKey = RARITY_RARE; ++iRare; }
            List<int> vPool;
            if (!vByRarity.TryGetValue(iKey, out vPool) || vPool.TrueForAll(t => vTypes.Contains(t)))
                vByRarity.TryGetValue(1, out vPool);
            if (vPool == null)
                break;
            List<int> vFree = vPool.FindAll(t => !vTypes.Contains(t));
            if (vFree.Count == 0)
                break;
            vTypes.Add(vFree[mb_vRandom.Next(vFree.Count)]);
        }
        return vTypes;
    }
}
