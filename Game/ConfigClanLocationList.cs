/*
 * Maps location IDs to the location text in column 1 of the "ClanLocationList" table. Init fills
 * the map and the two lookup methods read it.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigClanLocationList
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string	mb_vLocation						= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigClanLocationList ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "ClanLocationList";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		// An empty result leaves the table empty, and both lookups then report a miss.
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vLocation							= vReader.GetString(1);
			
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an unknown ID.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
