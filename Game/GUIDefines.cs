/// <summary>
/// Screens GUIMainCityManager.OpenGUI can open; also the SkipUIID of an activity part (from the
/// server's activity config), where 0 means "no screen", so the ids start at 1. The first five
/// are the bottom tabs in GUIMainBottom.ButtonType order, each one above its button index.
/// </summary>
public enum GUIID
{
    Shop            = 1,
    Card            = 2,
    Main            = 3,
    Clan            = 4,
    Hot             = 5,
    PersonInfo      = 6,
    Record          = 7,
    Rank            = 8,
    Setting         = 9,
    Facebook        = 10,
    FirstRecharge   = 11,
    Activity        = 12,
    Task            = 13,
    Tournament      = 14,
}

/// <summary>
/// Values of ST_CardAssetEntry_PB.CardState, an int: 1 is a card the player owns (AssetHelper sets
/// 1 when the fragments unlock a card; 2 is not owned, 3 locked behind an arena).
/// </summary>
public static class CardState
{
    public const int CardState_Normal = 1;
}

/// <summary>
/// Card rarity (CardType table column Rarity); the same numbers as GUIHelper.Rarity.
/// </summary>
public enum eCardRarityType
{
    NORMAL  = (int)GUIHelper.Rarity.R_NORMAL,
    RARE    = (int)GUIHelper.Rarity.R_RARE,
}

/// <summary>
/// Kind of a reward (ST_Vector3Int_PB.X, Y the id within the kind, Z the count); the same numbers
/// as AssetHelper.StuffType. An activity chest is a chest of its own kind.
/// </summary>
public enum RES_TYPE
{
    RES_TYPE_MONEY          = (int)AssetHelper.StuffType.ST_CASH,
    RES_TYPE_CARD           = (int)AssetHelper.StuffType.ST_CARD,
    RES_TYPE_CHEST          = (int)AssetHelper.StuffType.ST_CHEST,
    RES_TYPE_ACTIVE_CHEST   = 4,
}

/// <summary>
/// Currency of a money reward (ST_Vector3Int_PB.Y); the same numbers as AssetHelper.CurrencyEnum.
/// </summary>
public enum MONEY_TYPE
{
    MONEY_TYPE_COIN     = (int)AssetHelper.CurrencyEnum.MONEY,
    MONEY_TYPE_DIAMOND  = (int)AssetHelper.CurrencyEnum.DIAMOND,
}
