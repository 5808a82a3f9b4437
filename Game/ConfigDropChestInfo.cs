/*
 * Maps each ID in the "DropChestInfo" table to the integer type in column 1. Init loads the map
 * and the lookups query it by ID; each row supplies only two columns.
 */
using UnityEngine;
using System.Collections;

public class ConfigDropChestInfo
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public int		mb_iType							= 0;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigDropChestInfo ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "DropChestInfo";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_iType								= vReader.GetInt32(1);
			
			// A duplicate ID overwrites the earlier entry.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null on a miss.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
