/*
 * Edits the player's current clan. Refresh copies name, slogan, join type, honor requirement, city
 * and flag from the player's clan data into the labels and private fields. The arrow buttons
 * change the join type and the honor value in place. The icon and city buttons open the shared
 * pickers, which call SetFlagIcon or SetLocation back on this screen. Save sends all current
 * values in one update request. The honor value lives only in its label text, while flag, city and
 * join type live in fields.
 */
using UnityEngine;

/// <summary>
/// 军团设定界面
/// </summary>
public class GUIClanSetting : GUIBase
{
    // -- 界面控件 ---------------------------------------------------
    public UILabel mb_vNameLbl;                     // 军团名称Label
    public UIInput mb_vDescInput;                   // 军团描述

    public UILabel mb_vTypeLbl;                     // 军团类型Label
    public UILabel mb_vHonorLbl;                    // 军团荣誉点Label

    public UILabel mb_vLocationLbl;                 // 军团城市名称Label

    public UISprite mb_vFlagSpr;                    // 军团图标

    // -- 内部数据 ---------------------------------------------------
    private GUIClanManager.ClanEnterType mb_vClanJoinType;    // 加入方式
    /// <summary>
    /// Flag and city IDs start as the clan's current values, so Save resends them unchanged unless
    /// a picker called back.
    /// </summary>
    private int mb_vFlagID;                         // 图标
    private int mb_vLocationID;                     // 城市

    #region 父类方法
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();

        // 刷新界面实例
        this.Refresh();
    }

    /// <summary>
    /// 刷新界面实例
    /// </summary>
    public void Refresh()
    {
        Protocol.ST_ClanDetailInfo_PB vClanInfo = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        // With no clan data nothing is filled, and the fields keep their earlier values.
        if (vClanInfo == null) { return; }

        mb_vNameLbl.text = vClanInfo.CommonInfo.Name;
        mb_vDescInput.value = vClanInfo.Slogan;

        mb_vTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc((GUIClanManager.ClanEnterType)vClanInfo.EnterType);
        mb_vHonorLbl.text = vClanInfo.EnterHonor.ToString();

        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(vClanInfo.LocationType);

        mb_vFlagSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(vClanInfo.CommonInfo.Tag);

        mb_vFlagID = vClanInfo.CommonInfo.Tag;
        mb_vLocationID = vClanInfo.LocationType;

        mb_vClanJoinType = (GUIClanManager.ClanEnterType)vClanInfo.EnterType;
    }
    #endregion

    #region 内部方法
    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        this.Hide();
    }

    /// <summary>
    /// 荣誉点左按钮点击
    /// </summary>
    public void OnHonorLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // The label text is the only store for honor, and unreadable text counts as 0. Steps are
        // 200, and a drop below 0 wraps to 3000: 100 gives -100, shown as 3000, and 0 also jumps
        // to 3000.
        int iCurHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iCurHonor))
        {
            iCurHonor = 0;
        }
        int iResult = iCurHonor - 200;
        if (iResult < 0)
        {
            iResult = 3000;
        }
        // 设置
        mb_vHonorLbl.text = iResult.ToString();
    }

    /// <summary>
    /// 荣誉点右按钮点击
    /// </summary>
    public void OnHonorRightBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // Adds 200 and wraps past 3000 to 0: 2800 gives 3000, and 2900 gives 3100, shown as 0.
        int iCurHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iCurHonor))
        {
            iCurHonor = 0;
        }
        int iResult = iCurHonor + 200;
        if (iResult > 3000)
        {
            iResult = 0;
        }
        // 设置
        mb_vHonorLbl.text = iResult.ToString();
    }

    /// <summary>
    /// 类型左按钮点击
    /// </summary>
    public void OnTypeLeftBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // The left button cycles through the join types: ALL to DENY, ALLOW to ALL, DENY to ALLOW.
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
        // 设置
        mb_vTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc(mb_vClanJoinType);
    }

    /// <summary>
    /// 类型右按钮点击
    /// </summary>
    public void OnTypeRightBtnClick()
    {
        // As with the left button, a type outside the three handled values stays unchanged, though
        // the label is still rewritten.
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // The right button cycles ALL to ALLOW, ALLOW to DENY and DENY to ALL.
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
        // 设置
        mb_vTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc(mb_vClanJoinType);
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    public void SetFlagIcon(int id)
    {
        // Callback from the flag picker: stores the ID for Save and shows its icon at once.
        mb_vFlagID = id;
        mb_vFlagSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(mb_vFlagID);
    }

    /// <summary>
    /// 设置城市
    /// </summary>
    public void SetLocation(int id)
    {
        // Callback from the city picker: the ID is kept for Save and the label shows its name.
        mb_vLocationID = id;
        mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(mb_vLocationID);
    }

    /// <summary>
    /// 图标选择按钮
    /// </summary>
    public void OnIconSelectBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // Passing this makes the picker report back through SetFlagIcon on this screen.
        GUIClanManager.Instance.ClanSelectFlag.Show(this);
    }

    /// <summary>
    /// 城市选择按钮
    /// </summary>
    public void onLocationSelectBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // This overload opens the picker in select mode, so the "any city" entry is not offered
        // here.
        GUIClanManager.Instance.ClanSelectLocation.Show(this);
    }

    /// <summary>
    /// 保存按钮
    /// </summary>
    public void onSaveBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // The clan ID is read from the player's clan data at save time, and the honor requirement
        // is parsed from the label, with unreadable text sent as 0.
        Protocol.ST_ClanDetailInfo_PB vClanInfo = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;

        int iCurHonor = 0;
        if (!int.TryParse(mb_vHonorLbl.text, out iCurHonor))
        {
            iCurHonor = 0;
        }

        // 获取描述
        string vDesc = NGUIText.StripSymbols(mb_vDescInput.value);

        // 过滤字符串，将不合法的字符串替换掉
        GameControllerHelper.ProcessllegalStr(ref vDesc);

        // 进行保存
        ToolKitNWHelper.Instance.RequestUpdateClan(vClanInfo.CommonInfo.ClanID, mb_vFlagID, iCurHonor, mb_vLocationID, vDesc, (int)mb_vClanJoinType);

        // 设置界面显示
        this.Hide();
    }
    #endregion
}
