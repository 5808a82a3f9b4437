using System;
using System.Linq;
using Xunit;

/// <summary>
/// Cards, chests, shop, recharge and energy, each run as a player does (Host.exe from the main city,
/// taps on stdin) against the server stand-in in this process; the screens' labels and the server's state
/// show the result. Account tester8 of accounts.txt (level 2, 60 exp, 3000 gold, 300 diamonds, 20/30 energy,
/// card 101 with 5 fragments, two wooden chests).
/// </summary>
public class CardsShopAndEnergyTests : IDisposable
{
    const string USER = "tester8", PASSWORD = "password8";
    private readonly GameServerHost mb_vServer = HostRun.StartServer();

    public void Dispose()
    {
        mb_vServer.Stop();
    }

    private ServerPlayer Player()
    {
        lock (mb_vServer.Lock)
            return mb_vServer.Players.FindByName(USER);
    }

    /// <summary>Card 101's level-up costs its CardLevelUp row's 2 fragments and 20 gold, shows
    /// GUICardUpgrade, and the row's 10 exp lifts the player from level 2 to 3 (GUIPlayerUpgrade, whose clip counts
    /// the king tower's HP up to level 3's); once the top bar has counted the exp up it reads level 3's 0/100, as the
    /// server has it.</summary>
    [Fact]
    public void CardLevelUpSpendsGoldAndFragmentsAndRaisesThePlayer()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click btnCard/collider\nwait 1\nclick deck/GUICardItem|/card#1\nwait 1\nclick btnUpgrade\nwait 1\nclick levelUp/btnUpgrade\nwait 2\nshow\n" +
            "click GUICardUpgrade|/btnClose\nwait 5\nshow\n");
        ServerCard c = Player().FindCard(101);
        Assert.True(c.mb_iLevel == 2 && c.mb_iFragment == 3, sOut);
        Assert.Equal(2980UL, Player().mb_ulGold);
        Assert.Equal(3, Player().mb_iLevel);
        Assert.Contains("GUICardUpgrade|", sOut);
        Assert.Contains("levelAfter  label \"Level 2\"", sOut);
        Assert.Contains("GUIPlayerUpgrade|", sOut);
        Assert.Contains("label  label \"2980\"", sOut);
        Assert.Contains("label  label \"0/100\"", sOut);
        Assert.Contains("kingHP  label \"2880\"", sOut);
    }

    /// <summary>The second deck tab switches the current deck (CHANGE_BATTLE_DECK); a card outside the full
    /// deck, Use, then a deck card: CARD_USE swaps them in that deck.</summary>
    [Fact]
    public void DeckChangeAndCardUse()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click btnCard/collider\nwait 1\nclick decks/deck2\nwait 1\nclick own/GUICardItem|/card#1\nwait 1\nclick btnUse\nwait 1\n" +
            "click deck/GUICardItem|/card#1\nwait 2\nshow\n");
        ServerPlayer p = Player();
        Assert.True(p.mb_iCurDeck == 1, sOut);
        Assert.Equal(8, p.mb_vDecks[1].Count);
        Assert.True(p.mb_vDecks[1].Except(p.mb_vDecks[0]).Count() == 1, sOut);
        Assert.Equal(8, p.mb_vDecks[0].Count);
        Assert.DoesNotContain("[Exception]", sOut);
    }

    /// <summary>The main city's chest button opens GUIChestDialog; Open sends OPEN_CHEST and GUIChestOpen
    /// shows the gold rolled from ChestDetail 1/1, then a card; the chest is gone.</summary>
    [Fact]
    public void OpenChestShowsItsContents()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click btnChest\nwait 1\nclick btnOpen\nwait 2\nshow\nclick GUIChestOpen|\nwait 1\nshow\n");
        Assert.Single(Player().mb_vChests);
        Assert.InRange(Player().mb_ulGold, 3020UL, 3040UL);
        Assert.Contains("GUIChestOpen|", sOut);
        Assert.Matches("count  label \"\\+(2\\d|3\\d|40)\"", sOut);
        Assert.Matches("count  label \"X\\d\"", sOut);
    }

    /// <summary>A shop card for its ShopCard price (today's first card, whose rarity sets the price), a gold pack for
    /// diamonds (10 for 1000), and a shop chest for its ChestDetail BuyPrice (30 diamonds), opened at once.</summary>
    [Fact]
    public void ShopBuysCardsGoldAndChests()
    {
        ServerPlayer p = Player();
        ulong ulPrice = (ulong)ShopFeature.Offer(p, ShopFeature.TodaysCards(p)[0]).Price.Z;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click btnShop/collider\nwait 1\nclick GUIShopCardItem|/btn#1\nwait 1\nclick GUIShopBuy|/btnBuy\nwait 2\nshow\n" +
            "click GUIShopCopperItem|/btn#3\nwait 1\nclick GUIShopBuy|/btnBuy\nwait 2\n" +
            "click GUIShopChestItem|/btn#1\nwait 1\nclick btnOpen\nwait 2\nshow\n");
        Assert.Contains("Card bought!", sOut);
        Assert.Contains("GUIChestOpen|", sOut);
        Assert.Equal(260UL, Player().mb_ulDiamond);
        Assert.InRange(Player().mb_ulGold, 3000UL - ulPrice + 1000 + 60, 3000UL - ulPrice + 1000 + 90);
    }

    /// <summary>Recharge by the telco path: PRE_RECHARGE echoes the client's TransactionID with an order, the SMS
    /// gateway (at the IND_PAY_SERVER setting, the stand-in's HTTP port) gives the code shown; billing answers
    /// unpaid, so no diamonds. Only this test's own call marks the order paid, and then it is granted once.</summary>
    [Fact]
    public void PreRechargeRoundTripGrantsNothingUnpaid()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click btnShop/collider\nwait 1\nclick GUIShopGoldItem|/btn#1\nwait 1\nclick logo_tel\nwait 2\n" +
            "type GUIINDRecharge|/input 081234567890\nclick btnSend\nwait 2\nshow\n");
        Assert.Contains("请发送验证码至99433", sOut);
        Assert.Matches("smsCode  label \"\"PAY \\d{6}\"\"", sOut);
        Assert.Equal(300UL, Player().mb_ulDiamond);
        RechargeFeature vRecharge = mb_vServer.Feature<RechargeFeature>();
        lock (mb_vServer.Lock)
        {
            Assert.Single(vRecharge.Orders);
            string sOrder = new System.Collections.Generic.List<string>(vRecharge.Orders.Keys)[0];
            Assert.False(vRecharge.Settle(sOrder));
            vRecharge.Billing.SetPaidForTest(sOrder);
            Assert.True(vRecharge.Settle(sOrder));
            Assert.False(vRecharge.Settle(sOrder));
        }
        Assert.True(Player().mb_ulDiamond == 360UL || Player().mb_ulDiamond == 600UL);
    }

    /// <summary>The top bar's energy "+" opens GUIBuyEnergy with BuyEnergyInfo row 1's price; OK buys
    /// 10 energy for 10 diamonds, and the top bar shows it.</summary>
    [Fact]
    public void BuyEnergySpendsDiamonds()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click energy/btnBuy\nwait 1\nshow\nclick btnOK\nwait 2\nshow\n");
        Assert.Contains("是否花费10元宝购买10点体力", sOut);
        Assert.Contains("Energy bought", sOut);
        Assert.Contains("label  label \"30/30\"", sOut);
        Assert.Equal(290UL, Player().mb_ulDiamond);
        Assert.Equal(2, Player().mb_iEnergyBuyLeft);
    }

    /// <summary>The refusals of an energy purchase: full energy shows the screen's warning; too few diamonds asks to
    /// recharge, and its OK opens the shop; neither changes diamonds.</summary>
    [Fact]
    public void RefusalsChangeNothing()
    {
        string sOut = HostRun.LoginAndRun(mb_vServer, "tester3", "password3", "click energy/btnBuy\nwait 1\nshow\n");
        Assert.Contains("Energy is full", sOut);
        lock (mb_vServer.Lock)
        {
            ServerPlayer p = mb_vServer.Players.FindByName("tester3");
            Assert.Equal(10UL, p.mb_ulDiamond);
            p.mb_iEnergy = 0;
            p.mb_ulDiamond = 5;
        }
        sOut = HostRun.LoginAndRun(mb_vServer, "tester3", "password3", "click energy/btnBuy\nwait 1\nclick btnOK\nwait 1\nshow\nclick btnOK\nwait 2\nshow\n");
        Assert.Contains("元宝不足, 是否前往充值?", sOut);
        Assert.Contains("GUIShop|", sOut);
        lock (mb_vServer.Lock)
            Assert.Equal(5UL, mb_vServer.Players.FindByName("tester3").mb_ulDiamond);
    }
}
