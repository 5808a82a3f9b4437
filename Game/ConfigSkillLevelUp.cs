/*
 * Caches the SkillLevelUp table keyed by row ID. Each row stores its skill type and level as
 * ordinary fields, so the key is the row ID, not the pair of type and level. Init must run before
 * any lookup.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSkillLevelUp
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSkillLevelUp()
    {
    }

	public void Init()
	{
		// Clearing makes a repeated Init a reload, not an append.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SkillLevelUp";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_iSkillTypeID = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_iSkillLevel = lb_vQueryResult.GetInt32(4);
			// Column 5 is read with GetBoolean, so the true default of mb_bCanLevelUp is always
			// replaced for loaded rows.
			lb_vDataEntry.mb_bCanLevelUp = lb_vQueryResult.GetBoolean(5);
			lb_vDataEntry.mb_iLevelUpNeedLevel = lb_vQueryResult.GetInt32(6);
			// The level-up cost in column 7 is text parsed into a Protocol.ST_Vector3Int_PB by the
			// helper.
			lb_vDataEntry.mb_vLevelUpCostItem = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(7));
			lb_vDataEntry.mb_iSkillCD = lb_vQueryResult.GetInt32(8);
			// The damage rate is text parsed into a Fix64, keeping it a fixed-point value.
			lb_vDataEntry.mb_fNormalDamageRate = Fix64.Parse(lb_vQueryResult.GetString(9));
			lb_vDataEntry.mb_iSkillMaxCount = lb_vQueryResult.GetInt32(10);
			lb_vDataEntry.mb_vCollisionFunc = lb_vQueryResult.GetString(11);
			// Keyed by column 0 only, so a repeated ID leaves the later row.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID with no row.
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
		public int mb_iSkillTypeID;
		public int mb_iSkillLevel;
		public bool mb_bCanLevelUp = true;
		public int mb_iLevelUpNeedLevel;
		public Protocol.ST_Vector3Int_PB mb_vLevelUpCostItem;
		public int mb_iSkillCD;
		public Fix64 mb_fNormalDamageRate = Fix64.Zero;
		public int mb_iSkillMaxCount;
		public string mb_vCollisionFunc = string.Empty;

        public DataEntry()
        {
        }
	}
}
