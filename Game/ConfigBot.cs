/*
 * Reads the Bot table into a Hashtable of DataEntry objects keyed by ID. Init clears the cache,
 * copies each row's eight columns by ordinal and closes the reader; GetEntryPtr and ContainsID
 * work only on what the latest Init loaded.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigBot
{
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vName = string.Empty;
        public int mb_iBaseHonor;
        public int mb_iLowHonor;
        public int mb_iHighHonor;
        public string mb_vOpenCard = string.Empty;
        public string mb_vCardLevel = string.Empty;
        public int mb_iExp;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "Bot";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // Ordinals 0 to 7 mix int and string reads; mb_vOpenCard and mb_vCardLevel at columns
            // 5 and 6 are stored as raw strings and are not parsed here.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_vName = query.GetString(1);
            entry.mb_iBaseHonor = query.GetInt32(2);
            entry.mb_iLowHonor = query.GetInt32(3);
            entry.mb_iHighHonor = query.GetInt32(4);
            entry.mb_vOpenCard = query.GetString(5);
            entry.mb_vCardLevel = query.GetString(6);
            entry.mb_iExp = query.GetInt32(7);

            mb_vDataEntryTable[entry.mb_iID] = entry;
        }

        query.Close();
    }

    public DataEntry GetEntryPtr(int iID)
    {
        // Returns null for an ID that was not loaded.
        return mb_vDataEntryTable[iID] as DataEntry;
    }
    public bool ContainsID(int iID)
    {
        return mb_vDataEntryTable.ContainsKey(iID);
    }

    #endregion
}
