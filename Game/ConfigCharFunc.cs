/*
 * Caches the "CharFunc" table as DataEntry objects keyed by ID. Init fills them from four columns
 * read by position, and GetEntryPtr and ContainsID query them.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigCharFunc
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public int		mb_iTargetType						= 0;
		public int		mb_iTargetCount						= 0;
		/// <summary>
		/// Holds the raw column text; nothing in this class splits or parses it.
		/// </summary>
		public string 	mb_vPointList						= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigCharFunc ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "CharFunc";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_iTargetType						= vReader.GetInt32(1);;
			vDataEntry.mb_iTargetCount						= vReader.GetInt32(2);
			vDataEntry.mb_vPointList						= vReader.GetString(3);
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID was never loaded, so callers need either a ContainsID check or
		// a null test.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
