/*
 * Plays the chest received animation and reveals the effect matching the chest's rarity. Show
 * hides all three effects and starts the GUIGetChest clip, and Refresh sets the sprite and rarity
 * from the chest config. AnimEventPlayAudio, named as an animation event, plays the sound and
 * enables one effect.
 */
using UnityEngine;

public class GUIGetChest : GUIBase
{
    public Animation mb_vAnimationComponent;
    public UISprite mb_vChest;
    public GameObject mb_vGfxNormal;
    public GameObject mb_vGfxRare;
    public GameObject mb_vGfxEpic;

    GUIHelper.Rarity mb_eRarity;
    #region 公有方法
    public void Show()
    {
        base.Show();
        mb_vGfxNormal.SetActive(false);
        mb_vGfxRare.SetActive(false);
        mb_vGfxEpic.SetActive(false);
        mb_vAnimationComponent.Play("GUIGetChest");
    }

    public void Refresh(int iChestType)
    {
        ConfigChestInfo.DataEntry vChestConfig = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr(iChestType);
        // An unknown chest type leaves the previous sprite and rarity in place.
        if (vChestConfig != null)
        {
            mb_vChest.spriteName = vChestConfig.mb_vIcon;
            mb_eRarity = (GUIHelper.Rarity)vChestConfig.mb_iRarity;
        }
    }

    public void AnimEventPlayAudio()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_DIALOG_JUMP);
        switch (mb_eRarity)
        {
            case GUIHelper.Rarity.R_NORMAL:
                mb_vGfxNormal.SetActive(true);
                break;
            case GUIHelper.Rarity.R_RARE:
                mb_vGfxRare.SetActive(true);
                break;
            case GUIHelper.Rarity.R_EPIC:
                mb_vGfxEpic.SetActive(true);
                break;
            // Legendary chests reuse the epic effect, and any other rarity value enables none.
            case GUIHelper.Rarity.R_LEGENDARY:
                mb_vGfxEpic.SetActive(true);
                break;
        }
    }
    
    #endregion
}
