/*
 * Shows the title and reward for a final tournament rank and claims the reward on click. Init maps
 * the rank to a title and a reward index. SetReward reads the award list for the player's current
 * tournament type from config and shows the entry at that index. If the list is too short, it
 * hides the reward and labels the button for a plain exit. OnClickReward sends the claim request,
 * resets the local tournament state and returns to the tournament screen.
 */
using UnityEngine;

public class GUITournamentRewardItem : GUIBase {
    public UILabel mb_vTitle;
    public UILabel mb_vReward;
    public UILabel mb_vBtn;

    public override void Show() {
        base.Show();
    }

    public void Init(int iRank) {
        SetRank(iRank);
    }

    private void SetRank(int iRank) {
        // Ranks 3–4 share one title and tier, and ranks 5–8 share another. Any other rank leaves
        // both labels as they were.
        switch (iRank) {
            case 1:
                mb_vTitle.text = LangLocalize.Get("冠军");
                SetReward((int)GameControllerHelper.TournamentRewardType.TRT_FIRST);
                break;
            case 2:
                mb_vTitle.text = LangLocalize.Get("亚军");
                SetReward((int)GameControllerHelper.TournamentRewardType.TRT_SECOND);
                break;
            case 3:
            case 4:
                mb_vTitle.text = LangLocalize.Get("四强");
                SetReward((int)GameControllerHelper.TournamentRewardType.TRT_FOURTH);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
                mb_vTitle.text = LangLocalize.Get("八强");
                SetReward((int)GameControllerHelper.TournamentRewardType.TRT_EIGHTH);
                break;
            default:
                break;
        }
    }

    private void SetReward(int iIndex) {
        ConfigTournamentList.DataEntry kData = ConfigHelper.FindTournamentByType(ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset.mb_vDetailInfo.TournamentType);
        var kAward = ToolKitBaseHelper.ParseIntList(kData.mb_vAward);
        // The index must fall inside the parsed list. For example, a two-entry list with index 2
        // hides the reward and labels the button for a plain exit.
        if (kAward.Count > iIndex) {
            mb_vReward.text = kAward[iIndex].ToString();
            mb_vReward.gameObject.SetActive(true);
            mb_vBtn.text = LangLocalize.Get("领取并退出");
        } else {
            mb_vReward.gameObject.SetActive(false);
            mb_vBtn.text = LangLocalize.Get("退出");
        }
    }

    public void OnClickReward() {
        ToolKitNWHelper.Instance.RequestRewardTournament();
        AssetHelper.TournamentAsset kTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        // The local state is reset right after the request is sent, without waiting for a reply.
        kTournamentAsset.mb_vDetailInfo.State = (int)AssetHelper.TournamentPlayerState.TPS_NONE;
        GUITournamentManager.Instance.ShowTournament();
    }
}
