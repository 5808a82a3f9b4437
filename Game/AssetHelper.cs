/*
 * Keeps the client's copy of one player's state in nested classes of AssetHelper: currency,
 * profile, shops, cards and decks, battle records, training, energy, rankings, tournament, tasks,
 * mail, clan, activities and sign-in. Most of these classes hold public fields that other code
 * fills, plus a Reuse method that clears or defaults them, and lookup helpers that scan a list and
 * return null when nothing matches. Some also derive UI flags from their data: CardAsset and
 * TaskAsset rebuild lists in RefreshFlag, and MailAsset sets new-mail and attachment flags in
 * UpdateMailAsset. ActivityAsset turns server activity configs and progress records into per-step
 * ActivityPartAsset entries. Activity sorting and claim checks read the player's activity asset
 * through ControlCenter and the viewed-state through UserInfo, so their results depend on that
 * shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Protocol;

/// <summary>
/// Groups the asset classes, enums and shared constants; the nested classes refer to one another
/// through this name, as in AssetHelper.MAX_TRAINING_PROGRESS.
/// </summary>
public class AssetHelper {
    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CurrencyEnum
    {
        /// <summary>
        /// The later members are aliases: CE_MONEY, CE_GOLD and AHC_GOLD have the value of MONEY,
        /// and AHC_IRON has the value of DIAMOND, so they are the same dictionary key in CashAsset.
        /// Adding cash under CE_GOLD and reading it under MONEY returns the same amount.
        /// </summary>
        MONEY   =   1 ,
        DIAMOND =   2 ,
        CE_MONEY    = MONEY,
        CE_GOLD     = MONEY,
        AHC_GOLD    = MONEY,
        AHC_IRON    = DIAMOND
    }

    /// <summary>
    /// 玩家货币
    /// </summary>
    public class CashAsset{
        /// <summary>
        /// Maps currency to amount; a currency that has never been set has no key at all rather
        /// than a zero entry.
        /// </summary>
        public Dictionary<CurrencyEnum, ulong> mb_vCash = new Dictionary<CurrencyEnum, ulong>();

        public void ReuseCashAsset() {
            mb_vCash.Clear();
        }

        /// <summary>
        /// Returns 0 for a currency with no entry, so callers can't tell "never received" apart
        /// from "zero balance".
        /// </summary>
        public ulong GetCash(CurrencyEnum eCurrencyEnum) {
            if (mb_vCash.ContainsKey(eCurrencyEnum))
                return mb_vCash[eCurrencyEnum];

            return 0;
        }
    }
    /// <summary>
    /// ABE战玩家信息
    /// </summary>
    public class PlayerProfileAsset {
        /// <summary>
        /// The whole profile message is kept so its Profile can be handed on as received;
        /// ReuseProfileAsset replaces Profile rather than clearing the message.
        /// </summary>
        public MSG_S2C_PlayerProfile_PB mb_vPlayerProfile = new MSG_S2C_PlayerProfile_PB();

        public void ReuseProfileAsset() {
            // A fresh Profile object is created first, so any reference to the previous Profile
            // held elsewhere keeps the old values; the assignments after this reset the new object
            // field by field.
            mb_vPlayerProfile.Profile = new ST_PlayerProfile_PB();
            mb_vPlayerProfile.Profile.UID = 0;
            mb_vPlayerProfile.Profile.Name = string.Empty;
            mb_vPlayerProfile.Profile.ArenaLevel = 0;
            mb_vPlayerProfile.Profile.Honor = 0;
            mb_vPlayerProfile.Profile.Level = 0;
            mb_vPlayerProfile.Profile.AllianceIcon = 0;
            mb_vPlayerProfile.Profile.AllianceID = 0;
            mb_vPlayerProfile.Profile.AllianceName = string.Empty;
            mb_vPlayerProfile.Profile.AlliancePosition = 3;              // 初始为无军团


            mb_vPlayerProfile.Profile.WinCount = 0;
            mb_vPlayerProfile.Profile.ThreeCrownWin = 0;
            mb_vPlayerProfile.Profile.OwnCard = 0;
            mb_vPlayerProfile.Profile.HistoryMaxHonor = 0;
            mb_vPlayerProfile.Profile.DonateCount = 0;
            mb_vPlayerProfile.Profile.FavCard = 0;
            // Runs on the newly created Profile, so this list is empty unless the constructor
            // pre-fills it.
            mb_vPlayerProfile.Profile.BattleCardList.Clear();
        }
    }
    /// <summary>
    /// 商店数据
    /// </summary>
    public class ShopAsset{
        /// <summary>
        /// LeftTime and List come from the server card-sell message; mb_lRefreshTime is kept
        /// alongside it and is zeroed with it in ReuseCardAsset.
        /// </summary>
        public ST_CardSell_PB mb_vCardSell = new ST_CardSell_PB();
        public long mb_lRefreshTime = 0;

        public void ReuseCardAsset() {
            mb_lRefreshTime = 0 ;
            mb_vCardSell.LeftTime = 0;
            mb_vCardSell.List.Clear();
        }

        /// <summary>
        /// Linear scan by CardID; the first matching entry is returned, and null if the card is not
        /// on sale.
        /// </summary>
        public ST_CardSellEntry_PB GetCardAssetEntry(int iCardID) {
            foreach (ST_CardSellEntry_PB vCardSellEntry in mb_vCardSell.List) {
                if (vCardSellEntry.CardID == iCardID)
                    return vCardSellEntry;
            }

            return null;
        }
    }
    /// <summary>
    /// Holds the chest and gold shop lists; resetting clears both lists but keeps the two message
    /// objects.
    /// </summary>
    public class ShopUnifiedAsset{
        public ST_ChestSell_PB mb_vChestSell = new ST_ChestSell_PB();
        public ST_GoldSell_PB mb_vGoldSell = new ST_GoldSell_PB();

        public void ReuseShopUnifiedAsset() {
            mb_vChestSell.List.Clear();
            mb_vGoldSell.List.Clear();
        }
    }
    /// <summary>
    /// 卡牌数据
    /// </summary>
    public class CardAsset{
        /// <summary>
        /// Keyed by card type; holds every card that can be shown, owned or not, and the entry's
        /// CardState tells them apart (1 counts as owned in GetOwnCount).
        /// </summary>
        public Dictionary<int, ST_CardAssetEntry_PB> mb_vCard = new Dictionary<int, ST_CardAssetEntry_PB>();
        /// <summary>
        /// Deck index to list of card types in that deck. Several methods index it directly and
        /// assume the keys are the indices 0 to Count-1.
        /// </summary>
        public Dictionary<int, List<int>> mb_vBattleDeck = new Dictionary<int, List<int>>();
        public int mb_iCurBattleDeck = 0;
        public bool mb_bTutorialFlag = false;
        public List<int> mb_vCanLevelUpCard = new List<int>();                                                 //! 可升级的卡牌

        public List<int> mb_vNewCard = new List<int>();                                                        //! 新获得的卡牌

        /// <summary>
        /// After clearing, the dictionary is refilled from ConfigHelper.GetAllShowCard, so a reset
        /// player still sees every showable card. mb_vCanLevelUpCard and mb_vNewCard are not
        /// cleared here; RefreshFlag rebuilds them.
        /// </summary>
        public void ReuseCardAsset() {
            this.mb_vCard.Clear();
            this.mb_iCurBattleDeck = 0;
            this.mb_vBattleDeck.Clear();
            this.mb_bTutorialFlag = false;
            // Dictionary.Add throws ArgumentException if two entries in this list share a
            // CardType.
            List<ST_CardAssetEntry_PB> vCardAssetEntry = ConfigHelper.GetAllShowCard();
            for (int id = 0; id< vCardAssetEntry.Count; id++) {
                this.mb_vCard.Add(vCardAssetEntry[id].CardType, vCardAssetEntry[id]);
            }            
        }
        /// <summary>
        /// Returns false for an index at or past the number of decks. A negative index, or a gap in
        /// the keys below Count, makes the lookup below throw KeyNotFoundException.
        /// </summary>
        public bool IsOnBattleDeck(int iCardType, int iBattleDeckIndex) {
            if (iBattleDeckIndex >= mb_vBattleDeck.Count)
                return false;

            // Linear scan of the deck's card types; true at the first match.
            foreach (int iBattleCardTypeID in mb_vBattleDeck[iBattleDeckIndex]) {
                if (iCardType == iBattleCardTypeID)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Example: for a type not yet in mb_vCard, adding 5 fragments creates an owned card (state
        /// 1, level 1) with 5 fragments and the current time as RecvTime. For an existing card in
        /// state 2 with 10 fragments, adding 5 sets state 1 and fragments to 15.
        /// </summary>
        public void AddCardFragment(int iCardType, int iFragmentCount) {
            if (this.mb_vCard.ContainsKey(iCardType) == false) {
                ST_CardAssetEntry_PB vCardAssetEntry = new ST_CardAssetEntry_PB();
                vCardAssetEntry.CardFragment = iFragmentCount;
                vCardAssetEntry.CardLevel = 1;
                vCardAssetEntry.CardState = 1;
                vCardAssetEntry.CardType = iCardType;
                vCardAssetEntry.RecvTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
                this.mb_vCard[iCardType] = vCardAssetEntry;
            }
            else {
                // State 2 is switched to the owned state 1 as soon as any fragments arrive,
                // whatever the count.
                if (this.mb_vCard[iCardType].CardState == 2)                // Card 锁定时碎片满足解锁，
                    this.mb_vCard[iCardType].CardState = 1;

                this.mb_vCard[iCardType].CardFragment += iFragmentCount;
            }
        }

        /// <summary>
        /// Scans the values and compares each entry's own CardType, so a match depends on the entry
        /// field rather than the dictionary key; returns null when none matches.
        /// </summary>
        public ST_CardAssetEntry_PB GetCardAssetEntry(int iCardType) {
            foreach (ST_CardAssetEntry_PB vCardEntry in this.mb_vCard.Values) {
                if (vCardEntry.CardType == iCardType)
                    return vCardEntry;
            }

            return null;
        }

        /// <summary>
        /// Throws KeyNotFoundException if the deck index has no entry.
        /// </summary>
        public int GetBattleCount(int iBattleDeckIndex) {
            return this.mb_vBattleDeck[iBattleDeckIndex].Count;
        }
        //! 全部的卡牌数量，包括 未解锁的 和拥有的
        public int GetAllCardCount() {
            return this.mb_vCard.Count;
        }
        //! 拥有的卡的总数
        public int GetOwnCount() {
            // Counts only entries whose CardState is 1; GetAllCardCount counts every entry.
            int iOwnCount = 0;
            foreach(ST_CardAssetEntry_PB vCardEntry in this.mb_vCard.Values){
                if(vCardEntry.CardState == 1)
                    iOwnCount ++;
            }

            return iOwnCount;
        }

        /// <summary>
        /// Builds a new list in deck order from the current deck's card types. It throws
        /// KeyNotFoundException if mb_iCurBattleDeck has no deck, or if a card type in the deck is
        /// missing from mb_vCard.
        /// </summary>
        public List<ST_CardAssetEntry_PB> GetBattleCardList() { 
            List<ST_CardAssetEntry_PB> vCardList = new List<ST_CardAssetEntry_PB>();

            List<int> vCurBattleDeck = this.mb_vBattleDeck[this.mb_iCurBattleDeck];
            for (int i = 0; i < vCurBattleDeck.Count; ++ i) {
                ST_CardAssetEntry_PB vEntry = this.mb_vCard[vCurBattleDeck[i]];
                vCardList.Add(vEntry);
            }

            return vCardList;
        }
        
        /// <summary>
        /// Rebuilds the upgradable and new-card lists from scratch and clears the tutorial flag, so
        /// after the call they reflect only the current card data. Call it again after cards or
        /// fragments change.
        /// </summary>
        public void RefreshFlag() {
            this.mb_vCanLevelUpCard.Clear();
            this.mb_vNewCard.Clear();
            this.mb_bTutorialFlag = false;

            // Cards whose state is not 1, such as locked ones, are skipped, so they never show as
            // upgradable or new.
            foreach (ST_CardAssetEntry_PB vCardEntry in this.mb_vCard.Values) {
                if (vCardEntry.CardState != 1)
                    continue;

                // The upgrade check goes through GameControllerHelper by card type, not through
                // this entry, so it must agree with the data in mb_vCard.
                bool bCanUpgrade = GameControllerHelper.CanCardUpgrade(vCardEntry.CardType) == GameControllerHelper.CardUpgradeState.CUS_CAN_UPGRADE;
                if (bCanUpgrade == true) {
                    this.RefreshTutorialFlag(vCardEntry);
                    this.mb_vCanLevelUpCard.Add(vCardEntry.CardType);
                }

                // NewCard comes from the entry data; this method only collects it and never clears
                // it.
                if (vCardEntry.NewCard)
                    this.mb_vNewCard.Add(vCardEntry.CardType);
            }            
        }

        /// <summary>
        /// Sets mb_bTutorialFlag only when this card is CARD_TYPE_ZHANG_LIAO at level 1 and sits in
        /// the first slot of deck 0. Deck 0 is read whatever mb_iCurBattleDeck is, and the lookup
        /// throws if deck 0 is absent.
        /// </summary>
        public void RefreshTutorialFlag(ST_CardAssetEntry_PB vEntry) {
            if (vEntry.CardType == AssetHelper.CARD_TYPE_ZHANG_LIAO) {
                // Indexing slot 0 below throws if deck 0 is empty; the card-type check comes
                // first, so this only runs for that one card type.
                List<int> vCurBattleDeck = this.mb_vBattleDeck[0];
                if (vEntry.CardLevel == 1 && vCurBattleDeck[0] == AssetHelper.CARD_TYPE_ZHANG_LIAO) {
                    this.mb_bTutorialFlag = true;
                }
            }    
        }
    }
    /// <summary>
    /// AE战
    /// </summary>
    public class BattleAsset{
        /// <summary>
        /// Plain counters; ReuseBattleAsset zeroes all six.
        /// </summary>
        public int mb_iWinCount = 0;
        public int mb_iThreeCrownWinCount = 0;
        public int mb_iHighestHonorCount = 0;
        public int mb_iCurHonorCount = 0;
        public int mb_iCurFavoriteCard = 0;
        public int mb_iArenaLevel = 0;

        public void ReuseBattleAsset() {
            mb_iWinCount = 0;
            mb_iThreeCrownWinCount = 0;
            mb_iHighestHonorCount = 0;
            mb_iCurHonorCount = 0;
            mb_iCurFavoriteCard = 0;
            mb_iArenaLevel = 0;
        }
    }

    public class ChestAsset{
        public List<ST_ChestEntry_PB> mb_vChestList = new List<ST_ChestEntry_PB>();
        /// <summary>
        /// True again after every ReuseChestAsset, so code that checks it can tell the first fill
        /// after a reset from later ones.
        /// </summary>
        public bool mb_bFirstLoad = true;

        public void ReuseChestAsset() {
            mb_vChestList.Clear();
            mb_bFirstLoad = true;
        }
    }

    /*
     * 战斗记录
     */
    public class BattleRecordAsset {
        public List<ST_Record_PB> mb_vRecordList = new List<ST_Record_PB>();
        public List<ST_Record_PB> mb_vTVRecordList = new List<ST_Record_PB>();
        public List<ST_Record_PB> mb_vFriendRecordList = new List<ST_Record_PB>();

        public void ReuseBattleRecordAsset() {
            this.mb_vRecordList.Clear();
            this.mb_vTVRecordList.Clear();
        }

        /// <summary>
        /// Searches the normal, TV and friend lists in that order and keeps the last match, so a
        /// friend-list record wins over a TV record, which wins over a normal one with the same ID.
        /// The found record is returned as a deep copy made with BinaryFormatter, so changes to the
        /// result don't reach the stored lists. Returns null when no list holds the ID.
        /// </summary>
        public ST_Record_PB FindRecord(int iRecordID) {

            ST_Record_PB B_Record = null;
            // No loop breaks early; every entry in all three lists is scanned even after a match.
            for (int i = 0; i < mb_vRecordList.Count; i++)
            {
                if (mb_vRecordList[i].RecordID == iRecordID)
                {
                    B_Record = mb_vRecordList[i];
                }
            }
            for (int i = 0; i < mb_vTVRecordList.Count; i++)
            {
                if (mb_vTVRecordList[i].RecordID == iRecordID)
                {
                    B_Record = mb_vTVRecordList[i];
                }
            }
            for (int i = 0; i < mb_vFriendRecordList.Count; i++)
            {
                if (mb_vFriendRecordList[i].RecordID == iRecordID)
                {
                    B_Record = mb_vFriendRecordList[i];
                }
            }
            // Deep Clone B_Record

            if (B_Record != null)
            {
                 
                ST_Record_PB result;
                // BinaryFormatter needs ST_Record_PB and everything it references to be marked
                // serializable, or Serialize throws SerializationException.
                IFormatter IF = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    IF.Serialize(stream, B_Record);

                    // The stream is rewound to the start so Deserialize reads back the bytes just
                    // written.
                    stream.Seek(0, SeekOrigin.Begin);
                    result = (ST_Record_PB)IF.Deserialize(stream);
                }

                return result;
            }
            else
            {
                return null;
            }
        }
    }
    /*
     * 军团
     */
    public class AllianceAsset{
        public int mb_iAllianceID = 0;
        public string mb_vAllianceName;

        public void ReuseAllianceAsset() {
            mb_iAllianceID = 0;
            mb_vAllianceName = string.Empty;
        }
    }
    /*
     * 教学
     */
    public static readonly int MAX_TRAINING_PROGRESS = 7;
    /// <summary>
    /// MAX_TRAINING_PROGRESS above is the progress value at which DuringTutorialTraining turns
    /// false; TRAINING_PROGRESS_NAME below marks the step after naming.
    /// </summary>
    public static readonly int MAX_TRAINING_TUTORIAL = 2;
    //教学的引导进度（命名界面之后）
    public static readonly int TRAINING_PROGRESS_NAME = 6;

    // 张辽ID
    public static readonly int CARD_TYPE_ZHANG_LIAO = 102 ;
    public class TrainingAsset {
        public int mb_iTrainingProgress = 0;
        public bool mb_bFinishRename = false;

        public void ReuseTrainingAsset() {
            this.mb_iTrainingProgress = 0;
            this.mb_bFinishRename = false;
        }

        /// <summary>
        /// True only before any training progress has been recorded, and again after
        /// ReuseTrainingAsset.
        /// </summary>
        public bool FirstTraining() {
            return this.mb_iTrainingProgress == 0;
        }

        /// <summary>
        /// Example: progress 6 (TRAINING_PROGRESS_NAME) is still in the tutorial, while 7 or more
        /// is not.
        /// </summary>
        public bool DuringTutorialTraining() {
            return this.mb_iTrainingProgress < AssetHelper.MAX_TRAINING_PROGRESS;
        }
    }

    public class BuyAsset {
        public int mb_iEnergyRemainCount = 0;

        public void Reuse() {
            this.mb_iEnergyRemainCount = 0;
        }
    }

    /*
     * 军令 
     */
    public class EnergyAsset {
        /// <summary>
        /// ReuseTrainingAsset here resets these three energy fields to 0.
        /// </summary>
        public int mb_iCurEnergy = 0;
        public int mb_iMaxEnergy = 0;
        public int mb_iEndTime = 0;

        public void ReuseTrainingAsset() {
            mb_iCurEnergy = 0;
            mb_iMaxEnergy = 0;
            mb_iEndTime = 0;
        }
    }

    /*
     * 荣耀排行榜
     */
    public class HonorRankingAsset {
        /// <summary>
        /// The world and local rankings are kept separately; each has its own reset and sort so one
        /// can be refreshed without touching the other.
        /// </summary>
        public List<ST_HonorRankEntry_PB> mb_vWorldHonorRank = new List<ST_HonorRankEntry_PB>();
        public List<ST_HonorRankEntry_PB> mb_vLocalHonorRank = new List<ST_HonorRankEntry_PB>(); 

        public void ReuseAllHonorRankingAsset() {
            this.ReuseWorldHonorRankingAsset();
            this.ReuseLocalHonorRankingAsset();
        }

        public void ReuseWorldHonorRankingAsset() {
            this.mb_vWorldHonorRank.Clear();
        }

        /// <summary>
        /// Sorts ascending by Rank, so rank 1 comes first. List.Sort is not stable, so entries with
        /// equal Rank may swap.
        /// </summary>
        public void SortWorldHonorRankingAsset() {
            this.mb_vWorldHonorRank.Sort(delegate(ST_HonorRankEntry_PB a, ST_HonorRankEntry_PB b) {
                return a.Rank.CompareTo(b.Rank);
            });
        }

        public void ReuseLocalHonorRankingAsset() {
            this.mb_vLocalHonorRank.Clear();
        }

        public void SortLocalHonorRankingAsset() {
            this.mb_vLocalHonorRank.Sort(delegate(ST_HonorRankEntry_PB a, ST_HonorRankEntry_PB b) {
                return a.Rank.CompareTo(b.Rank);
            });
        }

        /// <summary>
        /// Linear scan by UID; returns the first match or null. GetWorldHonorAssetEntry below works
        /// the same way on the world list.
        /// </summary>
        public ST_HonorRankEntry_PB GetLocalHonorAssetEntry(int iUID) {
            foreach (ST_HonorRankEntry_PB vEntry in mb_vLocalHonorRank) {
                if (vEntry.UID == iUID)
                    return vEntry;
            }

            return null;
        }

        public ST_HonorRankEntry_PB GetWorldHonorAssetEntry(int iUID) {
            foreach (ST_HonorRankEntry_PB vEntry in mb_vWorldHonorRank) {
                if (vEntry.UID == iUID)
                    return vEntry;
            }

            return null;
        }
    }

    /*
     * 锦标赛
     */
    public enum TournamentType {
        TT_JUNIOR = 0,          // 初级锦标赛
        TT_MIDDLE = 1,          // 中级锦标赛
        TT_SENIOR = 2,          // 高级锦标赛
    };

    public enum TournamentState {
        TS_NONE = 0,            // 无锦标赛
        TS_CLOSE = 1,           // 锦标赛未开启
        TS_OPEN = 2,            // 锦标赛开启
    };

    public enum TournamentPlayerState {
        TPS_NONE = 0,           // 末开始，无状态
        TPS_PREPARE = 1,        // 初始准备阶段
        TPS_CREATE_OPP = 2,     // 准备创建对手，弹出模态对话框
        TPS_PRE_BATTLE = 3,     // 创建对手完成，创建对手动画播放后，可以点击后进入战斗
        TPS_WAIT_BATTLE = 4,     // 等待服务器回传战斗结果
        TPS_BATTLE = 5,         // 战斗中
        TPS_END = 6,            // 战斗结束给出奖励与荣誉进度的动画，动画播放结束后可点击
        TPS_FINISH = 7,         // 阶段完成，当前没有对战
    };

    public class TournamentAsset {
        public int mb_iBasicInfoUpdateTime = 0;
        public int mb_iDetailInfoUpdateTime = 0;

        /// <summary>
        /// Both infos stay null until ReuseTournamentAsset runs or other code assigns them, so
        /// reading their fields before that throws.
        /// </summary>
        public ST_TournamentBasicInfo_PB mb_vBasicInfo = null;
        public ST_TournamentDetailInfo_PB mb_vDetailInfo = null;

        /// <summary>
        /// Replaces both infos with new empty objects instead of clearing them, and zeroes the
        /// update times.
        /// </summary>
        public void ReuseTournamentAsset() {
            this.mb_vBasicInfo = new ST_TournamentBasicInfo_PB();
            this.mb_vDetailInfo = new ST_TournamentDetailInfo_PB();

            this.mb_iBasicInfoUpdateTime = 0;
            this.mb_iDetailInfoUpdateTime = 0;
        }
    }

    /*
     * 任务
     */
    public class TaskAsset {
        public List<ST_TaskAssetEntry_PB> mb_vTaskList = new List<ST_TaskAssetEntry_PB>();
        /// <summary>
        /// Task IDs whose reward is ready; RefreshFlag rebuilds it. ReuseTaskAsset does not clear
        /// it.
        /// </summary>
        public List<int> mb_vWaitingChests = new List<int>();

        public const int FBShareTaskType = 3;
        public const int FBInviteTaskType = 4;

        public void ReuseTaskAsset() {
            this.mb_vTaskList.Clear();
        }

        public ST_TaskAssetEntry_PB GetTaskAssetEntry(int iTaskID) {
            foreach (ST_TaskAssetEntry_PB vEntry in mb_vTaskList) {
                if (vEntry.TaskID == iTaskID)
                    return vEntry;
            }

            return null;
        }

        /// <summary>
        /// A task is listed when its state is 0, it has a config entry, and its condition count has
        /// reached the configured count. Example: CurConditionCount 5 against mb_iConditionCount 5
        /// is listed; 4 is not.
        /// </summary>
        public void RefreshFlag() {
            this.mb_vWaitingChests.Clear();

            foreach (ST_TaskAssetEntry_PB vEntry in mb_vTaskList) {
                // ContainsID is checked first so GetEntryPtr is only called for task IDs the
                // config table knows.
                if (vEntry.TaskState == 0 && ToolKitBaseDBManager.Instance.ConfigInfoTaskList.ContainsID(vEntry.TaskID)) {                    
                    ConfigTaskList.DataEntry vTaskCfg = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(vEntry.TaskID);
                    if (vEntry.CurConditionCount >= vTaskCfg.mb_iConditionCount)
                        mb_vWaitingChests.Add(vEntry.TaskID);
                }
            }
        }
    }    

    /*
     * 邮件
     */
    public enum MailType {
        MT_NOTICE = 0,
        MT_SYSTEM = 1,
        MT_CLAN = 2,
    };

    public enum StuffType {
        ST_CASH = 1,
        ST_CARD = 2,
        ST_CHEST = 3,
    };

    public class MailAsset {
        public bool mb_bNewTimeStamp = false;
        public bool mb_bContent = false;
        public int mb_iMaxMailTimeStamp = 0;        

        public List<ST_MailAssetEntry_PB> mb_vMailList = new List<ST_MailAssetEntry_PB>();

        /// <summary>
        /// True when either a new mail age was seen or a non-notice mail carries attachments.
        /// </summary>
        public bool Sign {
            get { return this.mb_bNewTimeStamp || mb_bContent; }
        }

        /// <summary>
        /// Only acts while the new-timestamp flag is set. It clears the flag and stores the max
        /// value plus 5 in UserInfo, so the next UpdateMailAsset compares against that larger
        /// stored number.
        /// </summary>
        public void CleanMailTimeStamp() {
            if (this.mb_bNewTimeStamp == true) {
                this.mb_bNewTimeStamp = false;                
                // The value is kept as a string; UpdateMailAsset reads it back with Int32.Parse.
                UserInfo.Instance.MailTimeStamp = (this.mb_iMaxMailTimeStamp + 5).ToString();
                UserInfo.Instance.SaveInfo();
            }
        }

        /// <summary>
        /// Orders by MailType ascending, so notices (0) come before system (1) and clan (2) mails.
        /// Order within one type is not preserved by List.Sort.
        /// </summary>
        public void SortMail() {
            mb_vMailList.Sort(delegate(ST_MailAssetEntry_PB a, ST_MailAssetEntry_PB b) {
                return a.MailType.CompareTo(b.MailType);
            });
        }

        public void ReuseMailAsset() {
            this.mb_vMailList.Clear();
            this.mb_bNewTimeStamp = false;
            this.mb_bContent = false;
        }

        /// <summary>
        /// Rebuilds the mail list from the server message and recomputes both flags. For each kept
        /// mail, its age is current time minus SendTime, and the largest age is compared with the
        /// stored value. Example: at time 1000, send times 900 and 400 give ages 100 and 600. With
        /// 500 stored, 600 is larger, so the flag is set and 600 is stored.
        /// </summary>
        public void UpdateMailAsset(MSG_S2C_MailAsset_PB vMail) {
            bool bHasContent = true;

            int iCurrentSec = ToolKitBaseTimeManager.Instance.GetCurrentSec();
            
            int iMaxTimeStamp = 0;

            // Loads the saved value before the loop. When nothing is saved, the field keeps
            // whatever it held from earlier calls.
            if (UserInfo.Instance.MailTimeStamp != string.Empty) {
                this.mb_iMaxMailTimeStamp = Int32.Parse(UserInfo.Instance.MailTimeStamp);
            }

            this.mb_bContent = false;
            this.mb_bNewTimeStamp = false;

            // Builds the bracketed local-language tag, for example "[" + lang + "]", which notice
            // titles are matched against and stripped of.
            String sLang = "["+ControlCenter.mb_sLocalLang+"]";
            mb_vMailList.Clear();
            for (int i = 0; i < vMail.EntryList.Count; ++i) {
                ST_MailAssetEntry_PB vEntry = vMail.EntryList[i];
                
                switch (vEntry.MailType) {
                    // Notices whose title lacks the local tag are dropped entirely. Those kept
                    // never set mb_bContent, whatever attachments they have.
                    case (int)MailType.MT_NOTICE://系统公告放在邮件界面开头提示，不占用邮件数目
                       
                        // Contains and Replace are ordinal and case-sensitive, so the tag must
                        // match exactly.
                        if (vEntry.Title.Contains(sLang))
                        {
                            //语言都写在一起，客户端只需自己语言版本的
                            vEntry.Title = vEntry.Title.Replace(sLang, string.Empty);
                           

                            // The title was already rewritten on the message entry itself, so the
                            // same entry object in vMail no longer has the tag.
                            mb_vMailList.Add(vEntry);

                            // Ages from notices also count toward the new-mail check.
                            int iMailTimeStamp = iCurrentSec - vEntry.SendTime;
                            if (iMailTimeStamp > iMaxTimeStamp) {
                                iMaxTimeStamp = iMailTimeStamp;
                            }
                        }
                        break;
                    default:
                       
                        mb_vMailList.Add(vEntry);

                        // Any non-notice mail with at least one attachment sets mb_bContent; it
                        // was reset to false before the loop.
                        if (vEntry.Accessory.Count > 0) {
                            this.mb_bContent |= bHasContent;
                        }

                        int iMailTimeStamp2 = iCurrentSec - vEntry.SendTime;
                        if (iMailTimeStamp2 > iMaxTimeStamp) {
                            iMaxTimeStamp = iMailTimeStamp2;
                        }

                        break;
                }
            }

            // Strictly greater: an equal age does not raise the flag.
            if (iMaxTimeStamp > this.mb_iMaxMailTimeStamp) {
                this.mb_bNewTimeStamp = true;
                this.mb_iMaxMailTimeStamp = iMaxTimeStamp;
            }

            this.SortMail();
        }
    }

    /*
     * 军团
     */
    public class ClanAsset {
        public bool mb_vUserHaveClanAsset = false;
        public ST_ClanDetailInfo_PB mb_vUserClanAsset = null;
        public List<ST_ClanCommonInfo_PB> mb_vClanList = new List<ST_ClanCommonInfo_PB>();
        public List<ST_ClanCommonInfo_PB> mb_vSearchClanList = new List<ST_ClanCommonInfo_PB>();
        public int mb_vClanLogRefreshLocalTimeStamp = 0;
        public int mb_iUserClanOnlineNumber;

        public ST_ClanDetailInfo_PB mb_vClanDetailInfo = new ST_ClanDetailInfo_PB();
        public MSG_S2C_ClanLogAsset mb_vClanLogAsset = new MSG_S2C_ClanLogAsset();

        public List<ST_ClanDetailInfo_PB> mb_vClanLocalRankAsset = new List<ST_ClanDetailInfo_PB>();
        public List<ST_ClanDetailInfo_PB> mb_vClanGlobalRankAsset = new List<ST_ClanDetailInfo_PB>();

        /// <summary>
        /// Field separator for the packed clan event parameter strings parsed below.
        /// </summary>
        private char[] separator = new char[] { '|' };

        /// <summary>
        /// Sorts by CommonInfo.Honor descending, highest honor first, because b is compared to a.
        /// SortGlobalClanRankingAsset does the same for the global list.
        /// </summary>
        public void SortLocalClanRankingAsset() {
            this.mb_vClanLocalRankAsset.Sort(delegate(ST_ClanDetailInfo_PB a, ST_ClanDetailInfo_PB b) {
                return b.CommonInfo.Honor.CompareTo(a.CommonInfo.Honor);
            });
        }

        public void SortGlobalClanRankingAsset() {
            this.mb_vClanGlobalRankAsset.Sort(delegate(ST_ClanDetailInfo_PB a, ST_ClanDetailInfo_PB b) {
                return b.CommonInfo.Honor.CompareTo(a.CommonInfo.Honor);
            });
        }

        public void ClearUserClanAsset() {
            this.mb_vUserHaveClanAsset = false;
            this.mb_vUserClanAsset = null;
        }

        public void ReuseClanAsset() {
            this.mb_vClanList.Clear();
            this.mb_vSearchClanList.Clear();

            this.mb_vClanDetailInfo.EventList.Clear();
            this.mb_vClanDetailInfo.MemberList.Clear();
        }

        /// <summary>
        /// Removes only the first entry with this ID from each of the two lists; the break keeps
        /// indices valid after RemoveAt.
        /// </summary>
        public void RemoveClan(int iClanID) {
            for (int i = 0; i < this.mb_vClanList.Count; ++ i) {
                ST_ClanCommonInfo_PB vClanEntry = this.mb_vClanList[i];
                if(vClanEntry.ClanID == iClanID) {
                    this.mb_vClanList.RemoveAt(i);
                    break;
                }
            }

            for (int i = 0; i < this.mb_vSearchClanList.Count; ++i) {
                ST_ClanCommonInfo_PB vClanEntry = this.mb_vSearchClanList[i];
                if (vClanEntry.ClanID == iClanID) {
                    this.mb_vSearchClanList.RemoveAt(i);
                    break;
                }
            }
        }

        public ST_ClanCommonInfo_PB GetClanAssetEntry(int iClanID) {
            foreach (ST_ClanCommonInfo_PB vEntry in mb_vClanList) {
                if (vEntry.ClanID == iClanID)
                    return vEntry;
            }

            return null;
        }

        public ST_ClanCommonInfo_PB GetSearchClanAssetEntry(int iClanID) {
            foreach (ST_ClanCommonInfo_PB vEntry in mb_vSearchClanList) {
                if (vEntry.ClanID == iClanID)
                    return vEntry;
            }

            return null;
        }

        /// <summary>
        /// Expects exactly five '|' fields: tip, uid, name, honor, level. Example:
        /// "tip|42|name|900|7" gives uid 42, honor 900, level 7. A wrong field count or any
        /// non-integer numeric field returns null.
        /// </summary>
        public RequestJoinClanEventAsset GetRequestJoinClanEventFromPara(string sPara) {
            string[] arrStr = sPara.Split(this.separator);
            int iSize = arrStr.Length;
            // Split keeps empty fields, so "a||b|c|d" still has five fields, with an empty name or
            // tip.
            if (iSize != 5)
                return null;

            RequestJoinClanEventAsset vResult = new RequestJoinClanEventAsset();
            vResult.mb_sTip = arrStr[0];
            if (!(int.TryParse(arrStr[1], out vResult.mb_iUid)))
                return null;

            vResult.mb_sName = arrStr[2];

            if (!(int.TryParse(arrStr[3], out vResult.mb_iHonor)))
                return null;

            if (!(int.TryParse(arrStr[4], out vResult.mb_iLevel)))
                return null;

            return vResult;
        }

        public TalkEventAsset GetTalkEventFromPara(string sPara) {
            return new TalkEventAsset(){mb_sContent = sPara};
        }

        public AllowedJoinClanEventAsset GetAllowedJoinClanEventFromPara(string sPara) {
            return new AllowedJoinClanEventAsset(){ mb_sName = sPara };
        }

        /// <summary>
        /// Expects exactly three integer fields: card type, current count, max count. Example:
        /// "101|3|10". Anything else returns null.
        /// </summary>
        public RequestCardEventAsset GetRequestCardEventFromPara(string sPara) {
            string[] arrStr = sPara.Split(this.separator);
            int iSize = arrStr.Length;
            if (iSize != 3)
                return null;

            RequestCardEventAsset vResult = new RequestCardEventAsset();
            if(!(int.TryParse(arrStr[0], out vResult.mb_iCardTypeId)))
                return null;

            if (!(int.TryParse(arrStr[1], out vResult.mb_iCurrentCount)))
                return null;

            if (!(int.TryParse(arrStr[2], out vResult.mb_iMaxCount)))
                return null;

            return vResult;
        }

        /// <summary>
        /// Handles three layouts. One field is parsed whole as the record ID. Two fields give the
        /// ID and a tip. Four fields give only the ID from the first field, and the rest are
        /// ignored. A failed integer parse returns null.
        /// </summary>
        public BattleEventAsset GetBattleEventFromPara(string sPara) {
            BattleEventAsset vResult = new BattleEventAsset();
            string[] arrStr = sPara.Split(this.separator);
            int iSize = arrStr.Length;
            if (iSize == 1) {
                if (!(int.TryParse(sPara, out vResult.mb_iRecordId)))
                    return null;
            }
            else if (iSize == 2) {
                if (!(int.TryParse(arrStr[0], out vResult.mb_iRecordId)))
                    return null;

                vResult.mb_sTip = arrStr[1];            
            }
            else if (iSize == 4) {
                // Fields 1 to 3 of the four-field form are not read.
                if (!(int.TryParse(arrStr[0], out vResult.mb_iRecordId)))
                    return null;
            }

            // With 3 or 5+ fields the result is returned with the default record ID -1 and an
            // empty tip.
            return vResult;
        }

        public ST_ClanDetailInfo_PB GetClanLocalRankAsset(int iClanID) {
            foreach (ST_ClanDetailInfo_PB vEntry in this.mb_vClanLocalRankAsset) {
                if (vEntry.CommonInfo.ClanID == iClanID)
                    return vEntry;
            }

            return null;
        }

        public ST_ClanDetailInfo_PB GetClanGloabalRankAsset(int iClanID) {
            foreach (ST_ClanDetailInfo_PB vEntry in this.mb_vClanGlobalRankAsset) {
                if (vEntry.CommonInfo.ClanID == iClanID)
                    return vEntry;
            }

            return null;
        }

        /// <summary>
        /// Result holders for the Get...FromPara parsers; their fields keep these defaults when a
        /// parse path leaves them unset.
        /// </summary>
        public class RequestJoinClanEventAsset{            
            public string mb_sTip = string.Empty;
            public int mb_iUid = 0;
            public string mb_sName = string.Empty;
            public int mb_iHonor = 0;
            public int mb_iLevel = 0;
        }

        public class TalkEventAsset {
            public string mb_sContent = string.Empty;
        }

        public class AllowedJoinClanEventAsset {            
            public string mb_sName = string.Empty;
        }

        /// <summary>
        /// -1 is the ID left in place when the field count matches none of the handled layouts.
        /// </summary>
        public class BattleEventAsset {
            public int mb_iRecordId = -1;
            public string mb_sTip = string.Empty;
        }

        public class RequestCardEventAsset {
            public int mb_iCardTypeId = 0;
            public int mb_iCurrentCount = 0;
            public int mb_iMaxCount = 0;
        }
    }

    /*
     * 活动奖励
     */
    public class ActivityReward
    {
        /// <summary>
        /// rewardType, rewardID and rewardCount come from one space-separated group of the server
        /// reward string; see CreateRewardFromServerStr.
        /// </summary>
        public int rewardType = 0;
        public int rewardID = 0;
        public int rewardCount = 0;
    }

    /// <summary>
    /// The comparison calls the static IsCanGet and IsNew, which read the player's activity parts
    /// through ControlCenter, UserInfo.ActivityRecord and the current time. The resulting order can
    /// therefore change as part states, the viewed record or the clock change.
    /// </summary>
    private class ActivityPartAssetSort : IComparer<ST_ActivityConfigInfo_PB>
    {
        /// <summary>
        /// This orders activities by claimable first, then new (see IsNew), then lower Order.
        /// </summary>
        public int Compare(ST_ActivityConfigInfo_PB cfg1, ST_ActivityConfigInfo_PB cfg2)
        {
            // The aliases are used only for the final Order comparison.
            ST_ActivityConfigInfo_PB c1 = cfg1;
            ST_ActivityConfigInfo_PB c2 = cfg2;

            int b1 = 0;
            int b2 = 0;
            if (AssetHelper.ActivityAsset.IsCanGet(cfg1) == true)
            {
                b1 = 1;
            }
            if (AssetHelper.ActivityAsset.IsCanGet(cfg2) == true)
            {
                b2 = 1;
            }
            // Claimable sorts first: returning -1 puts cfg1 ahead when only it can be claimed.
            if (b1 > b2)
            {
                return -1;
            }
            else if (b1 < b2)
            {
                return 1;
            }

            int n1 = 0;
            int n2 = 0;
            // Reached only when both or neither are claimable.
            if (AssetHelper.ActivityAsset.IsNew(cfg1))
            {
                n1 = 1;
            }
            if (AssetHelper.ActivityAsset.IsNew(cfg2))
            {
                n2 = 1;
            }
            if (n1 > n2)
            {
                return -1;
            }
            else if (n1 < n2)
            {
                return 1;
            }
            else
            {
                return c1.Order.CompareTo(c2.Order);
            }
        }
    }

    /*
     * 活动Part资料
     */
    public class ActivityPartAsset
    {
        /// <summary>
        /// ActivityDBID of the owning activity; with index it identifies the part, and GetPartAsset
        /// looks parts up by that pair.
        /// </summary>
        public int activityOID = 0;
        public int index = 0;
        public string title = string.Empty;
        public int state = 0;
        public int curStep = 0;
        /// <summary>
        /// Forced to at least 1 in InitActivityPart, so a step-progress ratio never divides by
        /// zero.
        /// </summary>
        public int maxStep = 1;
        public List<ActivityReward> RewardList = new List<ActivityReward>();
        public int SkipUIID;  // 跳转UIID

        public bool isClicked = false;
    }

    /*
     * 活动
     */
    public class ActivityAsset
    {
        public bool mb_vFirstRechargeFlag = false;
        public bool mb_vFirstRechargeSign = false;
        /// <summary>
        /// Server activity configs. ResetActivityConfig replaces this list and sorts it with
        /// ActivityPartAssetSort.
        /// </summary>
        public List<ST_ActivityConfigInfo_PB> mb_vActivityConfigList = new List<ST_ActivityConfigInfo_PB>();
        public List<ST_ActivityRecordEntry_PB> mb_vActivityRecordEntry = new List<ST_ActivityRecordEntry_PB>();
        /// <summary>
        /// One entry per sub-title of each valid config. Rebuilt by InitActivityPart, while
        /// existing entries with the same activity and index are reused.
        /// </summary>
        public List<ActivityPartAsset> mb_vActivityPartList = new List<ActivityPartAsset>();

        private bool mb_vIsUIInit = false;           // 标记活动UI是否被初始化过, 主要用作精准处理亮点
        private bool mb_vIsHugeModify = false;       // 活动的开启或关闭情况是否有重大修改
        private bool mb_vIsCommonActivityCanGet = false;    // 先用于判断4个寝殿活动是否有可领取的

        /// <summary>
        /// Settable by outside code; nothing in this class reads it.
        /// </summary>
        public bool IsUIInit                    //active UI Init
        {
            get
            {
                return mb_vIsUIInit;
            }
            set
            {
                mb_vIsUIInit = value;
            }
        }

        public bool IsHugeModify
        {
            get
            {
                return mb_vIsHugeModify;
            }
        }

        public bool IsCommonActivityCanGet
        {
            get
            {
                return mb_vIsCommonActivityCanGet;
            }
        }

        /// <summary>
        /// Returns the first config of this type, or null. GetActivityConfigInfoByDBID below is the
        /// same lookup by database ID.
        /// </summary>
        public ST_ActivityConfigInfo_PB GetActivityConfigInfo(int iActivityType)
        {
            foreach (ST_ActivityConfigInfo_PB vEntry in mb_vActivityConfigList)
            {
                if (vEntry.ActivityType == iActivityType)
                    return vEntry;
            }

            return null;
        }

        public ST_ActivityConfigInfo_PB GetActivityConfigInfoByDBID( int iDBID )
        {
            foreach (ST_ActivityConfigInfo_PB vEntry in mb_vActivityConfigList)
            {
                if (vEntry.ActivityDBID == iDBID)
                    return vEntry;
            }

            return null;
        }

        /// <summary>
        /// Resets only the first-recharge flag; configs, records and parts are kept.
        /// </summary>
        public void ReuseActivityAsset()
        {
            this.mb_vFirstRechargeFlag = false;
        }

        /// <summary>
        /// The order matters. CheckIsHugeModify must compare against the old list before it is
        /// replaced, and InitActivityPart then rebuilds parts from the new list.
        /// </summary>
        public void ResetActivityConfig(List<ST_ActivityConfigInfo_PB> vNewConfigList)
        {
            // This call may sort vNewConfigList in place, so the caller's list is reordered too.
            CheckIsHugeModify(vNewConfigList);

            // The caller's list object is stored as is, so later changes through either reference
            // are shared.
            mb_vActivityConfigList = vNewConfigList;        // 新老结构相同

            InitActivityPart();
        }

        /// <summary>
        /// Flags a large change when the count differs, or when, after sorting the new list, any
        /// position differs from the stored list in DBID, type, open state or Order. With equal
        /// counts the new list is sorted before the comparison; on a count difference it returns
        /// before sorting.
        /// </summary>
        private void CheckIsHugeModify(List<ST_ActivityConfigInfo_PB> vNewConfigList)
        {
            // Cleared first, so the flag only ever describes the latest reset.
            mb_vIsHugeModify = false;

            // 不等的情况下大结构就认为是修改了
            if (vNewConfigList.Count != mb_vActivityConfigList.Count)
            {
                mb_vIsHugeModify = true;
                 
                return;
            }

            // 需要重新排序，保证顺序尽量相同
            vNewConfigList.Sort(new ActivityPartAssetSort());
            
            // Stops at the first difference; equal lists leave the flag false.
            for (int i = 0; i < vNewConfigList.Count; ++i)
            {
                ST_ActivityConfigInfo_PB cfg1 = vNewConfigList[i];
                ST_ActivityConfigInfo_PB cfg2 = mb_vActivityConfigList[i];

                // 其他的大结构属性也不等，则认为有发生修改
                if (cfg1.ActivityDBID != cfg2.ActivityDBID)
                {
                    mb_vIsHugeModify = true;
                    return;
                }
                if (cfg1.ActivityType != cfg2.ActivityType)
                {
                    mb_vIsHugeModify = true;
                    return;
                }
                if (cfg1.IsOpen != cfg2.IsOpen)
                {
                    mb_vIsHugeModify = true;
                    return;
                }
                if (cfg1.Order != cfg2.Order)
                {
                    mb_vIsHugeModify = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a fresh part list and replaces the old one at the end. Parts whose activity no
        /// longer appears, or whose config is skipped, are dropped. A reused part keeps curStep,
        /// state and isClicked, while title, maxStep, SkipUIID and rewards are refreshed.
        /// </summary>
        private void InitActivityPart()
        {
            List<ActivityPartAsset> newList = new List<ActivityPartAsset>();

            // Sorting first makes the part list follow the display order of the configs.
            Sort();     // Client排序

            for (int i = 0; i < mb_vActivityConfigList.Count; ++i)
            {
                ST_ActivityConfigInfo_PB cfg = mb_vActivityConfigList[i];
                // Total, SubTitleList and RewardList are read with the same index j, so a config
                // whose three lists differ in length is skipped whole.
                if (cfg.Total.Count != cfg.SubTitleList.Count || cfg.Total.Count != cfg.RewardList.Count)
                {
                    Debug.LogError("活动奖励 配置错误. cfg.ParameterList.Count != cfg.SubTitleList.Count");
                    continue;
                }

                for (int j = 0; j < cfg.SubTitleList.Count; ++j)
                {
                    // Looks up the old list, because mb_vActivityPartList is only replaced after
                    // the loop.
                    ActivityPartAsset par = GetPartAsset(cfg.ActivityDBID, j);
                    if (par == null)
                    {
                        par = new ActivityPartAsset();
                        par.activityOID = cfg.ActivityDBID;
                        par.title = cfg.SubTitleList[j];
                        par.index = j;
                        par.maxStep = cfg.Total[j];
                        par.SkipUIID = cfg.SkipID;
                    }
                    else
                    {
                        par.title = cfg.SubTitleList[j]; // title之类的可能会改。
                        par.maxStep = cfg.Total[j];
                        par.SkipUIID = cfg.SkipID;
                    }
                    // Example: a configured total of 0 becomes maxStep 1.
                    if (par.maxStep < 1)
                    {
                        par.maxStep = 1;
                    }

                    // 解析Reward串格式: 1 1 100 | 2 3 21

                    string rewardStr = cfg.RewardList[j];
                    // Groups are separated by '|' and fields by single spaces. Example: "1 1 100|2
                    // 3 21" gives two rewards, type 1 id 1 count 100 and type 2 id 3 count 21. A
                    // group that splits into other than three fields is logged and skipped.
                    string[] c = rewardStr.Split(new char[] { '|' });
                    // Cleared because a reused part would otherwise collect the same rewards
                    // again.
                    par.RewardList.Clear();
                    for (int m = 0; m < c.Length; ++m)
                    {
                        // Splitting on one space means extra spaces produce empty fields, changing
                        // the field count for that group.
                        string[] c2 = c[m].Split(new char[] { ' ' });
                        ActivityReward reward = CreateRewardFromServerStr(c2);
                        if( reward == null )
                            continue;
                        par.RewardList.Add(reward);
                    }

                    newList.Add(par);
                }     
            }

            // Swapped in only after the loop, so GetPartAsset calls above kept seeing the previous
            // parts.
            mb_vActivityPartList = newList;     
        }

        /*
         * type;id;count
         *  toClientConfig 服务端的配置 转为 客户端UI之用的配置格式
         */
        public void UpdateActivityPart()
        {
            // Recomputed on every call from the current records.
            mb_vIsCommonActivityCanGet = false;     //先更新为NO

            for (int i = 0; i < mb_vActivityRecordEntry.Count; ++i)
            {
                ST_ActivityRecordEntry_PB cfg = mb_vActivityRecordEntry[i];
                // Records whose FinishState and ParameterList counts differ are skipped whole.
                if (cfg.FinishState.Count != cfg.ParameterList.Count) {
                     continue;
                }

                // Record steps without a matching part are skipped, so records only update parts
                // built by InitActivityPart.
                for (int m = 0; m < cfg.FinishState.Count; ++m)
                {
                    ActivityPartAsset par = GetPartAsset(cfg.ActivityDBID, m);
                    if (par == null) {
                         continue;
                    }

                    // x == 进度  z == 进度状态
                    par.curStep = cfg.FinishState[m].X;
                    par.state = cfg.FinishState[m].Z;

                    // Sign Add. 策划规则，普通活动有可领取的时候，底部按钮才提示
                    {
                        // The continue statements in this block move on to the next step m; the
                        // part's progress was already copied above.
                        ST_ActivityConfigInfo_PB configinfo = GetActivityConfigInfoByDBID(cfg.ActivityDBID);
                        if( configinfo == null ) continue;

                        if (configinfo.IsOpen == false) {
                            continue;
                        }
                        // Activities with Order from 100 to 200 inclusive never raise the common
                        // flag; Order 99 or 201 can.
                        if (100 <= configinfo.Order && configinfo.Order <= 200) {
                            continue;
                        }
                        if (par.title.Trim() == "xx") {
                            continue;
                        }

                        // State 1 is the claimable state, the same value IsCanGet checks.
                        if (par.state == 1)
                        {
                            mb_vIsCommonActivityCanGet = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a group that is not exactly three fields, logging an error.
        /// Convert.ToInt32 throws FormatException on a non-numeric field, and that is not caught
        /// here.
        /// </summary>
        private ActivityReward CreateRewardFromServerStr( string[] strAry2 )
        {
            if( strAry2.Length == 0 ) {
                return null;
            }
            if (strAry2.Length != 3) {
                Debug.LogError("Error. 3 != strAry2.Length");
                return null;
            }

            ActivityReward reward = new ActivityReward();
            reward.rewardType = Convert.ToInt32(strAry2[0]);
            reward.rewardID = Convert.ToInt32(strAry2[1]);
            reward.rewardCount = Convert.ToInt32(strAry2[2]);

            // Types 3 and 4 always get count 1, whatever count the string carried.
            if (reward.rewardType == 3 || reward.rewardType == 4)
            {
                reward.rewardCount = 1;
            }

            return reward;
        }

        /// <summary>
        /// Returns the first part with this activity ID and index, or null.
        /// </summary>
        public ActivityPartAsset GetPartAsset(int oid, int index)
        {
            for (int i = 0; i < mb_vActivityPartList.Count; ++i)
            {
                if (mb_vActivityPartList[i].activityOID != oid)
                    continue;
                if (mb_vActivityPartList[i].index == index)
                    return mb_vActivityPartList[i];
            }

            return null;
        }

        /// <summary>
        /// Returns a new list with this activity's parts in stored order, which InitActivityPart
        /// builds by index; an unknown ID gives an empty list.
        /// </summary>
        public List<ActivityPartAsset> GetPartAssetList( int oid )
        {
            List<ActivityPartAsset> newList = new List<ActivityPartAsset>();
            for (int i = 0; i < mb_vActivityPartList.Count; ++i)
            {
                if (oid == mb_vActivityPartList[i].activityOID)
                {
                    newList.Add(mb_vActivityPartList[i]);
                }
            }
            return newList;
        }

        /// <summary>
        /// An activity is new for three days after BeginTime unless UserInfo.ActivityRecord marks
        /// it viewed. That record is parsed as '|'-separated "id:flag" pairs, and flag 1 means
        /// viewed. Example: record "12:1|15:0" makes activity 12 not new and leaves 15 new while
        /// within three days.
        /// </summary>
        public static bool IsNew( ST_ActivityConfigInfo_PB cfg )
        {
            int curTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
            int elapseTime = curTime - cfg.BeginTime;
            // The difference is in seconds; a BeginTime in the future gives a negative elapse and
            // counts as new.
            bool isNew = elapseTime < 3 * ToolKitBaseTimeManager.Instance.DAY_SEC ;

            string str = UserInfo.Instance.ActivityRecord;
            string[] sa1 = str.Split( new char[] { '|' } );
            bool isViewed = false;
            for (int i = 0; i < sa1.Length; ++i)
            {
                string[] sa2 = sa1[i].Split( new char[] { ':' } );
                // Parsing stops at the first pair without a ':', so later pairs are ignored; an
                // empty record gives one empty element and stops at once.
                if (sa2.Length < 2)
                    break;

                // Convert.ToInt32 throws FormatException if a field is not a number.
                if (Convert.ToInt32(sa2[0].Trim()) == cfg.ActivityDBID &&
                    Convert.ToInt32(sa2[1].Trim()) == 1)
                {
                    isViewed = true;
                    break;
                }
            }
            if (isViewed) {
                isNew = false;
            }

            return isNew;
        }

        /// <summary>
        /// Claimable only when the name is not the literal "xx", the activity is open, and some
        /// part has state 1. The parts are scanned in order, and the first sub-title equal to "xx"
        /// stops the scan with false even if later parts could be claimed.
        /// </summary>
        public static bool IsCanGet( ST_ActivityConfigInfo_PB cfg )
        {
            bool result = false;
            if (cfg.Name.Trim() == "xx") {
                return result;
            }
            if (cfg.IsOpen == false) {
                return result;
            }

            // Reads parts through the player held by ControlCenter, which is why this method can
            // be static and be used by ActivityPartAssetSort.
            List<ActivityPartAsset> tt = ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.GetPartAssetList(cfg.ActivityDBID);
            for (int j = 0; j < tt.Count; ++j) {
                // Indexes SubTitleList by part position, assuming the parts were built from this
                // config's sub-titles.
                if (cfg.SubTitleList[j].Trim() == "xx") {
                    result = false;
                    break;
                }
                if (tt[j].state == 1) {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reorders the stored configs in place with the claimable, new, then Order ranking.
        /// </summary>
        public void Sort()
        {
            mb_vActivityConfigList.Sort(new ActivityPartAssetSort());
        }
    };

    /// <summary>
    /// Sign-in counters and day lists; ReuseSignInAsset leaves every field unchanged.
    /// </summary>
    public class SignInAsset{
        public int mb_iFristSignTime = 0;       //签到安装第一次的时间
        public int mb_iCurMonthStartTime = 0;   //当月数据开始时间
        public int mb_iSignTime = 0;            //本月签到天数
        public int mb_iCurDay = 0;              //当前天数

        /// <summary>
        /// Both lists are null until assigned elsewhere, so they must be set before being read or
        /// added to.
        /// </summary>
        public List<int> mb_iHistorySignDay;    //已经签到的天
        public List<int> mb_iAccRewardGetDay;   //累计签到的天
        public bool mb_bCanSignDay = true;      //是否当天可以签到

        public void ReuseSignInAsset()
        {
        }            
    }
}
