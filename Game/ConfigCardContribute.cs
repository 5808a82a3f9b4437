/*
 * Reads the CardContribute table into memory, one DataEntry per row stored under its ID. Init
 * clears the Hashtable, fills every entry from ten int columns by ordinal and closes the reader;
 * GetEntryPtr and ContainsID answer from that cache only.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigCardContribute
{
    /// <summary>
    /// All ten fields are ints, filled in declared order from columns 0 to 9.
    /// </summary>
    public class DataEntry
    {
        public int mb_iID;
        public int mb_iNormalContribute;
        public int mb_iRareContribute;
        public int mb_iNormalRequest;
        public int mb_iRareRequest;
        public int mb_iNormalGold;
        public int mb_iNormalExp;
        public int mb_iRareGold;
        public int mb_iRareExp;
        public int mb_iContributeMax;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "CardContribute";

        SqliteDataReader query = instance.Query(tableName);

        // HasRows ends the loop at once on an empty result; Read advances one row and returns
        // false after the last.
        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            entry.mb_iNormalContribute = query.GetInt32(1);
            entry.mb_iRareContribute = query.GetInt32(2);
            entry.mb_iNormalRequest = query.GetInt32(3);
            entry.mb_iRareRequest = query.GetInt32(4);
            entry.mb_iNormalGold = query.GetInt32(5);
            entry.mb_iNormalExp = query.GetInt32(6);
            entry.mb_iRareGold = query.GetInt32(7);
            entry.mb_iRareExp = query.GetInt32(8);
            entry.mb_iContributeMax = query.GetInt32(9);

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
