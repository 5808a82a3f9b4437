/*
 * Caches the AList table in memory: Init clears the Hashtable, reads each row by column ordinal
 * into a DataEntry, stores it under its ID and closes the reader. Lookups only see rows loaded by
 * the latest Init.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigAList
{
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vName = string.Empty;
        public int mb_iStartHonor;
        public int mb_iDropHonor;
        public string mb_iOpenCard = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "AList";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            entry.mb_vName = query.GetString(1);
            entry.mb_iStartHonor = query.GetInt32(2);
            entry.mb_iDropHonor = query.GetInt32(3);
            entry.mb_iOpenCard = query.GetString(4);

            mb_vDataEntryTable[entry.mb_iID] = entry;
        }

        query.Close();
    }

    public DataEntry GetEntryPtr(int iID)
    {
        // Returns null for an ID that was not loaded, since the Hashtable indexer yields null for
        // an absent key; check ContainsID first or test the result.
        return mb_vDataEntryTable[iID] as DataEntry;
    }
    public bool ContainsID(int iID)
    {
        return mb_vDataEntryTable.ContainsKey(iID);
    }

    #endregion
}
