/*
 * Loads the SystemConfig table into entries keyed by ID. Each entry holds a parameter string and a
 * description, both left as text.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSystemConfig
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSystemConfig()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SystemConfig";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			// The parameter stays a string, so any numeric use needs a conversion by the reader.
			lb_vDataEntry.mb_vParameter = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vDescription = lb_vQueryResult.GetString(2);
			// A repeated ID keeps only the later row.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Null when the ID is absent.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vParameter = string.Empty;
		public string mb_vDescription = string.Empty;

        public DataEntry()
        {
        }
	}
}
