// Stand-in for the TalkingData Game Analytics SDK's TDGAVirtualCurrency, not the SDK itself:
// a plain analytics stand-in; charge reports are dropped.
public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string sOrderId, string sIapId, double dCurrencyAmount, string sCurrencyType, double dVirtualCurrencyAmount, string sPaymentType)
    {
    }

    public static void OnChargeSuccess(string sOrderId)
    {
    }
}
