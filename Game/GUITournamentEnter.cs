/*
 * Side panel shown after joining: fills the player count as current/maximum and three reward
 * labels from the tournament config for the given type.
 */
using Protocol;
using System.Collections.Generic;
using UnityEngine;

public class GUITournamentEnter : GUIBase
{
    public UILabel mb_vNumber;
    public UILabel mb_vReward1;
    public UILabel mb_vReward2;
    public UILabel mb_vReward3;

    public UILabel mb_vDesc;

    public override void Show()
    {
        base.Show();
    }

    public void Init(int iCurrent, AssetHelper.TournamentType eType)
    {
        ConfigTournamentList.DataEntry vData = ConfigHelper.FindTournamentByType((int)eType);
        mb_vNumber.text = iCurrent + GUIHelper.SYMBOL_SLASH + vData.mb_iPlayerCount.ToString();
        // Needs at least three parsed award values; indices 0 to 2 go to the three reward labels
        // in order.
        List<int> vAwardList = ToolKitBaseHelper.ParseIntList(vData.mb_vAward);
        mb_vReward1.text = vAwardList[0].ToString();
        mb_vReward2.text = vAwardList[1].ToString();
        mb_vReward3.text = vAwardList[2].ToString();
        mb_vDesc.text = GUIHelper.TOURNAMENT_WAIT_START_TIP;
    }

    public void SetDescForBattleEnd()
    {
        mb_vDesc.text = GUIHelper.WAIT_BEGIN_QUIT_TOURNAMENT_END_TIP;
    }
}
