/*
 * Collects prefab names for GUI panels and items as string constants, grouped by feature such as
 * battle, main screen, training, clan, activity and payment. Several values match literals that
 * GUICommonManager and GUIExistingGameManager pass straight to GUIFactory.AllocGUI instead of
 * using these constants, so renaming a prefab means updating both places. These are const fields,
 * so their values are compiled into the code that uses them.
 */
using UnityEngine;

public class GUIPrefabNames
{
    public const string mb_cvLoading = "GUILoading";
    /// <summary>
    /// The identifier is spelled Noraml while its value reads GUIHpBarNormal, and callers must use
    /// the identifier as it is spelled.
    /// </summary>
    public const string mb_cvHpBarNoraml = "GUIHpBarNormal";
    public const string mb_cvHpBarArenaTowers = "GUIHpBarArenaTowers";
    public const string mb_cvHpBarKingsTower = "GUIHpBarKingsTower";
    public const string mb_cvAOHeadTags = "GUIActiveObjectHeadTags";
    // Battle
    public const string mb_cvBattleBottom = "GUIBattleBottom";
    public const string mb_cvBattleTopLeft = "GUIBattleTopLeft";
    public const string mb_cvBattleTopRight = "GUIBattleTopRight";
    public const string mb_cvBattleOpening = "GUIBattleOpening";
    public const string mb_cvBattleResult = "GUIBattleResult";
    public const string mb_cvBattleSeal = "GUIBattleSeal";
    /// <summary>
    /// The dialog, bad network and warning values here equal the literals used by the lazy
    /// properties in GUICommonManager.
    /// </summary>
    public const string mb_cvLogin = "GUILogin";
    public const string mb_cvDialog = "GUIDialog";
    public const string mb_cvBadNetwork = "GUIBadNetwork";
    public const string mb_cvWarning = "GUIWarning";
    public const string mb_cvMainCenter = "GUIMainCenter";
    public const string mb_cvMainTopLeft = "GUIMainTopLeft";
    public const string mb_cvMainTopRight = "GUIMainTopRight";
    public const string mb_cvMainLeft = "GUIMainLeft";
    public const string mb_cvMainRight = "GUIMainRight";
    public const string mb_cvMainBottom = "GUIMainBottom";
    public const string mb_cvCard = "GUICard";
    public const string mb_cvShop = "GUIShop";
    public const string mb_cvDebugLine = "GUIDebugLine";
    public const string mb_cvCardItem = "GUICardItem";
    public const string mb_cvShopCardItem = "GUIShopCardItem";
    public const string mb_cvShopChestItem = "GUIShopChestItem";
    public const string mb_cvShopGoldItem = "GUIShopGoldItem";
    public const string mb_cvShopCopperItem = "GUIShopCopperItem";
    public const string mb_cvCardItemSimple = "GUICardItemSimple";
    public const string mb_cvCardInfo = "GUICardInfo";
    public const string mb_cvShopBuy = "GUIShopBuy";
    public const string mb_cvRanking = "GUIRanking";
    public const string mb_cvRankingPlayer = "GUIRankingPlayer";
    public const string mb_cvCardUpgrade = "GUICardUpgrade";
    public const string mb_cvMainMatch = "GUIMainMatch";
    public const string mb_cvBattleClock = "GUIBattleClock";
    public const string mb_cvBattleFoodCost = "GUIBattleFoodCost";
    public const string mb_cvBattleCenter = "GUIBattleCenter";
    public const string mb_cvBattlePreBorn = "GUIBattlePreBorn";
    public const string mb_cvBattleRight = "GUIBattleRight";
    /// <summary>
    /// The chest dialog, player upgrade, chest open, get chest and flying icon values are also
    /// written as literals in GUICommonManager.
    /// </summary>
    public const string mb_cvChestDialog = "GUIChestDialog";
    public const string mb_cvPlayerUpgrade = "GUIPlayerUpgrade";
    public const string mb_cvArenaList = "GUIArenaList";
    public const string mb_cvChestOpen = "GUIChestOpen";
    public const string mb_cvActivityLog = "GUIActivityLog";
    public const string mb_cvBattleReplayLeft = "GUIBattleReplayLeft";
    // 训练模式
    public const string mb_cvTrainingDialog = "GUITrainingDialog";
    public const string mb_cvBattleChat = "GUIBattleChat";
    public const string mb_cvFirstTutorial = "GUIFirstTutorial";
    public const string mb_cvAttackAreaTutorial = "GUIAttackAreaTutorial";
    public const string mb_cvAttackTutorial = "GUIAttackTutorial";
    public const string mb_cvQuickTipTutorial = "GUIQuickTipTutorial";
    public const string mb_cvCardLevelUpTutorial = "GUICardLevelUpTutorial";
    public const string mb_cvMainTop = "GUIMainTop";

    public const string mb_cvRenameDialog = "GUIRenameDialog";
    public const string mb_cvGetChest = "GUIGetChest";
    public const string mb_cvFlyingIcon = "GUIFlyingIcon";
    public const string mb_cvProfile = "GUIProfile";
    public const string mb_cvSetting = "GUISetting";
    public const string mb_cvTournament = "GUITournament";

    //任务
    public const string mb_cvTask = "GUIQuest";

    //战斗结果
    public const string mb_cvBattleScore = "GUIBattleScore";

    //——————上次战斗
    public const string mb_cvExistingGame = "GUIExistingGame";

    // 好友系统 - 团队系统
    public const string mb_cvClanNotJoined = "GUIClanNotJoined";
    public const string mb_cvClanInfo = "GUIClanInfo";
    public const string mb_cvClanJoined = "GUIClanJoined";
    public const string mb_cvClanScrollingRequest = "GUIClanScrollingRequest";
    public const string mb_cvClanScrollingApply = "GUIClanScrollingApply";
    public const string mb_cvClanScrollingRecord = "GUIClanScrollingRecord";
    public const string mb_cvClanScrollingChat = "GUIClanScrollingChat";
    public const string mb_cvClanScrollingInfo = "GUIClanScrollingInfo";
    /// <summary>
    /// Unlike its neighbours, this identifier keeps a GUI prefix, as do the select location, select
    /// flag and notify identifiers further down.
    /// </summary>
    public const string mb_cvGUIClanScrollingFB = "GUIClanScrollingFB";
    public const string mb_cvClanScrollingFBRecord = "GUIClanScrollingFBRecord";
    // 碎片相关
    public const string mb_cvClanRequestCard = "GUIClanRequestCard";
    public const string mb_cvClanFriendlyBattleDialog = "GUIClanFriendlyBattleDialog"; 
    public const string mb_cvClanApply = "GUIClanApply";
    /// <summary>
    /// The value drops the Clan part that the identifier has.
    /// </summary>
    public const string mb_cvClanCardItemRequest = "GUICardItemRequest";
    // 团队设置
    public const string mb_cvClanSetting = "GUIClanSetting";
    public const string mb_cvClanSelectLocationItem = "GUIClanSelectLocationItem";
    public const string mb_cvClanSelectFlagItem = "GUIClanSelectFlagItem";
    public const string mb_cvGUIClanSelectLocation = "GUIClanSelectLocation";
    public const string mb_cvGUIClanSelectFlag = "GUIClanSelectFlag";
    public const string mb_cvGUIClanNotify = "GUIClanNotify";
    // item详细提示
    public const string mb_cvStuffTip = "GUIStuffTip";
    public const string mb_cvNotify = "GUINotify";
    public const string mb_cvClanFBResult = "GUIClanFBResult";
    public const string mb_cvFacebook = "GUIFacebook";
    /// <summary>
    /// The value reads FirstCharge, not FirstRecharge as in the identifier.
    /// </summary>
    public const string mb_cvFirstRecharge = "GUIFirstCharge";
    public const string mb_cvActivity = "GUIActivity";
    public const string mb_cvActivityTab = "GUIActivityTab";
    public const string mb_cvActivityPage = "GUIActivityPage";
    public const string mb_cvActivityPageItem = "GUIActivityPageItem";
    public const string mb_cvGift = "GUIGift";
    public const string mb_cvSignIn = "GUISignIn";
    public const string mb_cvSignInItem = "GUISignInItem";
    public const string mb_cvGetReward = "GUIGetReward";

    /// <summary>
    /// The lamp identifier maps to the GUIScrollText prefab, which GUICommonManager.Lamp also loads
    /// by that literal.
    /// </summary>
    public const string mb_cvLamp = "GUIScrollText";
    /// <summary>
    /// This is the same string the BuyEnergy property allocates.
    /// </summary>
    public const string mb_cvBuyEnergy = "GUIBuyEnergy";

    public const string mb_cvINDRecharge = "GUIINDRecharge";
    public const string mb_cvPayWayChoice = "GUIPayWayChoice";

}
