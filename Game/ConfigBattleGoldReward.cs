/*
 * Caches the BattleGoldReward table as DataEntry objects of five int columns stored under their
 * ID. Init clears and reloads the Hashtable, after which GetEntryPtr and ContainsID answer from
 * memory without querying again.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigBattleGoldReward
{
    public class DataEntry
    {
        public int mb_iID;
        public int mb_iLevel;
        public int mb_iMin;
        public int mb_iMax;
        public int mb_iLimit;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "BattleGoldReward";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // All five columns are read with GetInt32 at ordinals 0 to 4, in the order the fields
            // are declared.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_iLevel = query.GetInt32(1);
            entry.mb_iMin = query.GetInt32(2);
            entry.mb_iMax = query.GetInt32(3);
            entry.mb_iLimit = query.GetInt32(4);

            // A repeated ID overwrites the earlier entry.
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
