// Stand-in for the game's servers (their config tables and reward giving), not the servers
// themselves: the rows of data/GameLogicData.sql that the client also reads (TaskList,
// SignRewardList, TournamentList ...), read once at server start, and the giving of a reward
// "x y z" (1 cash type count, 2 card type count, 3 chest type level) to a player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Protocol;

/// <summary>
/// The INSERT rows of one SQL script, by table name: each row a list of values (string for
/// quoted text, long for integers, double for reals, null for NULL).
/// </summary>
public class ConfigRows
{
    private static ConfigRows mb_vInstance;
    private readonly Dictionary<string, List<object[]>> mb_vTables = new Dictionary<string, List<object[]>>(StringComparer.Ordinal);

    private static string mb_sDataDir;

    /// <summary>The file the rows were read from, null if none was found.</summary>
    private string mb_sFile;

    /// <summary>Takes the data folder beside the host's update folder (data/update), if it has one; rows read
    /// before from another file (or from none, e.g. by a use before the features registered) are read again.</summary>
    public static void Init(GameServerHost vHost)
    {
        if (vHost.mb_sUpdateDir == null)
            return;
        string sDir = Path.GetDirectoryName(vHost.mb_sUpdateDir.TrimEnd('/', '\\'));
        if (sDir == null || !File.Exists(Path.Combine(sDir, "GameLogicData.sql")))
            return;
        mb_sDataDir = sDir;
        if (mb_vInstance != null && mb_vInstance.mb_sFile != Path.Combine(sDir, "GameLogicData.sql"))
            mb_vInstance = null;
    }

    /// <summary>The rows of data/GameLogicData.sql (the host's data folder, else the repository's
    /// found from the working folder or the program's folder), read on first use.</summary>
    public static ConfigRows Instance
    {
        get
        {
            if (mb_vInstance == null)
            {
                string sRoot = GameServerHost.FindRepoRoot(Directory.GetCurrentDirectory()) ?? GameServerHost.FindRepoRoot(AppDomain.CurrentDomain.BaseDirectory);
                string sData = mb_sDataDir ?? (sRoot != null ? Path.Combine(sRoot, "data") : null);
                mb_vInstance = new ConfigRows();
                if (sData != null && File.Exists(Path.Combine(sData, "GameLogicData.sql")))
                    mb_vInstance.Load(mb_vInstance.mb_sFile = Path.Combine(sData, "GameLogicData.sql"));
            }
            return mb_vInstance;
        }
    }

    public void Load(string sFile)
    {
        const string PREFIX = "INSERT INTO \"";
        foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8))
        {
            if (!sLine.StartsWith(PREFIX, StringComparison.Ordinal))
                continue;
            int iEnd = sLine.IndexOf('"', PREFIX.Length);
            int iOpen = sLine.IndexOf('(', iEnd);
            if (iEnd < 0 || iOpen < 0)
                continue;
            string sTable = sLine.Substring(PREFIX.Length, iEnd - PREFIX.Length);
            List<object[]> vRows;
            if (!mb_vTables.TryGetValue(sTable, out vRows))
                mb_vTables[sTable] = vRows = new List<object[]>();
            vRows.Add(_values(sLine, iOpen + 1));
        }
    }

    public List<object[]> Rows(string sTable)
    {
        List<object[]> vRows;
        return mb_vTables.TryGetValue(sTable, out vRows) ? vRows : new List<object[]>();
    }

    /// <summary>The row of a table whose first column (its ID) is iID, or null.</summary>
    public object[] Row(string sTable, int iID)
    {
        return Rows(sTable).Find(vRow => Int(vRow[0]) == iID);
    }

    public static int Int(object o) { return o == null ? 0 : Convert.ToInt32(o); }
    public static string Text(object o) { return o == null ? "" : Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>An "x y z" text as the client's ParseVectorInt3Parameter reads it.</summary>
    public static ST_Vector3Int_PB Vector(object o)
    {
        string[] v = Text(o).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        ST_Vector3Int_PB r = new ST_Vector3Int_PB();
        if (v.Length > 0) r.X = int.Parse(v[0]);
        if (v.Length > 1) r.Y = int.Parse(v[1]);
        if (v.Length > 2) r.Z = int.Parse(v[2]);
        return r;
    }

    private static object[] _values(string s, int i)
    {
        List<object> vValues = new List<object>();
        while (i < s.Length)
        {
            while (i < s.Length && s[i] == ' ') ++i;
            if (i >= s.Length || s[i] == ')') break;
            if (s[i] == '\'')
            {
                StringBuilder b = new StringBuilder();
                for (++i; i < s.Length; ++i)
                {
                    if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') { b.Append('\''); ++i; }
                    else if (s[i] == '\'') { ++i; break; }
                    else b.Append(s[i]);
                }
                vValues.Add(b.ToString());
            }
            else
            {
                int j = i;
                while (j < s.Length && s[j] != ',' && s[j] != ')') ++j;
                string t = s.Substring(i, j - i).Trim();
                long l; double d;
                if (t == "NULL") vValues.Add(null);
                else if (long.TryParse(t, out l)) vValues.Add(l);
                else if (double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) vValues.Add(d);
                else vValues.Add(t);
                i = j;
            }
            while (i < s.Length && s[i] == ' ') ++i;
            if (i < s.Length && s[i] == ',') ++i;
        }
        return vValues.ToArray();
    }
}

/// <summary>
/// Gives rewards ("x y z" vectors) to a player and pushes the assets they changed.
/// </summary>
public static class StuffGiver
{
    public const int STUFF_CASH = 1;
    public const int STUFF_CARD = 2;
    public const int STUFF_CHEST = 3;
    /// <summary>Chest slots a player can hold.</summary>
    public const int MAX_CHESTS = 4;

    /// <summary>
    /// Adds each reward to the player's state, then pushes the cash, card and chest assets that
    /// changed. Returns the rewards given (a chest with no free slot is left out).
    /// </summary>
    public static List<ST_Vector3Int_PB> Give(ServerSession s, ServerPlayer p, IEnumerable<ST_Vector3Int_PB> vStuff)
    {
        List<ST_Vector3Int_PB> vGiven = new List<ST_Vector3Int_PB>();
        bool bCash = false, bCards = false, bChests = false;
        foreach (ST_Vector3Int_PB v in vStuff)
        {
            if (v == null || v.X == 0)
                continue;
            switch (v.X)
            {
                case STUFF_CASH:
                    if (v.Y == (int)AssetHelper.CurrencyEnum.DIAMOND) p.mb_ulDiamond += (ulong)Math.Max(0, v.Z);
                    else p.mb_ulGold += (ulong)Math.Max(0, v.Z);
                    bCash = true;
                    break;
                case STUFF_CARD:
                    ServerCard c = p.FindCard(v.Y);
                    if (c == null)
                        p.mb_vCards.Add(c = new ServerCard { mb_iType = v.Y, mb_iLevel = 1, mb_iFragment = Math.Max(0, v.Z - 1), mb_bNew = true });
                    else
                        c.mb_iFragment += Math.Max(0, v.Z);
                    bCards = true;
                    break;
                case STUFF_CHEST:
                    if (p.mb_vChests.Count >= MAX_CHESTS)
                        continue;
                    p.mb_vChests.Add(new ServerChest { mb_iType = v.Y, mb_iLevel = Math.Max(1, v.Z) });
                    bChests = true;
                    break;
                default:
                    continue;
            }
            vGiven.Add(new ST_Vector3Int_PB { X = v.X, Y = v.Y, Z = v.Z });
        }
        if (s != null)
        {
            if (bCash) AssetPushes.Cash(s, p);
            if (bCards) AssetPushes.Cards(s, p);
            if (bChests) AssetPushes.Chests(s, p, true);
        }
        return vGiven;
    }

    /// <summary>MSG_S2C_STUFLIST: what was given and why (the client shows GUIGetReward).</summary>
    public static void SendStuffList(ServerSession s, StuffSourceFrom eSource, List<ST_Vector3Int_PB> vGiven)
    {
        MSG_S2C_StuffList_PB m = new MSG_S2C_StuffList_PB();
        m.Source = eSource;
        m.StuffList.AddRange(vGiven);
        s.SendGame(GameServerMessageType.MSG_S2C_STUFLIST, m);
    }

    /// <summary>MSG_S2C_OPERATION_RESULT for a refused request: its id, a non-zero code and the
    /// text (a TranslationList key) the client shows.</summary>
    public static void SendRefusal(ServerSession s, GameServerMessageType eRequest, int iCode, string sText)
    {
        MSG_OperationResult_PB m = new MSG_OperationResult_PB();
        m.ReqMsgType = (int)eRequest;
        m.RetCode = iCode;
        m.RetWoring = new ST_Wording_PB { WordTempID = 0, WordTemp = sText };
        s.SendGame(GameServerMessageType.MSG_S2C_OPERATION_RESULT, m);
    }

    /// <summary>Seconds since 1970 (the client's GetCurrentSec clock).</summary>
    public static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
}

/// <summary>
/// What the sign-in, quest, event, gift code and tournament features keep per player (beside its
/// ServerPlayer): sign-in days, claimed tasks, activity rewards and gift codes, the tournament entered.
/// Starts empty; kept in memory.
/// </summary>
public class ProgressStore
{
    public class Progress
    {
        public int mb_iFirstSignTime;
        public int mb_iLastSignDay = -1;
        public List<int> mb_vSignDays = new List<int>();
        public List<int> mb_vAccRewardDays = new List<int>();
        public HashSet<int> mb_vClaimedTasks = new HashSet<int>();
        public HashSet<long> mb_vClaimedActivity = new HashSet<long>();
        public HashSet<string> mb_vUsedGiftCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Tournament type entered, -1 for none; its wins and whether its reward was taken.</summary>
        public int mb_iTournamentType = -1;
        public int mb_iTournamentWins;
        public int mb_iTournamentJoinTime;
        public List<ST_TournamentBattleRecordEntry_PB> mb_vTournamentRecords = new List<ST_TournamentBattleRecordEntry_PB>();
    }

    /// <summary>Kept beside each ServerPlayer object, so every host (and test) has its own.</summary>
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, Progress> mb_vByPlayer = new System.Runtime.CompilerServices.ConditionalWeakTable<ServerPlayer, Progress>();

    /// <summary>The progress of a player (callers hold the host's lock).</summary>
    public static Progress Of(ServerPlayer p)
    {
        return mb_vByPlayer.GetValue(p, k => new Progress());
    }
}
