// Stand-in for the game's auth server, not the server itself: quick register (a guest account
// for a device), third-party login and third-party quick login, and binding a guest to a chosen
// name. No screen of the client sends these; ToolKitNWAuthServerSession does when its
// message type is set.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Guest accounts by device. Result codes are the client's LoginRespondCode values
/// (ToolKitNWAuthServerSession).
/// </summary>
public class QuickRegisterFeature : IServerFeature
{
    /// <summary>
    /// The client has no reply id for quick register (its switch has no case for one): the
    /// stand-in answers under the free id after MSG_C2A_QUICKREGISTER, which the client passes over.
    /// </summary>
    public const AuthMessageType MSG_A2C_QUICKREGISTER = (AuthMessageType)1008;
    public const uint CODE_SUCCESS = 0;
    public const uint CODE_NO_USER = 1;
    public const uint CODE_ERROR_PWD = 2;
    public const uint CODE_USERRPT = 4;
    public const uint CODE_USER_ILLEGAL = 6;
    public const uint CODE_ERROR_MSG = 7;
    public const uint CODE_UNKNOWN_THIRD_CHANNEL = 8;
    public const uint CODE_THIRD_PART_VARIFY_FAILED = 14;
    /// <summary>MSG_A2C_QuickRegister_PB.AccountType of a guest (no value is named by the client).</summary>
    public const int ACCOUNT_TYPE_GUEST = 1;
    public const string GUEST_PREFIX = "guest";

    private GameServerHost mb_vHost;
    /// <summary>The guest account's uid by device id.</summary>
    private readonly Dictionary<string, uint> mb_vGuestByDevice = new Dictionary<string, uint>(StringComparer.Ordinal);
    /// <summary>The uids that are still guests (not bound to a chosen name).</summary>
    private readonly HashSet<uint> mb_vGuests = new HashSet<uint>();
    private readonly Random mb_vRandom = new Random();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(AuthMessageType.MSG_C2A_QUICKREGISTER, _quickRegister);
        vHost.Register(AuthMessageType.MSG_C2A_THIRDPARTYLOGIN, _thirdPartyLogin);
        vHost.Register(AuthMessageType.MSG_C2A_THIRDPARTYQUICKLOGIN, _thirdPartyQuickLogin);
        vHost.Register(AuthMessageType.MSG_C2A_BINDACCOUNT, _bindAccount);
    }

    /// <summary>The guest account made for a device, or null (callers hold the host's lock).</summary>
    public ServerPlayer FindGuest(string sDeviceID)
    {
        uint uiUID;
        if (sDeviceID == null || !mb_vGuestByDevice.TryGetValue(sDeviceID, out uiUID))
            return null;
        return mb_vHost.Players.FindByUID(uiUID);
    }

    public bool IsGuest(ServerPlayer vPlayer)
    {
        return vPlayer != null && mb_vGuests.Contains(vPlayer.mb_uiUID);
    }

    /// <summary>
    /// A device's guest account: made on its first request (a new player with a generated name and
    /// password), the same one on later requests; the reply carries the name and password.
    /// </summary>
    private void _quickRegister(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_QuickRegister_PB vRequest = vSession.Read<MSG_C2A_QuickRegister_PB>(bBody);
        MSG_A2C_QuickRegister_PB vReply = new MSG_A2C_QuickRegister_PB();
        vReply.SessionKey = new byte[0];
        vReply.UserName = "";
        vReply.Password = "";
        if (vRequest == null || string.IsNullOrEmpty(vRequest.DeviceID))
        {
            vReply.ResultCode = CODE_ERROR_MSG;
        }
        else
        {
            ServerPlayer vPlayer = FindGuest(vRequest.DeviceID);
            string sPassword;
            if (vPlayer == null)
            {
                sPassword = _newPassword();
                vPlayer = _newGuest(sPassword);
                mb_vGuestByDevice[vRequest.DeviceID] = vPlayer.mb_uiUID;
                mb_vGuests.Add(vPlayer.mb_uiUID);
            }
            else
            {
                // Only the MD5 is kept: a returning device gets a fresh password.
                sPassword = _newPassword();
                vPlayer.mb_sPasswordMD5 = MD5Algorithm.Encrypt(sPassword);
            }
            vReply.ResultCode = CODE_SUCCESS;
            vReply.SessionKey = mb_vHost.NewSessionKey(vPlayer);
            vReply.AccountType = IsGuest(vPlayer) ? ACCOUNT_TYPE_GUEST : 0;
            vReply.UserID = vPlayer.mb_uiUID;
            vReply.UserName = vPlayer.mb_sUserName;
            vReply.Password = sPassword;
        }
        mb_vHost.Log(vSession + ": quick register " + (vRequest != null ? vRequest.DeviceID : "?") + " -> " + vReply.ResultCode + " " + vReply.UserName);
        vSession.SendAuth(MSG_A2C_QUICKREGISTER, vReply);
    }

    /// <summary>
    /// The stand-in is joined to no third-party platform, so no token verifies: without a token
    /// (Parameter) the verification fails, with one the channel is unknown.
    /// </summary>
    private void _thirdPartyLogin(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_ThirdPartyLogin_PB vRequest = vSession.Read<MSG_C2A_ThirdPartyLogin_PB>(bBody);
        MSG_A2C_Login_PB vReply = AuthFeature.EmptyLogin();
        vReply.ResultCode = vRequest == null || string.IsNullOrEmpty(vRequest.Parameter) ? CODE_THIRD_PART_VARIFY_FAILED : CODE_UNKNOWN_THIRD_CHANNEL;
        mb_vHost.Log(vSession + ": third-party login TPID " + (vRequest != null ? vRequest.TPID : 0) + " -> " + vReply.ResultCode);
        vSession.SendAuth(AuthMessageType.MSG_A2C_THIRDPARTYLOGIN, vReply);
    }

    /// <summary>
    /// Logs in the guest account of the device named in DeviceInfo.udid, as GETUID would.
    /// </summary>
    private void _thirdPartyQuickLogin(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_ThirdPartyLogin_PB vRequest = vSession.Read<MSG_C2A_ThirdPartyLogin_PB>(bBody);
        MSG_A2C_Login_PB vReply = AuthFeature.EmptyLogin();
        ServerPlayer vPlayer = vRequest != null && vRequest.DeviceInfo != null ? FindGuest(vRequest.DeviceInfo.udid) : null;
        if (vPlayer == null)
        {
            vReply.ResultCode = CODE_NO_USER;
        }
        else
        {
            vReply.ResultCode = CODE_SUCCESS;
            mb_vHost.Feature<AuthFeature>().Admit(vReply, vPlayer);
        }
        mb_vHost.Log(vSession + ": third-party quick login -> " + vReply.ResultCode + (vPlayer != null ? " " + vPlayer.mb_sUserName : ""));
        vSession.SendAuth(AuthMessageType.MSG_A2C_THIRDPARTYQUICKLOGIN, vReply);
    }

    /// <summary>
    /// Gives a guest account (its name and stored password MD5) a chosen name and password; the
    /// player and uid stay. The reply's session key lets the client go on to the game server.
    /// </summary>
    private void _bindAccount(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_BindAccount_PB vRequest = vSession.Read<MSG_C2A_BindAccount_PB>(bBody);
        MSG_A2C_BindAccount_PB vReply = new MSG_A2C_BindAccount_PB();
        vReply.SessionKey = new byte[0];
        ServerPlayer vPlayer = vRequest != null ? mb_vHost.Players.FindByName(vRequest.UserName) : null;
        if (vRequest == null || string.IsNullOrEmpty(vRequest.NewUserName) || string.IsNullOrEmpty(vRequest.NewPassword))
        {
            vReply.ResultCode = CODE_ERROR_MSG;
        }
        else if (vPlayer == null)
        {
            vReply.ResultCode = CODE_NO_USER;
        }
        else if (!string.Equals(vPlayer.mb_sPasswordMD5, vRequest.Password, StringComparison.OrdinalIgnoreCase))
        {
            vReply.ResultCode = CODE_ERROR_PWD;
        }
        else if (!IsGuest(vPlayer))
        {
            vReply.ResultCode = CODE_USER_ILLEGAL;
        }
        else if (!mb_vHost.Players.Rename(vPlayer, vRequest.NewUserName))
        {
            vReply.ResultCode = CODE_USERRPT;
        }
        else
        {
            // The client sends the new password in plain text, as it does when it registers.
            vPlayer.mb_sPasswordMD5 = MD5Algorithm.Encrypt(vRequest.NewPassword);
            mb_vGuests.Remove(vPlayer.mb_uiUID);
            vReply.ResultCode = CODE_SUCCESS;
            vReply.SessionKey = mb_vHost.NewSessionKey(vPlayer);
        }
        mb_vHost.Log(vSession + ": bind " + (vRequest != null ? vRequest.UserName + " -> " + vRequest.NewUserName : "?") + " -> " + vReply.ResultCode);
        vSession.SendAuth(AuthMessageType.MSG_A2C_BINDACCOUNT, vReply);
    }

    private ServerPlayer _newGuest(string sPassword)
    {
        while (true)
        {
            string sName = GUEST_PREFIX + mb_vRandom.Next(100000, 1000000);
            if (mb_vHost.Players.FindByName(sName) == null)
                return mb_vHost.Players.CreateNew(sName, MD5Algorithm.Encrypt(sPassword));
        }
    }

    private string _newPassword()
    {
        byte[] bBytes = new byte[6];
        mb_vRandom.NextBytes(bBytes);
        return BitConverter.ToString(bBytes).Replace("-", "").ToLowerInvariant();
    }
}
