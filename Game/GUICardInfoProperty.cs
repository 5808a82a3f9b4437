/*
 * Fills one attribute row of a card's info panel: the icon, display name and value come from
 * GUIHelper and ConfigHelper by attribute type. The row hides itself when the raw value is the
 * "xx" marker. Refresh works from the player's card entry. For an upgradable attribute on a card
 * in state 1 that CanCardUpgrade does not rule out, Refresh also shows the gain to the next level
 * through SetCanLevelup. RefreshDefault needs only a level and never shows a gain.
 */
using Protocol;
using UnityEngine;

public class GUICardInfoProperty : GUIBase
{
    /// <summary>
    /// Card type whose attribute types 2 and 3 get an extra dash-separated number in both the value
    /// text and the gain text.
    /// </summary>
    private const int CARDTYPE_LIUHUOZHEN = 137;
    public UISprite mb_vIcon;
    public UILabel mb_vName;
    public UILabel mb_vValue;
    public GameObject mb_vBgNormal;
    public GameObject mb_vBgLvup;
    public GameObject mb_vMask;
    public UILabel mb_vAddValue;

    public void Refresh(int iType, string vValue, int mb_iCardType, ST_CardAssetEntry_PB vCardAssetEntry)
    {
        if (vValue != "xx")
        {
            gameObject.SetActive(true);
            mb_vIcon.spriteName = GUIHelper.GetAttrIcon((GUIHelper.AttrType)iType);
            mb_vName.text = GUIHelper.GetShowName((GUIHelper.AttrType)iType);

            if (GUIHelper.CanAttrUpgrade((GUIHelper.AttrType)iType))
            {
                // Upgradable attributes take their value from the card's level rather than from
                // vValue, with the attribute's suffix appended.
                mb_vValue.text = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, vCardAssetEntry.CardLevel) + GUIHelper.GetCanAttrSuffix((GUIHelper.AttrType)iType);

                if (mb_iCardType == CARDTYPE_LIUHUOZHEN)
                {
                    if (iType == 3 || iType == 2)
                    {
                        // Appends twenty times the parsed value, so a value text of "5" becomes
                        // "5-100".
                        mb_vValue.text += "-" + (int.Parse(mb_vValue.text) * 20).ToString();
                    }
                }
            }
            else
            {
                mb_vValue.text = ConfigHelper.GetAttrShowInfoValue((GUIHelper.AttrType)iType, vValue, mb_iCardType, vCardAssetEntry.CardLevel).ToString();
            }

            // The gain is shown only when all three hold: the attribute can upgrade, the card is
            // in state 1, and CanCardUpgrade reports anything other than CUS_NOT_CAN_UPGRADE.
            if (GUIHelper.CanAttrUpgrade((GUIHelper.AttrType)iType) && vCardAssetEntry.CardState == 1 && GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_NOT_CAN_UPGRADE)
            {
                float fValueNew = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, vCardAssetEntry.CardLevel + 1);
                float fValueOld = ConfigHelper.GetAttrValueByLevel((GUIHelper.AttrType)iType, mb_iCardType, vCardAssetEntry.CardLevel);
                float fAddValue = fValueNew - fValueOld;
                // Rounds the gain to one decimal: 1.26 becomes 12.6, then 13, then 1.3.
                fAddValue = Mathf.Round(fAddValue * 10) / 10;
                mb_vAddValue.text = "+" + fAddValue.ToString() + GUIHelper.GetCanAttrSuffix((GUIHelper.AttrType)iType);

                if (mb_iCardType == CARDTYPE_LIUHUOZHEN)
                {
                    if (iType == 3 || iType == 2)
                    {
                        // The cast truncates before multiplying, so a gain of 2.5 appends "-40".
                        mb_vAddValue.text += "-" + ((int)fAddValue * 20).ToString();
                    }
                }

                SetCanLevelup(true);
            }
            else
            {
                SetCanLevelup(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void RefreshDefault(int iType, string vValue, int mb_iCardType, int iCardLevel)
    {
        if (vValue != "xx")
        {
            gameObject.SetActive(true);
            mb_vIcon.spriteName = GUIHelper.GetAttrIcon((GUIHelper.AttrType)iType);
            mb_vName.text = GUIHelper.GetShowName((GUIHelper.AttrType)iType);
            // Unlike Refresh, the value here always comes from GetAttrShowInfoValue at the given
            // level.
            mb_vValue.text = ConfigHelper.GetAttrShowInfoValue((GUIHelper.AttrType)iType, vValue, mb_iCardType, iCardLevel);

            SetCanLevelup(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the row between its plain look and its level-up look: the gain label, level-up
    /// background and mask show together while the normal background hides, or the reverse.
    /// </summary>
    private void SetCanLevelup(bool bState)
    {
        mb_vAddValue.gameObject.SetActive(bState);
        mb_vBgNormal.SetActive(!bState);
        mb_vBgLvup.SetActive(bState);
        mb_vMask.SetActive(bState);
    }
}
