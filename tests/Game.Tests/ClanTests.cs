using System;
using System.Collections.Generic;
using System.Threading;
using Protocol;
using Xunit;

/// <summary>
/// Clans and profiles: the server stand-in in-process on free ports, and the program
/// (Host.exe under Mono, one process per player so the game's singletons stay apart) driven by taps from the
/// main city against it; the screens' printout and the server's state are checked.
/// </summary>
public class ClanTests : IDisposable
{
    private readonly GameServerHost mb_vHost = HostRun.StartServer();

    public void Dispose()
    {
        mb_vHost.Stop();
    }

    private const string LOGIN = "type inputUsername {0}\ntype inputPassword {1}\nclick btnLogin\nwait 8\nclick btnClan/collider\nwait 2\n";

    private ClanFeature Clans { get { return mb_vHost.Feature<ClanFeature>(); } }

    /// <summary>
    /// The chief creates a clan (gold spent), a second player finds it in the list, opens it and joins,
    /// both chat and see both lines, the second asks for a card and the chief donates it: the chief loses the
    /// card, the requester gains it, and both screens show the request filled by one.
    /// </summary>
    [Fact]
    public void TwoPlayersCreateJoinChatAndDonate()
    {
        string[] v = HostRun.RunAll(mb_vHost, 180000, string.Format(LOGIN, "clanchief", "clanchief1") +
            "click tabCreate\nwait 1\ntype create/nameInput Garuda\nclick create/btnCreate\nwait 30\n" +
            "click chat/btnChat\ntype chat/input Welcome Sekar\nwait 2\nclick btnDonate\nwait 4\nshow\n",
            "wait 14\n" + string.Format(LOGIN, "clanmate", "clanmate1") +
            "click tabClan\nwait 2\nclick clan0\nwait 2\nshow\nclick btnJoin\nwait 3\nclick chat/btnChat\ntype chat/input Hello clan\nwait 2\n" +
            "click btnRequest\nwait 2\nclick GUICardItemRequest|/btn\nwait 18\nshow\n");
        string sA = v[0], sB = v[1];

        ServerPlayer vChief = mb_vHost.Players.FindByName("clanchief"), vMate = mb_vHost.Players.FindByName("clanmate");
        ServerClan c = Clans.ClanOf(vChief);
        Assert.True(c != null, sA);
        Assert.Equal("Garuda", c.mb_sName);
        // 1000 gold for the clan, 5 back for the donated card (CardContribute NormalGold).
        Assert.Equal(4005ul, vChief.mb_ulGold);
        Assert.Same(c, Clans.ClanOf(vMate));
        Assert.Equal(4, vChief.FindCard(101).mb_iFragment);
        Assert.Equal(1, vMate.FindCard(101).mb_iFragment);

        // The second player saw the clan's detail before joining, then the feed.
        Assert.Contains("label \"Garuda\"", sB);
        Assert.Contains("btnJoin  [button]", sB);
        foreach (string s in new[] { sA, sB })
        {
            Assert.Contains("label \"Hello clan\"", s);
            Assert.Contains("label \"Welcome Sekar\"", s);
            Assert.Contains("label \"Sekar joined the clan\"", s);
            Assert.Contains("value  label \"1/10\"", s);
            Assert.DoesNotContain("[Exception]", s);
        }
    }

    /// <summary>
    /// The chief creates a clan with a slogan, changes the join rule and honor limit in the
    /// settings, the clan takes them; the main city's top bar names the clan; the chief's own profile shows the
    /// clan and the title.
    /// </summary>
    [Fact]
    public void ChiefChangesSettingsAndSeesProfile()
    {
        string sOut = HostRun.RunAll(mb_vHost, 120000, string.Format(LOGIN, "clanchief", "clanchief1") +
            "click tabCreate\nwait 1\ntype create/nameInput Rajawali\ntype create/descInput Fly high together\nclick create/btnCreate\nwait 3\n" +
            "click chat/top/btnInfo\nwait 1\nclick btnSetting\nwait 1\nclick typeRight\nclick honorRight\nclick btnSave\nwait 2\nshow\n" +
            "click btnClose\nclick btnShop/collider\nwait 1\nclick btnBattle/collider\nwait 1\nclick btnProfile\nwait 2\nshow\n")[0];
        ServerClan c = Clans.ClanOf(mb_vHost.Players.FindByName("clanchief"));
        Assert.True(c != null, sOut);
        Assert.Equal("Fly high together", c.mb_sSlogan);
        Assert.Equal(ClanFeature.ENTER_ALLOW, c.mb_iEnterType);
        Assert.Equal(200, c.mb_iEnterHonor);
        Assert.Contains("label \"Invite only\"", sOut);
        Assert.Contains("slogan  label \"Fly high together\"", sOut);
        Assert.Contains("allianceName  label \"Rajawali\"", sOut);
        Assert.Contains("label \"Leader\"", sOut);
        Assert.Contains("label \"My profile\"", sOut);
        Assert.DoesNotContain("[Exception]", sOut);
    }

    /// <summary>
    /// A second player joins; the chief opens the member's profile from the clan's member list and
    /// promotes, demotes and kicks by taps; the member sees the chief's profile (no officer buttons) and, kicked,
    /// the clan list again.
    /// </summary>
    [Fact]
    public void ChiefPromotesDemotesAndKicksFromTheProfile()
    {
        string[] v = HostRun.RunAll(mb_vHost, 150000, string.Format(LOGIN, "clanchief", "clanchief1") +
            "click tabCreate\nwait 1\ntype create/nameInput Garuda\nclick create/btnCreate\nwait 22\n" +
            "click chat/top/btnInfo\nwait 1\nclick member1\nwait 2\nshow\nclick btnPromote\nwait 2\nclick member1\nwait 2\nshow\n" +
            "click btnDemote\nwait 2\nclick member1\nwait 2\nclick btnKick\nwait 3\nshow\n",
            "wait 14\n" + string.Format(LOGIN, "clanrival", "clanrival1") +
            "click tabClan\nwait 2\nclick clan0\nwait 2\nclick btnJoin\nwait 3\nclick chat/top/btnInfo\nwait 1\nclick member0\nwait 2\nshow\nwait 14\nshow\n");
        string sA = v[0], sB = v[1];
        ServerPlayer vChief = mb_vHost.Players.FindByName("clanchief"), vRival = mb_vHost.Players.FindByName("clanrival");
        Assert.True(Clans.ClanOf(vChief) != null, sA);
        Assert.Null(Clans.ClanOf(vRival));
        Assert.Single(Clans.ClanOf(vChief).mb_vMembers);

        // The member's profile with the chief's buttons: promote and kick for a member, promote and demote for an elder.
        int iFirst = sA.IndexOf("name  label \"Putu\"\n", sA.IndexOf("GUIProfile|", StringComparison.Ordinal), StringComparison.Ordinal);
        Assert.True(iFirst > 0, sA);
        Assert.Contains("btnPromote  [button]", sA);
        Assert.Contains("btnKick  [button]", sA);
        Assert.Contains("title  label \"Elder\"", sA);
        Assert.Contains("btnDemote  [button]", sA);
        Assert.Contains("members  label \"1/50\"", sA);
        // The member saw the chief's profile without buttons, then the clan list after the kick.
        Assert.Contains("uid  label \"#10010\"", sB);
        Assert.DoesNotContain("btnKick  [button]", sB);
        Assert.Contains("GUIClanNotJoined|", sB.Substring(sB.LastIndexOf("> show", StringComparison.Ordinal)));
        foreach (string s in v)
            Assert.DoesNotContain("[Exception]", s);
    }

    /// <summary>
    /// The chief posts a challenge, the member takes it, both are sent to the battle server in a friendly
    /// battle (ResultMode BRM_CLANFRIENDLY); once it has begun the test ends it at the server, both come back to
    /// the clan, the feed lists the record, its result opens (the battle minutes old) and it replays. No honor, gold or chest changes hands.
    /// </summary>
    [Fact]
    public void FriendlyBattleIsFoughtListedAndWatched()
    {
        ServerPlayer vChief = mb_vHost.Players.FindByName("clanchief"), vRival = mb_vHost.Players.FindByName("clanrival");
        int iHonor = vChief.mb_iHonor, iRivalHonor = vRival.mb_iHonor, iChests = vChief.mb_vChests.Count + vRival.mb_vChests.Count;
        ulong ulGold = vChief.mb_ulGold - 1000, ulRivalGold = vRival.mb_ulGold;
        ServerBattle vBattle = null;
        Thread vEnder = new Thread(() =>
        {
            // Ends the battle a few seconds after it began, as the tower of a king would.
            for (int i = 0; i < 1200 && vBattle == null; i++)
            {
                Thread.Sleep(100);
                lock (mb_vHost.Lock)
                {
                    ServerBattle b = mb_vHost.Feature<BattleFeature>().LiveBattle(vChief.mb_uiUID);
                    if (b != null && b.Started && BattleFeature.NowMs() > b.mb_lBeginMs + 4000)
                    {
                        vBattle = b;
                        mb_vHost.Feature<BattleFeature>().End(b);
                    }
                }
            }
        }) { IsBackground = true };
        vEnder.Start();
        string[] v = HostRun.RunAll(mb_vHost, 240000, string.Format(LOGIN, "clanchief", "clanchief1") +
            "click tabCreate\nwait 1\ntype create/nameInput Garuda\nclick create/btnCreate\nwait 24\n" +
            "click chat/btnFriendly\nwait 1\ntype input Come fight\nclick GUIClanFriendlyBattleDialog|/btnBattle\nwait 25\nshow\nwait 60\nshow\n" +
            "click GUIClanScrollingFBRecord|/btnInfo\nwait 3\nshow\nclick GUIClanFBResult|/btnClose\nclick GUIClanScrollingFBRecord|/btnWatch\nwait 8\nshow\n",
            "wait 14\n" + string.Format(LOGIN, "clanrival", "clanrival1") +
            "click tabClan\nwait 2\nclick clan0\nwait 2\nclick btnJoin\nwait 15\nshow\nclick GUIClanScrollingFB|/btnPlay\nwait 12\nshow\nwait 60\nshow\n");
        string sA = v[0], sB = v[1];
        vEnder.Join();
        Assert.True(vBattle != null, sA + sB);
        Assert.Equal((int)BattleManager.BattleResultMode.BRM_CLANFRIENDLY, vBattle.mb_iResultMode);

        // The challenge in the member's feed, both in the battle, then back in the clan with the record listed.
        Assert.Contains("desc  label \"Come fight\"", sB);
        Assert.Contains("label \"Friendly battle\"", sB);
        foreach (string s in v)
        {
            Assert.Contains("GUIBattleBottom|", s);
            Assert.Contains("GUIClanScrollingFBRecord|", s);
            Assert.DoesNotContain("[Exception]", s);
        }
        ServerClan c = Clans.ClanOf(vChief);
        Assert.Contains(c.mb_vEvents, e => e.Type == ClanFeature.EVENT_BATTLE && e.Para == vBattle.mb_iID.ToString() && e.TargetUIDList.Contains((int)vRival.mb_uiUID));
        // The result and the replay.
        Assert.Contains("GUIClanFBResult|", sA);
        Assert.Matches("GUIClanFBResult\\|\n(  .*\n)*?  time  label \"(刚刚|\\d+分钟前)\"", sA.Replace("\r", ""));
        Assert.Equal(1, mb_vHost.Feature<ReplayFeature>().Find(vBattle.mb_iID).mb_iWatchCount);
        Assert.Contains("GUIBattleReplayLeft|", sA.Substring(sA.LastIndexOf("> show", StringComparison.Ordinal)));
        // A friendly battle gives nothing.
        Assert.Equal(iHonor, vChief.mb_iHonor);
        Assert.Equal(iRivalHonor, vRival.mb_iHonor);
        Assert.Equal(ulGold, vChief.mb_ulGold);
        Assert.Equal(ulRivalGold, vRival.mb_ulGold);
        Assert.Equal(iChests, vChief.mb_vChests.Count + vRival.mb_vChests.Count);
    }

    /// <summary>
    /// The server's own refusals that the client shows (its tip in the warning line): a player opens an open
    /// clan, the chief closes it meanwhile, and the tap on Join is refused; then the player tries to create a clan
    /// under a name already taken, and that is refused with no gold spent. And the client's own refusal: too
    /// little gold for a clan sends nothing.
    /// </summary>
    [Fact]
    public void Refusals()
    {
        string[] v = HostRun.RunAll(mb_vHost, 150000, string.Format(LOGIN, "clanchief", "clanchief1") +
            "click tabCreate\nwait 1\ntype create/nameInput Garuda\nclick create/btnCreate\nwait 12\n" +
            "click chat/top/btnInfo\nwait 1\nclick btnSetting\nwait 1\nclick typeRight\nclick typeRight\nclick btnSave\nwait 2\nshow\nwait 14\n",
            "wait 6\n" + string.Format(LOGIN, "clanrival", "clanrival1") +
            "click tabClan\nwait 2\nclick clan0\nwait 2\nshow\nwait 12\nclick btnJoin\nwait 1\nshow\n" +
            "click btnClose\nclick tabCreate\nwait 1\ntype create/nameInput garuda\nclick create/btnCreate\nwait 1\nshow\n",
            "wait 10\n" + string.Format(LOGIN, "clanmate", "clanmate1") +
            "click tabCreate\nwait 1\ntype create/nameInput Poor clan\nclick create/btnCreate\nwait 2\nshow\n");
        string sA = v[0], sB = v[1], sC = v[2];
        ServerPlayer vRival = mb_vHost.Players.FindByName("clanrival"), vMate = mb_vHost.Players.FindByName("clanmate");
        ServerClan c = Clans.ClanOf(mb_vHost.Players.FindByName("clanchief"));
        Assert.True(c != null, sA);
        Assert.Equal(ClanFeature.ENTER_DENY, c.mb_iEnterType);
        Assert.Single(new List<ServerClan>(Clans.Clans));

        // Joined nothing, spent nothing; both refusals shown.
        Assert.Null(Clans.ClanOf(vRival));
        Assert.Equal(2000ul, vRival.mb_ulGold);
        Assert.Contains("btnJoin  [button]", sB);
        Assert.Contains("the clan takes no one[-]\"", sB);
        Assert.Contains("name taken[-]\"", sB);

        // Not enough gold: the client itself refuses (500 < 1000) and sends nothing.
        Assert.Null(Clans.ClanOf(vMate));
        Assert.Equal(500ul, vMate.mb_ulGold);
        Assert.Contains("label \"[FF0000]1000[-]\"", sC);
        foreach (string s in v)
            Assert.DoesNotContain("[Exception]", s);
    }
}
