/*
 * Loads the "CharAttribute" table into a Hashtable of DataEntry objects keyed by the ID in column
 * 0, and reads the remaining six columns by position into the entry fields. GetEntryPtr and
 * ContainsID find nothing until Init has run; a lookup of a missing ID gives null and false.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigCharAttribute
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string 	mb_vDescript						= string.Empty;
		public int		mb_iType							= 0;
		public int		mb_iLevel							= 0;
		public int		mb_iMaxHP							= 0;
		public int		mb_iNormalDamage					= 0;
		public int		mb_iSummonLevel						= 0;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigCharAttribute ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "CharAttribute";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		// With no rows, HasRows is false and the loop never runs, so the table stays empty.
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vDescript							= vReader.GetString(1);
			vDataEntry.mb_iType								= vReader.GetInt32(2);
			vDataEntry.mb_iLevel							= vReader.GetInt32(3);
			vDataEntry.mb_iMaxHP							= vReader.GetInt32(4);
			vDataEntry.mb_iNormalDamage						= vReader.GetInt32(5);
			vDataEntry.mb_iSummonLevel						= vReader.GetInt32(6);
			// When IDs repeat, the last row read is kept.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
