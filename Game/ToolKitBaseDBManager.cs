/*
 * Loads the game's configuration tables from SQLite databases in the persistent data folder into
 * one shared set of config objects. Init first opens the base database and, if it exists, an
 * update database. It then calls Init on each config object in a fixed order and closes both
 * connections. While the connections are open, Query runs SELECT * for a table. It reads from the
 * update database when that database has a table of the same name, and from the base database
 * otherwise.
 */
using System;
using System.IO;

using Mono.Data.Sqlite;
using System.Data;
using System.Collections.Generic;

using UnityEngine;


public class ToolKitBaseDBManager
{
	#region Member
	/// <summary>
	/// Table names from Query are appended after this prefix, so the trailing space is required.
	/// </summary>
	private const string mb_vSelectSql = "SELECT * FROM ";

	// DB
	private string mb_vDBFile;
	/// <summary>
	/// Evaluated when the static instance below is created, that is, when the class is first used,
	/// not when Init runs.
	/// </summary>
	private string mb_vDBDir = UnityEngine.Application.persistentDataPath;

	/// <summary>
	/// Full path of the optional update database. Its tables take precedence over same-named tables
	/// in the base file.
	/// </summary>
	private string mb_vDBUpdate;
	private SqliteConnection mb_vConnection;
	/// <summary>
	/// Stays null when no update file exists. Query checks this field before touching
	/// mb_vUpdateTables, which is also unset in that case.
	/// </summary>
	private SqliteConnection mb_vUpdateConnection;
    /// <summary>
    /// Names of every table found in the update database, read from sqlite_master. Lookups are
    /// exact string matches against the table name given to Query.
    /// </summary>
    private List<string> mb_vUpdateTables;

    /// <summary>
    /// Set only after every step of Init has returned. If an Init call throws, it stays false and
    /// the connections are not closed.
    /// </summary>
    public bool mb_bInit = false;

	#region Config data
    public ConfigTranslationList ConfigInfoTranslationList = new ConfigTranslationList();
    public LangLocalizeTable LangLocalizeInfoTable = new LangLocalizeTable();
    public ConfigSkillList ConfigInfoSkillList = new ConfigSkillList();
	public ConfigSceneList ConfigInfoSceneList = new ConfigSceneList();
	public ConfigFilterFunc ConfigInfoFilterFunc = new ConfigFilterFunc();
	public ConfigAIList ConfigInfoAIList = new ConfigAIList();
	public ConfigCharType ConfigInfoCharType = new ConfigCharType();
	public ConfigSkillLevelUp ConfigInfoSkillLevelUp = new ConfigSkillLevelUp();
	public ConfigFormulation ConfigInfoFormulation = new ConfigFormulation();
	public ConfigIllegalLang_Chinese ConfigInfoIllegalLangChinese = new ConfigIllegalLang_Chinese();
	public ConfigIllegalLang_Vietnam ConfigInfoIllegalLangVietnam = new ConfigIllegalLang_Vietnam();
	public ConfigSkillGfxList ConfigInfoSkillGfxList = new ConfigSkillGfxList();
	public ConfigSkillAudioConfig ConfigInfoSkillAudioConfig = new ConfigSkillAudioConfig();
	public ConfigCharAttribute ConfigInfoCharAttribute = new ConfigCharAttribute();
	public ConfigPlayerLevelUp ConfigInfoPlayerLevelUp = new ConfigPlayerLevelUp();
	public ConfigCardType ConfigInfoCardType = new ConfigCardType();
	public ConfigCardInfo ConfigInfoCardInfo = new ConfigCardInfo();
	public ConfigCardLevelUp ConfigInfoCardLevelUp = new ConfigCardLevelUp();
	public ConfigCharFunc ConfigInfoCharFunc = new ConfigCharFunc();
	public ConfigSpellAttribute ConfigInfoSpellAttribute = new ConfigSpellAttribute();
	public ConfigTipList ConfigInfoTipList = new ConfigTipList();
	public ConfigSpellFunc ConfigInfoSpellFunc = new ConfigSpellFunc();
	public ConfigBulletList ConfigInfoBulletList = new ConfigBulletList();
    public ConfigTriggerList ConfigInfoTriggerList = new ConfigTriggerList();
    public ConfigTriggerLevelUp ConfigInfoTriggerLevelUp = new ConfigTriggerLevelUp();
	public ConfigLogicEventList ConfigInfoLogicEventList = new ConfigLogicEventList();
	public ConfigChestDetail ConfigInfoChestDetail = new ConfigChestDetail();
	public ConfigBuffList ConfigInfoBuffList = new ConfigBuffList();
	public ConfigArenaList ConfigInfoArenaList = new ConfigArenaList();
	public ConfigChestInfo ConfigInfoChestInfo = new ConfigChestInfo();
	public ConfigShopCard ConfigInfoShopCard = new ConfigShopCard();
	public ConfigShopDiamond ConfigInfoShopDiamond = new ConfigShopDiamond();
	public ConfigShopGold ConfigInfoShopGold = new ConfigShopGold();
	public ConfigTrainingList ConfigInfoTrainingList = new ConfigTrainingList();
	public ConfigTalkList ConfigInfoTalkList = new ConfigTalkList();
	public ConfigTaskList ConfigInfoTaskList = new ConfigTaskList();
	public ConfigTournamentList ConfigInfoTournamentList = new ConfigTournamentList();
	public ConfigClanFlagList ConfigInfoClanFlagList = new ConfigClanFlagList();
	public ConfigClanLocationList ConfigInfoClanLocationList = new ConfigClanLocationList();
	public ConfigCardContribute ConfigInfoCardContribute = new ConfigCardContribute();
    public ConfigSignRewardList ConfigInfoSignRewardList = new ConfigSignRewardList();
    public ConfigBot ConfigInfoBot = new ConfigBot();
    public ConfigBuyEnergyInfo ConfigBuyEnergyInfoList = new ConfigBuyEnergyInfo();
    #endregion

    #region Config Cache
    /// <summary>
    /// Keyed by a pair of ints. Nothing in this class fills or reads it.
    /// </summary>
    public Dictionary<KeyValuePair<int, int>, ConfigCharAttribute.DataEntry> ConfigCharAttrCache = new Dictionary<KeyValuePair<int, int>, ConfigCharAttribute.DataEntry>();
    #endregion
    #endregion

    #region Singleton
    /// <summary>
    /// Created eagerly by the static initializer, so Instance is never null and there is exactly
    /// one manager per process.
    /// </summary>
    private static ToolKitBaseDBManager instance = new ToolKitBaseDBManager ();
	public static ToolKitBaseDBManager Instance
	{
		get
		{
			return instance;
		}
	}
	#endregion
	/// <summary>
	/// Both database paths must be set before _beginInit, which opens them. Every config Init runs
	/// between _beginInit and _endInit, the only window in which the connections are open.
	/// </summary>
	public void Init()
	{
		mb_vDBFile = mb_vDBDir + "/GameLogicData.db3";
		mb_vDBUpdate = mb_vDBDir + "/GameLogicDataUpdate.db3";
		_beginInit ();
		// The translation list and the localization table (through _prepareTrans) are loaded
		// before every other config object.
		ConfigInfoTranslationList.Init ();
		_prepareTrans ();
        ConfigInfoSkillList.Init();
		ConfigInfoSceneList.Init ();
		ConfigInfoFilterFunc.Init ();
		ConfigInfoAIList.Init ();
		ConfigInfoCharType.Init ();
		ConfigInfoSkillLevelUp.Init ();
		ConfigInfoFormulation.Init ();
		ConfigInfoIllegalLangChinese.Init ();
		ConfigInfoIllegalLangVietnam.Init ();
		ConfigInfoSkillGfxList.Init ();
		ConfigInfoSkillAudioConfig.Init ();
		ConfigInfoCharAttribute.Init ();
		ConfigInfoPlayerLevelUp.Init ();
		ConfigInfoCardType.Init ();
		ConfigInfoCardInfo.Init ();
		ConfigInfoCardLevelUp.Init ();
		ConfigInfoCharFunc.Init ();
		ConfigInfoTipList.Init ();
		ConfigInfoSpellFunc.Init ();
		ConfigInfoBulletList.Init ();
        ConfigInfoTriggerList.Init();
		ConfigInfoSpellAttribute.Init ();
		ConfigInfoLogicEventList.Init ();
		ConfigInfoChestDetail.Init ();
		ConfigInfoChestInfo.Init ();
		ConfigInfoBuffList.Init ();
		ConfigInfoArenaList.Init ();
		ConfigInfoShopCard.Init ();
		ConfigInfoShopDiamond.Init ();
		ConfigInfoShopGold.Init ();
		ConfigInfoTrainingList.Init ();
		ConfigInfoTalkList.Init ();
		ConfigInfoTaskList.Init ();
		ConfigInfoTournamentList.Init ();
		ConfigInfoClanFlagList.Init ();
		ConfigInfoClanLocationList.Init ();
        ConfigInfoTriggerLevelUp.Init();
        ConfigInfoCardContribute.Init();
        ConfigInfoSignRewardList.Init();
        ConfigInfoBot.Init();
        ConfigBuyEnergyInfoList.Init();
        // After this point Query has no open connection to use until Init runs again.
        _endInit();
		mb_bInit = true;
	}
	/// <summary>
	/// Returns an open reader, or null if building or executing the command throws. The caller must
	/// check for null and owns the reader.
	/// </summary>
	public SqliteDataReader Query(string tableName)
	{
		SqliteDataReader sqlquery = null;
		try
		{
            // The name is quoted as an identifier, with embedded quotes doubled. For example,
            // my"tbl becomes SELECT * FROM "my""tbl".
            string vSql = mb_vSelectSql + "\"" + tableName.Replace("\"", "\"\"") + "\"";
            SqliteCommand sqldbcmd;
            // The null check must come first, because mb_vUpdateTables is only created when an
            // update file exists.
            if (mb_vUpdateConnection != null && mb_vUpdateTables.Contains(tableName))
            {
                sqldbcmd = new SqliteCommand(vSql, mb_vUpdateConnection);
            }
            else
            {
                sqldbcmd = new SqliteCommand(vSql, mb_vConnection);
            }
			sqlquery = sqldbcmd.ExecuteReader();
		}
		catch (System.Exception e)
		{
			ToolKitBaseDebugManager.LogError("Exception " + e.Message);
			sqlquery = null;
		}
		return sqlquery;

	}

	/// <summary>
	/// Opens the base database unconditionally. It then checks the update file; when that file
	/// exists, it opens it and caches its table list so Query can route each table without asking
	/// the database again.
	/// </summary>
	private void _beginInit()
	{
		mb_vConnection = new SqliteConnection("Data Source = " + mb_vDBFile + "; Version=3; connection = new ");
		mb_vConnection.Open();

        if (System.IO.File.Exists(mb_vDBUpdate))
        {
            mb_vUpdateTables = new List<string>();
            mb_vUpdateConnection = new SqliteConnection("Data Source = " + mb_vDBUpdate + "; Version=3; connection = new ");
            mb_vUpdateConnection.Open();

            // Lists user tables by name from sqlite_master, the SQLite schema catalog.
            SqliteCommand vCmd = new SqliteCommand("select name from sqlite_master where type='table' order by name;", mb_vUpdateConnection);

            SqliteDataReader vReader = vCmd.ExecuteReader();
            while (vReader.HasRows && vReader.Read())
            {
                mb_vUpdateTables.Add(vReader.GetString(0));
            }
            // Only the reader is closed here. The connection stays open for Query until _endInit.
            vReader.Close();
        }
        else
        {
            mb_vUpdateConnection = null;
        }
	}
	/// <summary>
	/// The update connection is closed only if _beginInit opened it.
	/// </summary>
	private void _endInit()
	{
		mb_vConnection.Close();
        if (mb_vUpdateConnection != null)
        {
            mb_vUpdateConnection.Close();
        }
	}
	/// <summary>
	/// Copies the control center's language into LangLocalize before the localization table loads,
	/// so the table is filled for that language.
	/// </summary>
	private void _prepareTrans()
	{
        LangLocalize.mb_sLocalLang = ControlCenter.mb_sLocalLang;
        LangLocalizeInfoTable.Init();
	}
}
