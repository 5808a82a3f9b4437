/*
 * Reads the ActivityConfig table into a Hashtable of DataEntry objects keyed by ID, so later
 * lookups need no further query. Init clears the cache, walks the reader row by row, fills each
 * entry from 53 columns by fixed ordinal and closes the reader. GetEntryPtr and ContainsID then
 * read only from the cache. Calling Init again discards the earlier entries and reloads them.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigActivityConfig
{
    /// <summary>
    /// One row of ActivityConfig. Strings start as String.Empty and mb_bConfigTime as true, but
    /// Init assigns every field from the row, so these defaults only hold for an entry built
    /// elsewhere.
    /// </summary>
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vName = string.Empty;
        public string mb_vIcon = string.Empty;
        public int mb_iTypeID;
        public bool mb_bConfigTime=true;
        public string mb_vReward1 = string.Empty;
        public string mb_vReward2 = string.Empty;
        public string mb_vReward3 = string.Empty;
        public string mb_vReward4 = string.Empty;
        public string mb_vReward5 = string.Empty;
        public string mb_vReward6 = string.Empty;
        public string mb_vReward7 = string.Empty;
        public string mb_vReward8 = string.Empty;
        public string mb_vReward9 = string.Empty;
        public string mb_vReward10 = string.Empty;
        public string mb_vReward11 = string.Empty;
        public string mb_vReward12 = string.Empty;
        public string mb_vReward13 = string.Empty;
        public string mb_vReward14 = string.Empty;
        public string mb_vReward15 = string.Empty;
        public string mb_vReward16 = string.Empty;
        /// <summary>
        /// Each mb_bParameterValidN is an int read with GetInt32 and is followed by its description
        /// field; the sixteen pairs fill columns 21 to 52.
        /// </summary>
        public int mb_bParameterValid1;
        public string mb_vParameterDescript1 = string.Empty;
        public int mb_bParameterValid2;
        public string mb_vParameterDescript2 = string.Empty;
        public int mb_bParameterValid3;
        public string mb_vParameterDescript3 = string.Empty;
        public int mb_bParameterValid4;
        public string mb_vParameterDescript4 = string.Empty;
        public int mb_bParameterValid5;
        public string mb_vParameterDescript5 = string.Empty;
        public int mb_bParameterValid6;
        public string mb_vParameterDescript6 = string.Empty;
        public int mb_bParameterValid7;
        public string mb_vParameterDescript7 = string.Empty;
        public int mb_bParameterValid8;
        public string mb_vParameterDescript8 = string.Empty;
        public int mb_bParameterValid9;
        public string mb_vParameterDescript9 = string.Empty;
        public int mb_bParameterValid10;
        public string mb_vParameterDescript10 = string.Empty;
        public int mb_bParameterValid11;
        public string mb_vParameterDescript11 = string.Empty;
        public int mb_bParameterValid12;
        public string mb_vParameterDescript12 = string.Empty;
        public int mb_bParameterValid13;
        public string mb_vParameterDescript13 = string.Empty;
        public int mb_bParameterValid14;
        public string mb_vParameterDescript14 = string.Empty;
        public int mb_bParameterValid15;
        public string mb_vParameterDescript15 = string.Empty;
        public int mb_bParameterValid16;
        public string mb_vParameterDescript16 = string.Empty;
    }


    #region Public API
    /// <summary>
    /// Keys are boxed int IDs, so lookups must pass an int. The table is public, so outside code
    /// can also add or remove entries.
    /// </summary>
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "ActivityConfig";

        // Only the table name is passed to Query; the ordinals below depend on the column order it
        // returns.
        SqliteDataReader query = instance.Query(tableName);

        // HasRows ends the loop at once on an empty result; Read moves to the next row and returns
        // false after the last.
        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            entry.mb_vName = query.GetString(1);
            entry.mb_vIcon = query.GetString(2);
            entry.mb_iTypeID = query.GetInt32(3);
            // Column 4 is read with GetBoolean, replacing the true default.
            entry.mb_bConfigTime = query.GetBoolean(4);
            // Rewards 1 to 16 sit in consecutive columns 5 to 20, so RewardN is at ordinal N + 4;
            // Reward16, for example, is column 20.
            entry.mb_vReward1 = query.GetString(5);
            entry.mb_vReward2 = query.GetString(6);
            entry.mb_vReward3 = query.GetString(7);
            entry.mb_vReward4 = query.GetString(8);
            entry.mb_vReward5 = query.GetString(9);
            entry.mb_vReward6 = query.GetString(10);
            entry.mb_vReward7 = query.GetString(11);
            entry.mb_vReward8 = query.GetString(12);
            entry.mb_vReward9 = query.GetString(13);
            entry.mb_vReward10 = query.GetString(14);
            entry.mb_vReward11 = query.GetString(15);
            entry.mb_vReward12 = query.GetString(16);
            entry.mb_vReward13 = query.GetString(17);
            entry.mb_vReward14 = query.GetString(18);
            entry.mb_vReward15 = query.GetString(19);
            entry.mb_vReward16 = query.GetString(20);
            // Parameter pairs start at column 21: ValidN is at 19 + 2N and DescriptN at 20 + 2N,
            // so pair 1 reads 21 and 22 and pair 16 reads 51 and 52.
            entry.mb_bParameterValid1 = query.GetInt32(21);
            entry.mb_vParameterDescript1 = query.GetString(22);
            entry.mb_bParameterValid2 = query.GetInt32(23);
            entry.mb_vParameterDescript2 = query.GetString(24);
            entry.mb_bParameterValid3 = query.GetInt32(25);
            entry.mb_vParameterDescript3 = query.GetString(26);
            entry.mb_bParameterValid4 = query.GetInt32(27);
            entry.mb_vParameterDescript4 = query.GetString(28);
            entry.mb_bParameterValid5 = query.GetInt32(29);
            entry.mb_vParameterDescript5 = query.GetString(30);
            entry.mb_bParameterValid6 = query.GetInt32(31);
            entry.mb_vParameterDescript6 = query.GetString(32);
            entry.mb_bParameterValid7 = query.GetInt32(33);
            entry.mb_vParameterDescript7 = query.GetString(34);
            entry.mb_bParameterValid8 = query.GetInt32(35);
            entry.mb_vParameterDescript8 = query.GetString(36);
            entry.mb_bParameterValid9 = query.GetInt32(37);
            entry.mb_vParameterDescript9 = query.GetString(38);
            entry.mb_bParameterValid10 = query.GetInt32(39);
            entry.mb_vParameterDescript10 = query.GetString(40);
            entry.mb_bParameterValid11 = query.GetInt32(41);
            entry.mb_vParameterDescript11 = query.GetString(42);
            entry.mb_bParameterValid12 = query.GetInt32(43);
            entry.mb_vParameterDescript12 = query.GetString(44);
            entry.mb_bParameterValid13 = query.GetInt32(45);
            entry.mb_vParameterDescript13 = query.GetString(46);
            entry.mb_bParameterValid14 = query.GetInt32(47);
            entry.mb_vParameterDescript14 = query.GetString(48);
            entry.mb_bParameterValid15 = query.GetInt32(49);
            entry.mb_vParameterDescript15 = query.GetString(50);
            entry.mb_bParameterValid16 = query.GetInt32(51);
            entry.mb_vParameterDescript16 = query.GetString(52);

            // A repeated ID overwrites the earlier entry, so the last row read wins.
            mb_vDataEntryTable[entry.mb_iID] = entry;
        }

        // Closing the reader after the loop leaves every stored entry in the cache.
        query.Close();
    }

    public DataEntry GetEntryPtr(int iID)
    {
        // Returns null for an ID not loaded, because the Hashtable indexer yields null for an
        // absent key and the cast keeps it null.
        return mb_vDataEntryTable[iID] as DataEntry;
    }
    public bool ContainsID(int iID)
    {
        // Reports only whether the latest Init loaded this ID; the database is not queried again.
        return mb_vDataEntryTable.ContainsKey(iID);
    }

    #endregion
}
