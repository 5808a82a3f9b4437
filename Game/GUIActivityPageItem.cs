/*
 * Displays one activity step in a list: a title, a progress line, up to three reward icons joined
 * by plus markers, and one action button whose look and click handler depend on the step's state.
 * Refresh stores the part asset and redraws everything through RefreshSelf, which fills the
 * labels, then calls RefreshReward, then RefreshHandleBtn. The button's handler is swapped per
 * state: state 0 sends clicks to OnClickProgressBtn, state 1 sends them to OnClickGetRewardBtn,
 * and state 2 disables the collider. Claiming a reward records the step index on the main-city
 * Activity panel before the network request is sent.
 */
using Protocol;
using System.Collections.Generic;
using UnityEngine;

public class GUIActivityPageItem : GUIBase
{
    public UILabel mb_vTitleLbl;
    public UILabel mb_vStepLbl;
    public GameObject mb_vHandleBtn;
    public UILabel mb_vBtnFontLbl;
    public UISprite mb_vBtnBgSpr;
    public UIGrid mb_vGrid;
    public GameObject mb_vReward1;
    public GameObject mb_vReward2;
    public GameObject mb_vReward3;
    public GameObject mb_vAdd1;
    public GameObject mb_vAdd2;
    /// <summary>
    /// Set only by Refresh and read by every refresh and click path; the click handlers and
    /// RefreshSelf each check it for null first.
    /// </summary>
    private AssetHelper.ActivityPartAsset mb_vPartAsset;
    /// <summary>
    /// Filled in Awake in slot order 1, 2, 3, so entry i of an asset's RewardList maps to slot i;
    /// RefreshReward relies on this order and fills at most three slots.
    /// </summary>
    private List<GUIItemIcon> mb_vRewardList = new List<GUIItemIcon>();

    /// <summary>
    /// Child objects are looked up by fixed paths, so renaming a child in the prefab makes
    /// FindChild fail here. Each reward slot gets a UIDragScrollView so that dragging on an icon
    /// still scrolls the enclosing list.
    /// </summary>
    private void Awake()
    {
        this.mb_vTitleLbl = base.transform.FindChild("txt_title").GetComponent<UILabel>();
        this.mb_vStepLbl = base.transform.FindChild("txt_target").GetComponent<UILabel>();
        this.mb_vHandleBtn = base.transform.FindChild("btnGet/bg").gameObject;
        this.mb_vBtnFontLbl = base.transform.FindChild("btnGet/bg/label").GetComponent<UILabel>();
        this.mb_vBtnBgSpr = this.mb_vHandleBtn.GetComponent<UISprite>();
        this.mb_vGrid = base.transform.FindChild("stuffParent").GetComponent<UIGrid>();
        this.mb_vReward1 = base.transform.FindChild("stuffParent/GUIRewardItem1").gameObject;
        this.mb_vAdd1 = base.transform.FindChild("and1").gameObject;
        this.mb_vReward2 = base.transform.FindChild("stuffParent/GUIRewardItem2").gameObject;
        this.mb_vAdd2 = base.transform.FindChild("and2").gameObject;
        this.mb_vReward3 = base.transform.FindChild("stuffParent/GUIRewardItem3").gameObject;
        this.mb_vReward1.AddComponent<UIDragScrollView>();
        this.mb_vReward2.AddComponent<UIDragScrollView>();
        this.mb_vReward3.AddComponent<UIDragScrollView>();
        this.mb_vRewardList.Add(this.mb_vReward1.GetComponent<GUIItemIcon>());
        this.mb_vRewardList.Add(this.mb_vReward2.GetComponent<GUIItemIcon>());
        this.mb_vRewardList.Add(this.mb_vReward3.GetComponent<GUIItemIcon>());
    }

    /// <summary>
    /// Hides all three slots and both plus markers, so a step with fewer rewards does not keep
    /// icons left over from a previous Refresh.
    /// </summary>
    private void HideAward()
    {
        this.mb_vReward1.SetActive(false);
        this.mb_vReward2.SetActive(false);
        this.mb_vReward3.SetActive(false);
        this.mb_vAdd1.SetActive(false);
        this.mb_vAdd2.SetActive(false);
    }

    /// <summary>
    /// Returns 0 before the first Refresh, which is the same value a step with index 0 returns.
    /// </summary>
    public int GetAssetIndex()
    {
        if (this.mb_vPartAsset == null)
        {
            return 0;
        }
        return this.mb_vPartAsset.index;
    }

    /// <summary>
    /// Chooses the caption for an unfinished step. It uses the default text unless SkipUIID targets
    /// the Shop or FirstRecharge screen; both of those share the same alternative text, and any
    /// other nonzero target keeps the default. The chosen text is passed through LangLocalize.Get
    /// once more on return.
    /// </summary>
    private string GetSkipText()
    {
        string text = LangLocalize.Get("进行中");
        if (this.mb_vPartAsset.SkipUIID != 0)
        {
            GUIID sKIPUIID = (GUIID)this.mb_vPartAsset.SkipUIID;
            if (sKIPUIID != GUIID.Shop)
            {
                if (sKIPUIID == GUIID.FirstRecharge)
                {
                    text = LangLocalize.Get("去充值");
                }
            }
            else
            {
                text = LangLocalize.Get("去充值");
            }
        }
        return LangLocalize.Get(text);
    }

    public void OnClickGetRewardBtn(GameObject go)
    {
        if (this.mb_vPartAsset == null)
        {
            Debug.LogError("Error in OnClickHandleBtn, mb_vPartAsset == null");
            return;
        }
        // Only state 1 means the reward can be claimed. This check rejects clicks that arrive
        // while the stored asset is in any other state.
        if (this.mb_vPartAsset.state != 1)
        {
            Debug.LogError("Error in OnClickHandleBtn, state != 1, cannot get reward.");
            return;
        }
        // Marks on the Activity panel that the last action was a claim, and for which step.
        // GUIActivityTab.OnSelfClick clears this flag again.
        GUIMainCityManager.Instance.Activity.mb_vIsLastHandleGetReward = true;
        GUIMainCityManager.Instance.Activity.mb_iLastHandleIndex = this.mb_vPartAsset.index;
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1f, 1, null);
        ToolKitNWHelper.Instance.RequestActivityGetReward(this.mb_vPartAsset.activityOID, this.mb_vPartAsset.index);
    }

    public void OnClickProgressBtn(GameObject go)
    {
        if (this.mb_vPartAsset == null)
        {
            Debug.LogError("Error in OnClickProgressBtn, mb_vPartAsset == null");
            return;
        }
        if (this.mb_vPartAsset.state != 0)
        {
            Debug.LogError("Error in OnClickProgressBtn, mb_vPartAsset.state != 0");
            return;
        }
        // A nonzero SkipUIID is cast to a GUIID; the main city hides and that screen opens. Zero
        // means there is no target screen, so a tip dialog appears instead, and only this branch
        // plays the click sound.
        if (this.mb_vPartAsset.SkipUIID != 0)
        {
            GUIMainCityManager.Instance.Hide();
            GUIMainCityManager.Instance.OpenGUI((GUIID)this.mb_vPartAsset.SkipUIID);
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1f, 1, null);
            string gameDialogStr = LangLocalize.Get("您尚未达到活动领奖条件！");
            GUICommonManager.Instance.ShowGameDialog(gameDialogStr, GUIHelper.GameDialogType.GDT_TIP);
        }
    }

    public void Refresh(AssetHelper.ActivityPartAsset partAsset)
    {
        this.mb_vPartAsset = partAsset;
        this.RefreshSelf();
    }

    private void RefreshHandleBtn()
    {
        // The outline is restored on every refresh because state 2 removes it. Without this line,
        // a reused item moving back to state 0 or 1 would keep the plain label.
        this.mb_vBtnFontLbl.effectStyle = UILabel.Effect.Outline8;
        switch (this.mb_vPartAsset.state)
        {
            case 0:
                // Assigning onClick, rather than adding to it, replaces the previous handler, so
                // an item that changes state never fires both handlers.
                this.mb_vHandleBtn.GetComponent<BoxCollider>().enabled = true;
                UIEventListener.Get(this.mb_vHandleBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickProgressBtn);
                this.mb_vBtnFontLbl.text = this.GetSkipText();
                this.mb_vBtnBgSpr.spriteName = "UI_按钮_通用2_橙";
                GUIHelper.SetGameObjectGray(this.mb_vHandleBtn, false);
                break;
            case 1:
                this.mb_vHandleBtn.GetComponent<BoxCollider>().enabled = true;
                UIEventListener.Get(this.mb_vHandleBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickGetRewardBtn);
                this.mb_vBtnFontLbl.text = LangLocalize.Get("领取");
                this.mb_vBtnBgSpr.spriteName = "UI_按钮_通用2_绿";
                GUIHelper.SetGameObjectGray(this.mb_vHandleBtn, false);
                break;
            case 2:
                // For claimed steps, disabling the BoxCollider is what blocks clicks; the previous
                // onClick delegate stays attached.
                this.mb_vHandleBtn.GetComponent<BoxCollider>().enabled = false;
                this.mb_vBtnFontLbl.text = LangLocalize.Get("已领取");
                this.mb_vBtnBgSpr.spriteName = "UI_按钮_通用2_蓝";
                GUIHelper.SetGameObjectGray(this.mb_vHandleBtn, true);
                this.mb_vBtnFontLbl.effectStyle = UILabel.Effect.None;
                break;
            // An unknown state only logs an error, and the button keeps whatever look and handler
            // it already had.
            default:
                Debug.LogError("Error in RefreshHandleBtn, no handle with this state:" + this.mb_vPartAsset.state);
                break;
        }
    }

    private void RefreshReward()
    {
        // Example: three rewards with counts 5, 0 and 2 show all three icons, hide the first plus
        // marker because reward 1 has count 0, and show the second. Each marker depends only on
        // the reward that follows it, and a zero-count reward still gets its icon.
        int count = this.mb_vPartAsset.RewardList.Count;
        this.HideAward();
        if (count > 1 && this.mb_vPartAsset.RewardList[1].rewardCount > 0)
        {
            this.mb_vAdd1.SetActive(true);
        }
        if (count > 2 && this.mb_vPartAsset.RewardList[2].rewardCount > 0)
        {
            this.mb_vAdd2.SetActive(true);
        }
        // Once three slots are filled, the loop returns from the method, so the grid Reposition at
        // the end runs only when there are three rewards or fewer.
        for (int i = 0; i < count; i++)
        {
            if (i > 2)
            {
                return;
            }
            this.mb_vRewardList[i].gameObject.SetActive(true);
            // The icon receives its reward as one packed vector: X is the reward type, Y the ID
            // and Z the count.
            ST_Vector3Int_PB sT_Vector3Int_PB = new ST_Vector3Int_PB
            {
                X = this.mb_vPartAsset.RewardList[i].rewardType,
                Y = this.mb_vPartAsset.RewardList[i].rewardID,
                Z = this.mb_vPartAsset.RewardList[i].rewardCount
            };
            this.mb_vRewardList[i].Refresh(sT_Vector3Int_PB);
        }
        this.mb_vGrid.Reposition();
    }

    /// <summary>
    /// Labels are filled first, then rewards, then the button. The later steps read mb_vPartAsset
    /// without their own null check, so this guard covers all of them.
    /// </summary>
    private void RefreshSelf()
    {
        if (this.mb_vPartAsset == null)
        {
            Debug.LogError("Error in Refresh, mb_vPartAsset == null");
            return;
        }
        this.mb_vTitleLbl.text = this.mb_vPartAsset.title;
        // Example: curStep 3 and maxStep 10 give the localized prefix followed by 3/10.
        this.mb_vStepLbl.text = LangLocalize.Get("进度：") + this.mb_vPartAsset.curStep + "/" + this.mb_vPartAsset.maxStep;
        this.RefreshReward();
        this.RefreshHandleBtn();
    }
}
