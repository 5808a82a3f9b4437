/*
 * Builds an in-memory cache of the BuffList table, one DataEntry per row stored under its ID. Init
 * clears the Hashtable, reads nineteen columns per row by fixed ordinal and closes the reader.
 * Lookups through GetEntryPtr and ContainsID only see the rows from the latest Init, so it must
 * run first.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigBuffList
{
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vProtoType = string.Empty;
        public string mb_vName = string.Empty;
        public string mb_vDescript = string.Empty;
        public string mb_vAttributeFunc = string.Empty;
        public string mb_vAudioName = string.Empty;
        public string mb_vGfxResName = string.Empty;
        public string mb_vGfxBindNodeName = string.Empty;
        public string mb_vRimParameter = string.Empty;
        public string mb_vFlashParameter = string.Empty;
        public int mb_iOvelappedCount;
        /// <summary>
        /// Defaults to true, but Init replaces it with column 11 read by GetBoolean.
        /// </summary>
        public bool mb_bOverlapResetLifeTime = true;
        /// <summary>
        /// The seven state parameters are kept as strings; Init stores them unparsed from columns
        /// 12 to 18, so ParameterN is at ordinal N + 11.
        /// </summary>
        public string mb_vStateConstParameter1 = string.Empty;
        public string mb_vStateConstParameter2 = string.Empty;
        public string mb_vStateConstParameter3 = string.Empty;
        public string mb_vStateConstParameter4 = string.Empty;
        public string mb_vStateConstParameter5 = string.Empty;
        public string mb_vStateConstParameter6 = string.Empty;
        public string mb_vStateConstParameter7 = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "BuffList";

        SqliteDataReader query = instance.Query(tableName);

        // HasRows ends the loop at once on an empty result; Read advances one row and returns
        // false after the last.
        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            entry.mb_vProtoType = query.GetString(1);
            entry.mb_vName = query.GetString(2);
            entry.mb_vDescript = query.GetString(3);
            entry.mb_vAttributeFunc = query.GetString(4);
            entry.mb_vAudioName = query.GetString(5);
            entry.mb_vGfxResName = query.GetString(6);
            entry.mb_vGfxBindNodeName = query.GetString(7);
            entry.mb_vRimParameter = query.GetString(8);
            entry.mb_vFlashParameter = query.GetString(9);
            // The count is stored exactly as read; no range check is applied.
            entry.mb_iOvelappedCount = query.GetInt32(10);
            entry.mb_bOverlapResetLifeTime = query.GetBoolean(11);
            entry.mb_vStateConstParameter1 = query.GetString(12);
            entry.mb_vStateConstParameter2 = query.GetString(13);
            entry.mb_vStateConstParameter3 = query.GetString(14);
            entry.mb_vStateConstParameter4 = query.GetString(15);
            entry.mb_vStateConstParameter5 = query.GetString(16);
            entry.mb_vStateConstParameter6 = query.GetString(17);
            entry.mb_vStateConstParameter7 = query.GetString(18);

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
