/*
 * Loads the SignRewardList table into DataEntry objects keyed by row ID. Each entry has two vector
 * values parsed from text, a per-day reward and an accumulated reward.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSignRewardList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

	/// <summary>
	/// Days in one sign-in period (mb_iPeriod); rows count days 1..MAX_DAY (mb_iCount).
	/// </summary>
	public const int MAX_DAY = 30;

    public ConfigSignRewardList()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SignRewardList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_iPeriod = lb_vQueryResult.GetInt32(1);
			// Columns 2 and 4 are both text that ToolKitBaseHelper.ParseVectorInt3Parameter
			// converts into Protocol.ST_Vector3Int_PB values.
			lb_vDataEntry.mb_vReward = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(2));
			lb_vDataEntry.mb_iCount = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_vAccReward = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(4));
			// Entries are keyed by ID only, and mb_iPeriod and mb_iCount are plain fields. This
			// class therefore offers no direct lookup by period or day.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID with no row, because the Hashtable indexer yields null for a
		// missing key.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public int mb_iPeriod;
		public Protocol.ST_Vector3Int_PB mb_vReward;
		public int mb_iCount;
		public Protocol.ST_Vector3Int_PB mb_vAccReward;

        public DataEntry()
        {
        }
	}
}
