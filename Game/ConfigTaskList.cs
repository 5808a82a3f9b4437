/*
 * Loads the TaskList table into DataEntry objects keyed by task ID. The finish condition and the
 * reward are parsed from text into vectors, while the start condition is kept as the raw string.
 * Init must run before any lookup.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigTaskList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigTaskList()
    {
    }

	public void Init()
	{
		// Clearing first makes each Init a full reload.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "TaskList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_iTaskType = lb_vQueryResult.GetInt32(2);
			lb_vDataEntry.mb_iSubTaskType = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_vTaskDescript = lb_vQueryResult.GetString(4);
			lb_vDataEntry.mb_vTaskIcon = lb_vQueryResult.GetString(5);
			// The start condition is kept as unparsed text, unlike the finish condition that
			// follows.
			lb_vDataEntry.mb_vTaskStartCondition = lb_vQueryResult.GetString(6);
			// Columns 7 and 9 are text converted by ToolKitBaseHelper.ParseVectorInt3Parameter
			// into Protocol.ST_Vector3Int_PB values.
			lb_vDataEntry.mb_vTaskFinishCondition = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(7));
			lb_vDataEntry.mb_iConditionCount = lb_vQueryResult.GetInt32(8);
			lb_vDataEntry.mb_vReward = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(9));
			// Keyed by column 0 only, so task type and subtype are not part of the key.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Null for an ID that has no row.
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
		public int mb_iTaskType;
		public int mb_iSubTaskType;
		public string mb_vTaskDescript = string.Empty;
		public string mb_vTaskIcon = string.Empty;
		public string mb_vTaskStartCondition = string.Empty;
		public Protocol.ST_Vector3Int_PB mb_vTaskFinishCondition;
		public int mb_iConditionCount;
		public Protocol.ST_Vector3Int_PB mb_vReward;

        public DataEntry()
        {
        }
	}
}
