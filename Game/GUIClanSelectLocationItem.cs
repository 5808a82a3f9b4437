/*
 * Shows one city choice: Refresh stores the config entry for the picker to read the ID from, and
 * fills the label with the localized text looked up by the entry's location key. OnClick only
 * plays the click sound.
 */
using UnityEngine;

/// <summary>
/// 军团选择城市物品
/// </summary>
public class GUIClanSelectLocationItem : GUIBase
{
    public UIButton mb_vLocationBtn;            // 城市按钮
    public UILabel mb_vLocationLbl;             // 城市Label

    public ConfigClanLocationList.DataEntry mb_vCSVEntry;

    #region 数据刷新
    /// <summary>
    /// 刷新界面显示信息
    /// </summary>
    public void Refresh(ConfigClanLocationList.DataEntry vCSVEntry)
    {
        mb_vCSVEntry = vCSVEntry;

        // 城市名称
        mb_vLocationLbl.text = LangLocalize.Get(mb_vCSVEntry.mb_vLocation);
    }

    /// <summary>
    /// 点击城市
    /// </summary>
    public void OnClick()
    {
        // 进行相应设置
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }
    #endregion
}
