// Stand-in for the TalkingData Game Analytics SDK's TDGAAccount, not the SDK itself:
// a plain analytics stand-in that keeps the account it is given and sends nothing.
using System.Collections.Generic;

public class TDGAAccount
{
    private static readonly Dictionary<string, TDGAAccount> mb_vAccounts = new Dictionary<string, TDGAAccount>();

    private readonly string mb_sAccountId;
    private string mb_sAccountName = string.Empty;
    private int mb_iLevel;

    private TDGAAccount(string sAccountId)
    {
        mb_sAccountId = sAccountId;
    }

    /// <summary>
    /// Returns the account object for the id, made on first use.
    /// </summary>
    public static TDGAAccount SetAccount(string sAccountId)
    {
        string sKey = sAccountId ?? string.Empty;
        TDGAAccount vAccount;
        if (!mb_vAccounts.TryGetValue(sKey, out vAccount))
        {
            vAccount = new TDGAAccount(sKey);
            mb_vAccounts[sKey] = vAccount;
        }
        return vAccount;
    }

    public void SetAccountName(string sAccountName)
    {
        mb_sAccountName = sAccountName ?? string.Empty;
    }

    public void SetLevel(int iLevel)
    {
        mb_iLevel = iLevel;
    }
}
