/*
 * Routes protobuf-net serialization of a game object to a writer for its exact type. The type
 * model gives Serialize an integer key for the object's type. The switch casts the object to the
 * one type bound to that key and calls the Write overload for it, which emits that type's fields
 * into the ProtoWriter. Keys 0 through 240 each name one type, and every case returns right after
 * its Write call. The key-to-type table is the shared contract: a key must arrive with an object
 * of the type its case names, or the cast throws before dest gets any bytes from this call.
 */
using Protocol;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Runtime.CompilerServices;
public sealed partial class GamePBSerializer : TypeModel
{
    /// <summary>
    /// protobuf-net's TypeModel calls this override once it has turned value's type into a key,
    /// passing the writer that receives the output. Nothing is returned, so a successful call shows
    /// only in what the chosen Write adds to dest. For example, an ST_Vector2Float_PB instance with
    /// key 18 is cast and handed to the ST_Vector2Float_PB overload of Write. The same instance
    /// with key 17 throws InvalidCastException at the cast, and nothing reaches dest.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // Dispatch goes by key alone: value is never checked with is or GetType here, so the
        // caller's key decides which cast and which Write run. Keys must therefore stay paired
        // with the types the model hands out for them.
        switch (key)
        {
            // The explicit cast does two jobs. It is the only check that value matches the key,
            // and it fixes at compile time which Write overload is called. Whether a null value
            // gets past the cast depends on whether the named type is a class or a value type; if
            // it does, how null is handled rests with the called Write.
            case 0:
                Write((MSG_C2A_ServerList_PB)value, dest);
                // Returning right after Write ends the call. C# also forbids falling through into
                // the next case, so each key runs exactly one Write and never a second one by
                // accident.
                return;
            case 1:
                Write((MSG_C2A_Modify_PB)value, dest);
                return;
            case 2:
                Write((MSG_A2C_Modify_PB)value, dest);
                return;
            // Keys are assigned one per type in a single unbroken sequence. Key 3 here means the
            // fourth type in the table, not any value carried inside the message.
            case 3:
                Write((MSG_C2A_SetSafeCode_PB)value, dest);
                return;
            case 4:
                Write((MSG_A2C_SetSafeCode_PB)value, dest);
                return;
            case 5:
                Write((MSG_C2A_Register_PB)value, dest);
                return;
            case 6:
                Write((MSG_A2C_Register_PB)value, dest);
                return;
            case 7:
                Write((MSG_C2A_Login_PB)value, dest);
                return;
            case 8:
                Write((MSG_A2C_Login_PB)value, dest);
                return;
            case 9:
                Write((MSG_C2A_QuickRegister_PB)value, dest);
                return;
            case 10:
                Write((MSG_A2C_QuickRegister_PB)value, dest);
                return;
            case 11:
                Write((MSG_C2A_ThirdPartyLogin_PB)value, dest);
                return;
            case 12:
                Write((MSG_C2A_BindAccount_PB)value, dest);
                return;
            case 13:
                Write((MSG_A2C_BindAccount_PB)value, dest);
                return;
            // MSG_ and ST_ types share one numbering. Key 14 is followed by a run of ST_ types
            // from 15 through 56, so a type's prefix does not show where its key falls.
            case 14:
                Write((MSG_SessionType_PB)value, dest);
                return;
            // Keys 15 through 56 name ST_ types. They are dispatched exactly like the MSG_ types,
            // so the model can serialize an instance of one of them on its own once it has a key
            // for it.
            case 15:
                Write((ST_ServerList_PB)value, dest);
                return;
            case 16:
                Write((ST_ServerInfo_PB)value, dest);
                return;
            case 17:
                Write((ST_Vector3Int_PB)value, dest);
                return;
            case 18:
                Write((ST_Vector2Float_PB)value, dest);
                return;
            case 19:
                Write((ST_KeyFrameAction_PB)value, dest);
                return;
            case 20:
                Write((ST_DeviceInfo_PB)value, dest);
                return;
            case 21:
                Write((ST_SpawnPoint_PB)value, dest);
                return;
            case 22:
                Write((ST_CashAssetEntry_PB)value, dest);
                return;
            case 23:
                Write((ST_BattleDeck_PB)value, dest);
                return;
            case 24:
                Write((ST_CardAssetEntry_PB)value, dest);
                return;
            case 25:
                // The cast must name each type exactly as it is declared, spelling included, as
                // with ST_BattelePlayerEntry_PB here and MSG_S2C_EnergyBuyResualt_PB at 238.
                // Renaming a type means repeating the new name in its case, or the switch will not
                // compile.
                Write((ST_BattelePlayerEntry_PB)value, dest);
                return;
            case 26:
                Write((ST_KeyFrameEvent_PB)value, dest);
                return;
            case 27:
                Write((ST_ChestEntry_PB)value, dest);
                return;
            case 28:
                Write((ST_Record_PB)value, dest);
                return;
            case 29:
                Write((ST_BattleFinishEntry_PB)value, dest);
                return;
            case 30:
                Write((ST_CardSellEntry_PB)value, dest);
                return;
            case 31:
                Write((ST_OpenChestEntry_PB)value, dest);
                return;
            case 32:
                Write((ST_CardSell_PB)value, dest);
                return;
            case 33:
                Write((ST_ChestSellEntry_PB)value, dest);
                return;
            case 34:
                Write((ST_ChestSell_PB)value, dest);
                return;
            case 35:
                Write((ST_GoldSellEntry_PB)value, dest);
                return;
            case 36:
                Write((ST_GoldSell_PB)value, dest);
                return;
            case 37:
                Write((ST_HonorRankEntry_PB)value, dest);
                return;
            case 38:
                Write((ST_ClanRankData_PB)value, dest);
                return;
            case 39:
                Write((ST_ClanRankEntry_PB)value, dest);
                return;
            case 40:
                Write((ST_HonorInfoEntry_PB)value, dest);
                return;
            case 41:
                Write((ST_TournamentBasicInfo_PB)value, dest);
                return;
            case 42:
                Write((ST_TournamentDetailInfo_PB)value, dest);
                return;
            case 43:
                Write((ST_TournamentBattleRecordEntry_PB)value, dest);
                return;
            case 44:
                Write((ST_TaskAssetEntry_PB)value, dest);
                return;
            case 45:
                Write((ST_PlayerProfile_PB)value, dest);
                return;
            case 46:
                Write((ST_TournamentPlayer_PB)value, dest);
                return;
            case 47:
                Write((ST_ClanCommonInfo_PB)value, dest);
                return;
            case 48:
                Write((ST_ClanDetailInfo_PB)value, dest);
                return;
            case 49:
                Write((ST_ClanMemberEntry_PB)value, dest);
                return;
            case 50:
                Write((ST_ClanEventTargetPara_PB)value, dest);
                return;
            case 51:
                Write((ST_ClanEventEntry_PB)value, dest);
                return;
            case 52:
                Write((ST_MailAssetEntry_PB)value, dest);
                return;
            case 53:
                Write((ST_ActivityRecordEntry_PB)value, dest);
                return;
            case 54:
                Write((ST_ActivityConfigInfo_PB)value, dest);
                return;
            case 55:
                Write((ST_WordingParam_PB)value, dest);
                return;
            case 56:
                Write((ST_Wording_PB)value, dest);
                return;
            // From key 57 the sequence goes back to MSG_ types and keeps them through 234.
            // ST_Lamp_PB at 235 is the only ST_ type after 56, and StuffSourceFrom at 240 has
            // neither prefix.
            case 57:
                Write((MSG_S2C_SystemConfig_PB)value, dest);
                return;
            case 58:
                Write((MSG_C2S_CreateAccount_PB)value, dest);
                return;
            case 59:
                Write((MSG_S2C_CreateAccount_PB)value, dest);
                return;
            // MSG_C2S_DebugCommand has no _PB suffix, unlike the types around it, and
            // MSG_S2C_ClanLogAsset at 212 is the same. Dispatch looks only at the declared type,
            // so the suffix plays no part in which Write runs.
            case 60:
                Write((MSG_C2S_DebugCommand)value, dest);
                return;
            case 61:
                Write((MSG_C2S_CreateChar_PB)value, dest);
                return;
            case 62:
                Write((MSG_S2C_CreateChar_PB)value, dest);
                return;
            case 63:
                Write((MSG_C2S_Login_PB)value, dest);
                return;
            case 64:
                Write((MSG_S2C_Login_PB)value, dest);
                return;
            case 65:
                Write((MSG_C2B_Login_PB)value, dest);
                return;
            case 66:
                Write((MSG_B2C_Login_PB)value, dest);
                return;
            case 67:
                Write((MSG_C2B_EnterScene_PB)value, dest);
                return;
            case 68:
                Write((MSG_B2C_EnterScene_PB)value, dest);
                return;
            case 69:
                Write((MSG_C2B_PlayerAction_PB)value, dest);
                return;
            case 70:
                Write((MSG_B2C_KeyFrameEvent_PB)value, dest);
                return;
            case 71:
                Write((MSG_B2C_BeginBattle_PB)value, dest);
                return;
            case 72:
                Write((MSG_S2C_CashAssetInfo_PB)value, dest);
                return;
            case 73:
                Write((MSG_S2C_BattleAsset_PB)value, dest);
                return;
            case 74:
                Write((MSG_S2C_CardAsset_PB)value, dest);
                return;
            case 75:
                Write((MSG_S2C_Player_Property_PB)value, dest);
                return;
            case 76:
                Write((MSG_C2S_SyncAllInfo_PB)value, dest);
                return;
            case 77:
                Write((MSG_S2C_SyncAllInfo_PB)value, dest);
                return;
            case 78:
                Write((MSG_BN2B_CreateBattle_PB)value, dest);
                return;
            case 79:
                Write((MSG_B2BN_CreateBattle_PB)value, dest);
                return;
            case 80:
                Write((MSG_BN2S_CreateBattle_PB)value, dest);
                return;
            case 81:
                Write((MSG_S2C_Transfer2BattleServer_PB)value, dest);
                return;
            case 82:
                Write((MSG_C2S_BeginBattle_PB)value, dest);
                return;
            case 83:
                Write((MSG_S2P_BeginBattle_PB)value, dest);
                return;
            case 84:
                Write((MSG_S2C_Tip_PB)value, dest);
                return;
            case 85:
                Write((MSG_C2S_CardLevelUp_PB)value, dest);
                return;
            case 86:
                Write((MSG_S2C_CardLevelUp_PB)value, dest);
                return;
            case 87:
                Write((MSG_C2S_CardUse_PB)value, dest);
                return;
            case 88:
                Write((MSG_S2C_CardUse_PB)value, dest);
                return;
            case 89:
                Write((MSG_C2B_BattleTowerDown_PB)value, dest);
                return;
            case 90:
                Write((MSG_S2C_ChestAsset_PB)value, dest);
                return;
            case 91:
                Write((MSG_B2BN_BattleResult_PB)value, dest);
                return;
            case 92:
                Write((MSG_M2S_BattleResult_PB)value, dest);
                return;
            // The table has no gaps between 0 and 240. If a case were removed or a key shifted,
            // values of that type would fall into the default branch and be silently skipped
            // rather than fail. Adding or removing a case must keep every later key matched to its
            // type.
            case 93:
                Write((MSG_S2S_Msg2Client_PB)value, dest);
                return;
            case 94:
                Write((MSG_S2P_CancelMatch_PB)value, dest);
                return;
            case 95:
                Write((MSG_P2S_CancelMatch_PB)value, dest);
                return;
            case 96:
                Write((MSG_P2S_StartMatching_PB)value, dest);
                return;
            case 97:
                Write((MSG_C2B_BeginBattle_PB)value, dest);
                return;
            case 98:
                Write((MSG_C2S_Open_Chest_PB)value, dest);
                return;
            case 99:
                Write((MSG_C2S_Active_Chest_PB)value, dest);
                return;
            // When the named type is a class, the cast also accepts an instance of a derived
            // class. Overload choice follows the cast type rather than the runtime type, so that
            // instance would go through the base type's Write. With key 100, a value of the named
            // type or of any type derived from it passes the cast.
            case 100:
                Write((MSG_S2C_PlayerLevelUp_PB)value, dest);
                return;
            case 101:
                Write((MSG_S2C_ArenaChange_PB)value, dest);
                return;
            case 102:
                Write((MSG_S2C_AddGoldAnimation_PB)value, dest);
                return;
            case 103:
                Write((MSG_S2C_AddExpAnimation_PB)value, dest);
                return;
            case 104:
                Write((MSG_S2C_PlayerUpgradeAnimation_PB)value, dest);
                return;
            case 105:
                Write((MSG_S2C_OpenChest_PB)value, dest);
                return;
            case 106:
                Write((MSG_M2R_BattleRecord_PB)value, dest);
                return;
            case 107:
                Write((MSG_R2M_BattleRecord_PB)value, dest);
                return;
            case 108:
                Write((MSG_S2C_BattleRecord_PB)value, dest);
                return;
            case 109:
                Write((MSG_C2S_PlayRecord_PB)value, dest);
                return;
            case 110:
                Write((MSG_S2CL_PlayFriendBattleRecord_PB)value, dest);
                return;
            case 111:
                Write((MSG_S2C_PlayRecord_PB)value, dest);
                return;
            case 112:
                Write((MSG_S2C_ShopAsset_PB)value, dest);
                return;
            case 113:
                Write((MSG_C2S_BuyShop_PB)value, dest);
                return;
            case 114:
                Write((MSG_S2C_BuyShop_PB)value, dest);
                return;
            case 115:
                Write((MSG_C2S_ChangeBattleDeck_PB)value, dest);
                return;
            case 116:
                Write((MSG_S2C_LocalHonorRankData_PB)value, dest);
                return;
            case 117:
                Write((MSG_S2M_HonorInfo_PB)value, dest);
                return;
            case 118:
                Write((MSG_M2R_RankInfo_PB)value, dest);
                return;
            case 119:
                Write((MSG_R2S_HonorRankData_PB)value, dest);
                return;
            case 120:
                Write((MSG_R2S_WorldClanRankData_PB)value, dest);
                return;
            case 121:
                Write((MSG_R2S_LocalClanRankData_PB)value, dest);
                return;
            case 122:
                Write((MSG_S2C_WorldHonorRankData_PB)value, dest);
                return;
            case 123:
                Write((MSG_C2B_BattleChat_PB)value, dest);
                return;
            case 124:
                Write((MSG_B2C_BattleChat_PB)value, dest);
                return;
            case 125:
                Write((MSG_S2C_TrainingAsset_PB)value, dest);
                return;
            case 126:
                Write((MSG_S2C_EnergyAssetInfo_PB)value, dest);
                return;
            case 127:
                Write((MSG_C2S_PlayerProfile_PB)value, dest);
                return;
            case 128:
                Write((MSG_S2C_PlayerProfile_PB)value, dest);
                return;
            case 129:
                Write((MSG_C2S_ViewNewCard_PB)value, dest);
                return;
            case 130:
                Write((MSG_C2S_PlayerRename_PB)value, dest);
                return;
            case 131:
                Write((MSG_S2C_PlayerRename_PB)value, dest);
                return;
            case 132:
                Write((MSG_M2T_TournamentInfo_PB)value, dest);
                return;
            case 133:
                Write((MSG_T2M_TournamentBasicInfo_PB)value, dest);
                return;
            case 134:
                Write((MSG_M2S_TournamentBasicInfo_PB)value, dest);
                return;
            case 135:
                Write((MSG_T2M_TournamentDetailInfo_PB)value, dest);
                return;
            case 136:
                Write((MSG_M2S_TournamentDetailInfo_PB)value, dest);
                return;
            case 137:
                Write((MSG_S2C_TournamentBasicInfo_PB)value, dest);
                return;
            case 138:
                Write((MSG_S2C_TournamentDetailInfo_PB)value, dest);
                return;
            case 139:
                Write((MSG_C2S_JoinTournament_PB)value, dest);
                return;
            case 140:
                Write((MSG_T2S_RebackTournamentCost_PB)value, dest);
                return;
            case 141:
                Write((MSG_S2M_ReqPlayerProfile_PB)value, dest);
                return;
            case 142:
                Write((MSG_M2S_ReqPlayerProfile_PB)value, dest);
                return;
            // An exception thrown inside a Write overload is not caught here. It goes up to the
            // protobuf-net caller, and dest holds whatever that Write emitted before it failed.
            // Nothing in this method rolls back partial output.
            case 143:
                Write((MSG_S2M_RltPlayerProfile_PB)value, dest);
                return;
            case 144:
                Write((MSG_M2S_RltPlayerProfile_PB)value, dest);
                return;
            case 145:
                Write((MSG_S2C_TaskAssetInfo_PB)value, dest);
                return;
            case 146:
                Write((MSG_C2S_TaskReward_PB)value, dest);
                return;
            case 147:
                Write((MSG_S2T_JoinTournament_PB)value, dest);
                return;
            case 148:
                Write((MSG_T2S_JoinTournament_PB)value, dest);
                return;
            case 149:
                Write((MSG_S2T_QuitTournament_PB)value, dest);
                return;
            case 150:
                Write((MSG_S2T_ParpareTournamentBattle_PB)value, dest);
                return;
            case 151:
                Write((MSG_S2T_RewardTournament_PB)value, dest);
                return;
            case 152:
                Write((MSG_T2S_RewardTournament_PB)value, dest);
                return;
            case 153:
                Write((MSG_C2S_PreRecharge_PB)value, dest);
                return;
            case 154:
                Write((MSG_S2C_PreRecharge_PB)value, dest);
                return;
            case 155:
                Write((MSG_C2S_SDKRecharge_PB)value, dest);
                return;
            case 156:
                Write((MSG_S2C_SDKRecharge_PB)value, dest);
                return;
            case 157:
                Write((MSG_S2C_RechargeSuccess_PB)value, dest);
                return;
            case 158:
                Write((MSG_S2C_RechargeSuccessDetail_PB)value, dest);
                return;
            case 159:
                Write((MSG_S2M_AddNewPlayer_PB)value, dest);
                return;
            case 160:
                Write((MSG_S2M_RemovePlayer_PB)value, dest);
                return;
            case 161:
                Write((MSG_M2CL_AddNewPlayer_PB)value, dest);
                return;
            case 162:
                Write((MSG_M2CL_RemovePlayer_PB)value, dest);
                return;
            case 163:
                Write((MSG_C2S_CreateClan_PB)value, dest);
                return;
            case 164:
                Write((MSG_S2CL_CreateClan_PB)value, dest);
                return;
            case 165:
                Write((MSG_CL2S_CreateClan_PB)value, dest);
                return;
            case 166:
                Write((MSG_C2S_UpdateClan_PB)value, dest);
                return;
            case 167:
                Write((MSG_S2CL_UpdateClan_PB)value, dest);
                return;
            case 168:
                Write((MSG_M2CL_ClanInfo_PB)value, dest);
                return;
            case 169:
                Write((MSG_CL2M_ClanInfo_PB)value, dest);
                return;
            case 170:
                Write((MSG_M2S_ClanInfo_PB)value, dest);
                return;
            case 171:
                Write((MSG_S2C_ClanRankList_PB)value, dest);
                return;
            case 172:
                Write((MSG_S2CL_JoinClan_PB)value, dest);
                return;
            case 173:
                Write((MSG_CL2S_JoinClan_PB)value, dest);
                return;
            case 174:
                Write((MSG_CL2S_RefuseJoinClan_PB)value, dest);
                return;
            case 175:
                Write((MSG_S2C_ClanAsset_PB)value, dest);
                return;
            case 176:
                Write((MSG_S2C_ClanList_PB)value, dest);
                return;
            case 177:
                Write((MSG_C2S_ClanDetailInfo_PB)value, dest);
                return;
            case 178:
                Write((MSG_S2C_ClanDetailInfo_PB)value, dest);
                return;
            case 179:
                Write((MSG_C2S_JoinClan_PB)value, dest);
                return;
            case 180:
                Write((MSG_S2CL_QuitClan_PB)value, dest);
                return;
            case 181:
                Write((MSG_CL2S_QuitClan_PB)value, dest);
                return;
            case 182:
                Write((MSG_C2S_KickMember_PB)value, dest);
                return;
            case 183:
                Write((MSG_S2CL_KickMember_PB)value, dest);
                return;
            case 184:
                Write((MSG_CL2S_KickMember_PB)value, dest);
                return;
            case 185:
                Write((MSG_C2S_OpJoinClan_PB)value, dest);
                return;
            case 186:
                Write((MSG_S2CL_OpJoinClan_PB)value, dest);
                return;
            case 187:
                Write((MSG_C2S_SearchClan_PB)value, dest);
                return;
            case 188:
                Write((MSG_S2C_BuyAssetInfo_PB)value, dest);
                return;
            case 189:
                Write((MSG_C2S_ClanTalk_PB)value, dest);
                return;
            case 190:
                Write((MSG_S2CL_ClanTalk_PB)value, dest);
                return;
            case 191:
                Write((MSG_C2S_ClanBattle_PB)value, dest);
                return;
            case 192:
                Write((MSG_S2CL_ClanBattle_PB)value, dest);
                return;
            case 193:
                Write((MSG_C2S_BeginClanBattle_PB)value, dest);
                return;
            case 194:
                Write((MSG_S2CL_BeginClanBattle_PB)value, dest);
                return;
            case 195:
                Write((MSG_C2S_CancelClanBattle_PB)value, dest);
                return;
            case 196:
                Write((MSG_S2CL_CancelClanBattle_PB)value, dest);
                return;
            case 197:
                Write((MSG_C2S_ClanCard_PB)value, dest);
                return;
            case 198:
                Write((MSG_S2CL_ClanCard_PB)value, dest);
                return;
            case 199:
                Write((MSG_C2S_ClanCardContribute_PB)value, dest);
                return;
            case 200:
                Write((MSG_S2CL_ClanCardContribute_PB)value, dest);
                return;
            case 201:
                Write((MSG_CL2S_ClanCardContribute_PB)value, dest);
                return;
            case 202:
                Write((MSG_CL2S_PrepareFriendBattle_PB)value, dest);
                return;
            case 203:
                Write((MSG_S2CL_PrepareFriendBattle_PB)value, dest);
                return;
            case 204:
                Write((MSG_CL2S_RemoveClan_PB)value, dest);
                return;
            case 205:
                Write((MSG_CL2S_InvalidClan_PB)value, dest);
                return;
            case 206:
                Write((MSG_M2S_InvalidClan_PB)value, dest);
                return;
            case 207:
                Write((MSG_S2C_ClanOnline_PB)value, dest);
                return;
            case 208:
                Write((MSG_S2CL_ClanOnline_PB)value, dest);
                return;
            case 209:
                Write((MSG_CL2S_ClanOnline_PB)value, dest);
                return;
            case 210:
                Write((MSG_S2M_RefreshClanList_PB)value, dest);
                return;
            case 211:
                Write((MSG_M2CL_RefreshClan_PB)value, dest);
                return;
            // As at 60, the missing _PB suffix on MSG_S2C_ClanLogAsset changes nothing here. Key
            // 212 sends it to its own overload the same way every suffixed type is sent.
            case 212:
                Write((MSG_S2C_ClanLogAsset)value, dest);
                return;
            case 213:
                Write((MSG_C2S_ClanFriendBattleRecord_PB)value, dest);
                return;
            case 214:
                Write((MSG_S2CL_ClanFriendBattleRecord_PB)value, dest);
                return;
            case 215:
                Write((MSG_CL2S_ClanFriendBattleRecord_PB)value, dest);
                return;
            case 216:
                Write((MSG_S2C_ClanFriendBattleRecord_PB)value, dest);
                return;
            case 217:
                Write((MSG_C2S_ClanChangeTitle_PB)value, dest);
                return;
            case 218:
                Write((MSG_S2CL_ClanChangeTitle_PB)value, dest);
                return;
            case 219:
                Write((MSG_S2C_MailAsset_PB)value, dest);
                return;
            case 220:
                Write((MSG_C2S_MailEntryInfo_PB)value, dest);
                return;
            case 221:
                Write((MSG_C2S_ClanMessage_PB)value, dest);
                return;
            case 222:
                Write((MSG_S2CL_ClanMessage_PB)value, dest);
                return;
            case 223:
                Write((MSG_CL2S_ClanMessage_PB)value, dest);
                return;
            case 224:
                Write((MSG_S2C_InvalidClan_PB)value, dest);
                return;
            case 225:
                Write((MSG_S2C_ActivityRecordAssetInfo_PB)value, dest);
                return;
            case 226:
                Write((MSG_S2C_ActivityConfigInfo_PB)value, dest);
                return;
            case 227:
                Write((MSG_C2S_GetActivityReward_PB)value, dest);
                return;
            case 228:
                Write((MSG_C2S_FacebookTask_PB)value, dest);
                return;
            case 229:
                Write((MSG_C2S_ExchangeGift_PB)value, dest);
                return;
            // Key 230 works like every other case: the cast is checked at run time and the
            // overload is picked at compile time. MSG_OperationResult_PB gets no special treatment
            // even though its name follows a different pattern from its neighbours.
            case 230:
                Write((MSG_OperationResult_PB)value, dest);
                return;
            case 231:
                Write((MSG_S2C_StuffList_PB)value, dest);
                return;
            case 232:
                Write((MSG_S2C_SignAssetInfo_PB)value, dest);
                return;
            case 233:
                Write((MSG_C2S_SignAccReward_PB)value, dest);
                return;
            case 234:
                Write((MSG_S2S_BroadcastToClient_PB)value, dest);
                return;
            case 235:
                Write((ST_Lamp_PB)value, dest);
                return;
            case 236:
                Write((MSG_S2C_ShowLamp_PB)value, dest);
                return;
            case 237:
                Write((MSG_C2S_EnergyBuy_PB)value, dest);
                return;
            case 238:
                Write((MSG_S2C_EnergyBuyResualt_PB)value, dest);
                return;
            // Key 239 names a type nested inside MSG_S2C_EnergyBuyResualt_PB. A nested type
            // therefore has a key and a case of its own, apart from the key 238 used for the type
            // that encloses it.
            case 239:
                Write((MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode)value, dest);
                return;
            // StuffSourceFrom holds the highest key, 240. A type the model can serialize needs its
            // own case with the key the model gives it. Without one, its values fall into default
            // and produce no output.
            case 240:
                Write((StuffSourceFrom)value, dest);
                return;
            // Any key without a case, such as a negative number or 241, returns without writing
            // and without throwing. The caller gets no signal, and dest is left exactly as it was
            // before this call.
            default:
                return;
        }
    }
}
