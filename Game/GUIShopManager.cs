/*
 * Owns four shop widgets (shop, item purchase, recharge dialog and pay-way choice), each created
 * from GUIFactory the first time its property is read. A Google payment component is added to the
 * shop widget's game object on first use. Hide touches only widgets that already exist, and
 * Destroy returns all four to the factory. The class also holds the currently selected recharge
 * channel, which starts at RCID_BELDARA.
 */
using UnityEngine;
using Protocol;

public class GUIShopManager
{
    private GUIShop mb_vShop;
    private GUIShopBuy mb_vShopBuy;
	
	private GUIBase mb_vCurShowedGUI;
	private GUIType mb_vCurGUIType;

    private GUIPayWayChoice mb_vPayWayChoice;
    private GUIINDRecharge mb_vRecharge;

    private AndrGooglePlay mb_vAndrGooglePlay;

	private GameControllerHelper.RechargeChannelID mb_vCurPayChannelID = GameControllerHelper.RechargeChannelID.RCID_BELDARA;

	public enum GUIType
	{
        NONE,
        Shop,
		ShopBuy,
	}

    #region 单例

	private static GUIShopManager mb_skInstance = new GUIShopManager();

	public static GUIShopManager Instance
	{
		get
		{
			return mb_skInstance;
		}
	}

	public GameControllerHelper.RechargeChannelID vCurPayChannelID
	{
		get{return mb_vCurPayChannelID;}
		set{mb_vCurPayChannelID = value;}
	}

	#endregion

	/// <summary>
    /// GUI商店
    /// </summary>
    public GUIShop Shop
    {
        get
        {
			if (null == mb_vShop)
            {
                GUIFactory.Instance.AllocGUI("GUIShop", ref mb_vShop);
            }

			return mb_vShop;
        }
    }

    /// <summary>
    /// GUI买商店
    /// </summary>
    public GUIShopBuy ShopBuy
    {
        get
        {
			if (null == mb_vShopBuy)
            {
                GUIFactory.Instance.AllocGUI("GUIShopBuy", ref mb_vShopBuy);
            }

			return mb_vShopBuy;
        }
    }

    public GUIINDRecharge RechargeDialog
    {
        get
        {
            if (null == mb_vRecharge)
            {
                GUIFactory.Instance.AllocGUI("GUIINDRecharge", ref mb_vRecharge);
            }

            return mb_vRecharge;
        }
    }

    public GUIPayWayChoice PayWayChoice
    {
        get
        {
            if (null == mb_vPayWayChoice)
            {
                GUIFactory.Instance.AllocGUI("GUIPayWayChoice", ref mb_vPayWayChoice);
            }

            return mb_vPayWayChoice;
        }
    }

	/// <summary>
    /// 谷歌支付组件
    /// </summary>
    public AndrGooglePlay AndrGooglePlay
    {
        get
        {
			if (null == mb_vAndrGooglePlay)
            {
                // Reading this property forces the shop widget to exist, because the component is
                // attached to its game object.
                mb_vAndrGooglePlay = Shop.gameObject.AddComponent<AndrGooglePlay>();
            }

			return mb_vAndrGooglePlay;
        }
    }
		
    public void Show()
    {
        // Show goes through the Shop property and creates the shop widget if needed.
        Shop.Show();
    }

    public void Hide()
    {
        if (null != mb_vShop)
		{
			mb_vShop.Hide();
		}
		
		if (null != mb_vShopBuy)
		{
			mb_vShopBuy.Hide();
		}
		
		if (null != mb_vRecharge)
		{
			mb_vRecharge.Hide();
		}

        if (null != mb_vPayWayChoice)
        {
            mb_vPayWayChoice.Hide();
        }
    }

    public void Destroy()
    {
        // Each widget is destroyed by ref, so its field is handed back to the factory the same way
        // it was allocated.
        GUIFactory.Instance.DestroyGUI(ref mb_vShop);
		GUIFactory.Instance.DestroyGUI(ref mb_vShopBuy);
        GUIFactory.Instance.DestroyGUI(ref mb_vRecharge);
        GUIFactory.Instance.DestroyGUI(ref mb_vPayWayChoice);
    }

    public void Refresh()
    {
        // The shop refreshes only while it is visible.
        if (null != mb_vShop
			&& mb_vShop.IsVisibled)
        {
            mb_vShop.Refresh();
        }
    }

    public void SetShopItemInfo(GameControllerHelper.ShopType eShopItemType, int iShopItemId)
    {
        // Allocates the purchase widget if needed before passing it the item type and ID.
        ShopBuy.SetShopItemType(eShopItemType,iShopItemId);
    }

    public void BeginRecharge()
    {
        // Recharge is started through the Shop property, which creates the shop widget if it does
        // not exist yet.
        Shop.BeginRecharge();
    }
}
