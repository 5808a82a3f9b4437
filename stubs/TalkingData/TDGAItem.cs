// Stand-in for the TalkingData Game Analytics SDK's TDGAItem, not the SDK itself:
// a plain analytics stand-in; purchases of in-game items are dropped.
public static class TDGAItem
{
    public static void OnPurchase(string sItem, int iItemNumber, double dPriceInVirtualCurrency)
    {
    }
}
