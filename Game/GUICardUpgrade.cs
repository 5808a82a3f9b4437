/*
 * Shows the level-up result popup for one card: old and new level, fragment progress, and up to
 * three upgradable attributes with their gains. SetInfo must be called before Show, because Show
 * plays the level-up sound and then builds the display from the stored card type and previous
 * level. Refresh fills per-slot old and new values through PropertyErgodic, hides unused slots and
 * picks an animation by slot count. AnimEventPropertyChange later counts a slot's label from its
 * old value to its new one.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUICardUpgrade : GUIBase
{
    public UILabel mb_vName;
    public UILabel mb_vLevelBefore;
    public UILabel mb_vLevelAfter;
    public UILabel mb_vFragmentInfo;
    public UISprite mb_vIcon;
    public UISprite mb_vBgRarity;
    public UIProgressBar mb_vFragmentProgressBar;
    public List<UILabel> mb_vColNameList = new List<UILabel>();
    public List<UILabel> mb_vColValueList = new List<UILabel>();
    public List<UILabel> mb_vColAddValueList = new List<UILabel>();
    public List<UISprite> mb_vSpiritList = new List<UISprite>();
    public List<GameObject> mb_vPropList = new List<GameObject>();
    public Animation mb_vAnimationComponent;

    private int mb_iCardType;
    private int mb_iOldLevel;
    /// <summary>
    /// Indexed by attribute slot, parallel to mb_vPropList; reset to zeros on every Refresh, so
    /// unfilled slots hold 0.
    /// </summary>
    private List<float> mb_vOldAttValue = new List<float>();
    private List<float> mb_vNewAttValue = new List<float>();

    public override void Show()
    {
        base.Show();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CARD_LEVELUP);
        Refresh();
    }

    public void SetInfo(int iCardType, int iOldLevel)
    {
        mb_iCardType = iCardType;
        mb_iOldLevel = iOldLevel;
    }

    public void Refresh()
    {
        ST_CardAssetEntry_PB vEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iCardType);
        if (vEntry == null)
        {
            return;
        }

        ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(mb_iCardType);
        if (vCardEntry == null)
        {
            return;
        }

        ConfigCardInfo.DataEntry vRoleEntry = ConfigHelper.FindCardInfoEntry(vCardEntry.mb_iShowType);
        if (vRoleEntry == null)
        {
            return;
        }

        ConfigCardLevelUp.DataEntry vLevelUpEntry = ConfigHelper.FindCardLevelUpEntry(mb_iCardType, vEntry.CardLevel);
        if (vLevelUpEntry == null)
        {
            return;
        }

        mb_vName.text = LangLocalize.Get(vCardEntry.mb_vName);
        mb_vLevelBefore.text = LangLocalize.Get("等级") + mb_iOldLevel.ToString();
        // The after label is the stored old level plus one, not the card's current level.
        mb_vLevelAfter.text = LangLocalize.Get("等级") + (mb_iOldLevel + 1).ToString();
        mb_vIcon.spriteName = vCardEntry.mb_vIcon;
        // Progress is measured against the fragment cost of the card's current level.
        mb_vFragmentProgressBar.value = (float)vEntry.CardFragment / (float)vLevelUpEntry.mb_iLevelUpCostFragment;
        mb_vFragmentInfo.text = vEntry.CardFragment.ToString() + "/" + vLevelUpEntry.mb_iLevelUpCostFragment;

        ConfigCharAttribute.DataEntry vDataNew = ConfigHelper.FindActiveObjectAttributeCSVEntry(mb_iCardType, mb_iOldLevel);
        ConfigCharAttribute.DataEntry vDataOld = ConfigHelper.FindActiveObjectAttributeCSVEntry(mb_iCardType, mb_iOldLevel + 1);
        mb_vNewAttValue.Clear();
        mb_vOldAttValue.Clear();
        // Makes every slot visible and gives each a zero old and new value before the ten info
        // columns are scanned.
        for (int i = 0; i < mb_vPropList.Count; ++i)
        {
            mb_vPropList[i].SetActive(true);
            mb_vNewAttValue.Add(0.0f);
            mb_vOldAttValue.Add(0.0f);
        }

        int iIndex = 0;

        // Each call fills at most one slot and advances iIndex, so iIndex ends as the number of
        // filled slots.
        PropertyErgodic(vRoleEntry.mb_iInfoColType1, vRoleEntry.mb_vValue1, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType2, vRoleEntry.mb_vValue2, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType3, vRoleEntry.mb_vValue3, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType4, vRoleEntry.mb_vValue4, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType5, vRoleEntry.mb_vValue5, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType6, vRoleEntry.mb_vValue6, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType7, vRoleEntry.mb_vValue7, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType8, vRoleEntry.mb_vValue8, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType9, vRoleEntry.mb_vValue9, ref iIndex);
        PropertyErgodic(vRoleEntry.mb_iInfoColType10, vRoleEntry.mb_vValue10, ref iIndex);

        int iIndex1 = iIndex;
        for (; iIndex < mb_vPropList.Count; ++iIndex)
        {
            mb_vPropList[iIndex].SetActive(false);
        }

        // One or two filled slots pick the matching layout animation; zero or three both use the
        // three-slot one.
        if (iIndex1 == 1)
        {
            mb_vAnimationComponent.Play("GUICardUpgrade1P");
        }
        else if (iIndex1 == 2)
        {
            mb_vAnimationComponent.Play("GUICardUpgrade2P");
        }
        else
        {
            mb_vAnimationComponent.Play("GUICardUpgrade3P");
        }

        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardEntry.mb_iRarity);
    }

    private void PropertyErgodic(int iType, string vValue, ref int iIndex)
    {
        // A column is skipped when its value is the "xx" marker, when its attribute cannot
        // upgrade, or once slots 0 to 2 are already filled.
        if (vValue != "xx" && iIndex <= 2 && GUIHelper.CanAttrUpgrade((GUIHelper.AttrType)iType))
        {
            mb_vNewAttValue[iIndex] = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, mb_iOldLevel + 1);
            mb_vOldAttValue[iIndex] = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, mb_iOldLevel);
            mb_vColNameList[iIndex].text = GUIHelper.GetShowName((GUIHelper.AttrType)iType);
            // The value label starts at the old level's value, and AnimEventPropertyChange later
            // counts it up to the new value.
            mb_vColValueList[iIndex].text = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, mb_iOldLevel).ToString();
            mb_vSpiritList[iIndex].spriteName = GUIHelper.GetAttrIcon((GUIHelper.AttrType)iType);
            
            float fAddValue = mb_vNewAttValue[iIndex] - mb_vOldAttValue[iIndex];
            // Whole-number gains print as they are. Others round to one decimal: 0.26 gives 2.6,
            // then 3, then "+0.3".
            if (GUIHelper.IsInteger(fAddValue))
            {
                mb_vColAddValueList[iIndex].text = "+" + fAddValue.ToString();
            }
            else
            {
                mb_vColAddValueList[iIndex].text = "+" + (Mathf.Round(fAddValue * 10) / 10).ToString();
            }
            ++iIndex;
        }
    }

    /// <summary>
    /// Closes this popup and the card info panel, then reports the player-upgrade animation step to
    /// GUIAnimationManager.
    /// </summary>
    public void OnClickClose()
    {
        Hide();
        GUICardManager.Instance.CardInfo.Hide();
        GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_PLAYER_UPGRADE);
    }

    /// <summary>
    /// Counts the slot's value label from its old to its new value over 0.667 while a matching
    /// sound plays; slots that Refresh left unfilled count from 0 to 0.
    /// </summary>
    public void AnimEventPropertyChange(int iIndex)
    {
        StartCoroutine(GUIHelper.DigitalGradient(mb_vOldAttValue[iIndex], mb_vNewAttValue[iIndex], 0.667f, 0.0f, mb_vColValueList[iIndex], string.Empty));
        StartCoroutine(GUIHelper.DigitalGradientAudio(0.667f, 0.0f, 6, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
    }
}
