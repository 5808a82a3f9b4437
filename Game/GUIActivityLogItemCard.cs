/*
 * Shows one card thumbnail in a battle record, with icon, level text and rarity colour and
 * background taken from the card type config. Clicking it opens the card info window for this
 * card's type and level.
 */
using UnityEngine;
using Protocol;

public class GUIActivityLogItemCard : GUIBase
{
    public UISprite mb_vHead;
    public UILabel mb_vLevel;
    public UISprite mb_vBgRarity;
    private int mb_iCardType;
    private int mb_iCardLevel;

    public void Init(ST_CardAssetEntry_PB vCard)
    {
        ConfigCardType.DataEntry vCfg = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(vCard.CardType);
        this.mb_vHead.spriteName = vCfg.mb_vIcon;
        this.mb_vLevel.text = LangLocalize.Get("等级") + vCard.CardLevel;
        this.mb_vLevel.color = GUIHelper.GetRarityColor(vCfg.mb_iRarity, 1);
        this.mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCfg.mb_iRarity);

        this.mb_iCardType = vCfg.mb_iID;
        this.mb_iCardLevel = vCard.CardLevel;
    }

    public void OnClickCard()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK_CARD1,
            1f);
        // Type and level are set before ShowDefault, so the info window opens showing this card.
        GUICardManager.Instance.CardInfo.SetCardType(this.mb_iCardType);
        GUICardManager.Instance.CardInfo.SetCardLevel(this.mb_iCardLevel);
        GUICardManager.Instance.CardInfo.ShowDefault();
    }
}
