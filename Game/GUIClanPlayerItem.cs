/*
 * Fills one row of a clan member list and opens that member's profile when clicked. Refresh stores
 * the member, its index and the clan id and writes the labels, showing the passed index as the
 * rank. A click requests the profile by UID. The profile opens with clan operations only when the
 * player has a clan whose id equals this row's clan id; otherwise it opens plainly.
 */
using Protocol;
using UnityEngine;

public class GUIClanPlayerItem : MonoBehaviour
{
    public UILabel mb_vRankLbl;
    public UILabel mb_vNameLbl;
    public UILabel mb_vTitleLbl;
    public UILabel mb_vHonorLbl;
    public UILabel mb_vLevelLbl;
    public UILabel mb_vContributeLbl;
    public UISprite mb_vBgSpr;
    public UISprite mb_vLevelSpr;

    private ST_ClanMemberEntry_PB mb_vClanMember;

    private int mb_iIndex;

    /// <summary>
    /// Stays at -100 until Refresh supplies the row's clan id.
    /// </summary>
    private int mb_vClanID = -100;

    void Start()
    {

    }

    void Update()
    {

    }

    #region Clan Info

    public void Refresh(int index, ST_ClanMemberEntry_PB vClanMember, int vClanID)
    {
        mb_vClanMember = vClanMember;
        mb_iIndex = index;
        mb_vClanID = vClanID;

        mb_vRankLbl.text = index.ToString();
        mb_vNameLbl.text = LangLocalize.Get(mb_vClanMember.Name);
        mb_vTitleLbl.text = GUIClanManager.Instance.GetTitleDesc((GUIClanManager.ClanTitleType)mb_vClanMember.Title);
        mb_vHonorLbl.text = mb_vClanMember.Honor.ToString();
        mb_vLevelLbl.text = mb_vClanMember.Level.ToString();
        mb_vContributeLbl.text = mb_vClanMember.Contribute.ToString();
    }

    public void OnPlayerClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        ToolKitNWHelper.Instance.RequestPlayerProfile(mb_vClanMember.UID);

        if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserHaveClanAsset &&
            mb_vClanID == ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset.CommonInfo.ClanID)
        {
            GUIProfileManager.Instance.ShowWithClanOperation(mb_vClanMember);
        }
        else
        {
            GUIProfileManager.Instance.Show();
        }
    }

    #endregion
}
