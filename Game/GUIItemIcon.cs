/*
 * Displays one reward given as a three-int vector: X picks the kind (money, card or chest), Y the
 * money type, card type or chest id, and Z the count. Refresh stores the vector, and RefreshUI
 * hides all three sprites. One RefreshTo method then turns on the matching sprite and sets its
 * image, from fixed names or from config entries. RefreshCount sets the count label last. ToWhite
 * and ToGray tint every part at once.
 */
using UnityEngine;
using Protocol;

public class GUIItemIcon : GUIBase {
	public UISprite mb_vIconSpr;
	public UILabel mb_vCountLbl;
	public UISprite mb_vCardSpr;
	public UISprite mb_vCardBgSpr;
	public UISprite mb_vChestSpr;

	[HideInInspector]
	public ST_Vector3Int_PB mb_vVector3;

	#region events

	private void Awake()
	{
		Transform vTrans = transform;
		// Children are looked up by path on wake, replacing whatever was assigned in the
		// inspector, so the prefab must keep these child names.
		mb_vIconSpr = vTrans.FindChild("Icon").GetComponent<UISprite>();
		mb_vCountLbl = vTrans.FindChild("Count").GetComponent<UILabel>();
		mb_vCardSpr = vTrans.FindChild("Card").GetComponent<UISprite>();
		mb_vCardBgSpr = vTrans.FindChild("Card/CardBg").GetComponent<UISprite>();
		mb_vChestSpr = vTrans.FindChild("Chest").GetComponent<UISprite>();
		UIEventListener.Get( gameObject ).onClick = OnSelfClick;
		Hide();
	}
	#endregion

	#region UI callback
	/// <summary>
	/// Registered as the click handler in Awake; it does nothing.
	/// </summary>
	public void OnSelfClick( GameObject go )
	{
	}
	#endregion

	/// <summary>
	/// Hides only the three sprite children; the count label keeps its state until RefreshCount
	/// sets it.
	/// </summary>
	public void Hide()
	{
		mb_vCardSpr.gameObject.SetActive( false );
		mb_vChestSpr.gameObject.SetActive( false );
		mb_vIconSpr.gameObject.SetActive( false );
	}

	public void Refresh( ST_Vector3Int_PB vVector3 )
	{
		mb_vVector3 = vVector3;
		// A null vector is stored, but the icon keeps its previous look.
		if(mb_vVector3 == null)
		{
			return;
		}
		RefreshUI();
	}

	public void ToWhite()
	{
		mb_vCountLbl.color = Color.white;
		mb_vIconSpr.color = Color.white;
		mb_vChestSpr.color = Color.white;
		mb_vCardSpr.color = Color.white;
		mb_vCardBgSpr.color = Color.white;
	}

	public void ToGray()
	{
		mb_vCountLbl.color = Color.gray;
		mb_vIconSpr.color = Color.gray;
		mb_vChestSpr.color = Color.gray;
		mb_vCardSpr.color = Color.gray;
		mb_vCardBgSpr.color = Color.gray;
	}

	#region private methods

	private void RefreshUI()
	{
		Hide();
		// An X matching none of these types leaves all three sprites hidden.
		if( mb_vVector3.X == (int)RES_TYPE.RES_TYPE_MONEY )
		{
			RefreshToMoney();
		}
		else if( mb_vVector3.X == (int)RES_TYPE.RES_TYPE_CARD )
		{
			RefreshToCard();
		}
		else if( mb_vVector3.X == (int)RES_TYPE.RES_TYPE_CHEST || mb_vVector3.X == (int)RES_TYPE.RES_TYPE_ACTIVE_CHEST )
		{
			RefreshToChest();
		}
	}

	private void RefreshToMoney()
	{
		mb_vIconSpr.gameObject.SetActive( true );
		// Any other money type keeps the previous sprite name.
		if( mb_vVector3.Y == (int)MONEY_TYPE.MONEY_TYPE_COIN )
		{
			mb_vIconSpr.spriteName = "UI_活动_图标_铜钱";
		}
		else if( mb_vVector3.Y == (int)MONEY_TYPE.MONEY_TYPE_DIAMOND )
		{
			mb_vIconSpr.spriteName = "UI_活动_图标_元宝";
		}
		RefreshCount();
	}

	private void RefreshToCard()
	{
		mb_vCardSpr.gameObject.SetActive( true );
		ConfigCardType.DataEntry vEntry = ConfigHelper.FindCardTypeEntry( mb_vVector3.Y );
		mb_vCardSpr.spriteName = vEntry.mb_vIcon;
		// A rarity outside 1 to 4 leaves the frame image from the last card shown.
		switch( vEntry.mb_iRarity )
		{
		case 1:
			mb_vCardBgSpr.spriteName = "UI_底框_卡牌_普边缘";
			break;
		case 2:
			mb_vCardBgSpr.spriteName = "UI_底框_卡牌_蓝边缘";
			break;
		case 3:
			mb_vCardBgSpr.spriteName = "UI_底框_卡牌_紫边缘";
			break;
		case 4:
			mb_vCardBgSpr.spriteName = "UI_底框_卡牌_金边缘";
			break;
		}
		RefreshCount();
	}

	private void RefreshToChest()
	{
		mb_vChestSpr.gameObject.SetActive( true );
		ConfigChestInfo.DataEntry vEntry = ConfigHelper.GetChestInfo( mb_vVector3.Y );
		// With no config entry the chest sprite is turned on with its old image and the count is
		// not updated.
		if(vEntry != null)
		{
			mb_vChestSpr.spriteName = vEntry.mb_vIcon;
			RefreshCount( 1 );
		}
	}

	private void RefreshCount( int count = 0 )
	{
		// Zero means use Z from the vector, and the label is hidden for a count of 1. For example
		// Z = 5 shows "x5", while a chest, forced to 1, shows no label.
		if(count == 0)
		{
			mb_vCountLbl.text = "x" + mb_vVector3.Z;
			mb_vCountLbl.gameObject.SetActive( mb_vVector3.Z != 1 );
		}
		else
		{
			mb_vCountLbl.text = "x" + count;
			mb_vCountLbl.gameObject.SetActive( count != 1 );
		}
	}
	#endregion
}
