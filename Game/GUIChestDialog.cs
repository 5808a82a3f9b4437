/*
 * Shows a chest's details and an action button, filled in one of two ways. RefreshShopChest fills
 * the dialog for a shop chest and wires the button either to buying it with diamonds (OnClickBuy)
 * or, when bJustOpenIt is set, to opening it (OnClickOpenChest). Refresh fills the same widgets
 * from a server chest entry, and OnClickChest then opens that chest. Both refresh paths store the
 * chest type and rarity in fields that the click handlers and the animation event
 * AnimEventPlayAudio read later, so a refresh has to run before those fire. Show hides all three
 * rarity effects and starts the intro animation, whose event then turns on the one matching the
 * stored rarity.
 */
using UnityEngine;

public class GUIChestDialog : GUIBase
{
    [SerializeField]
    public UISprite mb_vChestSprite;

    [SerializeField]
    public UILabel mb_vArenaLevel;

    [SerializeField]
    public UILabel mb_vChestName;

    [SerializeField]
    public UILabel mb_vCopper;

    [SerializeField]
    public UILabel mb_vCardCount;

    [SerializeField]
    public GameObject mb_vGuaranteeRareGO;

    [SerializeField]
    public GameObject mb_vGuaranteeEpicGO;

    [SerializeField]
    public UILabel mb_vGuaranteeRareCount;

    [SerializeField]
    public UILabel mb_vGuaranteeEpicCount;

    [SerializeField]
    public GameObject mb_vCopperGO;

    [SerializeField]
    public GameObject mb_vCardGO;

    [SerializeField]
    public GameObject mb_vBaseGO;

    [SerializeField]
    public GameObject mb_vGuaranteeGO;

    [SerializeField]
    public Animation mb_vAnimationComponent;

    [SerializeField]
    public GameObject mb_vBtnOpen;

    [SerializeField]
    public UIButton mb_vBtnOpenBtn;

    [SerializeField]
    public UILabel mb_vBtnOpenLabel;

    [SerializeField]
    public UILabel mb_vOpenCost;

    [SerializeField]
    public GameObject mb_vGfxNormal;

    [SerializeField]
    public GameObject mb_vGfxRare;

    [SerializeField]
    public GameObject mb_vGfxEpic;

    /// <summary>
    /// Chest type set by both refresh methods and sent with the open and buy requests.
    /// </summary>
    private GameControllerHelper.ChestType mb_eChestType;
    /// <summary>
    /// Set only by Refresh and read only by OnClickChest; RefreshShopChest binds its level into the
    /// click parameter instead.
    /// </summary>
    private int mb_iChestLevel;

    /// <summary>
    /// Diamond check taken when RefreshShopChest last ran in buy mode; OnClickBuy branches on this
    /// stored result rather than checking again.
    /// </summary>
    private bool mb_bEnoughCash;
    /// <summary>
    /// Diamond cost from the config buy price, shown on the button and reported with the purchase.
    /// </summary>
    private int mb_iBuyCost;
    /// <summary>
    /// Unlocalized name key from the chest info, passed to the purchase tracker; only
    /// RefreshShopChest sets it.
    /// </summary>
    private string mb_vChestNameString;

    /// <summary>
    /// Chest rarity that AnimEventPlayAudio reads to choose which effect to show.
    /// </summary>
    private GUIHelper.Rarity mb_eRarity;

    /// <summary>
    /// Effects start hidden each time the dialog opens; AnimEventPlayAudio, called from the
    /// animation, turns one of them on.
    /// </summary>
    public override void Show()
    {
        base.Show();

        mb_vGfxNormal.SetActive(false);
        mb_vGfxRare.SetActive(false);
        mb_vGfxEpic.SetActive(false);

        mb_vAnimationComponent.Play("GUIChestDialog");
    }

    /// <summary>
    /// Both config lookups must succeed before any field or widget changes; if either returns null
    /// the dialog keeps whatever the previous refresh showed. bJustOpenIt chooses between the
    /// open-now button and the buy button.
    /// </summary>
    public void RefreshShopChest(GameControllerHelper.ChestType eType, int iLevel, bool bJustOpenIt = false)
    {
        ConfigChestDetail.DataEntry vDetail = ConfigHelper.GetChestDetail(eType, iLevel);
        if (vDetail == null) return;

        ConfigChestInfo.DataEntry vInfo = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr((int)eType);
        if (vInfo == null) return;

        // 无论是否是点击开启箱子按钮跳过来的，记录箱子类型
        mb_eChestType = eType;

        mb_vChestSprite.spriteName = vInfo.mb_vIcon;
        mb_vArenaLevel.text = GUIHelper.GetArenaLevelName(iLevel);
        mb_vChestName.text = LangLocalize.Get(vInfo.mb_vName);
        mb_vChestNameString = vInfo.mb_vName;
        // Copper is shown as min-max text, e.g. 20 and 40 give "20-40".
        mb_vCopper.text = vDetail.mb_iMinCopper.ToString() + "-" + vDetail.mb_iMaxCopper.ToString();
        mb_vCardCount.text = "X" + vDetail.mb_iCardCount.ToString();

        mb_eRarity = (GUIHelper.Rarity)vInfo.mb_iRarity;

        int iGuaranteeRareCount = 0;
        // 保底稀有
        if(vDetail.mb_iRareRate > 0)
        {
            // Guaranteed count is integer division of card count by rate: 10 cards at rate 4 give
            // 2, but 3 cards at rate 4 give 0 and hide the row. The rate > 0 check keeps this from
            // dividing by zero.
            iGuaranteeRareCount = vDetail.mb_iCardCount / vDetail.mb_iRareRate;
            if(iGuaranteeRareCount > 0)
            {
                mb_vGuaranteeRareGO.SetActive(true);
                mb_vGuaranteeRareCount.text = "X" + iGuaranteeRareCount.ToString();
            }
            else
            {
                mb_vGuaranteeRareGO.SetActive(false);
            }
        }
        else
        {
            mb_vGuaranteeRareGO.SetActive(false);
        }

        int iGuaranteeEpicCount = 0;
        // 保底史诗
        if (vDetail.mb_iEpicRate > 0)
        {
            // Same rule for epic: 10 cards at rate 10 give 1, at rate 20 give 0.
            iGuaranteeEpicCount = vDetail.mb_iCardCount / vDetail.mb_iEpicRate;
            if (iGuaranteeEpicCount > 0)
            {
                mb_vGuaranteeEpicGO.SetActive(true);
                mb_vGuaranteeEpicCount.text = "X" + iGuaranteeEpicCount.ToString();
            }
            else
            {
                mb_vGuaranteeEpicGO.SetActive(false);
            }
        }
        else
        {
            mb_vGuaranteeEpicGO.SetActive(false);
        }

        // When neither guarantee row shows, the guarantee block is hidden and the base block sits
        // at y 65 instead of 98; Refresh uses different offsets for the same case.
        if(iGuaranteeRareCount <= 0 && iGuaranteeEpicCount <= 0)
        {
            mb_vBaseGO.transform.localPosition = new Vector3(0f, 65f, 0f);
            mb_vGuaranteeGO.SetActive(false);
        }
        else
        {
            mb_vBaseGO.transform.localPosition = new Vector3(0f, 98f, 0f);
            mb_vGuaranteeGO.SetActive(true);
        }

        mb_vBtnOpen.SetActive(true);
        // 如果不是，则使用购买
        if (!bJustOpenIt)
        {
            // The Z component of the configured buy price is the diamond cost.
            mb_iBuyCost = vDetail.mb_vBuyPrice.Z;

            mb_vBtnOpenLabel.gameObject.SetActive(false);
            mb_vOpenCost.gameObject.SetActive(true);

            mb_vOpenCost.text = mb_iBuyCost.ToString();
            // 元宝不够
            if (!GameControllerHelper.EnoughDiamond(mb_iBuyCost))
            {
                // Cost turns red and mb_bEnoughCash records the shortfall for OnClickBuy.
                mb_vOpenCost.color = Color.red;
                mb_bEnoughCash = false;
            }
            else
            {
                mb_vOpenCost.color = Color.white;

                EventDelegate vOnClick = new EventDelegate(this, "OnClickBuy");
                // Clearing before adding keeps a single handler even when the dialog is refreshed
                // many times.
                mb_vBtnOpenBtn.onClick.Clear();
                mb_vBtnOpenBtn.onClick.Add(vOnClick);

                mb_bEnoughCash = true;
            }
        }
        else
        {
            // 是的话，不显示购买需要的钱币
            mb_vBtnOpenLabel.gameObject.SetActive(true);
            mb_vBtnOpenLabel.text = LangLocalize.Get("开启");

            mb_vOpenCost.gameObject.SetActive(false);

            EventDelegate vOnClick = new EventDelegate(this, "OnClickOpenChest");
            // Binds iLevel to OnClickOpenChest's int argument, so the click opens the chest at the
            // level this refresh showed.
            vOnClick.parameters[0] = new EventDelegate.Parameter(iLevel);
            mb_vBtnOpenBtn.onClick.Clear();
            mb_vBtnOpenBtn.onClick.Add(vOnClick);
        }
    }

    /// <summary>
    /// Sends the open request with the type stored by the last refresh and the level bound when the
    /// button was wired, then closes the dialog.
    /// </summary>
    public void OnClickOpenChest(int iLevel)
    {
        // 打开宝箱
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        ToolKitNWHelper.Instance.RequestOpenChest(mb_eChestType, iLevel);

        Hide();
    }

    /// <summary>
    /// Relies on the diamond check from the last RefreshShopChest; on a shortfall it plays the
    /// error sound, opens the diamond purchase prompt and closes.
    /// </summary>
    public void OnClickBuy()
    {
        if (!mb_bEnoughCash)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR);

            GUICommonManager.Instance.ConfirmToBuyDiamond();

            Hide();
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

            // 购买宝箱
            ToolKitNWHelper.Instance.RequestShopBuy(2, (int)mb_eChestType);

            // Reports one purchase with the unlocalized chest name and the diamond cost shown on
            // the button.
            TDGAItem.OnPurchase(mb_vChestNameString, 1, mb_iBuyCost);

            Hide();
        }
    }

    /// <summary>
    /// Type and level are stored before the config lookups, so if a lookup fails OnClickChest uses
    /// the new values while the widgets still show the old chest. Unlike RefreshShopChest, this
    /// path leaves the open button and its handler untouched.
    /// </summary>
    public void Refresh(Protocol.ST_ChestEntry_PB vChest)
    {
        mb_eChestType = (GameControllerHelper.ChestType)vChest.ChestType;
        mb_iChestLevel = vChest.Level;

        ConfigChestDetail.DataEntry vDetail = ConfigHelper.GetChestDetail(mb_eChestType, mb_iChestLevel);
        if (vDetail == null) return;

        ConfigChestInfo.DataEntry vInfo = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr((int)mb_eChestType);
        if (vInfo == null) return;

        mb_vChestSprite.spriteName = vInfo.mb_vIcon;
        mb_vArenaLevel.text = GUIHelper.GetArenaLevelName(mb_iChestLevel);
        mb_vChestName.text = LangLocalize.Get(vInfo.mb_vName);
        mb_vCopper.text = vDetail.mb_iMinCopper.ToString() + "-" + vDetail.mb_iMaxCopper.ToString();
        mb_vCardCount.text = "X" + vDetail.mb_iCardCount.ToString();

        mb_eRarity = (GUIHelper.Rarity)vInfo.mb_iRarity;

        int iGuaranteeRareCount = 0;
        // 保底稀有
        if (vDetail.mb_iRareRate > 0)
        {
            iGuaranteeRareCount = vDetail.mb_iCardCount / vDetail.mb_iRareRate;
            if (iGuaranteeRareCount > 0)
            {
                mb_vGuaranteeRareGO.SetActive(true);
                mb_vGuaranteeRareCount.text = "X" + iGuaranteeRareCount.ToString();
            }
            else
            {
                mb_vGuaranteeRareGO.SetActive(false);
            }
        }
        else
        {
            mb_vGuaranteeRareGO.SetActive(false);
        }

        int iGuaranteeEpicCount = 0;
        // 保底史诗
        if (vDetail.mb_iEpicRate > 0)
        {
            iGuaranteeEpicCount = vDetail.mb_iCardCount / vDetail.mb_iEpicRate;
            if (iGuaranteeEpicCount > 0)
            {
                mb_vGuaranteeEpicGO.SetActive(true);
                mb_vGuaranteeEpicCount.text = "X" + iGuaranteeEpicCount.ToString();
            }
            else
            {
                mb_vGuaranteeEpicGO.SetActive(false);
            }
        }
        else
        {
            mb_vGuaranteeEpicGO.SetActive(false);
        }

        if (iGuaranteeRareCount <= 0 && iGuaranteeEpicCount <= 0)
        {
            // Same show/hide rule as RefreshShopChest, but this layout places the base block at y
            // -40 without guarantees and at 0 with them.
            mb_vBaseGO.transform.localPosition = new Vector3(0f, -40f, 0f);
            mb_vGuaranteeGO.SetActive(false);
        }
        else
        {
            mb_vBaseGO.transform.localPosition = Vector3.zero;
            mb_vGuaranteeGO.SetActive(true);
        }
    }

    /// <summary>
    /// Close button: click sound, then hide.
    /// </summary>
    public void OnClickHide()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);

        Hide();
    }

    /// <summary>
    /// Opens the chest with the type and level stored by Refresh.
    /// </summary>
    public void OnClickChest()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        ToolKitNWHelper.Instance.RequestOpenChest(mb_eChestType, mb_iChestLevel);

        Hide();
    }

    /// <summary>
    /// Called from the intro animation: plays the jump sound and shows the effect for the stored
    /// rarity. A rarity without a case here, such as legendary, shows no effect.
    /// </summary>
    public void AnimEventPlayAudio()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_DIALOG_JUMP);
    
        switch(mb_eRarity)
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
        }   
    }
}
