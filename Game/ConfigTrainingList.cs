/*
 * Caches the TrainingList table keyed by ID. Each row's nine columns are copied by position, with
 * the open-card and card-level values left as raw text.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigTrainingList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigTrainingList()
    {
    }

	public void Init()
	{
		// Clearing first makes Init a reload rather than an append.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "TrainingList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		// An empty result skips the loop and leaves the table empty.
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_iArenaResID = lb_vQueryResult.GetInt32(2);
			lb_vDataEntry.mb_iType = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_iLevel = lb_vQueryResult.GetInt32(4);
			// Columns 5 and 6 are stored as strings without parsing.
			lb_vDataEntry.mb_vOpenCard = lb_vQueryResult.GetString(5);
			lb_vDataEntry.mb_vCardLevel = lb_vQueryResult.GetString(6);
			lb_vDataEntry.mb_iChestType = lb_vQueryResult.GetInt32(7);
			lb_vDataEntry.mb_iChestLevel = lb_vQueryResult.GetInt32(8);
			// Entries are keyed by ID only, so arena, type and level are not part of the key.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for a missing ID.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vName = string.Empty;
		public int mb_iArenaResID;
		public int mb_iType;
		public int mb_iLevel;
		public string mb_vOpenCard = string.Empty;
		public string mb_vCardLevel = string.Empty;
		public int mb_iChestType;
		public int mb_iChestLevel;

        public DataEntry()
        {
        }
	}
}
