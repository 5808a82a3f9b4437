/*
 * Shows one flag choice: Refresh stores the config entry, which the picker later reads for the
 * flag ID, and sets the sprite to the entry's icon name.
 */
using UnityEngine;

/// <summary>
/// 军团选择图标物品
/// </summary>
public class GUIClanSelectFlagItem : GUIBase
{
    public UIButton mb_vFlagBtn;                    // 图标按钮
    public UISprite mb_vFlagSpr;                    // 图标Sprite

    public ConfigClanFlagList.DataEntry mb_vCSVEntry;

    #region 数据刷新
    /// <summary>
    /// 刷新界面显示信息
    /// </summary>
    public void Refresh(ConfigClanFlagList.DataEntry vCSVEntry)
    {
        mb_vCSVEntry = vCSVEntry;

        // 图标
        mb_vFlagSpr.spriteName = mb_vCSVEntry.mb_vIcon;
    }

    #endregion
}
