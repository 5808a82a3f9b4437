// Stand-in for the game's servers (their account and player store), not the servers themselves:
// the accounts and each player's asset, kept in memory. accounts.txt beside the program gives the
// starting state; nothing is written back.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One card a player owns.
/// </summary>
public class ServerCard
{
    public int mb_iType;
    public int mb_iLevel = 1;
    public int mb_iFragment;
    public bool mb_bNew;
}

/// <summary>
/// One chest slot a player holds.
/// </summary>
public class ServerChest
{
    public int mb_iType;
    public int mb_iLevel = 1;
    public int mb_iRecvTime;
}

/// <summary>
/// An account and its player's asset.
/// </summary>
public class ServerPlayer
{
    public string mb_sUserName;
    /// <summary>MD5 hex of the password, as the client sends it in MSG_C2A_GETUID.</summary>
    public string mb_sPasswordMD5;
    public uint mb_uiUID;
    public string mb_sCharName = "";
    public int mb_iPlayerState;
    public int mb_iTrainingStep;
    public int mb_iLevel = 1;
    public int mb_iExp;
    public ulong mb_ulGold;
    public ulong mb_ulDiamond;
    public int mb_iEnergy = 30;
    public int mb_iMaxEnergy = 30;
    public int mb_iEnergyBuyLeft = 3;
    public int mb_iHonor;
    public int mb_iHighestHonor;
    public int mb_iArenaLevel = 1;
    /// <summary>The arena before a battle result changed it, until the next sync shows ARENA_CHANGE (0: none).</summary>
    public int mb_iArenaChangeFrom;
    public int mb_iWinCount;
    public int mb_iThreeCrownWinCount;
    public int mb_iFavoriteCard;
    public ulong mb_ulCreateTime;
    public List<ServerCard> mb_vCards = new List<ServerCard>();
    /// <summary>The battle decks, each a list of card types.</summary>
    public List<List<int>> mb_vDecks = new List<List<int>>();
    public int mb_iCurDeck;
    public List<ServerChest> mb_vChests = new List<ServerChest>();
    /// <summary>A test or robot account: the server runs its debug commands (DebugFeature).</summary>
    public bool mb_bDebug;

    public ServerCard FindCard(int iType)
    {
        foreach (ServerCard vCard in mb_vCards)
        {
            if (vCard.mb_iType == iType)
                return vCard;
        }
        return null;
    }
}

/// <summary>
/// Accounts by user name and by uid. Callers hold GameServerHost's lock.
/// </summary>
public class PlayerStore
{
    /// <summary>Card types a new player starts with, also its first deck (six cards, two slots free): the
    /// client's tutorial battle (TrainingManager.mb_vTutorialCard) and the robot program (Robot.DefaultCard,
    /// whose CARD_USE swaps fill the free slots and replace these) both take them as the first deck.</summary>
    public static readonly int[] NEW_PLAYER_CARDS = { 102, 103, 104, 110, 112, 113 };
    public const int DECK_COUNT = 3;
    public const ulong NEW_PLAYER_GOLD = 1000;
    public const ulong NEW_PLAYER_DIAMOND = 100;

    private Dictionary<string, ServerPlayer> mb_vByName = new Dictionary<string, ServerPlayer>(StringComparer.Ordinal);
    private Dictionary<uint, ServerPlayer> mb_vByUID = new Dictionary<uint, ServerPlayer>();
    private uint mb_uiNextUID = 10001;

    public int Count { get { return mb_vByName.Count; } }

    public ServerPlayer FindByName(string sName)
    {
        ServerPlayer vPlayer;
        return sName != null && mb_vByName.TryGetValue(sName, out vPlayer) ? vPlayer : null;
    }

    public ServerPlayer FindByUID(uint uiUID)
    {
        ServerPlayer vPlayer;
        return mb_vByUID.TryGetValue(uiUID, out vPlayer) ? vPlayer : null;
    }

    public IEnumerable<ServerPlayer> All { get { return mb_vByName.Values; } }

    /// <summary>
    /// Adds an account; a uid of 0 takes the next free one. Returns null if the name is taken.
    /// </summary>
    public ServerPlayer Add(ServerPlayer vPlayer)
    {
        if (string.IsNullOrEmpty(vPlayer.mb_sUserName) || mb_vByName.ContainsKey(vPlayer.mb_sUserName))
            return null;
        if (vPlayer.mb_uiUID == 0 || mb_vByUID.ContainsKey(vPlayer.mb_uiUID))
            vPlayer.mb_uiUID = mb_uiNextUID;
        if (vPlayer.mb_uiUID >= mb_uiNextUID)
            mb_uiNextUID = vPlayer.mb_uiUID + 1;
        if (vPlayer.mb_ulCreateTime == 0)
            vPlayer.mb_ulCreateTime = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        mb_vByName.Add(vPlayer.mb_sUserName, vPlayer);
        mb_vByUID.Add(vPlayer.mb_uiUID, vPlayer);
        return vPlayer;
    }

    /// <summary>
    /// Gives an account a new user name (binding a guest to a chosen name); false if it is taken.
    /// </summary>
    public bool Rename(ServerPlayer vPlayer, string sNewName)
    {
        if (string.IsNullOrEmpty(sNewName) || mb_vByName.ContainsKey(sNewName))
            return false;
        mb_vByName.Remove(vPlayer.mb_sUserName);
        vPlayer.mb_sUserName = sNewName;
        mb_vByName.Add(sNewName, vPlayer);
        return true;
    }

    /// <summary>
    /// A registered account: a new player (PlayerState NEW, training step 0) with the starting
    /// cards, a first deck, some gold and diamonds.
    /// </summary>
    public ServerPlayer CreateNew(string sUserName, string sPasswordMD5)
    {
        ServerPlayer vPlayer = new ServerPlayer();
        vPlayer.mb_sUserName = sUserName;
        vPlayer.mb_sPasswordMD5 = sPasswordMD5;
        vPlayer.mb_sCharName = sUserName;
        vPlayer.mb_iPlayerState = (int)GameControllerHelper.PlayerState.PS_NEW;
        vPlayer.mb_ulGold = NEW_PLAYER_GOLD;
        vPlayer.mb_ulDiamond = NEW_PLAYER_DIAMOND;
        foreach (int iType in NEW_PLAYER_CARDS)
            vPlayer.mb_vCards.Add(new ServerCard { mb_iType = iType, mb_iLevel = 1 });
        FillDecks(vPlayer);
        return Add(vPlayer);
    }

    /// <summary>
    /// Gives a player DECK_COUNT decks, the missing ones made of its first eight cards (a new player's six).
    /// </summary>
    public static void FillDecks(ServerPlayer vPlayer)
    {
        while (vPlayer.mb_vDecks.Count < DECK_COUNT)
        {
            List<int> vDeck = new List<int>();
            for (int i = 0; i < vPlayer.mb_vCards.Count && vDeck.Count < 8; ++i)
                vDeck.Add(vPlayer.mb_vCards[i].mb_iType);
            vPlayer.mb_vDecks.Add(vDeck);
        }
    }

    /// <summary>
    /// Reads accounts.txt: blocks that start with "[user name]", then "key = value" lines;
    /// '#' starts a comment. Passwords are plain text and are MD5'd here as the client does.
    /// </summary>
    public void Load(string sPath)
    {
        ServerPlayer vCur = null;
        int iLine = 0;
        foreach (string sRaw in File.ReadAllLines(sPath))
        {
            ++iLine;
            string sLine = sRaw.Trim();
            int iHash = sLine.IndexOf('#');
            if (iHash >= 0)
                sLine = sLine.Substring(0, iHash).Trim();
            if (sLine.Length == 0)
                continue;
            if (sLine.StartsWith("[") && sLine.EndsWith("]"))
            {
                _finish(vCur);
                vCur = new ServerPlayer();
                vCur.mb_sUserName = sLine.Substring(1, sLine.Length - 2).Trim();
                continue;
            }
            int iEq = sLine.IndexOf('=');
            if (vCur == null || iEq < 0)
                throw new FormatException(sPath + ":" + iLine + ": expected [name] or key = value");
            _set(vCur, sLine.Substring(0, iEq).Trim().ToLowerInvariant(), sLine.Substring(iEq + 1).Trim(), sPath + ":" + iLine);
        }
        _finish(vCur);
    }

    private void _finish(ServerPlayer vPlayer)
    {
        if (vPlayer == null)
            return;
        FillDecks(vPlayer);
        if (Add(vPlayer) == null)
            throw new FormatException("accounts: user name used twice: " + vPlayer.mb_sUserName);
    }

    private static void _set(ServerPlayer p, string sKey, string sValue, string sWhere)
    {
        switch (sKey)
        {
            case "password": p.mb_sPasswordMD5 = MD5Algorithm.Encrypt(sValue); break;
            case "uid": p.mb_uiUID = uint.Parse(sValue); break;
            case "name": p.mb_sCharName = sValue; break;
            case "state": p.mb_iPlayerState = int.Parse(sValue); break;
            case "training": p.mb_iTrainingStep = int.Parse(sValue); break;
            case "level": p.mb_iLevel = int.Parse(sValue); break;
            case "exp": p.mb_iExp = int.Parse(sValue); break;
            case "gold": p.mb_ulGold = ulong.Parse(sValue); break;
            case "diamond": p.mb_ulDiamond = ulong.Parse(sValue); break;
            case "energy": p.mb_iEnergy = int.Parse(sValue); break;
            case "maxenergy": p.mb_iMaxEnergy = int.Parse(sValue); break;
            case "honor": p.mb_iHonor = int.Parse(sValue); p.mb_iHighestHonor = Math.Max(p.mb_iHighestHonor, p.mb_iHonor); break;
            case "arena": p.mb_iArenaLevel = int.Parse(sValue); break;
            case "wins": p.mb_iWinCount = int.Parse(sValue); break;
            case "debug": p.mb_bDebug = sValue == "1"; break;
            case "cards":
                // type:level:fragments, ...
                foreach (string sCard in _split(sValue, ','))
                {
                    string[] v = sCard.Split(':');
                    p.mb_vCards.Add(new ServerCard
                    {
                        mb_iType = int.Parse(v[0]),
                        mb_iLevel = v.Length > 1 ? int.Parse(v[1]) : 1,
                        mb_iFragment = v.Length > 2 ? int.Parse(v[2]) : 0,
                    });
                }
                break;
            case "deck":
                // one line per deck: card types separated by commas
                List<int> vDeck = new List<int>();
                foreach (string sType in _split(sValue, ','))
                    vDeck.Add(int.Parse(sType));
                p.mb_vDecks.Add(vDeck);
                break;
            case "chests":
                // type:level, ...
                foreach (string sChest in _split(sValue, ','))
                {
                    string[] v = sChest.Split(':');
                    p.mb_vChests.Add(new ServerChest { mb_iType = int.Parse(v[0]), mb_iLevel = v.Length > 1 ? int.Parse(v[1]) : 1 });
                }
                break;
            default:
                throw new FormatException(sWhere + ": unknown key " + sKey);
        }
    }

    private static IEnumerable<string> _split(string s, char c)
    {
        foreach (string sPart in s.Split(c))
        {
            string t = sPart.Trim();
            if (t.Length > 0)
                yield return t;
        }
    }
}
