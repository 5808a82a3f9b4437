/*
 * Holds one shared instance of each server session and tracks which one is active, so one Update
 * call per frame drives only that session. Init prepares the game, battle and auth sessions and
 * starts on auth. The two Change methods switch between the game and battle sessions and close the
 * socket of the one left behind. ExitGame closes all three sockets and makes auth the active
 * session again.
 */
using UnityEngine;

public class NetworkManager
{
        /// <summary>
        /// The active session and the only one Update drives; it stays null until Init finds an
        /// auth session.
        /// </summary>
        private ToolKitNWConnector mb_vSession;

        public ToolKitNWBattleServerSession mb_vBattleServerSession = new ToolKitNWBattleServerSession();
        public ToolKitNWAuthServerSession mb_vAuthServerSession = new ToolKitNWAuthServerSession();
        public ToolKitNWGameServerSession mb_vGameServerSession = new ToolKitNWGameServerSession();
        public RobotBattleServerSession mb_vRobotBattleServerSession = new RobotBattleServerSession();
        public RobotAuthServerSession mb_vRobotAuthServerSession = new RobotAuthServerSession();
        public RobotGameServerSession mb_vRobotGameServerSession = new RobotGameServerSession();

        /// <summary>
        /// Created when the class is first used, so Instance never returns null.
        /// </summary>
        private static NetworkManager mb_skInstance = new NetworkManager();
        public static NetworkManager Instance
        {
                get { return mb_skInstance; }
        }

        public void Init()
        {
                if (mb_vGameServerSession != null)
                {
                        mb_vGameServerSession.Init();
                }
                if (mb_vBattleServerSession != null)
                {
                        mb_vBattleServerSession.Init();
                }
                if (mb_vAuthServerSession != null)
                {
                        mb_vAuthServerSession.Init();
                        // Auth is initialized last and becomes the starting session, so the login
                        // flow runs first.
                        mb_vSession = mb_vAuthServerSession;
                }
        }

        public void Update()
        {
                if (mb_vSession != null)
                {
                        mb_vSession.Update();
                }
        }

        public void ChangeToGameSession()
        {
                mb_vSession = mb_vGameServerSession;
                // Switching to the game session closes only the battle socket; the auth socket is
                // left as it is.
                mb_vBattleServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
        }

        public void ChangeToBattleSession()
        {
                mb_vSession = mb_vBattleServerSession;
                mb_vGameServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
        }
        public bool CurrentBattleSession()
        {
                // A reference comparison, true only while the battle session is the active one.
                return mb_vSession == mb_vBattleServerSession;
        }
        public void ExitGame()
        {
                mb_vAuthServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
                mb_vBattleServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
                mb_vGameServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
                // After ExitGame the auth session is active again, but its socket stays closed
                // until something reconnects it.
                mb_vSession = mb_vAuthServerSession;
        }
}
