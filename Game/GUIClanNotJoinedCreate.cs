/*
 * Runs the clan creation form. Showing the panel prices creation against the player's money. The
 * arrow buttons cycle a minimum honor value and a join type, and the flag and location pickers are
 * opened with this panel passed in. The create button validates the name and sends the creation
 * request. The flag id, location id and join type live in fields. The honor value lives only in
 * its label text and is parsed back whenever it is needed. Apart from the field defaults,
 * SetFlagIcon and SetLocation are the only writers of the two ids, and each also redraws its
 * display.
 */
using System;
using UnityEngine;

public class GUIClanNotJoinedCreate : GUIBase
{
    public UILabel mb_vNameLbl;
    public UILabel mb_vDescLbl;
    public UILabel mb_vTypeLbl;
    public UILabel mb_vHonorLbl;    
    public UILabel mb_vLocationLbl;
    public UISprite mb_vFlagSpr;     
    public UILabel mb_vCreateCostLbl;  
    public UILabel mb_vCostLbl;     
    public UIInput mb_vNameInput;    
    public UIInput mb_vDescInput;  

    /// <summary>
    /// Both ids start at 1. Refresh re-applies the stored ids on every Show, so a choice made
    /// through SetFlagIcon or SetLocation survives hiding and reshowing the panel.
    /// </summary>
    private int mb_vFlagID = 1;
    private int mb_vLocationID = 1;

    /// <summary>
    /// The type arrows cycle this among three values, and its integer value goes into the create
    /// request.
    /// </summary>
    private GUIClanManager.ClanEnterType mb_vClanJoinType;
    
    #region Unity

    void Start()
    {
        // The honor label doubles as the stored honor value; the arrow handlers and the create
        // request read it back with int.TryParse.
        mb_vHonorLbl.text = "0";
        mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_ALL;
    }

    #endregion

    #region IGUI

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    public void Refresh()
    {
        ulong vMoney = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY);

        int iMonsyNeeded = ControlCenter.Instance.mb_vGameServerConfig.mb_iCreateClanCost;

        // Cost comes from the server config on each refresh. When money is short, the number is
        // wrapped in NGUI color markup: money 500 and cost 1000 shows [FF0000]1000[-] as red text.
        if (vMoney < (ulong)iMonsyNeeded)
        {
            mb_vCostLbl.text = "[FF0000]" + iMonsyNeeded + "[-]";
        }
        else
        {
            mb_vCostLbl.text = iMonsyNeeded.ToString();
        }

        SetFlagIcon(mb_vFlagID);
        SetLocation(mb_vLocationID);
    }

    public void NameIlegalStrFilter()
    {
        
    }
    #endregion

    #region

    public void OnHonorLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        int iHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iHonor))
        {
            iHonor = 0;
        }

        // An unparsable label counts as 0. The value steps down by 200 and wraps below zero to the
        // top: 200 goes to 0, and 0 goes to 3000 rather than -200.
        int iHonorAfterSub = iHonor - 200;

        if (iHonorAfterSub < 0)
        {
            iHonorAfterSub = 3000;
        }

        mb_vHonorLbl.text = iHonorAfterSub.ToString();
    }

    public void OnHonorRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        int iHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iHonor))
        {
            iHonor = 0;
        }

        // Steps up by 200 and wraps past 3000 back to 0: 2800 goes to 3000, and 3000 goes to 0.
        int iHonorAfterAdd = iHonor + 200;
        if (iHonorAfterAdd > 3000)
        {
            iHonorAfterAdd = 0;
        }

        mb_vHonorLbl.text = iHonorAfterAdd.ToString();
    }
    public void OnTypeLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        // Left cycles ALL to DENY to ALLOW and back to ALL, the reverse of the right arrow. Any
        // other value is left unchanged but still redrawn.
        if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_ALL)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_DENY;
        }
        else if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_ALLOW)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_ALL;
        }
        else if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_DENY)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_ALLOW;
        }

        mb_vTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc(mb_vClanJoinType);
    }

    public void OnTypeRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

        if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_ALL)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_ALLOW;
        }
        else if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_ALLOW)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_DENY;
        }
        else if (mb_vClanJoinType == GUIClanManager.ClanEnterType.CET_DENY)
        {
            mb_vClanJoinType = GUIClanManager.ClanEnterType.CET_ALL;
        }

        mb_vTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc(mb_vClanJoinType);
    }

    public void OnCreateBtnClick()
    {
        ulong vMoney = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY);

        // Money is checked again here, separately from the cost color set in Refresh. When short,
        // an error sound plays and the buy-gold confirmation opens instead of a request.
        if (vMoney < (ulong)ControlCenter.Instance.mb_vGameServerConfig.mb_iCreateClanCost)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f);
            GUICommonManager.Instance.ConfirmToBuyGold();
            return;
        }

        string sNameStr = NGUIText.StripSymbols(mb_vNameInput.value);
        GameControllerHelper.ProcessllegalStr(ref sNameStr);
        // If symbol stripping or the illegal-word pass altered the name, or the result contains
        // '*', the filtered text is written back into the input with a warning. The player then
        // has to click again.
        if (sNameStr != mb_vNameInput.value || sNameStr.Contains("*"))
        {
            GUICommonManager.Instance.SetWarningLine(GUIHelper.ILLEGAL_INPUT_TIP, GUIHelper.WaringType.WT_WARN);
            mb_vNameInput.value = sNameStr;
            return;
        }

        string sValidNameStr = sNameStr;

        // The length check uses the name with every space removed, not just trimmed. For example,
        // 'a b' becomes 'ab' and fails the 3-character minimum. This space-free form is also the
        // name that is sent.
        sValidNameStr = sValidNameStr.Trim();
        sValidNameStr = sValidNameStr.Replace(" ", string.Empty);

        if (sValidNameStr.Length < 3)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
            GUICommonManager.Instance.SetWarningLine(GUIHelper.CREATE_CLAN_TITLE_TOOSHORT_TIP, GUIHelper.WaringType.WT_WARN);
            return;
        }

        string sIconStr = mb_vFlagSpr.spriteName;

        string sDescStr = NGUIText.StripSymbols(mb_vDescInput.value);
        GameControllerHelper.ProcessllegalStr(ref sDescStr);

        // The filtered description text becomes the fourth request argument through sJoinType; the
        // join type itself goes separately as the integer cast of mb_vClanJoinType.
        string sJoinType = sDescStr;

        int iHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iHonor))
        {
            iHonor = 0;
        }

        // The flag sprite and location label are redrawn from the stored ids; the request carries
        // the ids, not the sprite name or label text.
        mb_vFlagSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(mb_vFlagID);
        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(mb_vLocationID);
        string sLocationStr = mb_vLocationLbl.text;


        int vUserID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);



        ToolKitNWHelper.Instance.RequestCreateClan(vUserID, sValidNameStr, mb_vFlagID, sJoinType, (int)mb_vClanJoinType, iHonor, mb_vLocationID);
    }

    public void OnIconSelectBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        // The flag picker receives this panel; SetFlagIcon is the public entry that stores a flag
        // id and redraws the sprite.
        GUIClanManager.Instance.ClanSelectFlag.Show(this);
    }
    public void onLocationSelectBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        GUIClanManager.Instance.ClanSelectLocation.Show(this);
    }

    public void SetFlagIcon(int id)
    {
        mb_vFlagID = id;
        mb_vFlagSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(mb_vFlagID);
    }

    public void SetLocation(int id)
    {
        mb_vLocationID = id;
        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(mb_vLocationID);
    }
    #endregion
}
