/*
 * Shows gold and diamond counts and animates gold gains. Refresh reads both from the player's cash
 * asset and keeps gold in mb_iGold as the start point for PlayAddGoldAnimation. That method stops
 * running routines, then starts the AddGold count-up and its looping sound. Clicks are forwarded
 * to GUICommonManager.
 */
using UnityEngine;
using System.Collections;

public class GUIMainTopRight : GUIBase
{
    public UILabel mb_vGoldLabel;

    public UILabel mb_vDiamondLable;

    //gold相关
    private int mb_iGold;
    private bool mb_bPlayAddGoldMusic = false;
    
    public override void Show()
    {
        base.Show();
    }

    public void Refresh()
    {
        mb_iGold = (int)ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY);
        mb_vGoldLabel.text = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY).ToString();
        mb_vDiamondLable.text = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.DIAMOND).ToString();
    }

    public void PlayAddGoldAnimation(int iAddCount)
    {
        // Because the count restarts from the current mb_iGold, an interrupted count-up continues
        // from the value already shown.
        StopAllCoroutines();
        StartCoroutine(AddGold(mb_iGold, mb_iGold + iAddCount, 3f));
        StartCoroutine(AddGoldMusic());
    }

    IEnumerator AddGold(int iStartCount, int iEndCount, float fTime)
    {
        float fInt = 0.01f;
        int iAddStep = 1;
        // The step is chosen so counting takes about 300 ticks of 0.01 s; for example, a gain of
        // 1500 gives ceil(1500 / 300) = 5.
        if (iEndCount - iStartCount > Mathf.FloorToInt(fTime / fInt))
        {
            iAddStep = Mathf.FloorToInt(Mathf.Ceil((iEndCount - iStartCount) / (fTime / fInt)));
        }

        mb_bPlayAddGoldMusic = true;
        while (true)
        {
            mb_iGold += iAddStep;

            mb_vGoldLabel.text = mb_iGold.ToString();

            // Overshoot is clamped to the target, and clearing the music flag ends AddGoldMusic on
            // its next check.
            if (mb_iGold >= iEndCount)
            {
                mb_iGold = iEndCount;
                mb_vGoldLabel.text = mb_iGold.ToString();
                mb_bPlayAddGoldMusic = false;
                break;
            }

            yield return new WaitForSeconds(fInt);
        }
    }

    IEnumerator AddGoldMusic()
    {
        while (mb_bPlayAddGoldMusic)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                    GameControllerHelper.AUDIO_ADD_GOLD,
                                                    1f,
                                                    1,
                                                    null);
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnClickBuyGold()
    {
        GUICommonManager.Instance.OnClickBuyGold();
    }

    public void OnClickBuyDiamond()
    {
        GUICommonManager.Instance.OnClickBuyDiamond();
    }
}
