/*
 * Loads the ArenaList table into an in-memory Hashtable keyed by ID, turning each row into a
 * DataEntry of eight fields read by column ordinal. Init must run before the lookups, and running
 * it again replaces the whole cache.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigArenaList
{
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vName = string.Empty;
        public string mb_vNickName = string.Empty;
        public string mb_vIcon = string.Empty;
        public int mb_iSceneResID;
        public int mb_iStartHonor;
        public int mb_iDropHonor;
        public string mb_vOpenCard = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "ArenaList";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // Ordinals 0 to 7 follow the table layout; a column inserted before the end would
            // shift every later read.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_vName = query.GetString(1);
            entry.mb_vNickName = query.GetString(2);
            entry.mb_vIcon = query.GetString(3);
            entry.mb_iSceneResID = query.GetInt32(4);
            entry.mb_iStartHonor = query.GetInt32(5);
            entry.mb_iDropHonor = query.GetInt32(6);
            entry.mb_vOpenCard = query.GetString(7);

            // A repeated ID overwrites the earlier entry, so the last row read wins.
            mb_vDataEntryTable[entry.mb_iID] = entry;
        }

        query.Close();
    }

    public DataEntry GetEntryPtr(int iID)
    {
        return mb_vDataEntryTable[iID] as DataEntry;
    }
    public bool ContainsID(int iID)
    {
        return mb_vDataEntryTable.ContainsKey(iID);
    }

    #endregion
}
