/*
 * Loads every row of the SceneList table into an in-memory map keyed by scene ID and answers
 * lookups from that map. Init must run before GetEntryPtr or ContainsID, which otherwise see an
 * empty table. Each row is copied column by column by position into a new DataEntry, so the
 * table's column order must match the reads.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSceneList
{
	/// <summary>
	/// Keys are boxed int IDs and values are DataEntry objects. An int passed to the lookups boxes
	/// to an equal key, so ID 5 finds the entry stored under 5.
	/// </summary>
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSceneList()
    {
    }

	public void Init()
	{
		// Clearing first makes Init a full reload, so rows deleted from the table do not survive a
		// second call.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SceneList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_vResPath = lb_vQueryResult.GetString(3);
			lb_vDataEntry.mb_vBGM = lb_vQueryResult.GetString(4);
			lb_vDataEntry.mb_v60 = lb_vQueryResult.GetString(5);
			lb_vDataEntry.mb_vAddTime = lb_vQueryResult.GetString(6);
			lb_vDataEntry.mb_vLoading = lb_vQueryResult.GetString(7);
			// Column 8 is text that ToolKitBaseHelper.ParseVectorInt3Parameter turns into a
			// Protocol.ST_Vector3Int_PB, so it is not kept as a string.
			lb_vDataEntry.mb_vCenterPoint = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(8));
			lb_vDataEntry.mb_vBluePointList = lb_vQueryResult.GetString(9);
			lb_vDataEntry.mb_vRedPointList = lb_vQueryResult.GetString(10);
			lb_vDataEntry.mb_iSceneLogicType = lb_vQueryResult.GetInt32(11);
			// A repeated ID overwrites the earlier entry, so the last row read for that ID wins.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID that was not loaded, because the Hashtable indexer yields null
		// for a missing key.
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
		public string mb_vDescript = string.Empty;
		public string mb_vResPath = string.Empty;
		public string mb_vBGM = string.Empty;
		public string mb_v60 = string.Empty;
		public string mb_vAddTime = string.Empty;
		public string mb_vLoading = string.Empty;
		public Protocol.ST_Vector3Int_PB mb_vCenterPoint;
		public string mb_vBluePointList = string.Empty;
		public string mb_vRedPointList = string.Empty;
		public int mb_iSceneLogicType;

        public DataEntry()
        {
        }
	}
}
