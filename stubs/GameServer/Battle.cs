// Stand-in for the game's battle server, not the server itself. The battle itself is a later
// issue: this file is its place. Until then a battle connection gets MSG_B2C_LOGIC_START (as
// every session does) and its messages are logged as unhandled by the host.
using Protocol;

/// <summary>
/// Battle server messages (BattleMessageType). The later battle issue registers
/// MSG_C2B_REQ_LOGIN, LOADING_FINISH, BEGIN_BATTLE, PLAYER_ACTION, HEARTBEAT ... here and sends
/// MSG_S2C_TRANSFER2BATTLESERVER from the game side (MSG_C2S_BEGIN_BATTLE).
/// </summary>
public class BattleFeature : IServerFeature
{
    public void Register(GameServerHost vHost)
    {
        vHost.OnConnect(ServerSessionKind.Battle, s => s.SendBattle(BattleMessageType.MSG_B2C_LOGIC_START, null));
    }
}
