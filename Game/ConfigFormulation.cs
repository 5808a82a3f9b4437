/*
 * Caches the "Formulation" table by ID. Init reads the description, the parameter text, the round
 * type and a min/max pair from columns 1 to 5. The class only stores these values and evaluates no
 * formula.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigFormulation
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string	mb_vDescription						= string.Empty;
		public string	mb_vParameter						= string.Empty;
		public int		mb_iRoundType						= 0;
		public int		mb_iMin								= 0;
		public int		mb_iMax								= 0;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigFormulation ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "Formulation";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vDescription						= vReader.GetString(1);
			// Kept as the raw text of column 2.
			vDataEntry.mb_vParameter						= vReader.GetString(2);
			vDataEntry.mb_iRoundType						= vReader.GetInt32(3);;
			vDataEntry.mb_iMin								= vReader.GetInt32(4);
			vDataEntry.mb_iMax								= vReader.GetInt32(5);
			// A repeated ID replaces the earlier entry.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID that Init did not load.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
