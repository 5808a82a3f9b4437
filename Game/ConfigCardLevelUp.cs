/*
 * Caches the CardLevelUp table as DataEntry objects keyed by ID, each holding a rarity, level, a
 * level-up flag and cost values. Init clears the Hashtable, reads seven columns per row by ordinal
 * and closes the reader; lookups see only the latest load.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigCardLevelUp
{
    public class DataEntry
    {
        public int mb_iID;
        public int mb_iRarity;
        public int mb_iLevel;
        /// <summary>
        /// True by default, but Init always replaces it with column 3 read by GetBoolean.
        /// </summary>
        public bool mb_bCanLevelUp=true;
        public int mb_iLevelUpCostFragment;
        public int mb_iLevelUpCostGold;
        public int mb_iExp;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "CardLevelUp";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            entry.mb_iID = query.GetInt32(0);
            entry.mb_iRarity = query.GetInt32(1);
            entry.mb_iLevel = query.GetInt32(2);
            entry.mb_bCanLevelUp = query.GetBoolean(3);
            entry.mb_iLevelUpCostFragment = query.GetInt32(4);
            entry.mb_iLevelUpCostGold = query.GetInt32(5);
            entry.mb_iExp = query.GetInt32(6);

            // Keyed by mb_iID alone, so rows sharing a rarity and level but with different IDs
            // stay separate; a repeated ID overwrites.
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
