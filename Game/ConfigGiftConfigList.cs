/*
 * Loads the "GiftConfigList" table. Init turns each row into a DataEntry with a name, gift type,
 * description and item text and stores it under its ID. GetEntryPtr fetches an entry and
 * ContainsID checks for one.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigGiftConfigList
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string 	mb_vName							= string.Empty;
		public int		mb_iGiftType						= 0;
		public string 	mb_vDescript						= string.Empty;
		/// <summary>
		/// Holds the raw column text; any item format inside it is left to callers.
		/// </summary>
		public string	mb_vItem							= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigGiftConfigList ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "GiftConfigList";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vName								= vReader.GetString(1);
			vDataEntry.mb_iGiftType							= vReader.GetInt32(2);
			vDataEntry.mb_vDescript							= vReader.GetString(3);
			vDataEntry.mb_vItem								= vReader.GetString(4);
			
			// A later row with the same ID overwrites the earlier one.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID is unknown.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
