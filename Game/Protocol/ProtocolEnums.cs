// Message ids of the auth and battle servers, and the small value enums the game compares with
// int fields of the messages. No source holds their numbers; they are chosen here, once, and the
// server stand-in uses this same file, so both sides agree.
namespace Protocol
{
    /// <summary>
    /// Message ids on the auth server connection (CA_MG_HEAD.msgType). Requests (C2A) and replies
    /// (A2C) share one switch in the auth session, so every value is distinct.
    /// </summary>
    public enum AuthMessageType
    {
        MSG_A2C_LOGIC_START = 11,
        MSG_C2A_GETSERVER = 1001,
        MSG_A2C_GETSERVER = 1002,
        MSG_C2A_GETUID = 1003,
        MSG_A2C_GETUID = 1004,
        MSG_C2A_REGISTER = 1005,
        MSG_A2C_REGISTER = 1006,
        MSG_C2A_QUICKREGISTER = 1007,
        MSG_C2A_THIRDPARTYLOGIN = 1009,
        MSG_A2C_THIRDPARTYLOGIN = 1010,
        MSG_C2A_THIRDPARTYQUICKLOGIN = 1011,
        MSG_A2C_THIRDPARTYQUICKLOGIN = 1012,
        MSG_C2A_BINDACCOUNT = 1013,
        MSG_A2C_BINDACCOUNT = 1014,
        MSG_A2C_BIND = 1016,
        MSG_A2C_GET_CHANNEL_AUTH = 1018,
        MSG_A2C_NOTIFICATION = 1020
    }

    /// <summary>
    /// Message ids on the battle server connection (CS_MG_HEAD.msgType). Heartbeat and logic start
    /// keep the numbers the game server uses for them.
    /// </summary>
    public enum BattleMessageType
    {
        MSG_C2B_HEARTBEAT = 1,
        MSG_B2C_LOGIC_START = 11,
        MSG_C2B_REQ_LOGIN = 2001,
        MSG_B2C_ENTER_SCENE = 2002,
        MSG_C2B_LOADING_FINISH = 2003,
        MSG_C2B_BEGIN_BATTLE = 2004,
        MSG_B2C_BEGIN_BATTLE = 2005,
        MSG_C2B_PLAYER_ACTION = 2006,
        MSG_B2C_BATTLE_EVENT = 2007,
        MSG_C2B_REQUEST_BATTLE_TOWER_DOWN = 2008,
        MSG_B2C_BATTLE_FINISH = 2009,
        MSG_B2C_TRANSFER_MAIN = 2010,
        MSG_C2B_BATTLE_CHAT = 2011,
        MSG_B2C_BATTLE_CHAT = 2012
    }

    /// <summary>
    /// Kind of a reward stuff (ST_Vector3Int_PB.X); Y then names the chest, cash type or card.
    /// </summary>
    public enum BaseEventType
    {
        P_REWARD_CHEST = 1,
        P_REWARD_CASH = 2,
        P_REWARD_CARD = 3
    }

    /// <summary>
    /// Cash types, the same numbers as AssetHelper.CurrencyEnum and ST_CashAssetEntry_PB.CashType.
    /// </summary>
    public enum AssetType
    {
        T_MONEY = 1,
        T_DIAMOND = 2
    }

    /// <summary>
    /// Clan titles (ST_ClanMemberEntry_PB and MSG_C2S_ClanChangeTitle_PB.Title), highest first,
    /// the same numbers as GUIClanManager.ClanTitleType.
    /// </summary>
    public enum ClanUserType
    {
        UT_MENGZHU = 0,
        UT_VICE_MENGZHU = 1,
        UT_ZHANGLAO = 2,
        UT_USER = 3
    }
}
