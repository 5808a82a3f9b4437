/*
 * Caches the TalkList table keyed by ID. Each entry holds a type, a face resource name, the spoken
 * text and an audio resource name, all read by column position.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigTalkList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigTalkList()
    {
    }

	public void Init()
	{
		// Clearing first means repeated Init calls never accumulate stale lines.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "TalkList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			// Column order 0 to 4 must match these reads.
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_iType = lb_vQueryResult.GetInt32(1);
			lb_vDataEntry.mb_vFaceResName = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_vWord = lb_vQueryResult.GetString(3);
			lb_vDataEntry.mb_vAudioResName = lb_vQueryResult.GetString(4);
			// Later rows replace earlier ones with the same ID.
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
		public int mb_iType;
		public string mb_vFaceResName = string.Empty;
		public string mb_vWord = string.Empty;
		public string mb_vAudioResName = string.Empty;

        public DataEntry()
        {
        }
	}
}
