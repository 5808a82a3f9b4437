/*
 * Loads the BulletList table into a Hashtable of DataEntry objects keyed by ID, so bullet settings
 * can be looked up without another query. Init clears the cache, reads ten columns per row by
 * ordinal and closes the reader; GetEntryPtr and ContainsID only see the latest load.
 */
using System.Collections;
using UnityEngine;
using Mono.Data.Sqlite;
public class ConfigBulletList
{
    /// <summary>
    /// One row of BulletList: an int ID followed by nine string columns, each kept as read without
    /// parsing.
    /// </summary>
    public class DataEntry
    {
        public int mb_iID;
        public string mb_vName = string.Empty;
        public string mb_vProtoType = string.Empty;
        public string mb_vMoveGfxResName = string.Empty;
        public string mb_vMoveAudioName = string.Empty;
        public string mb_vExplosiveGfxResName = string.Empty;
        public string mb_vMovePathControl = string.Empty;
        public string mb_vMoveCollision = string.Empty;
        public string mb_vExplosiveCollision = string.Empty;
        public string mb_vCollisionFunc = string.Empty;
    }


    #region Public API
    public Hashtable mb_vDataEntryTable = new Hashtable();

    public void Init()
    {
        mb_vDataEntryTable.Clear();

        ToolKitBaseDBManager instance = ToolKitBaseDBManager.Instance;
        string tableName = "BulletList";

        SqliteDataReader query = instance.Query(tableName);

        while (query.HasRows && query.Read())
        {
            DataEntry entry = new DataEntry();

            // Only column 0 uses GetInt32; columns 1 to 9 all use GetString, in declared field
            // order.
            entry.mb_iID = query.GetInt32(0);
            entry.mb_vName = query.GetString(1);
            entry.mb_vProtoType = query.GetString(2);
            entry.mb_vMoveGfxResName = query.GetString(3);
            entry.mb_vMoveAudioName = query.GetString(4);
            entry.mb_vExplosiveGfxResName = query.GetString(5);
            entry.mb_vMovePathControl = query.GetString(6);
            entry.mb_vMoveCollision = query.GetString(7);
            entry.mb_vExplosiveCollision = query.GetString(8);
            entry.mb_vCollisionFunc = query.GetString(9);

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
