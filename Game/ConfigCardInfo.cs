/*
 * Loads the CardInfo table into a Hashtable keyed by ID, each row becoming a DataEntry of ten type
 * and value pairs. Init clears the cache, reads twenty-one columns per row by fixed ordinal and
 * closes the reader. GetEntryPtr and ContainsID then work only on what the latest Init stored, and
 * calling Init again discards older entries.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigCardInfo
{
    public class DataEntry
    {
        public int mb_iID;
        /// <summary>
        /// Ten pairs follow the ID: each mb_iInfoColTypeN is an int and the mb_vValueN after it a
        /// string kept unparsed.
        /// </summary>
        public int mb_iInfoColType1;
        public string mb_vValue1 = string.Empty;
        public int mb_iInfoColType2;
        public string mb_vValue2 = string.Empty;
        public int mb_iInfoColType3;
        public string mb_vValue3 = string.Empty;
        public int mb_iInfoColType4;
        public string mb_vValue4 = string.Empty;
        public int mb_iInfoColType5;
        public string mb_vValue5 = string.Empty;
        public int mb_iInfoColType6;
        public string mb_vValue6 = string.Empty;
        public int mb_iInfoColType7;
        public string mb_vValue7 = string.Empty;
        public int mb_iInfoColType8;
        public string mb_vValue8 = string.Empty;
        public int mb_iInfoColType9;
        public string mb_vValue9 = string.Empty;
        public int mb_iInfoColType10;
        public string mb_vValue10 = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "CardInfo";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            // Pairs sit in consecutive columns after the ID: TypeN is at ordinal 2N - 1 and ValueN
            // at 2N, so pair 1 reads columns 1 and 2 and pair 10 reads 19 and 20.
            entry.mb_iInfoColType1 = query.GetInt32(1);
            entry.mb_vValue1 = query.GetString(2);
            entry.mb_iInfoColType2 = query.GetInt32(3);
            entry.mb_vValue2 = query.GetString(4);
            entry.mb_iInfoColType3 = query.GetInt32(5);
            entry.mb_vValue3 = query.GetString(6);
            entry.mb_iInfoColType4 = query.GetInt32(7);
            entry.mb_vValue4 = query.GetString(8);
            entry.mb_iInfoColType5 = query.GetInt32(9);
            entry.mb_vValue5 = query.GetString(10);
            entry.mb_iInfoColType6 = query.GetInt32(11);
            entry.mb_vValue6 = query.GetString(12);
            entry.mb_iInfoColType7 = query.GetInt32(13);
            entry.mb_vValue7 = query.GetString(14);
            entry.mb_iInfoColType8 = query.GetInt32(15);
            entry.mb_vValue8 = query.GetString(16);
            entry.mb_iInfoColType9 = query.GetInt32(17);
            entry.mb_vValue9 = query.GetString(18);
            entry.mb_iInfoColType10 = query.GetInt32(19);
            entry.mb_vValue10 = query.GetString(20);

            // A repeated ID overwrites the earlier entry, so the last row read wins.
            mb_vDataEntryTable[entry.mb_iID] = entry;
        }

        query.Close();
    }

    public DataEntry GetEntryPtr(int iID)
    {
        // Returns null for an ID not loaded, because the Hashtable indexer yields null for an
        // absent key; check ContainsID first or test the result.
        return mb_vDataEntryTable[iID] as DataEntry;
    }
    public bool ContainsID(int iID)
    {
        return mb_vDataEntryTable.ContainsKey(iID);
    }

    #endregion
}
