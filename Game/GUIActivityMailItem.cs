/*
 * Shows one mail entry from the player's mail list: Show picks the entry by index, and Init fills
 * the title, content, send time, reward slots and action button from it. Init stores the mail ID
 * and attachment list in fields, so the reward slots and the get button always act on the mail
 * last passed to Init. Start wires every reward slot's press and press-finish events once, before
 * any mail is shown. Releasing a press closes the shared reward popup, and the get button sends a
 * receive request for the stored mail ID and then hides itself.
 */
using UnityEngine;
using Protocol;
using System.Collections.Generic;

public class GUIActivityMailItem : MonoBehaviour
{
    public UILabel mb_vTitle;
    public UILabel mb_vContent;
    public UILabel mb_vTime;
    public UILabel mb_vGetBtnLabel;
    public UISprite mb_vDescBg;
    /// <summary>
    /// Reward display slots set in the inspector; their count caps how many attachments can be
    /// shown, and attachments beyond it are not displayed.
    /// </summary>
    public List<GUIStuffBase> mb_vRewardStuff;
    public GameObject mb_vGetBtn;

    /// <summary>
    /// Set by Init and sent by OnClickBtnGet.
    /// </summary>
    private int mb_iMailID;

    private List<ST_Vector3Int_PB> mb_vRewardItem;// 4个礼包中的显示方式

    public void Start()
    {

        for (int i = 0, count = mb_vRewardStuff.Count; i < count; i++)
        {
            // Each slot gets its own delegate, bound by method name, with the slot index stored as
            // its first parameter, so pressing slot 2 calls OnPressReward(2).
            EventDelegate onPress = new EventDelegate(this, "OnPressReward");
            onPress.parameters[0] = new EventDelegate.Parameter(i);
            mb_vRewardStuff[i].onPress.Add(onPress);
            mb_vRewardStuff[i].finishPress.Add(new EventDelegate(FinishPress));
        }
    }

    public void Show(int iIndex)
    {
        this.gameObject.SetActive(true);

        // Show does no range check, so the index must be valid in the player's mail list.
        ST_MailAssetEntry_PB vEntry = ControlCenter.Instance.mb_vPlayer.mb_vMailAsset.mb_vMailList[iIndex];
        Init(vEntry);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Init(ST_MailAssetEntry_PB vMailEntry)
    {
        mb_vTitle.text = LangLocalize.Get(vMailEntry.Title);
        mb_vContent.text = LangLocalize.Get(vMailEntry.Content);
        mb_vTime.text = ToolKitBaseHelper.GetTimeString(vMailEntry.SendTime);
        mb_vRewardItem = vMailEntry.Accessory;
        mb_iMailID = vMailEntry.MailID;
        
        InitReward();
        // A mail counts as having attachments only when its accessory list is non-empty, and that
        // decides the system-mail button label.
        InitBtn((AssetHelper.MailType)(vMailEntry.MailType), vMailEntry.Accessory.Count > 0);
        
    }

    public void OnClickBtnGet()
    {
        // The same request goes out whether the button shows the claim or the delete label; hiding
        // the button afterwards means one press sends one request.
        ToolKitNWHelper.Instance.RequestRecvMailContent(mb_iMailID);
        ToolKitBaseAudioManager.Instance.Play(
             ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
        mb_vGetBtn.SetActive(false);
    }

    private void InitContent(ST_MailAssetEntry_PB vMailEntry)
    {
        switch ((AssetHelper.MailType)(vMailEntry.MailType))
        {
            case AssetHelper.MailType.MT_NOTICE:
                mb_vTitle.text = vMailEntry.Title;
                mb_vContent.text = vMailEntry.Content;
                break;
            case AssetHelper.MailType.MT_SYSTEM:
            case AssetHelper.MailType.MT_CLAN:
                mb_vTitle.text = vMailEntry.Title;
                mb_vContent.text = vMailEntry.Content;
                break;
        }

    }

    private void InitReward()
    {
        // Slots are matched to attachments by position: with 2 attachments and 4 slots, slots 0
        // and 1 show rewards and slots 2 and 3 are hidden.
        for (int i = 0; i < mb_vRewardStuff.Count; i++)
        {
            if (i < mb_vRewardItem.Count)
            {
                // X holds the stuff type and Z the amount; chests show no amount, and types other
                // than these three leave the slot as it was.
                switch ((AssetHelper.StuffType)(mb_vRewardItem[i].X))
                {
                    case AssetHelper.StuffType.ST_CASH:
                        mb_vRewardStuff[i].SetReward(mb_vRewardItem[i]);
                        mb_vRewardStuff[i].mb_vQuantity.text = mb_vRewardItem[i].Z.ToString();
                        break;
                    case AssetHelper.StuffType.ST_CHEST:
                        mb_vRewardStuff[i].SetReward(mb_vRewardItem[i]);
                        mb_vRewardStuff[i].mb_vQuantity.text = string.Empty;
                        break;
                    case AssetHelper.StuffType.ST_CARD:
                        mb_vRewardStuff[i].SetReward(mb_vRewardItem[i]);
                        mb_vRewardStuff[i].mb_vQuantity.text = mb_vRewardItem[i].Z.ToString();
                        break;
                }
            }
            else
            {
                mb_vRewardStuff[i].Hide();
            }
        }
  }

    private void InitBtn(AssetHelper.MailType eType, bool bAccessory)
    {
        switch (eType)
        {
            case AssetHelper.MailType.MT_NOTICE:
                mb_vGetBtn.SetActive(false);
                // Notice mail has no button, so the description background and content area get
                // the freed height, 190 and 160 instead of 100 and 80.
                mb_vDescBg.height = 190;
                mb_vContent.height = 160;
                break;
            case AssetHelper.MailType.MT_CLAN:
                mb_vGetBtn.SetActive(true);
                mb_vGetBtnLabel.text = LangLocalize.Get("删除");
                mb_vDescBg.height = 100;
                mb_vContent.height = 80;
                break;
            case AssetHelper.MailType.MT_SYSTEM:
                mb_vGetBtn.SetActive(true);
                // System mail shows one localized label when it carries attachments and the other
                // when it does not.
                if (bAccessory)
                {
                    mb_vGetBtnLabel.text = LangLocalize.Get("领取");
                }
                else
                {
                    mb_vGetBtnLabel.text = LangLocalize.Get("删除");
                }
                mb_vDescBg.height = 100;
                mb_vContent.height = 80;
                // System mail uses the same background and content heights as clan mail.
                break;
        }
    }

    public void OnPressReward(int index)
    {

    }

    public void FinishPress()
    {
        // Closes the reward popup when any slot's press ends.
        GUICommonManager.Instance.HideReward();
    }

 }
