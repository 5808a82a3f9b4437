/*
 * Fills one row of the honor ranking list for a player UID. Refresh looks that UID up in the local
 * or world honor ranking asset, chosen by ranking type, and then sets the row's rank, background,
 * rank-change sprite, name, alliance, honor and level. Refresh keeps the UID, so GetRankingItemId
 * can report which player the row shows and OnClickItem can request that player's profile; until
 * Refresh has run, that UID is 0.
 */
using UnityEngine;
using Protocol;

/*
 * 
 * 用户详细信息
 * 
 */
public class GUIRankingPlayer : GUIBase
{

   
    /// <summary>
    /// Row background; Refresh picks its sprite from whether this is the local player's row and
    /// from rank parity.
    /// </summary>
    public UISprite mb_vBg;
    /*
     * 编号
     */
    public UILabel mb_vRankLbl;
    /*
     * 趋势图片
     */
    public UISprite mb_vTrendSpr;
    /*
     * 趋势描述
     */
    public UILabel mb_vTrendLbl;
    /*
     * 名字
     */
    public UILabel mb_vNamelbl;
    /*
     * 荣誉值
     */
    public UILabel mb_vhonorNum;
    /*
     * 荣誉的图标
     */
    public UISprite mb_vhonorIcon;
    /*
     * 联盟名称
     */
    public UILabel mb_vClanNameLbl;
    /*
     * 联盟旗帜
     */
    public UISprite mb_vClanIcon;

    /*
     * 等级
     */
    public UILabel mb_vLevel;

    /*
     * 用户UID
     */
    private int mb_iUId;

    /*
     * 榜单类型
     */
    private GUIRankingManager.GUIType mb_vRankingType;

    /// <summary>
    /// Returns the UID stored by the last Refresh call.
    /// </summary>
    public int GetRankingItemId()
    {
        return mb_iUId;
    }


    /*
     * 刷新数据
     */
    public void Refresh(int iUId, GUIRankingManager.GUIType vType)
    {
        mb_iUId = iUId;
        mb_vRankingType = vType;
        ST_HonorRankEntry_PB tmpEntry;
        // Only the two player ranking types are handled; any other type returns before any widget
        // is touched, leaving the row's previous content.
        if (mb_vRankingType == GUIRankingManager.GUIType.PlayersLocal)
        {
            tmpEntry = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset.GetLocalHonorAssetEntry(mb_iUId);
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.PlayersWorld)
        {
            tmpEntry = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset.GetWorldHonorAssetEntry(mb_iUId);
        }
        else
            return;
        // A UID with no entry in the chosen ranking also leaves the row unchanged.
        if (null == tmpEntry)
            return;

        mb_vRankLbl.text = tmpEntry.Rank + ".";

        // The local player's own row always gets its own background; other rows alternate by rank,
        // e.g. rank 4 takes the even sprite and rank 5 the odd one.
        if (ControlCenter.Instance.mb_vPlayer.UID == mb_iUId)
        {
            mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_MINE;
        }
        else
        {
            if (tmpEntry.Rank % 2 == 0)
                mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_EVEN;
            else
                mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_ODD;
        }

        // 设置排行榜变化形式
        if (tmpEntry.DiffRank == 0)
        {
            // 平
            mb_vTrendSpr.spriteName = GUIHelper.UI_ICON_RANKING_NOCHANGE;
            // With no change the count label is hidden and the sprite sits at y 0; the rise and
            // fall cases below move it to y 16 and show the label.
            mb_vTrendSpr.gameObject.transform.localPosition = new Vector3(-230, 0, 0);
            mb_vTrendSpr.MakePixelPerfect();
            mb_vTrendLbl.gameObject.SetActive(false);
        }
        else if (tmpEntry.DiffRank > 0)
        {
            // 上升
            mb_vTrendSpr.spriteName = GUIHelper.UI_ICON_RANKING_ADD;
            mb_vTrendSpr.gameObject.transform.localPosition = new Vector3(-230, 16, 0);
            mb_vTrendSpr.MakePixelPerfect();
            mb_vTrendLbl.gameObject.SetActive(true);
            mb_vTrendLbl.text = tmpEntry.DiffRank.ToString();
            mb_vTrendLbl.color = new Color(48.0f / 255.0f, 92.0f / 255.0f, 37.0f / 255.0f);
        }
        else
        {
            // 下降
            mb_vTrendSpr.spriteName = GUIHelper.UI_ICON_RANKING_REDUCE;
            mb_vTrendSpr.gameObject.transform.localPosition = new Vector3(-230, 16, 0);
            mb_vTrendSpr.MakePixelPerfect();
            mb_vTrendLbl.gameObject.SetActive(true);
            // A fall is stored as a negative DiffRank and shown as a positive count, e.g. DiffRank
            // -3 displays 3 beside the reduce sprite.
            mb_vTrendLbl.text = (-tmpEntry.DiffRank).ToString();
            mb_vTrendLbl.color = new Color(151.0f / 255.0f, 46.0f / 255.0f, 65.0f / 255.0f);
        }

        mb_vTrendSpr.MakePixelPerfect();
        // 确定名次颜色
        switch (tmpEntry.Rank)
        {
            // Ranks 1 to 3 each get their own label color; every other rank, including 0 or a
            // negative one, falls to the default.
            case 1: // Gold
                {
                    mb_vRankLbl.color = new Color(230.0f / 255.0f, 224.0f / 255.0f, 15.0f / 255.0f);
                }
                break;
            case 2: // sliver
                {
                    mb_vRankLbl.color = new Color(183.0f / 255.0f, 219.0f / 255.0f, 231.0f / 255.0f);
                }
                break;
            case 3: //Cooper
                {
                    mb_vRankLbl.color = new Color(201.0f / 255.0f, 151.0f / 255.0f, 30.0f / 255.0f);
                }
                break;
            default:
                {
                    mb_vRankLbl.color = new Color(188.0f / 255.0f, 188.0f / 255.0f, 168.0f / 255.0f);
                }
                break;
        }

        mb_vNamelbl.text =  LangLocalize.Get(tmpEntry.Name);


        // The alliance label may be absent, and when it is null the alliance icon is skipped as
        // well. An empty alliance name shows the not-joined text and the no-clan sprite.
        if (null != mb_vClanNameLbl)
        {
            if (tmpEntry.AllianceName != string.Empty)
            {
                mb_vClanNameLbl.text = LangLocalize.Get(tmpEntry.AllianceName);
                mb_vClanIcon.atlas = GUIHelper.GetClanFlagAtlas();
                mb_vClanIcon.spriteName = GUIClanManager.Instance.GetFlagIcon(tmpEntry.AllianceIcon);
            }
            else
            {
                mb_vClanNameLbl.text = LangLocalize.Get("未加入联盟");
                mb_vClanIcon.spriteName = GUIHelper.UI_ICON_CLAN_NOCLAN;
            }
        }
        mb_vhonorNum.text = tmpEntry.Honor.ToString();
        // The level label may be absent too; honor is still shown without it.
        if (null != mb_vLevel)
        {
            mb_vLevel.text = tmpEntry.Level.ToString();
        }
    }

    // 点击此玩家
    public void OnClickItem()
    {
        // Plays the click sound, asks for this UID's profile, then shows the profile panel
        // straight after the request call returns.
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        ToolKitNWHelper.Instance.RequestPlayerProfile(mb_iUId);

        GUIProfileManager.Instance.Show();
    }
}
