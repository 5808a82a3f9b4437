/*
 * Keeps the "ChestInfo" table in memory. Init reads the ID, name, rarity, icon and description
 * from five columns by position and stores one DataEntry per ID.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigChestInfo
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string	mb_vName							= string.Empty;
		public int		mb_iRarity							= 0;
		public string	mb_vIcon							= string.Empty;
		public string	mb_vDesc							= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigChestInfo ()
	{
	}

	public void Init()
	{
		// Emptying the table first means a second Init replaces the earlier load instead of adding
		// to it.
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "ChestInfo";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vName								= vReader.GetString(1);
			vDataEntry.mb_iRarity							= vReader.GetInt32(2);
			vDataEntry.mb_vIcon								= vReader.GetString(3);
			vDataEntry.mb_vDesc								= vReader.GetString(4);
			// When two rows share an ID, only the later one stays in the table.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID is absent, including before Init has run.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
