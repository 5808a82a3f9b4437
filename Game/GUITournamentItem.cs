/*
 * One tournament type entry in the join list: shows card limits and entry cost from config, greys
 * or enables its join button, and colours the cost red when the player lacks diamonds. Init and
 * Show both refresh the cash flag, and OnClickJoin acts only after SetJoin and while that flag
 * holds, sending the join request and an analytics event. After joining, PlayAnimation slides the
 * chosen item to the centre, and OnAnimationFinish, when invoked, opens the enter panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class GUITournamentItem : GUIBase
{
    public UILabel mb_vNormalLimit;
    public UILabel mb_vRareLimit;
    public UILabel mb_vEpicLimit;
    public UILabel mb_vLegendLimit;
    public UILabel mb_vCost;
    public GameObject mb_vBtnJoin;

    public AssetHelper.TournamentType mb_eType;
    public TweenPosition mb_vPosition;
    /// <summary>
    /// Set only by SetJoin and SetWait; it starts false, so clicks do nothing until SetJoin has
    /// run.
    /// </summary>
    private bool mb_bCanJoin;
    private bool mb_bEnoughCash;
    public override void Show()
    {
        base.Show();
        SetCostColor();
    }

    public void Init()
    {
        ConfigTournamentList.DataEntry vData = ConfigHelper.FindTournamentByType((int)mb_eType);
        mb_vNormalLimit.text = vData.mb_iNormalLimit.ToString();
        mb_vRareLimit.text = vData.mb_iRareLimit.ToString();
        mb_vEpicLimit.text = vData.mb_iEpicLimit.ToString();
        mb_vLegendLimit.text = vData.mb_iLegendLimit.ToString();
        mb_vCost.text = vData.mb_iCost.ToString();
        // Cash flag is set here and refreshed on every show together with the cost colour.
        if (!GameControllerHelper.EnoughDiamond(vData.mb_iCost))
        {
            mb_vCost.color = Color.red;
            mb_bEnoughCash = false;
        }
        else
        {
            mb_vCost.color = Color.white;
            mb_bEnoughCash = true;
        }
    }

    public void SetJoin()
    {
        GUIHelper.SetGameObjectGray(mb_vBtnJoin, false);
        mb_bCanJoin = true;
    }

    public void SetWait()
    {
        GUIHelper.SetGameObjectGray(mb_vBtnJoin, true);
        mb_bCanJoin = false;
    }

    public void SetCostColor()
    {
        ConfigTournamentList.DataEntry vData = ConfigHelper.FindTournamentByType((int)mb_eType);
        if (!GameControllerHelper.EnoughDiamond(vData.mb_iCost))
        {
            mb_vCost.color = Color.red;
            mb_bEnoughCash = false;
        }
        else
        {
            mb_vCost.color = Color.white;
            mb_bEnoughCash = true;
        }
    }

    public void OnClickJoin()
    {
        if (mb_bCanJoin)
        {
            if (mb_bEnoughCash)
            {
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                              GameControllerHelper.AUDIO_CLICK2);
                ToolKitNWHelper.Instance.RequestJoinTournament((int)mb_eType);
                Dictionary<string, object> vTempData = new Dictionary<string, object>();
                // Gives the event a type label; a type outside these three sends the event with an
                // empty dictionary.
                if (mb_eType == AssetHelper.TournamentType.TT_JUNIOR)
                {
                    vTempData.Add("type", "low");
                }
                else if(mb_eType == AssetHelper.TournamentType.TT_MIDDLE)
                {
                    vTempData.Add("type", "medium");
                }
                else if (mb_eType == AssetHelper.TournamentType.TT_SENIOR)
                {
                    vTempData.Add("type", "high");
                }
                TalkingDataGA.OnEvent("joinTournament", vTempData);
            }
            else
            {
                // Without enough diamonds the player hears the error sound and gets a purchase
                // prompt instead of a join request.
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, 
                                                      GameControllerHelper.AUDIO_ERROR);
                GUICommonManager.Instance.ConfirmToBuyDiamond();
            }
        }
    }

    /// <summary>
    /// 正中状态下，不显示动画
    /// </summary>
    public void PlayAnimation()
    {
        mb_vPosition.from = transform.localPosition;
        mb_vPosition.to = Vector3.zero;
        // Duration grows with distance: an item 720 units away gets 720 * 0.5 / 360 = 1 second,
        // and an item already at the centre gets zero.
        float iDistance = Vector3.Distance(mb_vPosition.from, mb_vPosition.to);
        mb_vPosition.duration = (iDistance * 0.5f) / 360.0f;
        mb_vPosition.ResetToBeginning();
        mb_vPosition.PlayForward();
    }

    /// <summary>
    /// 动画结束时，打开子菜单
    /// </summary>
    public void OnAnimationFinish()
    {
        GUITournamentManager.Instance.Tournament.ShowTournamentEnter();
    }
}
