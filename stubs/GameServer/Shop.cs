// Stand-in for the game's game server (the shop), not the server itself: today's cards priced by
// the ShopCard row of their rarity (InitPrice, raised by Multiple per purchase, Count a day), gold
// packs by the ShopGold rows (Price diamonds for Cropper gold), chests by their ChestDetail BuyPrice
// at the player's arena level (opened at once).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Protocol;

/// <summary>
/// The shop and a chest's purchase: SHOP_ASSET_INFO and BUY_SHOP.
/// </summary>
public class ShopFeature : IServerFeature
{
    /// <summary>Today's purchases of each shop card, per player, and the day they count for.</summary>
    private class Bought
    {
        public int mb_iDay;
        public Dictionary<int, int> mb_vCount = new Dictionary<int, int>();
    }

    /// <summary>Cards on sale a day.</summary>
    public const int SHOP_CARDS = 3;

    private static readonly ConditionalWeakTable<ServerPlayer, Bought> mb_vBought = new ConditionalWeakTable<ServerPlayer, Bought>();
    private GameServerHost mb_vHost;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_BUY_SHOP, _buy);
        // A step of its own after the others: the shop list with today's prices and counts left.
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => Push(s, p));
    }

    private static Bought _bought(ServerPlayer p)
    {
        Bought b = mb_vBought.GetValue(p, k => new Bought());
        int iDay = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays;
        if (b.mb_iDay != iDay)
        {
            b.mb_iDay = iDay;
            b.mb_vCount.Clear();
        }
        return b;
    }

    /// <summary>Today's cards on sale: SHOP_CARDS of the player's own cards, the day picks which.</summary>
    public static List<int> TodaysCards(ServerPlayer p)
    {
        int iDay = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays;
        List<int> vCards = new List<int>();
        for (int i = 0; i < SHOP_CARDS && i < p.mb_vCards.Count; ++i)
            vCards.Add(p.mb_vCards[(iDay + i) % p.mb_vCards.Count].mb_iType);
        return vCards;
    }

    /// <summary>The ShopCard row of a rarity, or null.</summary>
    private static object[] _shopCardRow(int iRarity)
    {
        foreach (object[] vRow in ConfigRows.Instance.Rows("ShopCard"))
        {
            if (ConfigRows.Int(vRow[2]) == iRarity)
                return vRow;
        }
        return null;
    }

    /// <summary>
    /// Today's offer for one card: gold price and purchases left, or null when the card is not on
    /// sale today or its rarity has no ShopCard row.
    /// </summary>
    public static ST_CardSellEntry_PB Offer(ServerPlayer p, int iCardType)
    {
        object[] vRow = TodaysCards(p).Contains(iCardType) ? _shopCardRow(CardsFeature.Rarity(iCardType)) : null;
        if (vRow == null)
            return null;
        int iBought;
        _bought(p).mb_vCount.TryGetValue(iCardType, out iBought);
        return new ST_CardSellEntry_PB
        {
            CardID = iCardType,
            Price = new ST_Vector3Int_PB { X = (int)AssetHelper.CurrencyEnum.MONEY, Y = 0, Z = ConfigRows.Int(vRow[3]) + ConfigRows.Int(vRow[4]) * iBought },
            LeftCount = Math.Max(0, ConfigRows.Int(vRow[5]) - iBought),
        };
    }

    /// <summary>MSG_S2C_SHOP_ASSET_INFO: today's cards (a pick of the player's own cards)
    /// with their ShopCard prices and counts left, until the next UTC midnight.</summary>
    public static void Push(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_ShopAsset_PB m = new MSG_S2C_ShopAsset_PB();
        ST_CardSell_PB vSell = new ST_CardSell_PB();
        DateTime vNow = DateTime.UtcNow;
        vSell.LeftTime = (int)(vNow.Date.AddDays(1) - vNow).TotalSeconds;
        foreach (int iCardType in TodaysCards(p))
        {
            ST_CardSellEntry_PB e = Offer(p, iCardType);
            if (e != null)
                vSell.List.Add(e);
        }
        m.CardList = vSell;
        s.SendGame(GameServerMessageType.MSG_S2C_SHOP_ASSET_INFO, m);
    }

    /// <summary>
    /// BUY_SHOP {ShopType, ShopItem}: pays and gives, echoes the request as MSG_S2C_BUY_SHOP (the
    /// client reads the reply as MSG_C2S_BuyShop_PB) and pushes what changed. Too little money, an
    /// unknown item or no purchases left: MSG_S2C_OPERATION_RESULT and nothing changes.
    /// </summary>
    private void _buy(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_BuyShop_PB vRequest = s.Read<MSG_C2S_BuyShop_PB>(b);
        MSG_C2S_BuyShop_PB vEcho = new MSG_C2S_BuyShop_PB { ShopType = vRequest.ShopType, ShopItem = vRequest.ShopItem };
        switch ((GameControllerHelper.ShopType)vRequest.ShopType)
        {
            case GameControllerHelper.ShopType.ST_UNIT:
                {
                    ST_CardSellEntry_PB e = Offer(p, vRequest.ShopItem);
                    ServerCard c = p.FindCard(vRequest.ShopItem);
                    if (e == null || c == null || e.LeftCount <= 0)
                    {
                        _refuse(s, vRequest, "card not on sale");
                        return;
                    }
                    if (p.mb_ulGold < (ulong)e.Price.Z)
                    {
                        _refuse(s, vRequest, "铜板不足，前往商店购买");
                        return;
                    }
                    p.mb_ulGold -= (ulong)e.Price.Z;
                    c.mb_iFragment += 1;
                    Bought vBought = _bought(p);
                    int iBought;
                    vBought.mb_vCount.TryGetValue(c.mb_iType, out iBought);
                    vBought.mb_vCount[c.mb_iType] = iBought + 1;
                    mb_vHost.Log(s + ": bought card " + c.mb_iType + " for " + e.Price.Z + " gold");
                    // The echo first: the client adds the fragment itself, then the CARD push sets the true count.
                    s.SendGame(GameServerMessageType.MSG_S2C_BUY_SHOP, vEcho);
                    AssetPushes.Cash(s, p);
                    AssetPushes.Cards(s, p);
                    Push(s, p);
                    return;
                }
            case GameControllerHelper.ShopType.ST_GOLD:
                {
                    object[] vRow = ConfigRows.Instance.Row("ShopGold", vRequest.ShopItem);
                    if (vRow == null)
                    {
                        _refuse(s, vRequest, "no such gold pack");
                        return;
                    }
                    if (p.mb_ulDiamond < (ulong)ConfigRows.Int(vRow[3]))
                    {
                        _refuse(s, vRequest, "元宝不足，前往商店购买");
                        return;
                    }
                    p.mb_ulDiamond -= (ulong)ConfigRows.Int(vRow[3]);
                    mb_vHost.Log(s + ": bought " + ConfigRows.Int(vRow[4]) + " gold for " + ConfigRows.Int(vRow[3]) + " diamonds");
                    ProgressionFeature.AddGold(s, p, ConfigRows.Int(vRow[4]));
                    s.SendGame(GameServerMessageType.MSG_S2C_BUY_SHOP, vEcho);
                    return;
                }
            case GameControllerHelper.ShopType.ST_CHEST:
                {
                    object[] vRow = ChestsFeature.DetailRow(vRequest.ShopItem, p.mb_iArenaLevel);
                    if (vRow == null)
                    {
                        _refuse(s, vRequest, "no such chest");
                        return;
                    }
                    ST_Vector3Int_PB vPrice = ConfigRows.Vector(vRow[4]);
                    if (p.mb_ulDiamond < (ulong)vPrice.Z)
                    {
                        _refuse(s, vRequest, "元宝不足，前往商店购买");
                        return;
                    }
                    p.mb_ulDiamond -= (ulong)vPrice.Z;
                    mb_vHost.Log(s + ": bought chest " + vRequest.ShopItem + "/" + p.mb_iArenaLevel + " for " + vPrice.Z + " diamonds");
                    s.SendGame(GameServerMessageType.MSG_S2C_BUY_SHOP, vEcho);
                    mb_vHost.Feature<ChestsFeature>().Open(s, p, vRequest.ShopItem, p.mb_iArenaLevel);
                    return;
                }
            default:
                _refuse(s, vRequest, "unknown shop type");
                return;
        }
    }

    private void _refuse(ServerSession s, MSG_C2S_BuyShop_PB vRequest, string sWhy)
    {
        mb_vHost.Log(s + ": buy " + vRequest.ShopType + "/" + vRequest.ShopItem + " refused: " + sWhy);
        StuffGiver.SendRefusal(s, GameServerMessageType.MSG_C2S_BUY_SHOP, 1, sWhy);
    }
}
