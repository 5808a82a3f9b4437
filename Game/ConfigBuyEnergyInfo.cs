/*
 * Caches the BuyEnergyInfo table as DataEntry objects of three int columns keyed by ID. Init
 * clears and refills the Hashtable, and lookups read only from it afterwards.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigBuyEnergyInfo
{
    public class DataEntry
    {
        public int mb_iID;
        public int mb_iBuyEnergyCount;
        public int mb_iCostDiamond;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "BuyEnergyInfo";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // Three int columns at ordinals 0 to 2; a row whose ID repeats replaces the earlier
            // one in the table.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_iBuyEnergyCount = query.GetInt32(1);
            entry.mb_iCostDiamond = query.GetInt32(2);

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
