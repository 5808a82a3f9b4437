/*
 * Draws one clan ranking row from a clan detail entry and opens that clan's info window when the
 * row is clicked. The owning list calls Refresh with the clan id, the 1-based rank, the entry and
 * the ranking type. The stored id and type are what OnClickItem uses later.
 */
using UnityEngine;
using Protocol;

public class GUIRankingClanItem : GUIBase
{
    public UISprite mb_vBg;
    public UILabel mb_vRankLbl;
    public UISprite mb_vTrendSpr;
    public UILabel mb_vTrendLbl;

    public UILabel mb_vhonorNum;// Clan Honor
    public UISprite mb_vhonorIcon;

    public UILabel mb_vClanNameLbl;      
    public UISprite mb_vClanIcon;
    public UILabel mb_vCount;

    private int mb_iClanID;
    private GUIRankingManager.GUIType mb_vRankingType;
    private ST_ClanDetailInfo_PB mb_vClanDetailInfo;

    public int GetRankingItemId()
    {
        return mb_iClanID;
    }

    /// <summary>
    /// The id, entry and type are stored before the null check, so a row with no entry still opens
    /// the right clan on click while its labels keep their previous text.
    /// </summary>
    public void Refresh(int iClanID, int iRankNum, ST_ClanDetailInfo_PB vRankingClanInfo, GUIRankingManager.GUIType vType)
    {
        mb_iClanID = iClanID;
        mb_vClanDetailInfo = vRankingClanInfo;
        mb_vRankingType = vType;

        if (mb_vClanDetailInfo == null)
        {
            return;
        }

        mb_vRankLbl.text = iRankNum.ToString()+".";
        // Avatar BG    
        if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset != null)
        {
            // The player's own clan gets the highlight background, and every other row alternates
            // by rank parity (rank 4 is even, rank 5 is odd). A player with no clan asset gets
            // only the parity backgrounds.
            if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset.CommonInfo.ClanID == mb_iClanID)
            {
                mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_MINE;
            }
            else
            {
                if (iRankNum % 2 == 0)
                {
                    mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_EVEN;
                }
                else
                {
                    mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_ODD;
                }
            }
        }
        else
        {
            if (iRankNum % 2 == 0)
            {
                mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_EVEN;
            }
            else
            {
                mb_vBg.spriteName = GUIHelper.UI_ICON_RANKING_BG_ODD;
            }
        }

        // Trend
        mb_vTrendSpr.gameObject.SetActive(false);
        // The trend sprite and label are both hidden, but the sprite is still reset to the
        // no-change icon at x -230 and resized to its pixel size.
        mb_vTrendLbl.gameObject.SetActive(false);

        mb_vTrendSpr.spriteName = GUIHelper.UI_ICON_RANKING_NOCHANGE;
        mb_vTrendSpr.gameObject.transform.localPosition = new Vector3(-230, 0, 0);
        mb_vTrendSpr.MakePixelPerfect();
        mb_vTrendLbl.gameObject.SetActive(false);

        // Rank Color
        switch (iRankNum)
        {
            // Ranks 1, 2 and 3 each get their own label colour, written as hex RGB components
            // divided by 255; all other ranks share one colour.
            case 1:
                mb_vRankLbl.color = new Color(0xe6 / 255f, 0xe0 / 255f, 0x0f / 255f);
                break;
            case 2:
                mb_vRankLbl.color = new Color(0xb7 / 255f, 0xdb / 255f, 0xe7 / 255f);
                break;
            case 3:
                mb_vRankLbl.color = new Color(0xc9 / 255f, 0x97 / 255f, 0x1e / 255f);
                break;
            default:
                mb_vRankLbl.color = new Color(0xbc / 255f, 0xbc / 255f, 0xa8 / 255f);
                break;
        }


        // Clan Name
        mb_vClanNameLbl.text = LangLocalize.Get(vRankingClanInfo.CommonInfo.Name);

        // Avatar
        mb_vClanIcon.atlas = GUIHelper.GetClanFlagAtlas();
        // The flag sprite is chosen from the clan's Tag field, within the clan flag atlas set just
        // above.
        mb_vClanIcon.spriteName = GUIClanManager.Instance.GetFlagIcon(vRankingClanInfo.CommonInfo.Tag);

        // Honor Count
        this.mb_vhonorNum.text = vRankingClanInfo.CommonInfo.Honor.ToString();

        // Player Count
        mb_vCount.text = vRankingClanInfo.CommonInfo.Current + "/" + vRankingClanInfo.CommonInfo.Max;
    }

    /// <summary>
    /// Only the two clan ranking types open the info window, each with its own opening type; with
    /// any other stored type the click plays its sound and does nothing else.
    /// </summary>
    public void OnClickItem()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);

        if (mb_vRankingType == GUIRankingManager.GUIType.ClansWorld)
        {
            GUIClanManager.Instance.ClanInfo.Show(mb_iClanID, GUIClanInfo.ClanInfoOpenningType.WORLDRANKING);
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.ClansLocal)
        {
            GUIClanManager.Instance.ClanInfo.Show(mb_iClanID, GUIClanInfo.ClanInfoOpenningType.LOCALRANKING);
        }
    }

}
