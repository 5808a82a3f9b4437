/*
 * Loads the TranslationList table into entries keyed by text ID. Each entry holds one string per
 * language column, read by position from columns 1 to 4.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigTranslationList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigTranslationList()
    {
    }

	public void Init()
	{
		// Clearing first means reloading drops rows removed from the table.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "TranslationList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			// Each language sits in a fixed column, so adding a language means adding a column, a
			// field and a read here.
			lb_vDataEntry.mb_vChineses = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vVietnam = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_vTraditionalChinese = lb_vQueryResult.GetString(3);
			lb_vDataEntry.mb_vBahasa = lb_vQueryResult.GetString(4);
			// The last row for a repeated ID wins.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID with no row, so callers need a fallback when text is missing.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vChineses = string.Empty;
		public string mb_vVietnam = string.Empty;
		public string mb_vTraditionalChinese = string.Empty;
		public string mb_vBahasa = string.Empty;

        public DataEntry()
        {
        }
	}
}
