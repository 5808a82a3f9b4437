/*
 * Checks the client's card level-up rule, attribute lookup and bad-word masking by filling the
 * shared ToolKitBaseDBManager singleton's tables directly and installing a ControlCenter as the
 * static instance the helpers read. Each test first resets the tables it depends on, because the
 * singleton's tables carry over from one test to the next. Running in the "GameRules" collection
 * keeps xUnit from running these tests in parallel with others in that collection, which would
 * otherwise overwrite the same static state.
 */
using System.Reflection;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// GameControllerHelper's card level-up check and bad-word filter, against config rows put in
/// the config classes' own tables and a player asset held by ControlCenter, as the game holds it.
/// </summary>
[Collection("GameRules")]
public class GameRulesTests
{
    /// <summary>
    /// These constants must match the cost columns written into level-up row 1 in SetUpCard; the
    /// tests derive their edge amounts from them.
    /// </summary>
    private const int CARD_TYPE = 101;
    private const int RARITY = 1;
    private const int NEED_FRAGMENT = 10;
    private const int NEED_GOLD = 100;

    /// <summary>
    /// Card 101 of rarity 1: level 1 goes up for 10 fragments and 100 gold, level 2 is the top.
    /// </summary>
    private static void SetUpCard(int iLevel, int iFragment, ulong ulGold)
    {
        ToolKitBaseDBManager vDB = ToolKitBaseDBManager.Instance;
        // Cleared first so that rows left by an earlier test cannot answer the lookups.
        vDB.ConfigInfoCardType.mb_vDataEntryTable.Clear();
        ConfigCardType.DataEntry vCardType = new ConfigCardType.DataEntry();
        vCardType.mb_iID = CARD_TYPE;
        vCardType.mb_iRarity = RARITY;
        vDB.ConfigInfoCardType.mb_vDataEntryTable[vCardType.mb_iID] = vCardType;

        vDB.ConfigInfoCardLevelUp.mb_vDataEntryTable.Clear();
        AddLevelUpRow(1, 1, true, NEED_FRAGMENT, NEED_GOLD);
        // Row 2 has CanLevelUp false, so level 2 is the top level whatever fragments or gold the
        // player holds.
        AddLevelUpRow(2, 2, false, 0, 0);

        PlayerAsset vPlayer = new PlayerAsset();
        vPlayer.mb_vCashAsset = new AssetHelper.CashAsset();
        vPlayer.mb_vCardAsset = new AssetHelper.CardAsset();
        vPlayer.mb_vBattleAsset = new AssetHelper.BattleAsset();
        vPlayer.mb_vCashAsset.mb_vCash[AssetHelper.CurrencyEnum.MONEY] = ulGold;
        ST_CardAssetEntry_PB vCard = new ST_CardAssetEntry_PB();
        vCard.CardType = CARD_TYPE;
        vCard.CardLevel = iLevel;
        vCard.CardFragment = iFragment;
        vCard.CardState = 1;
        vPlayer.mb_vCardAsset.mb_vCard[CARD_TYPE] = vCard;

        ControlCenter vControlCenter = new GameObject("ControlCenter").AddComponent<ControlCenter>();
        vControlCenter.mb_vPlayer = vPlayer;
        // Sets the private static instance field through reflection, so ControlCenter's static
        // access returns this component and its player asset.
        typeof(ControlCenter).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, vControlCenter);
    }

    private static void AddLevelUpRow(int iID, int iLevel, bool bCanLevelUp, int iFragment, int iGold)
    {
        ConfigCardLevelUp.DataEntry vRow = new ConfigCardLevelUp.DataEntry();
        vRow.mb_iID = iID;
        vRow.mb_iRarity = RARITY;
        vRow.mb_iLevel = iLevel;
        vRow.mb_bCanLevelUp = bCanLevelUp;
        vRow.mb_iLevelUpCostFragment = iFragment;
        vRow.mb_iLevelUpCostGold = iGold;
        ToolKitBaseDBManager.Instance.ConfigInfoCardLevelUp.mb_vDataEntryTable[iID] = vRow;
    }

    [Fact]
    public void CanCardUpgrade_WithFragmentsAndGold()
    {
        // Holding exactly 10 fragments and 100 gold is expected to give CUS_CAN_UPGRADE, so both
        // costs are met at equality.
        SetUpCard(1, NEED_FRAGMENT, NEED_GOLD);
        Assert.Equal(GameControllerHelper.CardUpgradeState.CUS_CAN_UPGRADE, GameControllerHelper.CanCardUpgrade(CARD_TYPE));
        Assert.Equal(NEED_FRAGMENT, GameControllerHelper.CardLevelUpNeedFragment(CARD_TYPE, 1));
    }

    [Fact]
    public void CanCardUpgrade_NotEnoughGold()
    {
        // With 15 fragments but 99 gold, one short of 100, only gold is lacking.
        SetUpCard(1, NEED_FRAGMENT + 5, NEED_GOLD - 1);
        Assert.Equal(GameControllerHelper.CardUpgradeState.CUS_NOT_ENOUGH_GOLD, GameControllerHelper.CanCardUpgrade(CARD_TYPE));
    }

    [Fact]
    public void CanCardUpgrade_NotEnoughFragments()
    {
        // With 9 fragments and 1000 gold the expected state is CUS_NOT_CAN_UPGRADE, the name the
        // helper gives to the fragment shortfall.
        SetUpCard(1, NEED_FRAGMENT - 1, NEED_GOLD * 10);
        Assert.Equal(GameControllerHelper.CardUpgradeState.CUS_NOT_CAN_UPGRADE, GameControllerHelper.CanCardUpgrade(CARD_TYPE));
    }

    [Fact]
    public void CanCardUpgrade_MaxLevel()
    {
        // At level 2, even with 100 fragments and 1000 gold the result is CUS_CAN_NOT, because
        // that row forbids level-up.
        SetUpCard(2, NEED_FRAGMENT * 10, NEED_GOLD * 10);
        Assert.Equal(GameControllerHelper.CardUpgradeState.CUS_CAN_NOT, GameControllerHelper.CanCardUpgrade(CARD_TYPE));
    }

    /// <summary>
    /// The card screens' attribute values: a table's "1.5" hit speed reads the same under a
    /// decimal-comma locale, and a card with no card info row of its own shows 0.
    /// </summary>
    [Fact]
    public void CardAttributesFromTables()
    {
        SetUpCard(1, 0, 0);
        ToolKitBaseDBManager vDB = ToolKitBaseDBManager.Instance;
        ConfigCardType.DataEntry vCardType = vDB.ConfigInfoCardType.GetEntryPtr(CARD_TYPE);
        vCardType.mb_iShowType = CARD_TYPE;
        vCardType.mb_iUseFunc = CARD_TYPE;
        ConfigCharFunc.DataEntry vFunc = new ConfigCharFunc.DataEntry();
        vFunc.mb_iID = CARD_TYPE;
        vFunc.mb_iTargetType = CARD_TYPE;
        vDB.ConfigInfoCharFunc.mb_vDataEntryTable.Clear();
        vDB.ConfigInfoCharFunc.mb_vDataEntryTable[vFunc.mb_iID] = vFunc;
        ConfigCharAttribute.DataEntry vAttr = new ConfigCharAttribute.DataEntry();
        vAttr.mb_iNormalDamage = 120;
        vAttr.mb_iMaxHP = 300;
        // Attribute rows are cached under a (card type, level) pair, so the test writes its row
        // straight into the cache for card 101 at level 1.
        vDB.ConfigCharAttrCache.Clear();
        vDB.ConfigCharAttrCache[new System.Collections.Generic.KeyValuePair<int, int>(CARD_TYPE, 1)] = vAttr;
        ConfigCardInfo.DataEntry vInfo = new ConfigCardInfo.DataEntry();
        vInfo.mb_iID = CARD_TYPE;
        vInfo.mb_iInfoColType1 = (int)GUIHelper.AttrType.AT_HITSPPED;
        vInfo.mb_vValue1 = "1.5";
        vDB.ConfigInfoCardInfo.mb_vDataEntryTable.Clear();
        vDB.ConfigInfoCardInfo.mb_vDataEntryTable[vInfo.mb_iID] = vInfo;

        System.Globalization.CultureInfo vCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // de-DE uses a comma as its decimal separator, so a "1.5" parsed with the thread's culture
        // would not come back as 1.5.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            // The expected 80 matches the 120 normal damage divided by the 1.5 hit speed.
            Assert.Equal(80f, ConfigHelper.GetAttrValueByLevel(GUIHelper.AttrType.AT_DPS, CARD_TYPE, 1));
            Assert.Equal(1.5f, ConfigHelper.GetAttrValueByLevel(GUIHelper.AttrType.AT_HITSPPED, CARD_TYPE, 1));
        }
        finally
        {
            // Restored in finally so that later tests on this thread run under the original
            // culture even when an assertion fails.
            System.Threading.Thread.CurrentThread.CurrentCulture = vCulture;
        }

        // With the card info table empty, card 101 has no info row, and both attributes are
        // expected to read 0.
        vDB.ConfigInfoCardInfo.mb_vDataEntryTable.Clear();
        Assert.Equal(0f, ConfigHelper.GetAttrValueByLevel(GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE, CARD_TYPE, 1));
        Assert.Equal(0f, ConfigHelper.GetAttrValueByLevel(GUIHelper.AttrType.AT_SHIELD_HP, CARD_TYPE, 1));
    }

    [Fact]
    public void ProcessllegalStr_MasksListedWord()
    {
        ToolKitBaseDBManager vDB = ToolKitBaseDBManager.Instance;
        vDB.ConfigInfoIllegalLangChinese.mb_vDataEntryTable.Clear();
        // Both word tables are cleared so that "badword" is the only listed word.
        vDB.ConfigInfoIllegalLangVietnam.mb_vDataEntryTable.Clear();
        ConfigIllegalLang_Chinese.DataEntry vWord = new ConfigIllegalLang_Chinese.DataEntry();
        vWord.mb_iID = 1;
        vWord.mb_vItem = "badword";
        vDB.ConfigInfoIllegalLangChinese.mb_vDataEntryTable[vWord.mb_iID] = vWord;

        // "BadWord" is masked as well, so the match ignores case; each seven-letter hit becomes
        // seven asterisks and the surrounding text is kept.
        string vText = "a BadWord and badword here";
        GameControllerHelper.ProcessllegalStr(ref vText);
        Assert.Equal("a ******* and ******* here", vText);

        string vClean = "nothing to hide";
        GameControllerHelper.ProcessllegalStr(ref vClean);
        Assert.Equal("nothing to hide", vClean);
    }
}
