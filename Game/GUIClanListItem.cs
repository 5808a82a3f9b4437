/*
 * A single row in a clan list. Refresh stores the clan id and whether the row belongs to search
 * results, looks the clan up in the matching cache of the player's clan asset, and fills in the
 * name, flag, honor and member count. Clicking the row requests that clan's details and opens the
 * clan info view with the stored id.
 */
using UnityEngine;
using Protocol;

public class GUIClanListItem : GUIBase 
{
    public UILabel      mb_vNameLbl;
    public UISprite      mb_vIcon;
    public UILabel      mb_vHonorLbl;
    public UILabel      mb_vMemberCountLbl;

    private bool        mb_bIsSearchItem;
    private int         mb_iClanID;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void Refresh(int iClanID, bool bIsSearchItem = false)
    {
        mb_iClanID = iClanID;
        mb_bIsSearchItem = bIsSearchItem;

        AssetHelper.ClanAsset vClanAsset       = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        ST_ClanCommonInfo_PB  vClanCommonInfo  = null;

        // Search rows read the search cache and the other rows read the clan list cache.
        if (bIsSearchItem)
        {
            vClanCommonInfo = vClanAsset.GetSearchClanAssetEntry(mb_iClanID);
        }
        else
        {
            vClanCommonInfo = vClanAsset.GetClanAssetEntry(mb_iClanID);
        }

        // If the id is not in the cache, the labels keep whatever they showed before.
        if(vClanCommonInfo == null)
        {
            return;
        }

        mb_vNameLbl.text        = vClanCommonInfo.Name;
        mb_vIcon.atlas         = GUIHelper.GetClanFlagAtlas();
        this.mb_vIcon.spriteName = GUIClanManager.Instance.GetFlagIcon(vClanCommonInfo.Tag);
        mb_vHonorLbl.text       = vClanCommonInfo.Honor.ToString();
        // Shown as current/max, for example "12/50".
        mb_vMemberCountLbl.text = vClanCommonInfo.Current.ToString() + "/" + vClanCommonInfo.Max.ToString();
    }

    public void OnItemClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        //请求某个Clan详细信息;
        ToolKitNWHelper.Instance.RequestClanDetailInfo(mb_iClanID);

        //显示Clan详细信息;
        GUIClanManager.Instance.ShowClanInfo(mb_iClanID);
    }
}
