/*
 * Caches the SpellAttribute table by ID. Init copies eight columns per row into a DataEntry and
 * stores it, and the lookup methods only read the result.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSpellAttribute
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSpellAttribute()
    {
    }

	public void Init()
	{
		// Clearing first makes Init repeatable as a full reload.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SpellAttribute";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_iType = lb_vQueryResult.GetInt32(2);
			lb_vDataEntry.mb_iLevel = lb_vQueryResult.GetInt32(3);
			// Column 4 is parsed from text with Fix64.Parse into mb_iSpellTime, a Fix64, while its
			// integer neighbours are read with GetInt32.
			lb_vDataEntry.mb_iSpellTime = Fix64.Parse(lb_vQueryResult.GetString(4));
			lb_vDataEntry.mb_iEffectLevel = lb_vQueryResult.GetInt32(5);
			lb_vDataEntry.mb_iSpellDamage = lb_vQueryResult.GetInt32(6);
			lb_vDataEntry.mb_iSpellTowerDamage = lb_vQueryResult.GetInt32(7);
			// Rows are keyed by ID alone, so type and level are not part of the key and a
			// duplicate ID keeps the later row.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Null for an ID that was not loaded.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vDescript = string.Empty;
		public int mb_iType;
		public int mb_iLevel;
		public Fix64 mb_iSpellTime = Fix64.Zero;
		public int mb_iEffectLevel;
		public int mb_iSpellDamage;
		public int mb_iSpellTowerDamage;

        public DataEntry()
        {
        }
	}
}
