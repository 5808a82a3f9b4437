/*
 * Maps the protocol's message, struct and enum types to integer keys, and reads and writes them
 * with protobuf-net's ProtoReader and ProtoWriter. A type's key is its index in mb_vKnownTypes,
 * found through mb_vKeyOfType. Deserialize switches on that key to one of two paths: a
 * hand-written Read overload that walks the field headers itself, or ReadByModel, which hands the
 * bytes to RuntimeTypeModel.Default. Writing splits the same way, between the hand-written Write
 * overloads and WriteByModel. Both model paths go through CopyFields, which moves raw fields
 * between a temporary MemoryStream and the caller's reader or writer, so a model-path type can
 * still be written as a nested sub-message by hand-written code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Protocol;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The parts of the precompiled model that the shipped serializer lacked: the key table, Deserialize, the Read
/// and Write methods that existing methods call for nested types, and for every key without a
/// Read or Write of its own a hand-over to protobuf-net's runtime model (RuntimeTypeModel.Default,
/// built from the classes' [ProtoContract]/[ProtoMember] attributes). The hand-over copies the
/// fields field by field between the runtime model's bytes and this model's reader or writer, so
/// it writes exactly the bytes RuntimeTypeModel would, at the top level or inside a sub-message.
/// </summary>
public sealed partial class GamePBSerializer : TypeModel
{
    /// <summary>
    /// The 241 types in key order: the index of a type is its key, as in Serialize's switch.
    /// </summary>
    private static readonly Type[] mb_vKnownTypes = new Type[]
    {
        typeof(MSG_C2A_ServerList_PB),
        typeof(MSG_C2A_Modify_PB),
        typeof(MSG_A2C_Modify_PB),
        typeof(MSG_C2A_SetSafeCode_PB),
        typeof(MSG_A2C_SetSafeCode_PB),
        typeof(MSG_C2A_Register_PB),
        typeof(MSG_A2C_Register_PB),
        typeof(MSG_C2A_Login_PB),
        typeof(MSG_A2C_Login_PB),
        typeof(MSG_C2A_QuickRegister_PB),
        typeof(MSG_A2C_QuickRegister_PB),
        typeof(MSG_C2A_ThirdPartyLogin_PB),
        typeof(MSG_C2A_BindAccount_PB),
        typeof(MSG_A2C_BindAccount_PB),
        typeof(MSG_SessionType_PB),
        typeof(ST_ServerList_PB),
        typeof(ST_ServerInfo_PB),
        typeof(ST_Vector3Int_PB),
        typeof(ST_Vector2Float_PB),
        typeof(ST_KeyFrameAction_PB),
        typeof(ST_DeviceInfo_PB),
        typeof(ST_SpawnPoint_PB),
        typeof(ST_CashAssetEntry_PB),
        typeof(ST_BattleDeck_PB),
        typeof(ST_CardAssetEntry_PB),
        typeof(ST_BattelePlayerEntry_PB),
        typeof(ST_KeyFrameEvent_PB),
        typeof(ST_ChestEntry_PB),
        typeof(ST_Record_PB),
        typeof(ST_BattleFinishEntry_PB),
        typeof(ST_CardSellEntry_PB),
        typeof(ST_OpenChestEntry_PB),
        typeof(ST_CardSell_PB),
        typeof(ST_ChestSellEntry_PB),
        typeof(ST_ChestSell_PB),
        typeof(ST_GoldSellEntry_PB),
        typeof(ST_GoldSell_PB),
        typeof(ST_HonorRankEntry_PB),
        typeof(ST_ClanRankData_PB),
        typeof(ST_ClanRankEntry_PB),
        typeof(ST_HonorInfoEntry_PB),
        typeof(ST_TournamentBasicInfo_PB),
        typeof(ST_TournamentDetailInfo_PB),
        typeof(ST_TournamentBattleRecordEntry_PB),
        typeof(ST_TaskAssetEntry_PB),
        typeof(ST_PlayerProfile_PB),
        typeof(ST_TournamentPlayer_PB),
        typeof(ST_ClanCommonInfo_PB),
        typeof(ST_ClanDetailInfo_PB),
        typeof(ST_ClanMemberEntry_PB),
        typeof(ST_ClanEventTargetPara_PB),
        typeof(ST_ClanEventEntry_PB),
        typeof(ST_MailAssetEntry_PB),
        typeof(ST_ActivityRecordEntry_PB),
        typeof(ST_ActivityConfigInfo_PB),
        typeof(ST_WordingParam_PB),
        typeof(ST_Wording_PB),
        typeof(MSG_S2C_SystemConfig_PB),
        typeof(MSG_C2S_CreateAccount_PB),
        typeof(MSG_S2C_CreateAccount_PB),
        typeof(MSG_C2S_DebugCommand),
        typeof(MSG_C2S_CreateChar_PB),
        typeof(MSG_S2C_CreateChar_PB),
        typeof(MSG_C2S_Login_PB),
        typeof(MSG_S2C_Login_PB),
        typeof(MSG_C2B_Login_PB),
        typeof(MSG_B2C_Login_PB),
        typeof(MSG_C2B_EnterScene_PB),
        typeof(MSG_B2C_EnterScene_PB),
        typeof(MSG_C2B_PlayerAction_PB),
        typeof(MSG_B2C_KeyFrameEvent_PB),
        typeof(MSG_B2C_BeginBattle_PB),
        typeof(MSG_S2C_CashAssetInfo_PB),
        typeof(MSG_S2C_BattleAsset_PB),
        typeof(MSG_S2C_CardAsset_PB),
        typeof(MSG_S2C_Player_Property_PB),
        typeof(MSG_C2S_SyncAllInfo_PB),
        typeof(MSG_S2C_SyncAllInfo_PB),
        typeof(MSG_BN2B_CreateBattle_PB),
        typeof(MSG_B2BN_CreateBattle_PB),
        typeof(MSG_BN2S_CreateBattle_PB),
        typeof(MSG_S2C_Transfer2BattleServer_PB),
        typeof(MSG_C2S_BeginBattle_PB),
        typeof(MSG_S2P_BeginBattle_PB),
        typeof(MSG_S2C_Tip_PB),
        typeof(MSG_C2S_CardLevelUp_PB),
        typeof(MSG_S2C_CardLevelUp_PB),
        typeof(MSG_C2S_CardUse_PB),
        typeof(MSG_S2C_CardUse_PB),
        typeof(MSG_C2B_BattleTowerDown_PB),
        typeof(MSG_S2C_ChestAsset_PB),
        typeof(MSG_B2BN_BattleResult_PB),
        typeof(MSG_M2S_BattleResult_PB),
        typeof(MSG_S2S_Msg2Client_PB),
        typeof(MSG_S2P_CancelMatch_PB),
        typeof(MSG_P2S_CancelMatch_PB),
        typeof(MSG_P2S_StartMatching_PB),
        typeof(MSG_C2B_BeginBattle_PB),
        typeof(MSG_C2S_Open_Chest_PB),
        typeof(MSG_C2S_Active_Chest_PB),
        typeof(MSG_S2C_PlayerLevelUp_PB),
        typeof(MSG_S2C_ArenaChange_PB),
        typeof(MSG_S2C_AddGoldAnimation_PB),
        typeof(MSG_S2C_AddExpAnimation_PB),
        typeof(MSG_S2C_PlayerUpgradeAnimation_PB),
        typeof(MSG_S2C_OpenChest_PB),
        typeof(MSG_M2R_BattleRecord_PB),
        typeof(MSG_R2M_BattleRecord_PB),
        typeof(MSG_S2C_BattleRecord_PB),
        typeof(MSG_C2S_PlayRecord_PB),
        typeof(MSG_S2CL_PlayFriendBattleRecord_PB),
        typeof(MSG_S2C_PlayRecord_PB),
        typeof(MSG_S2C_ShopAsset_PB),
        typeof(MSG_C2S_BuyShop_PB),
        typeof(MSG_S2C_BuyShop_PB),
        typeof(MSG_C2S_ChangeBattleDeck_PB),
        typeof(MSG_S2C_LocalHonorRankData_PB),
        typeof(MSG_S2M_HonorInfo_PB),
        typeof(MSG_M2R_RankInfo_PB),
        typeof(MSG_R2S_HonorRankData_PB),
        typeof(MSG_R2S_WorldClanRankData_PB),
        typeof(MSG_R2S_LocalClanRankData_PB),
        typeof(MSG_S2C_WorldHonorRankData_PB),
        typeof(MSG_C2B_BattleChat_PB),
        typeof(MSG_B2C_BattleChat_PB),
        typeof(MSG_S2C_TrainingAsset_PB),
        typeof(MSG_S2C_EnergyAssetInfo_PB),
        typeof(MSG_C2S_PlayerProfile_PB),
        typeof(MSG_S2C_PlayerProfile_PB),
        typeof(MSG_C2S_ViewNewCard_PB),
        typeof(MSG_C2S_PlayerRename_PB),
        typeof(MSG_S2C_PlayerRename_PB),
        typeof(MSG_M2T_TournamentInfo_PB),
        typeof(MSG_T2M_TournamentBasicInfo_PB),
        typeof(MSG_M2S_TournamentBasicInfo_PB),
        typeof(MSG_T2M_TournamentDetailInfo_PB),
        typeof(MSG_M2S_TournamentDetailInfo_PB),
        typeof(MSG_S2C_TournamentBasicInfo_PB),
        typeof(MSG_S2C_TournamentDetailInfo_PB),
        typeof(MSG_C2S_JoinTournament_PB),
        typeof(MSG_T2S_RebackTournamentCost_PB),
        typeof(MSG_S2M_ReqPlayerProfile_PB),
        typeof(MSG_M2S_ReqPlayerProfile_PB),
        typeof(MSG_S2M_RltPlayerProfile_PB),
        typeof(MSG_M2S_RltPlayerProfile_PB),
        typeof(MSG_S2C_TaskAssetInfo_PB),
        typeof(MSG_C2S_TaskReward_PB),
        typeof(MSG_S2T_JoinTournament_PB),
        typeof(MSG_T2S_JoinTournament_PB),
        typeof(MSG_S2T_QuitTournament_PB),
        typeof(MSG_S2T_ParpareTournamentBattle_PB),
        typeof(MSG_S2T_RewardTournament_PB),
        typeof(MSG_T2S_RewardTournament_PB),
        typeof(MSG_C2S_PreRecharge_PB),
        typeof(MSG_S2C_PreRecharge_PB),
        typeof(MSG_C2S_SDKRecharge_PB),
        typeof(MSG_S2C_SDKRecharge_PB),
        typeof(MSG_S2C_RechargeSuccess_PB),
        typeof(MSG_S2C_RechargeSuccessDetail_PB),
        typeof(MSG_S2M_AddNewPlayer_PB),
        typeof(MSG_S2M_RemovePlayer_PB),
        typeof(MSG_M2CL_AddNewPlayer_PB),
        typeof(MSG_M2CL_RemovePlayer_PB),
        typeof(MSG_C2S_CreateClan_PB),
        typeof(MSG_S2CL_CreateClan_PB),
        typeof(MSG_CL2S_CreateClan_PB),
        typeof(MSG_C2S_UpdateClan_PB),
        typeof(MSG_S2CL_UpdateClan_PB),
        typeof(MSG_M2CL_ClanInfo_PB),
        typeof(MSG_CL2M_ClanInfo_PB),
        typeof(MSG_M2S_ClanInfo_PB),
        typeof(MSG_S2C_ClanRankList_PB),
        typeof(MSG_S2CL_JoinClan_PB),
        typeof(MSG_CL2S_JoinClan_PB),
        typeof(MSG_CL2S_RefuseJoinClan_PB),
        typeof(MSG_S2C_ClanAsset_PB),
        typeof(MSG_S2C_ClanList_PB),
        typeof(MSG_C2S_ClanDetailInfo_PB),
        typeof(MSG_S2C_ClanDetailInfo_PB),
        typeof(MSG_C2S_JoinClan_PB),
        typeof(MSG_S2CL_QuitClan_PB),
        typeof(MSG_CL2S_QuitClan_PB),
        typeof(MSG_C2S_KickMember_PB),
        typeof(MSG_S2CL_KickMember_PB),
        typeof(MSG_CL2S_KickMember_PB),
        typeof(MSG_C2S_OpJoinClan_PB),
        typeof(MSG_S2CL_OpJoinClan_PB),
        typeof(MSG_C2S_SearchClan_PB),
        typeof(MSG_S2C_BuyAssetInfo_PB),
        typeof(MSG_C2S_ClanTalk_PB),
        typeof(MSG_S2CL_ClanTalk_PB),
        typeof(MSG_C2S_ClanBattle_PB),
        typeof(MSG_S2CL_ClanBattle_PB),
        typeof(MSG_C2S_BeginClanBattle_PB),
        typeof(MSG_S2CL_BeginClanBattle_PB),
        typeof(MSG_C2S_CancelClanBattle_PB),
        typeof(MSG_S2CL_CancelClanBattle_PB),
        typeof(MSG_C2S_ClanCard_PB),
        typeof(MSG_S2CL_ClanCard_PB),
        typeof(MSG_C2S_ClanCardContribute_PB),
        typeof(MSG_S2CL_ClanCardContribute_PB),
        typeof(MSG_CL2S_ClanCardContribute_PB),
        typeof(MSG_CL2S_PrepareFriendBattle_PB),
        typeof(MSG_S2CL_PrepareFriendBattle_PB),
        typeof(MSG_CL2S_RemoveClan_PB),
        typeof(MSG_CL2S_InvalidClan_PB),
        typeof(MSG_M2S_InvalidClan_PB),
        typeof(MSG_S2C_ClanOnline_PB),
        typeof(MSG_S2CL_ClanOnline_PB),
        typeof(MSG_CL2S_ClanOnline_PB),
        typeof(MSG_S2M_RefreshClanList_PB),
        typeof(MSG_M2CL_RefreshClan_PB),
        typeof(MSG_S2C_ClanLogAsset),
        typeof(MSG_C2S_ClanFriendBattleRecord_PB),
        typeof(MSG_S2CL_ClanFriendBattleRecord_PB),
        typeof(MSG_CL2S_ClanFriendBattleRecord_PB),
        typeof(MSG_S2C_ClanFriendBattleRecord_PB),
        typeof(MSG_C2S_ClanChangeTitle_PB),
        typeof(MSG_S2CL_ClanChangeTitle_PB),
        typeof(MSG_S2C_MailAsset_PB),
        typeof(MSG_C2S_MailEntryInfo_PB),
        typeof(MSG_C2S_ClanMessage_PB),
        typeof(MSG_S2CL_ClanMessage_PB),
        typeof(MSG_CL2S_ClanMessage_PB),
        typeof(MSG_S2C_InvalidClan_PB),
        typeof(MSG_S2C_ActivityRecordAssetInfo_PB),
        typeof(MSG_S2C_ActivityConfigInfo_PB),
        typeof(MSG_C2S_GetActivityReward_PB),
        typeof(MSG_C2S_FacebookTask_PB),
        typeof(MSG_C2S_ExchangeGift_PB),
        typeof(MSG_OperationResult_PB),
        typeof(MSG_S2C_StuffList_PB),
        typeof(MSG_S2C_SignAssetInfo_PB),
        typeof(MSG_C2S_SignAccReward_PB),
        typeof(MSG_S2S_BroadcastToClient_PB),
        typeof(ST_Lamp_PB),
        typeof(MSG_S2C_ShowLamp_PB),
        typeof(MSG_C2S_EnergyBuy_PB),
        typeof(MSG_S2C_EnergyBuyResualt_PB),
        typeof(MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode),
        typeof(StuffSourceFrom)
    };

    /// <summary>
    /// Built once, on first use of the class, from mb_vKnownTypes. It must stay declared after that
    /// array in this file. Static initializers run in text order, so if it came first,
    /// BuildKeyTable would find the array still null.
    /// </summary>
    private static readonly Dictionary<Type, int> mb_vKeyOfType = BuildKeyTable();

    /// <summary>
    /// Turns the array into a type-to-key lookup, so that GetKeyImpl costs one hash lookup instead
    /// of a scan over every entry.
    /// </summary>
    private static Dictionary<Type, int> BuildKeyTable()
    {
        // Sized to the array up front, so filling it never makes the dictionary grow and rehash.
        Dictionary<Type, int> vTable = new Dictionary<Type, int>(mb_vKnownTypes.Length);
        for (int i = 0; i < mb_vKnownTypes.Length; i++)
        {
            // Add throws on a type listed twice. Because this runs in a static initializer, that
            // failure shows up as a TypeInitializationException on every later use of
            // GamePBSerializer, not only for the duplicated type. Example: typeof(ST_Lamp_PB) sits
            // at index 235, so it gets key 235, which is the number Deserialize's case 235
            // expects.
            vTable.Add(mb_vKnownTypes[i], i);
        }
        return vTable;
    }

    /// <summary>
    /// Gives the key of a type, or -1 for a type this model does not know.
    /// </summary>
    protected override int GetKeyImpl(Type key)
    {
        int iKey;
        // The match is on the exact Type. A subclass of a listed message gets -1 rather than its
        // base's key, and a null key makes TryGetValue throw ArgumentNullException. Example:
        // typeof(ST_Record_PB) gives 28, while typeof(string) gives -1.
        return mb_vKeyOfType.TryGetValue(key, out iKey) ? iKey : -1;
    }

    /// <summary>
    /// Reads one object of the type that the model numbers as key, merging into value if given.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // Each case number must equal the type's index in mb_vKnownTypes. Inserting a type into
        // the middle of that array shifts every later key by one, and this switch would then send
        // those keys to the wrong reader, so both must change together.
        switch (key)
        {
            // Keys 0 to 15 are all read by the runtime model. The Type argument tells
            // RuntimeTypeModel.Default which class to build, or which class the given value is
            // merged as.
            case 0:
                return ReadByModel(value, typeof(MSG_C2A_ServerList_PB), source);
            case 1:
                return ReadByModel(value, typeof(MSG_C2A_Modify_PB), source);
            case 2:
                return ReadByModel(value, typeof(MSG_A2C_Modify_PB), source);
            case 3:
                return ReadByModel(value, typeof(MSG_C2A_SetSafeCode_PB), source);
            case 4:
                return ReadByModel(value, typeof(MSG_A2C_SetSafeCode_PB), source);
            case 5:
                return ReadByModel(value, typeof(MSG_C2A_Register_PB), source);
            case 6:
                return ReadByModel(value, typeof(MSG_A2C_Register_PB), source);
            case 7:
                return ReadByModel(value, typeof(MSG_C2A_Login_PB), source);
            case 8:
                return ReadByModel(value, typeof(MSG_A2C_Login_PB), source);
            case 9:
                return ReadByModel(value, typeof(MSG_C2A_QuickRegister_PB), source);
            case 10:
                return ReadByModel(value, typeof(MSG_A2C_QuickRegister_PB), source);
            case 11:
                return ReadByModel(value, typeof(MSG_C2A_ThirdPartyLogin_PB), source);
            case 12:
                return ReadByModel(value, typeof(MSG_C2A_BindAccount_PB), source);
            case 13:
                return ReadByModel(value, typeof(MSG_A2C_BindAccount_PB), source);
            case 14:
                return ReadByModel(value, typeof(MSG_SessionType_PB), source);
            case 15:
                return ReadByModel(value, typeof(ST_ServerList_PB), source);
            case 16:
                // From key 16, hand-written Read overloads take over for most ST_ types. The cast
                // picks the overload at compile time. A null value stays null, so the overload
                // builds a new object; a value of another class throws InvalidCastException before
                // any byte is read.
                return Read((ST_ServerInfo_PB)value, source);
            case 17:
                return Read((ST_Vector3Int_PB)value, source);
            case 18:
                return Read((ST_Vector2Float_PB)value, source);
            case 19:
                return Read((ST_KeyFrameAction_PB)value, source);
            case 20:
                return Read((ST_DeviceInfo_PB)value, source);
            case 21:
                return Read((ST_SpawnPoint_PB)value, source);
            case 22:
                // Key 22 goes to the Read overload for ST_CashAssetEntry_PB further down in this
                // class; it keeps CashType as an int32 and Count as an unsigned 64-bit number.
                return Read((ST_CashAssetEntry_PB)value, source);
            case 23:
                // Keys 23 and 27 go back to the runtime model, although their neighbouring keys
                // are read by hand.
                return ReadByModel(value, typeof(ST_BattleDeck_PB), source);
            case 24:
                // Keys 24, 25 and 26 land on overloads further down: ST_CardAssetEntry_PB,
                // ST_BattelePlayerEntry_PB and ST_KeyFrameEvent_PB. The player entry's reader
                // calls the card-entry reader for each card.
                return Read((ST_CardAssetEntry_PB)value, source);
            case 25:
                return Read((ST_BattelePlayerEntry_PB)value, source);
            case 26:
                // Traced example: key 26 with a null value calls Read((ST_KeyFrameEvent_PB)null,
                // source). That overload creates the event on its first field, stores field 1 as
                // FrameID, and appends one ST_KeyFrameAction_PB per field-2 entry to ActionList.
                return Read((ST_KeyFrameEvent_PB)value, source);
            case 27:
                return ReadByModel(value, typeof(ST_ChestEntry_PB), source);
            case 28:
                return Read((ST_Record_PB)value, source);
            case 29:
                return Read((ST_BattleFinishEntry_PB)value, source);
            case 30:
                return Read((ST_CardSellEntry_PB)value, source);
            case 31:
                return Read((ST_OpenChestEntry_PB)value, source);
            case 32:
                return Read((ST_CardSell_PB)value, source);
            case 33:
                return Read((ST_ChestSellEntry_PB)value, source);
            case 34:
                return Read((ST_ChestSell_PB)value, source);
            case 35:
                return Read((ST_GoldSellEntry_PB)value, source);
            case 36:
                return Read((ST_GoldSell_PB)value, source);
            case 37:
                return Read((ST_HonorRankEntry_PB)value, source);
            case 38:
                return Read((ST_ClanRankData_PB)value, source);
            case 39:
                return Read((ST_ClanRankEntry_PB)value, source);
            case 40:
                return Read((ST_HonorInfoEntry_PB)value, source);
            case 41:
                return Read((ST_TournamentBasicInfo_PB)value, source);
            case 42:
                return Read((ST_TournamentDetailInfo_PB)value, source);
            case 43:
                return Read((ST_TournamentBattleRecordEntry_PB)value, source);
            case 44:
                return Read((ST_TaskAssetEntry_PB)value, source);
            case 45:
                return Read((ST_PlayerProfile_PB)value, source);
            case 46:
                // Keys 46 to 49 use the runtime model again; from key 50 to 73 the hand-written
                // Read overloads return.
                return ReadByModel(value, typeof(ST_TournamentPlayer_PB), source);
            case 47:
                return ReadByModel(value, typeof(ST_ClanCommonInfo_PB), source);
            case 48:
                return ReadByModel(value, typeof(ST_ClanDetailInfo_PB), source);
            case 49:
                return ReadByModel(value, typeof(ST_ClanMemberEntry_PB), source);
            case 50:
                // Key 50 is read by the ST_ClanEventTargetPara_PB overload further down, which
                // merges UID and Para into value when one is given.
                return Read((ST_ClanEventTargetPara_PB)value, source);
            case 51:
                return Read((ST_ClanEventEntry_PB)value, source);
            case 52:
                return Read((ST_MailAssetEntry_PB)value, source);
            case 53:
                return Read((ST_ActivityRecordEntry_PB)value, source);
            case 54:
                return Read((ST_ActivityConfigInfo_PB)value, source);
            case 55:
                return Read((ST_WordingParam_PB)value, source);
            case 56:
                return Read((ST_Wording_PB)value, source);
            case 57:
                return Read((MSG_S2C_SystemConfig_PB)value, source);
            case 58:
                return Read((MSG_C2S_CreateAccount_PB)value, source);
            case 59:
                return Read((MSG_S2C_CreateAccount_PB)value, source);
            case 60:
                return Read((MSG_C2S_DebugCommand)value, source);
            case 61:
                return Read((MSG_C2S_CreateChar_PB)value, source);
            case 62:
                return Read((MSG_S2C_CreateChar_PB)value, source);
            case 63:
                return Read((MSG_C2S_Login_PB)value, source);
            case 64:
                return Read((MSG_S2C_Login_PB)value, source);
            case 65:
                return Read((MSG_C2B_Login_PB)value, source);
            case 66:
                return Read((MSG_B2C_Login_PB)value, source);
            case 67:
                return Read((MSG_C2B_EnterScene_PB)value, source);
            case 68:
                return Read((MSG_B2C_EnterScene_PB)value, source);
            case 69:
                return Read((MSG_C2B_PlayerAction_PB)value, source);
            case 70:
                return Read((MSG_B2C_KeyFrameEvent_PB)value, source);
            case 71:
                return Read((MSG_B2C_BeginBattle_PB)value, source);
            case 72:
                return Read((MSG_S2C_CashAssetInfo_PB)value, source);
            case 73:
                return Read((MSG_S2C_BattleAsset_PB)value, source);
            case 74:
                // Keys 74 to 97 form one unbroken run on the runtime model.
                return ReadByModel(value, typeof(MSG_S2C_CardAsset_PB), source);
            case 75:
                return ReadByModel(value, typeof(MSG_S2C_Player_Property_PB), source);
            case 76:
                return ReadByModel(value, typeof(MSG_C2S_SyncAllInfo_PB), source);
            case 77:
                return ReadByModel(value, typeof(MSG_S2C_SyncAllInfo_PB), source);
            case 78:
                return ReadByModel(value, typeof(MSG_BN2B_CreateBattle_PB), source);
            case 79:
                return ReadByModel(value, typeof(MSG_B2BN_CreateBattle_PB), source);
            case 80:
                return ReadByModel(value, typeof(MSG_BN2S_CreateBattle_PB), source);
            case 81:
                return ReadByModel(value, typeof(MSG_S2C_Transfer2BattleServer_PB), source);
            case 82:
                return ReadByModel(value, typeof(MSG_C2S_BeginBattle_PB), source);
            case 83:
                return ReadByModel(value, typeof(MSG_S2P_BeginBattle_PB), source);
            case 84:
                return ReadByModel(value, typeof(MSG_S2C_Tip_PB), source);
            case 85:
                return ReadByModel(value, typeof(MSG_C2S_CardLevelUp_PB), source);
            case 86:
                return ReadByModel(value, typeof(MSG_S2C_CardLevelUp_PB), source);
            case 87:
                return ReadByModel(value, typeof(MSG_C2S_CardUse_PB), source);
            case 88:
                return ReadByModel(value, typeof(MSG_S2C_CardUse_PB), source);
            case 89:
                return ReadByModel(value, typeof(MSG_C2B_BattleTowerDown_PB), source);
            case 90:
                return ReadByModel(value, typeof(MSG_S2C_ChestAsset_PB), source);
            case 91:
                return ReadByModel(value, typeof(MSG_B2BN_BattleResult_PB), source);
            case 92:
                return ReadByModel(value, typeof(MSG_M2S_BattleResult_PB), source);
            case 93:
                return ReadByModel(value, typeof(MSG_S2S_Msg2Client_PB), source);
            case 94:
                return ReadByModel(value, typeof(MSG_S2P_CancelMatch_PB), source);
            case 95:
                return ReadByModel(value, typeof(MSG_P2S_CancelMatch_PB), source);
            case 96:
                return ReadByModel(value, typeof(MSG_P2S_StartMatching_PB), source);
            case 97:
                return ReadByModel(value, typeof(MSG_C2B_BeginBattle_PB), source);
            case 98:
                // Keys 98 to 109 are read by hand-written overloads. The Write overload for key
                // 98's type hands its value to WriteByModel, so that type's two directions go
                // through different code.
                return Read((MSG_C2S_Open_Chest_PB)value, source);
            case 99:
                return Read((MSG_C2S_Active_Chest_PB)value, source);
            case 100:
                return Read((MSG_S2C_PlayerLevelUp_PB)value, source);
            case 101:
                return Read((MSG_S2C_ArenaChange_PB)value, source);
            case 102:
                return Read((MSG_S2C_AddGoldAnimation_PB)value, source);
            case 103:
                return Read((MSG_S2C_AddExpAnimation_PB)value, source);
            case 104:
                return Read((MSG_S2C_PlayerUpgradeAnimation_PB)value, source);
            case 105:
                return Read((MSG_S2C_OpenChest_PB)value, source);
            case 106:
                return Read((MSG_M2R_BattleRecord_PB)value, source);
            case 107:
                return Read((MSG_R2M_BattleRecord_PB)value, source);
            case 108:
                return Read((MSG_S2C_BattleRecord_PB)value, source);
            case 109:
                return Read((MSG_C2S_PlayRecord_PB)value, source);
            case 110:
                // Every type from key 110 through 212 is read by the runtime model.
                return ReadByModel(value, typeof(MSG_S2CL_PlayFriendBattleRecord_PB), source);
            case 111:
                return ReadByModel(value, typeof(MSG_S2C_PlayRecord_PB), source);
            case 112:
                return ReadByModel(value, typeof(MSG_S2C_ShopAsset_PB), source);
            case 113:
                return ReadByModel(value, typeof(MSG_C2S_BuyShop_PB), source);
            case 114:
                return ReadByModel(value, typeof(MSG_S2C_BuyShop_PB), source);
            case 115:
                return ReadByModel(value, typeof(MSG_C2S_ChangeBattleDeck_PB), source);
            case 116:
                return ReadByModel(value, typeof(MSG_S2C_LocalHonorRankData_PB), source);
            case 117:
                return ReadByModel(value, typeof(MSG_S2M_HonorInfo_PB), source);
            case 118:
                return ReadByModel(value, typeof(MSG_M2R_RankInfo_PB), source);
            case 119:
                return ReadByModel(value, typeof(MSG_R2S_HonorRankData_PB), source);
            case 120:
                return ReadByModel(value, typeof(MSG_R2S_WorldClanRankData_PB), source);
            case 121:
                return ReadByModel(value, typeof(MSG_R2S_LocalClanRankData_PB), source);
            case 122:
                return ReadByModel(value, typeof(MSG_S2C_WorldHonorRankData_PB), source);
            case 123:
                return ReadByModel(value, typeof(MSG_C2B_BattleChat_PB), source);
            case 124:
                return ReadByModel(value, typeof(MSG_B2C_BattleChat_PB), source);
            case 125:
                return ReadByModel(value, typeof(MSG_S2C_TrainingAsset_PB), source);
            case 126:
                return ReadByModel(value, typeof(MSG_S2C_EnergyAssetInfo_PB), source);
            case 127:
                return ReadByModel(value, typeof(MSG_C2S_PlayerProfile_PB), source);
            case 128:
                return ReadByModel(value, typeof(MSG_S2C_PlayerProfile_PB), source);
            case 129:
                return ReadByModel(value, typeof(MSG_C2S_ViewNewCard_PB), source);
            case 130:
                return ReadByModel(value, typeof(MSG_C2S_PlayerRename_PB), source);
            case 131:
                return ReadByModel(value, typeof(MSG_S2C_PlayerRename_PB), source);
            case 132:
                return ReadByModel(value, typeof(MSG_M2T_TournamentInfo_PB), source);
            case 133:
                return ReadByModel(value, typeof(MSG_T2M_TournamentBasicInfo_PB), source);
            case 134:
                return ReadByModel(value, typeof(MSG_M2S_TournamentBasicInfo_PB), source);
            case 135:
                return ReadByModel(value, typeof(MSG_T2M_TournamentDetailInfo_PB), source);
            case 136:
                return ReadByModel(value, typeof(MSG_M2S_TournamentDetailInfo_PB), source);
            case 137:
                return ReadByModel(value, typeof(MSG_S2C_TournamentBasicInfo_PB), source);
            case 138:
                return ReadByModel(value, typeof(MSG_S2C_TournamentDetailInfo_PB), source);
            case 139:
                return ReadByModel(value, typeof(MSG_C2S_JoinTournament_PB), source);
            case 140:
                return ReadByModel(value, typeof(MSG_T2S_RebackTournamentCost_PB), source);
            case 141:
                return ReadByModel(value, typeof(MSG_S2M_ReqPlayerProfile_PB), source);
            case 142:
                return ReadByModel(value, typeof(MSG_M2S_ReqPlayerProfile_PB), source);
            case 143:
                return ReadByModel(value, typeof(MSG_S2M_RltPlayerProfile_PB), source);
            case 144:
                return ReadByModel(value, typeof(MSG_M2S_RltPlayerProfile_PB), source);
            case 145:
                return ReadByModel(value, typeof(MSG_S2C_TaskAssetInfo_PB), source);
            case 146:
                return ReadByModel(value, typeof(MSG_C2S_TaskReward_PB), source);
            case 147:
                return ReadByModel(value, typeof(MSG_S2T_JoinTournament_PB), source);
            case 148:
                return ReadByModel(value, typeof(MSG_T2S_JoinTournament_PB), source);
            case 149:
                return ReadByModel(value, typeof(MSG_S2T_QuitTournament_PB), source);
            case 150:
                return ReadByModel(value, typeof(MSG_S2T_ParpareTournamentBattle_PB), source);
            case 151:
                return ReadByModel(value, typeof(MSG_S2T_RewardTournament_PB), source);
            case 152:
                return ReadByModel(value, typeof(MSG_T2S_RewardTournament_PB), source);
            case 153:
                return ReadByModel(value, typeof(MSG_C2S_PreRecharge_PB), source);
            case 154:
                return ReadByModel(value, typeof(MSG_S2C_PreRecharge_PB), source);
            case 155:
                return ReadByModel(value, typeof(MSG_C2S_SDKRecharge_PB), source);
            case 156:
                return ReadByModel(value, typeof(MSG_S2C_SDKRecharge_PB), source);
            case 157:
                return ReadByModel(value, typeof(MSG_S2C_RechargeSuccess_PB), source);
            case 158:
                return ReadByModel(value, typeof(MSG_S2C_RechargeSuccessDetail_PB), source);
            case 159:
                return ReadByModel(value, typeof(MSG_S2M_AddNewPlayer_PB), source);
            case 160:
                return ReadByModel(value, typeof(MSG_S2M_RemovePlayer_PB), source);
            case 161:
                return ReadByModel(value, typeof(MSG_M2CL_AddNewPlayer_PB), source);
            case 162:
                return ReadByModel(value, typeof(MSG_M2CL_RemovePlayer_PB), source);
            case 163:
                return ReadByModel(value, typeof(MSG_C2S_CreateClan_PB), source);
            case 164:
                return ReadByModel(value, typeof(MSG_S2CL_CreateClan_PB), source);
            case 165:
                return ReadByModel(value, typeof(MSG_CL2S_CreateClan_PB), source);
            case 166:
                return ReadByModel(value, typeof(MSG_C2S_UpdateClan_PB), source);
            case 167:
                return ReadByModel(value, typeof(MSG_S2CL_UpdateClan_PB), source);
            case 168:
                return ReadByModel(value, typeof(MSG_M2CL_ClanInfo_PB), source);
            case 169:
                return ReadByModel(value, typeof(MSG_CL2M_ClanInfo_PB), source);
            case 170:
                return ReadByModel(value, typeof(MSG_M2S_ClanInfo_PB), source);
            case 171:
                return ReadByModel(value, typeof(MSG_S2C_ClanRankList_PB), source);
            case 172:
                return ReadByModel(value, typeof(MSG_S2CL_JoinClan_PB), source);
            case 173:
                return ReadByModel(value, typeof(MSG_CL2S_JoinClan_PB), source);
            case 174:
                return ReadByModel(value, typeof(MSG_CL2S_RefuseJoinClan_PB), source);
            case 175:
                return ReadByModel(value, typeof(MSG_S2C_ClanAsset_PB), source);
            case 176:
                return ReadByModel(value, typeof(MSG_S2C_ClanList_PB), source);
            case 177:
                return ReadByModel(value, typeof(MSG_C2S_ClanDetailInfo_PB), source);
            case 178:
                return ReadByModel(value, typeof(MSG_S2C_ClanDetailInfo_PB), source);
            case 179:
                return ReadByModel(value, typeof(MSG_C2S_JoinClan_PB), source);
            case 180:
                return ReadByModel(value, typeof(MSG_S2CL_QuitClan_PB), source);
            case 181:
                return ReadByModel(value, typeof(MSG_CL2S_QuitClan_PB), source);
            case 182:
                return ReadByModel(value, typeof(MSG_C2S_KickMember_PB), source);
            case 183:
                return ReadByModel(value, typeof(MSG_S2CL_KickMember_PB), source);
            case 184:
                return ReadByModel(value, typeof(MSG_CL2S_KickMember_PB), source);
            case 185:
                return ReadByModel(value, typeof(MSG_C2S_OpJoinClan_PB), source);
            case 186:
                return ReadByModel(value, typeof(MSG_S2CL_OpJoinClan_PB), source);
            case 187:
                return ReadByModel(value, typeof(MSG_C2S_SearchClan_PB), source);
            case 188:
                return ReadByModel(value, typeof(MSG_S2C_BuyAssetInfo_PB), source);
            case 189:
                return ReadByModel(value, typeof(MSG_C2S_ClanTalk_PB), source);
            case 190:
                return ReadByModel(value, typeof(MSG_S2CL_ClanTalk_PB), source);
            case 191:
                return ReadByModel(value, typeof(MSG_C2S_ClanBattle_PB), source);
            case 192:
                return ReadByModel(value, typeof(MSG_S2CL_ClanBattle_PB), source);
            case 193:
                return ReadByModel(value, typeof(MSG_C2S_BeginClanBattle_PB), source);
            case 194:
                return ReadByModel(value, typeof(MSG_S2CL_BeginClanBattle_PB), source);
            case 195:
                return ReadByModel(value, typeof(MSG_C2S_CancelClanBattle_PB), source);
            case 196:
                return ReadByModel(value, typeof(MSG_S2CL_CancelClanBattle_PB), source);
            case 197:
                return ReadByModel(value, typeof(MSG_C2S_ClanCard_PB), source);
            case 198:
                return ReadByModel(value, typeof(MSG_S2CL_ClanCard_PB), source);
            case 199:
                return ReadByModel(value, typeof(MSG_C2S_ClanCardContribute_PB), source);
            case 200:
                return ReadByModel(value, typeof(MSG_S2CL_ClanCardContribute_PB), source);
            case 201:
                return ReadByModel(value, typeof(MSG_CL2S_ClanCardContribute_PB), source);
            case 202:
                return ReadByModel(value, typeof(MSG_CL2S_PrepareFriendBattle_PB), source);
            case 203:
                return ReadByModel(value, typeof(MSG_S2CL_PrepareFriendBattle_PB), source);
            case 204:
                return ReadByModel(value, typeof(MSG_CL2S_RemoveClan_PB), source);
            case 205:
                return ReadByModel(value, typeof(MSG_CL2S_InvalidClan_PB), source);
            case 206:
                return ReadByModel(value, typeof(MSG_M2S_InvalidClan_PB), source);
            case 207:
                return ReadByModel(value, typeof(MSG_S2C_ClanOnline_PB), source);
            case 208:
                return ReadByModel(value, typeof(MSG_S2CL_ClanOnline_PB), source);
            case 209:
                return ReadByModel(value, typeof(MSG_CL2S_ClanOnline_PB), source);
            case 210:
                return ReadByModel(value, typeof(MSG_S2M_RefreshClanList_PB), source);
            case 211:
                return ReadByModel(value, typeof(MSG_M2CL_RefreshClan_PB), source);
            case 212:
                return ReadByModel(value, typeof(MSG_S2C_ClanLogAsset), source);
            case 213:
                // Keys 213 to 222 go back to hand-written Read overloads. Key 213's Write overload
                // hands its value to WriteByModel.
                return Read((MSG_C2S_ClanFriendBattleRecord_PB)value, source);
            case 214:
                return Read((MSG_S2CL_ClanFriendBattleRecord_PB)value, source);
            case 215:
                return Read((MSG_CL2S_ClanFriendBattleRecord_PB)value, source);
            case 216:
                return Read((MSG_S2C_ClanFriendBattleRecord_PB)value, source);
            case 217:
                return Read((MSG_C2S_ClanChangeTitle_PB)value, source);
            case 218:
                return Read((MSG_S2CL_ClanChangeTitle_PB)value, source);
            case 219:
                return Read((MSG_S2C_MailAsset_PB)value, source);
            case 220:
                return Read((MSG_C2S_MailEntryInfo_PB)value, source);
            case 221:
                return Read((MSG_C2S_ClanMessage_PB)value, source);
            case 222:
                return Read((MSG_S2CL_ClanMessage_PB)value, source);
            case 223:
                // Keys 223 to 238 are read by the runtime model.
                return ReadByModel(value, typeof(MSG_CL2S_ClanMessage_PB), source);
            case 224:
                return ReadByModel(value, typeof(MSG_S2C_InvalidClan_PB), source);
            case 225:
                return ReadByModel(value, typeof(MSG_S2C_ActivityRecordAssetInfo_PB), source);
            case 226:
                return ReadByModel(value, typeof(MSG_S2C_ActivityConfigInfo_PB), source);
            case 227:
                return ReadByModel(value, typeof(MSG_C2S_GetActivityReward_PB), source);
            case 228:
                return ReadByModel(value, typeof(MSG_C2S_FacebookTask_PB), source);
            case 229:
                return ReadByModel(value, typeof(MSG_C2S_ExchangeGift_PB), source);
            case 230:
                return ReadByModel(value, typeof(MSG_OperationResult_PB), source);
            case 231:
                return ReadByModel(value, typeof(MSG_S2C_StuffList_PB), source);
            case 232:
                return ReadByModel(value, typeof(MSG_S2C_SignAssetInfo_PB), source);
            case 233:
                return ReadByModel(value, typeof(MSG_C2S_SignAccReward_PB), source);
            case 234:
                return ReadByModel(value, typeof(MSG_S2S_BroadcastToClient_PB), source);
            case 235:
                return ReadByModel(value, typeof(ST_Lamp_PB), source);
            case 236:
                return ReadByModel(value, typeof(MSG_S2C_ShowLamp_PB), source);
            case 237:
                return ReadByModel(value, typeof(MSG_C2S_EnergyBuy_PB), source);
            case 238:
                return ReadByModel(value, typeof(MSG_S2C_EnergyBuyResualt_PB), source);
            case 239:
                // Keys 239 and 240 are enums. Unboxing a null object to an enum throws
                // NullReferenceException, so a null value becomes the enum's default instead. The
                // Read overload ignores that argument anyway.
                return Read(value == null ? default(MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode) : (MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode)value, source);
            case 240:
                // Same guard for StuffSourceFrom. The number read is boxed into the object that
                // Deserialize returns.
                return Read(value == null ? default(StuffSourceFrom) : (StuffSourceFrom)value, source);
            default:
                // A key outside 0 to 240, including the -1 that GetKeyImpl gives for an unknown
                // type, reads nothing from source and yields null.
                return null;
        }
    }

    /// <summary>
    /// Writes an E_EnergyBuyResualtCode as its int32 number; the caller has written the field header.
    /// </summary>
    private static void Write(MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode value, ProtoBuf.ProtoWriter dest)
    {
        // The enum's underlying number goes out as a varint. A negative value such as -1 takes ten
        // bytes, because protobuf sign-extends int32 to 64 bits; a value of 3 takes the single
        // byte 0x03.
        ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    /// <summary>
    /// The value parameter only selects this overload and is never read, so a read replaces the old
    /// value outright rather than merging with it.
    /// </summary>
    private static MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode Read(MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode value, ProtoBuf.ProtoReader source)
    {
        // The cast does not check that the number names a member, so an int the enum does not
        // define passes through as that raw number.
        return (MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode)source.ReadInt32();
    }

    /// <summary>
    /// Writes a StuffSourceFrom as its int32 number; the caller has written the field header.
    /// </summary>
    private static void Write(StuffSourceFrom value, ProtoBuf.ProtoWriter dest)
    {
        // Same encoding as the E_EnergyBuyResualtCode writer: one int32 varint, with the header
        // left to the caller.
        ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
    }

    private static StuffSourceFrom Read(StuffSourceFrom value, ProtoBuf.ProtoReader source)
    {
        // As with the other enum reader, the incoming value is ignored, and any int32 is accepted
        // without checking it against StuffSourceFrom's members.
        return (StuffSourceFrom)source.ReadInt32();
    }

    /// <summary>
    /// Writes a ST_CardAssetEntry_PB field by field as its [ProtoMember] attributes give them.
    /// </summary>
    private static void Write(Protocol.ST_CardAssetEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact class passes. ThrowUnexpectedSubtype raises an exception for a derived
        // class, and a null instance fails one step earlier, on GetType.
        if (instance.GetType() != typeof(Protocol.ST_CardAssetEntry_PB))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_CardAssetEntry_PB), instance.GetType());
        }
        // Fields 1 to 5 are written even when zero, so a reader always receives them. Example:
        // CardLevel 0 becomes the header byte 0x10 (field 2 shifted left three bits, with wire
        // type 0) followed by 0x00.
        int cardTypeValue = instance.CardType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(cardTypeValue, dest);
        int cardLevelValue = instance.CardLevel;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(cardLevelValue, dest);
        int cardFragmentValue = instance.CardFragment;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(cardFragmentValue, dest);
        int recvTimeValue = instance.RecvTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(recvTimeValue, dest);
        int cardStateValue = instance.CardState;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(cardStateValue, dest);
        bool newCardValue = instance.NewCard;
        // NewCard is written only when true. When it is false, field 6 is left out, and a reader
        // keeps whatever flag it already has, which is false on a new object.
        if (newCardValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(newCardValue, dest);
        }
        // Writes back any fields that an earlier Read stored as extension data, after the known
        // ones. A read-then-write round trip therefore keeps fields this class has no case for.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_CardAssetEntry_PB and merges it into instance if one is given; unknown fields are kept.
    /// </summary>
    private static Protocol.ST_CardAssetEntry_PB Read(Protocol.ST_CardAssetEntry_PB instance, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the stream or at the end of the current
        // sub-message, which ends the loop. Field order on the wire does not matter, and a field
        // that appears twice leaves the last value read.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    // The object is created only on the first field, so a given instance is merged
                    // into rather than replaced. NoteObject tells the reader about the new object
                    // at creation, before any field is stored in it.
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Overwrites CardType. When merging, fields that are absent from the bytes
                    // keep the instance's old values.
                    instance.CardType = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.CardLevel = source.ReadInt32();
                    continue;
                }
                case 3:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.CardFragment = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.RecvTime = source.ReadInt32();
                    continue;
                }
                case 5:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.CardState = source.ReadInt32();
                    continue;
                }
                case 6:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // A NewCard field present in the bytes sets the flag either way. When it is
                    // absent, as the writer leaves it for false, the instance keeps its current
                    // flag.
                    instance.NewCard = source.ReadBoolean();
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CardAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // A field number with no case is kept as raw extension data on the instance
                    // rather than skipped, which lets Write replay it through AppendExtensionData.
                    source.AppendExtensionData(instance);
                    continue;
                }
            }
        }
        // An empty payload never enters the loop, so the object is created here instead. The
        // result is never null, even for zero bytes.
        if (instance == null)
        {
            instance = new Protocol.ST_CardAssetEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_KeyFrameEvent_PB field by field as its [ProtoMember] attributes give them.
    /// </summary>
    private static void Write(Protocol.ST_KeyFrameEvent_PB instance, ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Protocol.ST_KeyFrameEvent_PB))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_KeyFrameEvent_PB), instance.GetType());
        }
        // FrameID is written as int64 even when it is zero. Example: frame 1 gives 0x08 0x01, and
        // frame 0 gives 0x08 0x00.
        long frameIDValue = instance.FrameID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(frameIDValue, dest);
        List<Protocol.ST_KeyFrameAction_PB> actionListValue = instance.ActionList;
        // A null list and an empty list both write nothing, so a reader cannot tell them apart.
        if (actionListValue != null)
        {
            foreach (Protocol.ST_KeyFrameAction_PB current in actionListValue)
            {
                // Each action is its own field-2 entry with wire type 2 (header byte 0x12); the
                // list is repeated, not packed.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                // StartSubItem and EndSubItem frame the bytes of the nested Write with their
                // length prefix. The ST_KeyFrameAction_PB overload writes only the fields inside
                // that frame.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                Write(current, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // Unknown fields kept from an earlier read are written after FrameID and all the actions.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_KeyFrameEvent_PB and merges it into instance if one is given; unknown fields are kept.
    /// </summary>
    private static Protocol.ST_KeyFrameEvent_PB Read(Protocol.ST_KeyFrameEvent_PB instance, ProtoBuf.ProtoReader source)
    {
        // Reads field by field like the card-entry reader; field 2 is the only field that needs a
        // nested read.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_KeyFrameEvent_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Read as int64, matching the int64 the writer emits for field 1.
                    instance.FrameID = source.ReadInt64();
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_KeyFrameEvent_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Entries are appended to the list the property returns, so the property must
                    // give a list, not null. Merging into an existing event adds to its actions
                    // instead of replacing them.
                    List<Protocol.ST_KeyFrameAction_PB> list = instance.ActionList;
                    // The field number is saved before the loop because TryReadFieldHeader
                    // compares each following header with it.
                    int fieldNumber = source.FieldNumber;
                    // Consecutive field-2 entries are read in one go. TryReadFieldHeader consumes
                    // the next header only when it carries the same number, and otherwise leaves
                    // it for the outer loop. An entry that turns up later, after another field, is
                    // still appended through that outer loop.
                    do
                    {
                        // StartSubItem limits reading to this entry's payload, so the nested Read
                        // stops at its end. EndSubItem then restores the outer limit.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The null cast picks the ST_KeyFrameAction_PB overload and makes it build
                        // a fresh item for every entry.
                        Protocol.ST_KeyFrameAction_PB item = Read((Protocol.ST_KeyFrameAction_PB)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list.Add(item);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_KeyFrameEvent_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.AppendExtensionData(instance);
                    continue;
                }
            }
        }
        // A zero-length payload still gives a new event rather than null.
        if (instance == null)
        {
            instance = new Protocol.ST_KeyFrameEvent_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_BattelePlayerEntry_PB field by field as its [ProtoMember] attributes give them.
    /// </summary>
    private static void Write(Protocol.ST_BattelePlayerEntry_PB instance, ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Protocol.ST_BattelePlayerEntry_PB))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_BattelePlayerEntry_PB), instance.GetType());
        }
        // Fields 1 to 3 and 7 to 12 are written even when zero. Fields 13 to 16 are written only
        // when they differ from zero or false.
        int uIDValue = instance.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(uIDValue, dest);
        int curHonorCountValue = instance.CurHonorCount;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(curHonorCountValue, dest);
        int playerLevelValue = instance.PlayerLevel;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(playerLevelValue, dest);
        string playerNameValue = instance.PlayerName;
        // A null name writes nothing, while an empty string still writes field 4 with length 0, so
        // a reader sees the two cases differently.
        if (playerNameValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(playerNameValue, dest);
        }
        string allianceNameValue = instance.AllianceName;
        if (allianceNameValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(allianceNameValue, dest);
        }
        // Each card becomes its own field-6 sub-message, written by the ST_CardAssetEntry_PB
        // writer above, which includes that card's own extension data.
        List<Protocol.ST_CardAssetEntry_PB> cardListValue = instance.CardList;
        if (cardListValue != null)
        {
            foreach (Protocol.ST_CardAssetEntry_PB current in cardListValue)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                Write(current, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        int clientDelayValue = instance.ClientDelay;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(clientDelayValue, dest);
        int canGetBattleGoldValue = instance.CanGetBattleGold;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(canGetBattleGoldValue, dest);
        int logicSideValue = instance.LogicSide;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(logicSideValue, dest);
        int winHonorValue = instance.WinHonor;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(winHonorValue, dest);
        int loseHonorValue = instance.LoseHonor;
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(loseHonorValue, dest);
        int allianceIDValue = instance.AllianceID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(allianceIDValue, dest);
        int winChestTypeValue = instance.WinChestType;
        // Example: a WinChestType of 0 is left out. A fresh reader object keeps 0, but merging
        // into an instance whose WinChestType is 2 leaves 2, because an absent field changes
        // nothing.
        if (winChestTypeValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(winChestTypeValue, dest);
        }
        int matchScoreValue = instance.MatchScore;
        if (matchScoreValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(matchScoreValue, dest);
        }
        int rankValue = instance.Rank;
        if (rankValue != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(rankValue, dest);
        }
        bool robotValue = instance.Robot;
        // Robot is written only when true, like NewCard on the card entry.
        if (robotValue)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(robotValue, dest);
        }
        // Extension data goes after every known field, including after the card list and the
        // optional fields.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_BattelePlayerEntry_PB and merges it into instance if one is given; unknown fields are kept.
    /// </summary>
    private static Protocol.ST_BattelePlayerEntry_PB Read(Protocol.ST_BattelePlayerEntry_PB instance, ProtoBuf.ProtoReader source)
    {
        // Sixteen known fields: 4 and 5 are strings, 6 is a repeated sub-message, 16 is a boolean,
        // and the rest are int32 varints.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.UID = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.CurHonorCount = source.ReadInt32();
                    continue;
                }
                case 3:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.PlayerLevel = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string playerNameValue;
                    // The name is stored only when ReadString gives a non-null string; otherwise a
                    // merged instance keeps its previous name.
                    if ((playerNameValue = source.ReadString()) != null)
                    {
                        instance.PlayerName = playerNameValue;
                    }
                    continue;
                }
                case 5:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    string allianceNameValue;
                    if ((allianceNameValue = source.ReadString()) != null)
                    {
                        instance.AllianceName = allianceNameValue;
                    }
                    continue;
                }
                case 6:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // As with ActionList, the property must return a list. The cards in the bytes
                    // are added to any cards already on the instance, one new ST_CardAssetEntry_PB
                    // per entry.
                    List<Protocol.ST_CardAssetEntry_PB> list = instance.CardList;
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each card is read by the card-entry Read above with a null instance, so
                        // it gets a new object and keeps any unknown card fields as its own
                        // extension data.
                        Protocol.ST_CardAssetEntry_PB item = Read((Protocol.ST_CardAssetEntry_PB)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list.Add(item);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    continue;
                }
                case 7:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.ClientDelay = source.ReadInt32();
                    continue;
                }
                case 8:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.CanGetBattleGold = source.ReadInt32();
                    continue;
                }
                case 9:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.LogicSide = source.ReadInt32();
                    continue;
                }
                case 10:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.WinHonor = source.ReadInt32();
                    continue;
                }
                case 11:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.LoseHonor = source.ReadInt32();
                    continue;
                }
                case 12:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.AllianceID = source.ReadInt32();
                    continue;
                }
                case 13:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Fields 13 to 16 may be absent on the wire, since the writer omits zero and
                    // false. Absent fields keep their current values.
                    instance.WinChestType = source.ReadInt32();
                    continue;
                }
                case 14:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.MatchScore = source.ReadInt32();
                    continue;
                }
                case 15:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.Rank = source.ReadInt32();
                    continue;
                }
                case 16:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.Robot = source.ReadBoolean();
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_BattelePlayerEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.AppendExtensionData(instance);
                    continue;
                }
            }
        }
        // With no fields at all, the result is still a new, empty player entry rather than null.
        if (instance == null)
        {
            instance = new Protocol.ST_BattelePlayerEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_Record_PB field by field as its [ProtoMember] attributes give them.
    /// </summary>
    private static void Write(Protocol.ST_Record_PB instance, ProtoBuf.ProtoWriter dest)
    {
        // ST_Record_PB is written here and read at key 28 through its own Read overload.
        if (instance.GetType() != typeof(Protocol.ST_Record_PB))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_Record_PB), instance.GetType());
        }
        Protocol.ST_BattelePlayerEntry_PB myInfoValue = instance.MyInfo;
        // MyInfo is written only when set. It is framed as field-1 sub-message and filled by the
        // ST_BattelePlayerEntry_PB writer above.
        if (myInfoValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // Each sub-message gets its own token. EndSubItem must receive the token of the
            // matching StartSubItem for the length prefix to land on the right block.
            ProtoBuf.SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(myInfoValue, dest);
            Write(myInfoValue, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token1, dest);
        }
        // OppInfo is field 2. When it is null it is left out, and a reader merging into an
        // instance keeps whatever OppInfo it had.
        Protocol.ST_BattelePlayerEntry_PB oppInfoValue = instance.OppInfo;
        if (oppInfoValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(oppInfoValue, dest);
            Write(oppInfoValue, dest);
            ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
        }
        // Fields 3 to 9 are written even when zero, after both player entries. The readers in this
        // class do not depend on that order.
        int resultValue = instance.Result;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(resultValue, dest);
        int myCrownValue = instance.MyCrown;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(myCrownValue, dest);
        int oppCrownValue = instance.OppCrown;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(oppCrownValue, dest);
        int honorChangeValue = instance.HonorChange;
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(honorChangeValue, dest);
        int fightTimeValue = instance.FightTime;
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(fightTimeValue, dest);
        int arenaLevelValue = instance.ArenaLevel;
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(arenaLevelValue, dest);
        int recordIDValue = instance.RecordID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(recordIDValue, dest);
        // Unknown fields from an earlier read close the record, after field 9.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_CashAssetEntry_PB and merges it into instance if one is given; unknown fields are kept.
    /// </summary>
    private static Protocol.ST_CashAssetEntry_PB Read(Protocol.ST_CashAssetEntry_PB instance, ProtoBuf.ProtoReader source)
    {
        // Same merge pattern as the other readers: the instance is created on the first field, and
        // unknown fields are kept as extension data.
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CashAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // CashType is a plain int32 varint in field 1.
                    instance.CashType = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CashAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Count is read as an unsigned 64-bit varint, so amounts above long.MaxValue
                    // come through intact.
                    instance.Count = source.ReadUInt64();
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_CashAssetEntry_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    source.AppendExtensionData(instance);
                    continue;
                }
            }
        }
        // An empty cash entry still yields an object, never null.
        if (instance == null)
        {
            instance = new Protocol.ST_CashAssetEntry_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    /// <summary>
    /// Writes a ST_ClanEventTargetPara_PB field by field as its [ProtoMember] attributes give them.
    /// </summary>
    private static void Write(Protocol.ST_ClanEventTargetPara_PB instance, ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(Protocol.ST_ClanEventTargetPara_PB))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Protocol.ST_ClanEventTargetPara_PB), instance.GetType());
        }
        // UID is always written, even when zero. Para is written only when non-null.
        int uIDValue = instance.UID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(uIDValue, dest);
        string paraValue = instance.Para;
        if (paraValue != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(paraValue, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }

    /// <summary>
    /// Reads a ST_ClanEventTargetPara_PB and merges it into instance if one is given; unknown fields are kept.
    /// </summary>
    private static Protocol.ST_ClanEventTargetPara_PB Read(Protocol.ST_ClanEventTargetPara_PB instance, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_ClanEventTargetPara_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    instance.UID = source.ReadInt32();
                    continue;
                }
                case 2:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_ClanEventTargetPara_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // A null Para from ReadString leaves the existing Para in place.
                    string paraValue;
                    if ((paraValue = source.ReadString()) != null)
                    {
                        instance.Para = paraValue;
                    }
                    continue;
                }
                default:
                {
                    if (instance == null)
                    {
                        instance = new Protocol.ST_ClanEventTargetPara_PB();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                    }
                    // Unknown fields are kept so that the writer above can replay them.
                    source.AppendExtensionData(instance);
                    continue;
                }
            }
        }
        if (instance == null)
        {
            instance = new Protocol.ST_ClanEventTargetPara_PB();
            ProtoBuf.ProtoReader.NoteObject(instance, source);
        }
        return instance;
    }

    // Keys with no generated Write hand their value to the runtime model (see WriteByModel).
    private static void Write(MSG_C2A_ServerList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// Overload resolution picks the Write that matches the compile-time type. A caller that writes
    /// a nested value of one of these types lands on these one-line overloads, and the runtime
    /// model produces its fields.
    /// </summary>
    private static void Write(MSG_C2A_Modify_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_Modify_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_SetSafeCode_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_SetSafeCode_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_Register_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_Register_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_Login_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_Login_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_QuickRegister_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_QuickRegister_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_ThirdPartyLogin_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2A_BindAccount_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_A2C_BindAccount_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_SessionType_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_ServerList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// ST_ServerInfo_PB is written by the runtime model but read at key 16 by a hand-written Read
    /// overload, so its two directions go through different code.
    /// </summary>
    private static void Write(ST_ServerInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_BattleDeck_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_ChestEntry_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_ClanCommonInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_ClanDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_ClanMemberEntry_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// ST_ClanEventEntry_PB likewise: written here by the runtime model, read at key 51 by hand.
    /// </summary>
    private static void Write(ST_ClanEventEntry_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_CardAsset_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_Player_Property_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_SyncAllInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_SyncAllInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_BN2B_CreateBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_B2BN_CreateBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_BN2S_CreateBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_Transfer2BattleServer_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_BeginBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2P_BeginBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_Tip_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_CardLevelUp_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_CardLevelUp_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_CardUse_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_CardUse_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2B_BattleTowerDown_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ChestAsset_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_B2BN_BattleResult_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_BattleResult_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2S_Msg2Client_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2P_CancelMatch_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_P2S_CancelMatch_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_P2S_StartMatching_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2B_BeginBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// Key 98's type is written by the runtime model and read by its hand-written Read overload.
    /// </summary>
    private static void Write(MSG_C2S_Open_Chest_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_PlayFriendBattleRecord_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_PlayRecord_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ShopAsset_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_BuyShop_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_BuyShop_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ChangeBattleDeck_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_LocalHonorRankData_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_HonorInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2R_RankInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_R2S_HonorRankData_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_R2S_WorldClanRankData_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_R2S_LocalClanRankData_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_WorldHonorRankData_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2B_BattleChat_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_B2C_BattleChat_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_TrainingAsset_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_EnergyAssetInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_PlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_PlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ViewNewCard_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_PlayerRename_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_PlayerRename_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2T_TournamentInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_T2M_TournamentBasicInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_TournamentBasicInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_T2M_TournamentDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_TournamentDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_TournamentBasicInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_TournamentDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_JoinTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_T2S_RebackTournamentCost_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_ReqPlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_ReqPlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_RltPlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_RltPlayerProfile_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_TaskAssetInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_TaskReward_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2T_JoinTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_T2S_JoinTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2T_QuitTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2T_ParpareTournamentBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2T_RewardTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_T2S_RewardTournament_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_PreRecharge_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_PreRecharge_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_SDKRecharge_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_SDKRecharge_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_RechargeSuccess_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_RechargeSuccessDetail_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_AddNewPlayer_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_RemovePlayer_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2CL_AddNewPlayer_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2CL_RemovePlayer_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_CreateClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_CreateClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_CreateClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_UpdateClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_UpdateClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2CL_ClanInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2M_ClanInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_ClanInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanRankList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_JoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_JoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_RefuseJoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanAsset_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ClanDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanDetailInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_JoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_QuitClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_QuitClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_KickMember_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_KickMember_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_KickMember_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_OpJoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_OpJoinClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_SearchClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_BuyAssetInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ClanTalk_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_ClanTalk_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_ClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_BeginClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_BeginClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_CancelClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_CancelClanBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ClanCard_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_ClanCard_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ClanCardContribute_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_ClanCardContribute_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_ClanCardContribute_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_PrepareFriendBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_PrepareFriendBattle_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_RemoveClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_InvalidClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2S_InvalidClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanOnline_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2CL_ClanOnline_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_CL2S_ClanOnline_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2M_RefreshClanList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_M2CL_RefreshClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ClanLogAsset instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// Key 213's type is written by the runtime model, while Deserialize reads it through a
    /// hand-written Read overload.
    /// </summary>
    private static void Write(MSG_C2S_ClanFriendBattleRecord_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_InvalidClan_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ActivityRecordAssetInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ActivityConfigInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_GetActivityReward_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_FacebookTask_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_ExchangeGift_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_OperationResult_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_StuffList_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_SignAssetInfo_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_SignAccReward_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2S_BroadcastToClient_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(ST_Lamp_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_S2C_ShowLamp_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    private static void Write(MSG_C2S_EnergyBuy_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }
    /// <summary>
    /// The last model writer. The two enum keys after it have their own int32 writers above.
    /// </summary>
    private static void Write(MSG_S2C_EnergyBuyResualt_PB instance, ProtoBuf.ProtoWriter dest) { WriteByModel(instance, dest); }

    /// <summary>
    /// Writes value through RuntimeTypeModel.Default: the runtime model serializes it to a buffer and
    /// its fields are copied into dest unchanged.
    /// </summary>
    private static void WriteByModel(object value, ProtoWriter dest)
    {
        // A new buffer is made for each value written and lives only for this call, so nested
        // calls never share one.
        using (MemoryStream vStream = new MemoryStream())
        {
            // Serialize writes a top-level message: bare fields with no length prefix, which is
            // the form CopyFields expects to read back.
            RuntimeTypeModel.Default.Serialize(vStream, value);
            // The rewind is required. Without it the reader starts at the end of the buffer and
            // copies nothing, leaving an empty message in dest.
            vStream.Position = 0;
            // A length of -1 lets the reader run to the end of the buffer. No serialization
            // context is passed.
            using (ProtoReader vReader = ProtoReader.Create(vStream, RuntimeTypeModel.Default, null, -1L))
            {
                // Fields go into dest at its current position. When the caller has opened a
                // sub-message on dest, they end up inside it, and the caller's EndSubItem later
                // sizes it.
                CopyFields(vReader, dest);
            }
        }
    }

    /// <summary>
    /// Reads an object of the given type through RuntimeTypeModel.Default: the fields left in source
    /// (to its end, or to the end of the current sub-message) are copied to a buffer that the runtime
    /// model then reads, merging into value if given.
    /// </summary>
    private static object ReadByModel(object value, Type type, ProtoReader source)
    {
        // The buffer holds only the fields of this one object and is dropped when the read ends.
        using (MemoryStream vStream = new MemoryStream())
        {
            // The temporary writer names the runtime model as its type model, though CopyFields
            // only moves raw fields and never asks the model about types.
            using (ProtoWriter vWriter = ProtoWriter.Create(vStream, RuntimeTypeModel.Default, null))
            {
                // Consumes source up to the point where ReadFieldHeader returns 0. At the top
                // level that is the end of the stream; inside a sub-message the caller opened, it
                // is that sub-message's end. Source is left there, as a hand-written Read would
                // leave it.
                CopyFields(source, vWriter);
                // Close flushes the writer's buffered bytes into the stream. It has to come before
                // the rewind and the Deserialize call, or the model would read a short or empty
                // buffer.
                vWriter.Close();
            }
            vStream.Position = 0;
            // A null value makes the runtime model create a new object of the given type. A given
            // value is merged, with the fields present in the bytes overwriting its members.
            return RuntimeTypeModel.Default.Deserialize(vStream, value, type);
        }
    }

    /// <summary>
    /// Copies every field from source to dest with the same number and wire type, byte for byte.
    /// </summary>
    private static void CopyFields(ProtoReader source, ProtoWriter dest)
    {
        int iField;
        // Stops when ReadFieldHeader gives 0: at the end of the input, at the end of the current
        // sub-message, or, in the recursive call, at the end of the current group.
        while ((iField = source.ReadFieldHeader()) > 0)
        {
            // The wire type of the header just read decides how many bytes the value takes and how
            // it is written back.
            switch (source.WireType)
            {
                case WireType.Variant:
                    ProtoWriter.WriteFieldHeader(iField, WireType.Variant, dest);
                    // ReadUInt64 and WriteUInt64 follow the wire type of the current header, so
                    // the same pair moves a varint here and an eight-byte value below. Example: an
                    // int32 of -1 arrives as ten bytes, reads as ulong.MaxValue, and is written
                    // back as the same ten bytes.
                    ProtoWriter.WriteUInt64(source.ReadUInt64(), dest);
                    break;
                case WireType.Fixed64:
                    ProtoWriter.WriteFieldHeader(iField, WireType.Fixed64, dest);
                    // Eight fixed bytes, as used by double, fixed64 and sfixed64 fields; the value
                    // is passed through unchanged.
                    ProtoWriter.WriteUInt64(source.ReadUInt64(), dest);
                    break;
                case WireType.Fixed32:
                    ProtoWriter.WriteFieldHeader(iField, WireType.Fixed32, dest);
                    // Four fixed bytes, as used by float, fixed32 and sfixed32 fields.
                    ProtoWriter.WriteUInt32(source.ReadUInt32(), dest);
                    break;
                case WireType.String:
                    ProtoWriter.WriteFieldHeader(iField, WireType.String, dest);
                    // AppendBytes with null reads the length-delimited payload into a new array,
                    // and WriteBytes writes it back with its length. Strings, byte arrays, packed
                    // lists and nested messages all travel this way as opaque bytes, without being
                    // parsed. Example: field 4 holding "ab" is copied as 0x22, then 0x02, then the
                    // two bytes.
                    ProtoWriter.WriteBytes(ProtoReader.AppendBytes(null, source), dest);
                    break;
                case WireType.StartGroup:
                {
                    ProtoWriter.WriteFieldHeader(iField, WireType.StartGroup, dest);
                    // A group has no length prefix. StartSubItem on the reader makes the recursive
                    // call stop at the matching end-group marker, and StartSubItem on the writer,
                    // with no instance given, opens the group on dest.
                    SubItemToken vIn = ProtoReader.StartSubItem(source);
                    SubItemToken vOut = ProtoWriter.StartSubItem(null, dest);
                    // The recursion copies the group's inner fields with the same rules, so groups
                    // nested inside groups are handled too.
                    CopyFields(source, dest);
                    // The reader's token is closed first, consuming its end-group marker. The
                    // writer's token is closed next and writes the end-group marker for the same
                    // field number.
                    ProtoReader.EndSubItem(vIn, source);
                    ProtoWriter.EndSubItem(vOut, dest);
                    break;
                }
                default:
                    // Any other wire type, such as a stray end-group marker, is skipped and does
                    // not reach dest.
                    source.SkipField();
                    break;
            }
        }
    }
}
