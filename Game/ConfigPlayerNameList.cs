/*
 * Loads the "PlayerNameList" table, in which each row holds six name parts: a first, middle and
 * last part, each in a male and a female form. Init stores one DataEntry per ID. The class does
 * not put names together; it only returns rows by ID.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigPlayerNameList
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string	mb_vFirstMaleName					= string.Empty;
		public string	mb_vFirstFemaleName					= string.Empty;
		public string	mb_vMiddleMaleName					= string.Empty;
		public string	mb_vMiddleFemaleName				= string.Empty;
		public string	mb_vLastMaleName					= string.Empty;
		public string	mb_vLastFemaleName					= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigPlayerNameList ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "PlayerNameList";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			// Columns 1 to 6 alternate male then female for the first, middle and last parts.
			vDataEntry.mb_vFirstMaleName					= vReader.GetString(1);
			vDataEntry.mb_vFirstFemaleName					= vReader.GetString(2);
			vDataEntry.mb_vMiddleMaleName					= vReader.GetString(3);;
			vDataEntry.mb_vMiddleFemaleName					= vReader.GetString(4);
			vDataEntry.mb_vLastMaleName						= vReader.GetString(5);;
			vDataEntry.mb_vLastFemaleName					= vReader.GetString(6);
			// A duplicate ID replaces the earlier row.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an ID that is not loaded.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
