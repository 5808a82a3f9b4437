// Stand-in for the game's game server (recharge) and for the payment side behind it (the telco SMS
// gateway and the billing check), not those services: PRE_RECHARGE gets an order for a ShopDiamond
// product, echoing the client's TransactionID; diamonds are granted only when the billing stand-in
// says the order is paid, and it answers unpaid unless a test's own call set it paid.
using System;
using System.Collections.Generic;
using System.Text;
using Protocol;

/// <summary>
/// The billing check the payment channels would answer (Google Play's purchase verification, the
/// telco operator's settlement). A stand-in: every order is unpaid; only a test may mark one paid.
/// </summary>
public class BillingStandIn
{
    private readonly HashSet<string> mb_vPaid = new HashSet<string>();

    /// <summary>For tests only: the order counts as paid from now on.</summary>
    public void SetPaidForTest(string sCPOrderID)
    {
        mb_vPaid.Add(sCPOrderID);
    }

    public bool IsPaid(string sCPOrderID)
    {
        return sCPOrderID != null && mb_vPaid.Contains(sCPOrderID);
    }
}

/// <summary>
/// Recharge: PRE_RECHARGE, SDK_RECHARGE (Google) and the telco gateway's HTTP POSTs (/api/generate from
/// GUIINDRecharge, /channel/ind/callback for the settlement) on the stand-in's HTTP port.
/// </summary>
public class RechargeFeature : IServerFeature
{
    public const int PRE_RECHARGE_OK = 0;
    public const int PRE_RECHARGE_NO_PRODUCT = 1;

    /// <summary>An order made by PRE_RECHARGE.</summary>
    public class Order
    {
        public string mb_sCPOrderID;
        public uint mb_uiUID;
        public string mb_sProductID;
        public int mb_iDiamonds;
        public int mb_iAmount;
        public bool mb_bGranted;
    }

    public readonly BillingStandIn Billing = new BillingStandIn();
    public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
    private GameServerHost mb_vHost;
    private int mb_iNextOrder = 1;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_PRE_RECHARGE, _preRecharge);
        vHost.Register(GameServerMessageType.MSG_C2S_SDK_RECHARGE, _sdkRecharge);
        vHost.HttpPosts["/api/generate"] = _telcoGenerate;
        vHost.HttpPosts["/channel/ind/callback"] = _telcoCallback;
    }

    /// <summary>The ShopDiamond row of a product on a channel, or null.</summary>
    public static object[] ProductRow(string sProductID, int iChannelID)
    {
        foreach (object[] vRow in ConfigRows.Instance.Rows("ShopDiamond"))
        {
            if (ConfigRows.Text(vRow[4]) == sProductID && ConfigRows.Int(vRow[1]) == iChannelID)
                return vRow;
        }
        return null;
    }

    private void _preRecharge(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_PreRecharge_PB vRequest = s.Read<MSG_C2S_PreRecharge_PB>(b);
        object[] vRow = ProductRow(vRequest.ProductId, vRequest.ChannelID);
        MSG_S2C_PreRecharge_PB m = new MSG_S2C_PreRecharge_PB();
        m.ProductId = vRequest.ProductId ?? "";
        m.TransactionID = vRequest.TransactionID;
        m.CPOrderID = "";
        if (vRow == null)
        {
            m.ResultCode = PRE_RECHARGE_NO_PRODUCT;
            mb_vHost.Log(s + ": pre-recharge of unknown product " + vRequest.ProductId + " on channel " + vRequest.ChannelID);
            s.SendGame(GameServerMessageType.MSG_S2C_PRE_RECHARGE, m);
            return;
        }
        Order vOrder = new Order
        {
            mb_sCPOrderID = "CP" + p.mb_uiUID + "-" + (mb_iNextOrder++),
            mb_uiUID = p.mb_uiUID,
            mb_sProductID = vRequest.ProductId,
            mb_iDiamonds = ConfigRows.Int(vRow[9]),
            mb_iAmount = ConfigRows.Int(vRow[8]),
        };
        Orders[vOrder.mb_sCPOrderID] = vOrder;
        m.ResultCode = PRE_RECHARGE_OK;
        m.CPOrderID = vOrder.mb_sCPOrderID;
        m.Amount = vOrder.mb_iAmount;
        mb_vHost.Log(s + ": pre-recharge " + vOrder.mb_sProductID + " -> order " + vOrder.mb_sCPOrderID + ", transaction " + vRequest.TransactionID);
        s.SendGame(GameServerMessageType.MSG_S2C_PRE_RECHARGE, m);
    }

    /// <summary>The Google path's report of a purchase: settled only if billing says paid.</summary>
    private void _sdkRecharge(ServerSession s, byte[] b)
    {
        if (s.mb_vPlayer == null)
            return;
        MSG_C2S_SDKRecharge_PB vRequest = s.Read<MSG_C2S_SDKRecharge_PB>(b);
        Settle(vRequest.CPOrderID);
    }

    /// <summary>
    /// Grants an order's diamonds once, if its player is the one who made it and billing says it
    /// is paid: CASH push and RECHARGESUCCESS to the player's game session. Returns whether it did.
    /// </summary>
    public bool Settle(string sCPOrderID)
    {
        Order vOrder;
        if (sCPOrderID == null || !Orders.TryGetValue(sCPOrderID, out vOrder) || vOrder.mb_bGranted)
            return false;
        if (!Billing.IsPaid(sCPOrderID))
        {
            mb_vHost.Log("recharge order " + sCPOrderID + ": unpaid, no diamonds");
            return false;
        }
        ServerPlayer p = mb_vHost.Players.FindByUID(vOrder.mb_uiUID);
        if (p == null)
            return false;
        vOrder.mb_bGranted = true;
        p.mb_ulDiamond += (ulong)vOrder.mb_iDiamonds;
        mb_vHost.Log("recharge order " + sCPOrderID + ": paid, " + vOrder.mb_iDiamonds + " diamonds");
        foreach (ServerSession s in mb_vHost.Sessions(ServerSessionKind.Game))
        {
            if (s.mb_vPlayer != p)
                continue;
            AssetPushes.Cash(s, p);
            s.SendGame(GameServerMessageType.MSG_S2C_RECHARGESUCCESS, new MSG_S2C_RechargeSuccess_PB { BuyCount = vOrder.mb_iDiamonds, GiveCount = 0 });
            // The first recharge's progress (an activity) changed with the settled order.
            ActivityFeature vActivity = mb_vHost.Feature<ActivityFeature>();
            if (vActivity != null)
                vActivity.Push(s, p);
        }
        return true;
    }

    private static string _field(Dictionary<string, byte[]> vForm, string sName)
    {
        byte[] b;
        return vForm.TryGetValue(sName, out b) ? Encoding.UTF8.GetString(b) : "";
    }

    /// <summary>
    /// The telco gateway's "generate": for a known order, the SMS keyword and code the player sends
    /// (the JSON GUIINDRecharge reads); payment settles later, by the operator's callback.
    /// </summary>
    private string _telcoGenerate(Dictionary<string, byte[]> vForm)
    {
        string sOrder = _field(vForm, "trx_id");
        if (!Orders.ContainsKey(sOrder))
            return "{\"result\":false,\"trx_id\":\"" + sOrder + "\",\"error_code\":\"404\",\"error_info\":\"unknown order\"}";
        mb_vHost.Log("telco: SMS code for order " + sOrder + ", phone " + _field(vForm, "phone_number"));
        int iCode = Math.Abs(sOrder.GetHashCode()) % 1000000;
        return "{\"result\":\"success\",\"trx_id\":\"" + sOrder + "\",\"keyword\":\"PAY\",\"sms_code\":\"" + iCode.ToString("D6") + "\",\"t_id\":\"T" + sOrder + "\"}";
    }

    /// <summary>The operator's settlement callback: grants only what billing says is paid.</summary>
    private string _telcoCallback(Dictionary<string, byte[]> vForm)
    {
        return Settle(_field(vForm, "trx_id")) ? "OK" : "UNPAID";
    }
}
