/*
 * Loads every row of the AIList table into memory as DataEntry objects keyed by their ID, then
 * answers lookups from that cache. Init must run before GetEntryPtr or ContainsID, because the
 * Hashtable starts empty and nothing else fills it.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigAIList
{
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vDescript = string.Empty;
        public int mb_iSearchGuardRadius;
        public int mb_iFixGuardRadius;
        public string mb_vFilterMask = string.Empty;
        public string mb_vAISegmentData_0 = string.Empty;
        public string mb_vAISegmentData_1 = string.Empty;
        public string mb_vAISegmentData_2 = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "AIList";

        SqliteDataReader query = instance.Query(tableName);

        // HasRows ends the loop at once on an empty result; Read advances one row and returns
        // false after the last.
        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // Column ordinals 0 to 7 must follow the table's column order; a changed layout puts
            // values into the wrong fields.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_vDescript = query.GetString(1);
            entry.mb_iSearchGuardRadius = query.GetInt32(2);
            entry.mb_iFixGuardRadius = query.GetInt32(3);
            entry.mb_vFilterMask = query.GetString(4);
            entry.mb_vAISegmentData_0 = query.GetString(5);
            entry.mb_vAISegmentData_1 = query.GetString(6);
            entry.mb_vAISegmentData_2 = query.GetString(7);

            // A repeated ID overwrites the earlier row, so the last one read wins.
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
