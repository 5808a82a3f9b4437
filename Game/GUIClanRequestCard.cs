/*
 * Lists the player's owned normal and rare cards so one can be chosen as a clan card request.
 * Refresh writes the arena name and the normal and rare request counts for the arena level, frees
 * the old items and allocates one grid item per qualifying card. Picking a card sends the request
 * and hides the panel; both Hide and the close button free the items.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUIClanRequestCard : GUIBase
{
    public UIScrollView mb_vScrollView;
    public UIGrid mb_vOwnCardGrid;
    public UILabel mb_vArenaNameLbl;
    public UILabel mb_vNormalCountLbl;
    public UILabel mb_vRareCountLbl;

    private List<GUICardItemRequest> mb_vOwnCardList = new List<GUICardItemRequest>();

    public override void Show()
    {
        base.Show();

        mb_vScrollView.enabled = true;
        mb_vScrollView.ResetPosition();

        Refresh();
    }

    public void DelCardItems()
    {
        // Each item goes back through GUIFactory.DeallocGUI and the list is cleared, so the next
        // Refresh does not stack duplicates.
        for (int i = 0; i < mb_vOwnCardList.Count; i++)
        {
            GUICardItemRequest vCardItem = mb_vOwnCardList[i];
            GUIFactory.Instance.DeallocGUI<GUICardItemRequest>(ref vCardItem);
        }
        mb_vOwnCardList.Clear();
    }

    public void Refresh()
    {
        ConfigCardContribute.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardContribute.GetEntryPtr(ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel);
        mb_vArenaNameLbl.text = GUIHelper.GetArenaLevelName(ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel);
        mb_vNormalCountLbl.text = vEntry.mb_iNormalRequest.ToString();
        mb_vRareCountLbl.text = vEntry.mb_iRareRequest.ToString();

        ///////////////////////////////////////////////////////////////////////
        DelCardItems();

        foreach (ST_CardAssetEntry_PB vOwnCard in ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_vCard.Values)
        {
            GUICardItemRequest vCardItem = null;

            // 如果是卡包卡 则跳过
            if (vOwnCard.CardState == CardState.CardState_Normal)
            {
                // Cards with no card-type entry, or with a rarity other than normal or rare, are
                // skipped. Cards not in the normal state get no item.
                ConfigCardType.DataEntry vCardTypeEntry = ConfigHelper.FindCardTypeEntry((int)vOwnCard.CardType);
                if (vCardTypeEntry == null)
                {
                    continue;
                }
                if (vCardTypeEntry.mb_iRarity !=(int)eCardRarityType.NORMAL&&
                    vCardTypeEntry.mb_iRarity != (int)eCardRarityType.RARE)
                {
                    continue;
                }

                GUIFactory.Instance.AllocGUI<GUICardItemRequest>("GUICardItemRequest", ref vCardItem);
                // The local position is saved before AddChild reparents the item into the grid and
                // is restored afterwards; scale and rotation are reset.
                Vector3 vCardLocalPosition = vCardItem.transform.localPosition;
                mb_vOwnCardGrid.AddChild(vCardItem.gameObject.transform);
                vCardItem.transform.localPosition = vCardLocalPosition;
                vCardItem.transform.localScale = Vector3.one;
                vCardItem.transform.localRotation = Quaternion.identity;
                mb_vOwnCardList.Add(vCardItem);
            }

            if (null != vCardItem)
            {
                vCardItem.Show();
                vCardItem.Refresh(vOwnCard.CardType);

                // Clearing first leaves one handler per click even if the item carried an old one.
                // NGUI binds OnClickCard by name, so renaming that method breaks the binding.
                vCardItem.mb_vCardBtn.onClick.Clear();
                EventDelegate vDelegate = new EventDelegate(this, "OnClickCard");
                vDelegate.parameters[0] = new EventDelegate.Parameter(vCardItem);
                vCardItem.mb_vCardBtn.onClick.Add(vDelegate);
            }
        }
    }

    public void OnClickCard(GUICardItemRequest vCardItem)
    {
        // The card type is read before Hide frees every item through DelCardItems.
        ToolKitNWHelper.Instance.RequestClanCardRequest(vCardItem.GetCardType());
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK_CARD2, 1.0f);
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
        DelCardItems();
    }

    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f);
        base.Hide();
        DelCardItems();
    }
}
