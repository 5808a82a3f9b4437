/*
 * Shows the opponent's name, alliance and honor at the top left, hiding honor in training and
 * tutorial battles. It also holds a click counter: after five clicks while the name label holds
 * one fixed text, it renames the player with a random string and skips the tutorial.
 */
using UnityEngine;
using Protocol;

public class GUIBattleTopLeft : GUIBase
{
    public UILabel mb_vName;
    public UILabel mb_vAlliance;

    public UILabel mb_vHonor;

    private int mb_iDebugCount = 0;

	public override void Show ()
	{
		base.Show ();

        Protocol.ST_BattelePlayerEntry_PB vEnemy = BattleManager.Instance.FindEnemyPlayer();
        Init(vEnemy.PlayerName, vEnemy.AllianceName, vEnemy.CurHonorCount);
	}

    public void Init(string vName, string vAlliance, int iHonor)
    {
        mb_vName.text = vName;
        mb_vAlliance.text = vAlliance;

        if(BattleManager.Instance.Training || BattleManager.Instance.Tutorial)
        {
            mb_vHonor.gameObject.SetActive(false);
        }
        else
        {
            mb_vHonor.text = iHonor.ToString();
            mb_vHonor.gameObject.SetActive(true);
        }
    }

    public void OnClickDebug()
    {
        // Clicks count only while the name label equals this fixed text. At five, the rename
        // dialog is shown, filled, confirmed and hidden within this one call, then the counter
        // resets.
        if(mb_vName.text == "训练营")
        {
            mb_iDebugCount++;
        }
        if(mb_iDebugCount >= 5)
        {
            GUIRenameDialog vDialog = GUITutorialManager.Instance.RenameDialog;

            vDialog.Show();
            vDialog.mb_vName.value = GetRandomString();
            vDialog.OnClickConfirm();
            vDialog.Hide();

            GUIDebugLine.SkipTutorial();

            mb_iDebugCount = 0;
        }
    }

    private string GetRandomString()
    {
        int iRandomInt;
        int iLength = 10;
        string strRandom = string.Empty;//产生的随机字符串
        System.Random random = new System.Random();
        for (int i = 0; i < iLength; i++)
        {
            // Maps each draw to one of 36 symbols: 0 to 9 add 48 to become '0' to '9', and 10 to
            // 35 add 55 to become 'A' to 'Z'; e.g. 12 becomes 67, 'C'.
            iRandomInt = random.Next();
            iRandomInt = iRandomInt % 36;
            if (iRandomInt < 10)
            {
                iRandomInt += 48;
            }
            else
            {
                iRandomInt += 55;
            }
            strRandom += ((char)iRandomInt).ToString();
        }
        return strRandom;
    }
}
