/*
 * Holds one player's identity fields and owns one object for each kind of player asset. Init sets
 * the id and level, creates every asset object and then calls Clear, which resets each asset
 * through its own reuse method and turns off full sync. All asset fields are null until Init runs,
 * so Clear must not be called before it.
 */
using UnityEngine;

using static AssetHelper;
using Protocol;

/// <summary>
/// 玩家数据资产
/// </summary>
public class PlayerAsset
{
    // 玩家的身份信息
    private uint mb_uiID;
    /// <summary>
    /// These identity values are plain storage behind the properties below. Only the Level setter
    /// does more than assign, and Clear resets none of them.
    /// </summary>
    private uint mb_uiExp;
    private uint mb_uiLevel;
    private uint mb_uiLogicID;
    private string mb_vCharName;
    private string mb_vRealName;
    private ulong mb_ullCreateTime;
    /// <summary>
    /// Set false by both Init and Clear.
    /// </summary>
    private bool mb_bSyncAll;

    private GameControllerHelper.PlayerState mb_ePlayerState;

    // 玩家的资产信息
    public CashAsset mb_vCashAsset;
    public CardAsset mb_vCardAsset;
    public BattleAsset mb_vBattleAsset;
    public ChestAsset mb_vChestAsset;
    public BattleRecordAsset mb_vBattleRecordAsset;
    public ShopAsset mb_vShopAsset;
    public AllianceAsset mb_vAllianceAsset;
    public TrainingAsset mb_vTrainingAsset;
    public HonorRankingAsset mb_vHonorRankingAsset;
    public PlayerProfileAsset mb_vPlayerProfile;
    public EnergyAsset mb_vEnergyAsset;
    public TournamentAsset mb_vTournamentAsset;
    public TaskAsset mb_vTaskAsset;
    public ClanAsset mb_vClanAsset;
    public MailAsset mb_vMailAsset;
    public ActivityAsset mb_vActivityAsset;
    public SignInAsset mb_vSignInAsset;
    public BuyAsset mb_vBuyAsset;
    
    /// <summary>
    /// 玩家ID
    /// </summary>
    public uint UID
    {
        get 
        {
            return mb_uiID; 
        }
        set 
        {
            mb_uiID = value; 
        }
    }

    /// <summary>
    /// 玩家经验
    /// </summary>
    public uint Exp
    {
        get 
        {
            return mb_uiExp; 
        }
        set 
        {
            mb_uiExp = value; 
        }
    }

    /// <summary>
    /// 玩家等级
    /// </summary>
    public uint Level
    {
        get 
        {
            return mb_uiLevel; 
        }
        set 
        {
            mb_uiLevel = value;
			// Besides storing the value, the setter reports the level to the TDGAAccount obtained
			// for the UID of ControlCenter.Instance.mb_vPlayer rather than this object's own
			// mb_uiID.
			TDGAAccount mb_vTDGAAccount = TDGAAccount.SetAccount(ControlCenter.Instance.mb_vPlayer.UID.ToString ());
			mb_vTDGAAccount.SetLevel((int)value);
        }
    }

    /// <summary>
    /// 玩家角色选择
    /// </summary>
    public uint LogicID
    {
        get 
        {
            return mb_uiLogicID; 
        }
        set 
        {
            mb_uiLogicID = value; 
        }
    }

    /// <summary>
    /// 玩家名字
    /// </summary>
    public string CharName
    {
        get 
        {
            return mb_vCharName; 
        }
        set 
        {
            mb_vCharName = value; 
        }
    }

    /// <summary>
    /// 玩家真实姓名
    /// </summary>
    public string RealName
    {
        get 
        {
            return mb_vRealName; 
        }
        set 
        {
            mb_vRealName = value; 
        }
    }

    /// <summary>
    /// 玩家创建时刻
    /// </summary>
    public ulong CreateTime
    {
        get 
        {
            return mb_ullCreateTime; 
        }
        set 
        {
            mb_ullCreateTime = value; 
        }
    }

    /// <summary>
    /// 是否同步全部属性
    /// </summary>
    public bool SyncAll
    {
        get
        {
            return mb_bSyncAll;
        }
        set
        {
            mb_bSyncAll = value;
        }
    }

    /// <summary>
    /// 玩家状态
    /// </summary>
    public GameControllerHelper.PlayerState PlayerState
    {
        get
        {
            return mb_ePlayerState;
        }
        set
        {
            mb_ePlayerState = value;
        }
    }

    /// <summary>
    /// Must be called first; calling it again replaces every asset with a fresh one.
    /// </summary>
    public void Init(uint uiID)
    {
        // Set through the property, which only stores the value.
        UID = uiID;
        mb_bSyncAll = false;
        // The field is written directly, so Init does not report the starting level of 1 through
        // the Level setter.
        mb_uiLevel = 1;
        
        mb_vCashAsset = new CashAsset();
        mb_vCardAsset = new CardAsset();
        mb_vBattleAsset = new BattleAsset();
        mb_vChestAsset = new ChestAsset();
        mb_vBattleRecordAsset = new BattleRecordAsset();
        mb_vShopAsset = new ShopAsset();
        mb_vAllianceAsset = new AllianceAsset();
        mb_vTrainingAsset = new TrainingAsset();
        mb_vHonorRankingAsset = new HonorRankingAsset();
        mb_vEnergyAsset = new EnergyAsset();
        mb_vPlayerProfile = new PlayerProfileAsset();
        mb_vTournamentAsset = new TournamentAsset();
        mb_vTaskAsset = new TaskAsset();
        mb_vClanAsset = new AssetHelper.ClanAsset();
        mb_vMailAsset = new AssetHelper.MailAsset();
        mb_vActivityAsset = new AssetHelper.ActivityAsset();
        mb_vSignInAsset = new AssetHelper.SignInAsset();
        mb_vBuyAsset = new AssetHelper.BuyAsset();
        // Clear runs after creation so that every new asset starts from its reset state.
        Clear();
    }

    /// <summary>
    /// Resets asset contents and the sync flag only; identity fields such as UID, level and names
    /// keep their values.
    /// </summary>
    public void Clear()
    {
        mb_vCashAsset.ReuseCashAsset();
        mb_vCardAsset.ReuseCardAsset();
        mb_vBattleAsset.ReuseBattleAsset();
        mb_vChestAsset.ReuseChestAsset();
        mb_vBattleRecordAsset.ReuseBattleRecordAsset();
        mb_vShopAsset.ReuseCardAsset();
        mb_vAllianceAsset.ReuseAllianceAsset();
        mb_vTrainingAsset.ReuseTrainingAsset();
        mb_vHonorRankingAsset.ReuseAllHonorRankingAsset();
        mb_vPlayerProfile.ReuseProfileAsset();
        mb_vEnergyAsset.ReuseTrainingAsset();
        mb_vTournamentAsset.ReuseTournamentAsset();
        mb_vTaskAsset.ReuseTaskAsset();
        mb_vClanAsset.ReuseClanAsset();
        mb_vMailAsset.ReuseMailAsset();
        mb_vActivityAsset.ReuseActivityAsset();
        mb_vSignInAsset.ReuseSignInAsset();
        mb_vBuyAsset.Reuse();
        mb_bSyncAll = false;
    }
}
