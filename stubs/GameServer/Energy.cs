// Stand-in for the game's game server (energy purchases), not the server itself: the n-th purchase
// of the day costs the CostDiamond and gives the BuyEnergyCount of BuyEnergyInfo row n; the rows
// are the day's purchases.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Energy purchases: BUY_ENERGY answered by BUY_ENERGY_RET with one of the client's result codes, then the
/// CASH, ENERGY and BUY asset pushes.
/// </summary>
public class EnergyFeature : IServerFeature
{
    private GameServerHost mb_vHost;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_BUY_ENERGY, _buy);
    }

    /// <summary>The result of one purchase for the player's state; changes it on success.</summary>
    public static MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode Buy(ServerPlayer p)
    {
        List<object[]> vRows = ConfigRows.Instance.Rows("BuyEnergyInfo");
        int iNth = vRows.Count - p.mb_iEnergyBuyLeft + 1;
        object[] vRow = vRows.Find(r => ConfigRows.Int(r[0]) == iNth);
        if (p.mb_iEnergyBuyLeft <= 0)
            return MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXCOUNT;
        if (vRow == null)
            return MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_OTHERS;
        if (p.mb_iEnergy >= p.mb_iMaxEnergy)
            return MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXENERGY;
        if (p.mb_ulDiamond < (ulong)ConfigRows.Int(vRow[2]))
            return MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_DIAMONDLESS;
        p.mb_ulDiamond -= (ulong)ConfigRows.Int(vRow[2]);
        p.mb_iEnergy += ConfigRows.Int(vRow[1]);
        p.mb_iEnergyBuyLeft--;
        return MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_SUCCESS;
    }

    private void _buy(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_S2C_EnergyBuyResualt_PB m = new MSG_S2C_EnergyBuyResualt_PB();
        m.RetCode = Buy(p);
        mb_vHost.Log(s + ": buy energy: " + m.RetCode + " (energy " + p.mb_iEnergy + "/" + p.mb_iMaxEnergy + ", " + p.mb_iEnergyBuyLeft + " buys left)");
        if (m.RetCode == MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_SUCCESS)
        {
            AssetPushes.Cash(s, p);
            AssetPushes.Energy(s, p);
            AssetPushes.BuyAsset(s, p);
        }
        s.SendGame(GameServerMessageType.MSG_S2C_BUY_ENERGY_RET, m);
    }
}
