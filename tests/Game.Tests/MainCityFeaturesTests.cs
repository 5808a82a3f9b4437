using System;
using System.IO;
using Xunit;

/// <summary>
/// From the main city by taps (Host.exe behind the sign check) against the server stand-in,
/// player tester11 (past the tutorial): rankings, tournaments, quests, daily sign-in, events, mail,
/// marquee and tips, gift codes, settings kept across runs; then the once-only rules grouped. Entering the city may show the sign-in calendar by itself
/// (when the sign-in state is in before the city's first refresh), so the taps close it if it is up.
/// </summary>
public class MainCityFeaturesTests : IDisposable
{
    private const string USER = "tester11";
    private const string PASSWORD = "password11";
    private readonly GameServerHost mb_vServer = HostRun.StartServer();

    public void Dispose()
    {
        mb_vServer.Stop();
    }

    private ServerPlayer Player { get { lock (mb_vServer.Lock) return mb_vServer.Players.FindByName(USER); } }

    [Fact]
    public void SignInGivesTodaysRewardAndShowsIt()
    {
        ulong ulGold = Player.mb_ulGold;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD, "click btnSignIn\nwait 1\nclick reward/bg\nwait 2\nshow\n");
        Assert.Contains("Sign-in reward", sOut);
        Assert.Contains("label \"Signed in\"", sOut);
        Assert.Equal(ulGold + 50, Player.mb_ulGold);
    }

    [Fact]
    public void FinishedQuestRewardIsClaimed()
    {
        ulong ulGold = Player.mb_ulGold;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click GUISignIn|/btnClose\nclick btnQuest\nwait 1\nclick quest1/btnClaim\nwait 2\nclick btnQuest\nwait 1\nshow\n");
        Assert.Contains("label \"Done\"", sOut);
        Assert.Contains("label \"150/500\"", sOut);
        Assert.Equal(ulGold + 200, Player.mb_ulGold);
    }

    [Fact]
    public void GiftCodeGivesItsRewardAndABadCodeShowsTheTip()
    {
        ulong ulGold = Player.mb_ulGold, ulDiamond = Player.mb_ulDiamond;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click GUISignIn|/btnClose\nclick btnSetting\nwait 1\nclick btnGift\nwait 1\ntype input NOSUCHCODE\nclick btnExchange\nwait 2\nshow\n" +
            "type input WELCOME2024\nclick btnExchange\nwait 2\nshow\n");
        Assert.Contains("This gift code is not valid", sOut);
        Assert.Contains("Received:", sOut);
        Assert.Equal(ulGold + 500, Player.mb_ulGold);
        Assert.Equal(ulDiamond + 20, Player.mb_ulDiamond);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptAcrossRuns()
    {
        string sRoot = HostRun.MakeWorld(mb_vServer.mb_vPorts.mb_iHttp, mb_vServer.mb_vPorts.mb_iAuth);
        try
        {
            string sLogin = "type inputUsername " + USER + "\ntype inputPassword " + PASSWORD + "\nclick btnLogin\nwait 10\nclick GUISignIn|/btnClose\nclick btnSetting\nwait 1\n";
            string sFirst = HostRun.RunHost(sRoot, "--from ControlCenter --fresh", sLogin + "click btnMusic\nclick btnSound\nclick btnSound\nshow\nquit\n", 120000);
            Assert.Contains("label \"Off\"", sFirst);
            string sSecond = HostRun.RunHost(sRoot, "--from ControlCenter --fresh", sLogin + "show\nquit\n", 120000);
            int iMusic = sSecond.IndexOf("btnMusic", StringComparison.Ordinal);
            int iSound = sSecond.IndexOf("btnSound", StringComparison.Ordinal);
            Assert.True(iMusic >= 0 && iSound > iMusic, sSecond);
            Assert.Contains("label \"Off\"", sSecond.Substring(iMusic, iSound - iMusic));
            Assert.Contains("label \"On\"", sSecond.Substring(iSound));
        }
        finally
        {
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }

    /// <summary>Rankings, events and mail in one run: the world honor ranks (a row names the player's clan and opens that player's profile) and the clan
    /// ranks on request; the events screen's tabs and steps, a finished step claimed (the marquee tells of it) and its
    /// button then reads Claimed; the mail tab's list and an attachment claimed (the server's tip shows); a second tap
    /// on either claim gives nothing more, and on the mail it deletes it.</summary>
    [Fact]
    public void RankingsEventsAndMail()
    {
        ClanFeature vClans = mb_vServer.Feature<ClanFeature>();
        lock (mb_vServer.Lock)
        {
            // a clan to rank (made as the clan screens would: its chief is clanchief, the top of the honor ranks)
            ServerClan c = new ServerClan { mb_iID = 1001, mb_sName = "Garuda", mb_iFlag = 1, mb_iLocation = 1 };
            ServerPlayer vChief = mb_vServer.Players.FindByName("clanchief");
            c.mb_vMembers.Add(new ServerClanMember { mb_vPlayer = vChief, mb_iTitle = ClanFeature.TITLE_CHIEF });
            vClans.Log(vChief).mb_iClanID = c.mb_iID;
            ((System.Collections.Generic.Dictionary<int, ServerClan>)typeof(ClanFeature).GetField("mb_vClans", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(vClans))[c.mb_iID] = c;
        }
        ulong ulGold = Player.mb_ulGold, ulDiamond = Player.mb_ulDiamond;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            "click GUISignIn|/btnClose\nclick btnRanking\nwait 1\nshow\nclick players/wrap/row0\nwait 2\nshow\nclick GUIProfile|/btnClose\n" +
            "click tabClans\nwait 2\nshow\nclick GUIRanking|/btnClose\n" +
            "click btnActivity\nwait 1\nclick GUIActivityPageItem|/btnGet/bg#1\nwait 1\nshow\nclick GUIGetReward|/btnOK\nclick GUIActivityPageItem|/btnGet/bg#1\nwait 2\nclick panel/btn_close\n" +
            "click btnReport\nwait 1\nclick tabMail\nwait 1\nshow\nclick mail/scroll/wrap/mail1/btnGet\nwait 2\nshow\nclick mail/scroll/wrap/mail1/btnGet\nwait 2\nshow\n");
        int iRanking = sOut.IndexOf("GUIRanking|", StringComparison.Ordinal);
        int iProfile = sOut.IndexOf("GUIProfile|", StringComparison.Ordinal);
        Assert.True(iRanking >= 0 && iProfile > iRanking, sOut);
        // the top row is the player with the most honor; its profile opens
        string sTop = _between(sOut.Substring(iRanking), "row0", "row1");
        string sName = _between(sTop, "name  label \"", "\"");
        Assert.Contains("name  label \"" + sName + "\"", _between(sOut.Substring(iProfile), "player", "history"));
        // the top row names its player's clan
        Assert.Contains("clanName  label \"Garuda\"", sTop);
        Assert.Contains("clanName  label \"Garuda\"", sOut);
        // events: the first level step claimed once, the marquee tells of it
        Assert.Contains("txt_title  label \"Reach level 2\"", sOut);
        Assert.Contains("label \"Claimed\"", sOut);
        int iLamp = sOut.IndexOf("GUIScrollText|", StringComparison.Ordinal);
        Assert.True(iLamp >= 0, sOut);
        Assert.Contains("Reach level 2!", sOut.Substring(iLamp));
        // mail: the notice and the welcome mail; its attachment claimed once, the server's tip shown
        Assert.Contains("title  label \"Server notice\"", sOut);
        Assert.Contains("Attachment received: 300 gold, 10 diamonds", sOut);
        // the claimed mail's button reads Delete, and a tap on it removes the mail
        int iDelete = sOut.LastIndexOf("> click mail/scroll/wrap/mail1/btnGet", StringComparison.Ordinal);
        Assert.Contains("label  label \"Delete\"", sOut.Substring(0, iDelete));
        Assert.DoesNotContain("title  label \"Welcome\"", sOut.Substring(iDelete));
        Assert.Equal(ulGold + 100 + 300, Player.mb_ulGold);
        Assert.Equal(ulDiamond + 10, Player.mb_ulDiamond);
    }

    /// <summary>Tournaments in one run, with the tournament's waits shortened: the three join cards from TournamentList; joining
    /// the junior tournament takes its fee and shows the entry panel (1 of 8 seats); the empty seats go to stand-ins and
    /// the quarter-final's record shows the opponent and the time to tap Fight; not tapping forfeits it, so the rank is
    /// the last eight and its reward is claimed (once: the player is then out); joining again and quitting loses the fee.</summary>
    [Fact]
    public void TournamentJoinRecordRewardAndQuit()
    {
        int[] vWaits = { TournamentFeature.JOIN_WAIT_SECONDS, TournamentFeature.CREATE_OPP_SECONDS, TournamentFeature.PREPARE_SECONDS, TournamentFeature.END_SECONDS };
        TournamentFeature.JOIN_WAIT_SECONDS = 3;
        TournamentFeature.CREATE_OPP_SECONDS = 1;
        TournamentFeature.PREPARE_SECONDS = 4;
        TournamentFeature.END_SECONDS = 1;
        try
        {
            ulong ulDiamond = Player.mb_ulDiamond;
            string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
                "click GUISignIn|/btnClose\nclick btnTournament\nwait 1\nshow\nclick junior/btnJoin\nwait 2\nshow\nwait 4\nshow\nwait 6\nshow\n" +
                "click btnReward\nwait 2\nshow\nclick junior/btnJoin\nwait 1\nclick GUITournament|/btnQuit\nwait 1\nshow\nclick GUIDialog|/btnOK\nwait 2\n");
            Assert.Contains("cost  label \"100\"", sOut);
            Assert.Contains("number  label \"1/8\"", sOut);
            Assert.Contains("title  label \"Quarter-final\"", sOut);
            Assert.Contains("s to fight, or you forfeit", sOut);
            Assert.Contains("title  label \"Last eight\"", sOut);
            Assert.Contains("label \"Claim and leave\"", sOut);
            Assert.Contains("Tournament rank 8: 5 diamonds", sOut);
            Assert.Contains("Leaving the tournament loses the whole entry fee. Leave?", sOut);
            // fee 10, reward 5 (once), fee 10 again, lost by quitting
            Assert.Equal(ulDiamond - 10 + 5 - 10, Player.mb_ulDiamond);
            lock (mb_vServer.Lock)
                Assert.Equal(-1, ProgressStore.Of(Player).mb_iTournamentType);
        }
        finally
        {
            TournamentFeature.JOIN_WAIT_SECONDS = vWaits[0];
            TournamentFeature.CREATE_OPP_SECONDS = vWaits[1];
            TournamentFeature.PREPARE_SECONDS = vWaits[2];
            TournamentFeature.END_SECONDS = vWaits[3];
        }
    }

    /// <summary>The text between the first sStart and the next sEnd after it ("" if either is missing).</summary>
    private static string _between(string s, string sStart, string sEnd)
    {
        int i = s.IndexOf(sStart, StringComparison.Ordinal);
        if (i < 0) return "";
        i += sStart.Length;
        int j = s.IndexOf(sEnd, i, StringComparison.Ordinal);
        return j < 0 ? s.Substring(i) : s.Substring(i, j - i);
    }

    [Fact]
    public void RewardsAreGivenOnce()
    {
        ulong ulGold = Player.mb_ulGold, ulDiamond = Player.mb_ulDiamond;
        string sOut = HostRun.LoginAndRun(mb_vServer, USER, PASSWORD,
            // sign in twice: the second tap is refused (the button is disabled as well)
            "click btnSignIn\nwait 1\nclick reward/bg\nwait 2\nclick GUIGetReward|/btnOK\nclick reward/bg\nwait 2\nclick GUISignIn|/btnClose\n" +
            // claim a quest twice
            "click btnQuest\nwait 1\nclick quest2/btnClaim\nwait 2\nclick btnQuest\nwait 1\nclick quest2/btnClaim\nwait 2\n" +
            // the same gift code twice
            "click btnSetting\nwait 1\nclick btnGift\nwait 1\ntype input GOLDRUSH\nclick btnExchange\nwait 2\ntype input GOLDRUSH\nclick btnExchange\nwait 2\nshow\n");
        Assert.Contains("This gift code has already been used", sOut);
        // sign-in day 1: 50 gold; quest 2: 10 diamonds; GOLDRUSH: 1000 gold; each once
        Assert.Equal(ulGold + 50 + 1000, Player.mb_ulGold);
        Assert.Equal(ulDiamond + 10, Player.mb_ulDiamond);
    }
}
