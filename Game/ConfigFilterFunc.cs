/*
 * Loads the "FilterFunc" table into DataEntry objects keyed by ID, with five boolean columns and
 * four string columns read by position in Init. This class applies no filtering; it only stores
 * the values and returns them by ID.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigFilterFunc
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string	mb_vDescript						= string.Empty;
		/// <summary>
		/// These true defaults last only for an entry built outside Init. Init overwrites each one
		/// from columns 2 to 6 with GetBoolean.
		/// </summary>
		public bool		mb_bExcludeFriend					= true;
		public bool		mb_bExcludeNonFriend				= true;
		public bool		mb_bExcludeSelf						= true;
		public bool		mb_bOnlySelf						= true;
		public bool		mb_bExcludeBorn						= true;
		/// <summary>
		/// The four exclude fields keep the raw text of columns 7 to 10, and any splitting is left
		/// to the code that reads the entry.
		/// </summary>
		public string	mb_vExcludeType						= string.Empty;
		public string	mb_vExcludeNonType					= string.Empty;
		public string	mb_vExcludeCharType					= string.Empty;
		public string	mb_vExcludeNonCharType				= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigFilterFunc ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "FilterFunc";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vDescript							= vReader.GetString(1);
			vDataEntry.mb_bExcludeFriend					= vReader.GetBoolean(2);
			vDataEntry.mb_bExcludeNonFriend					= vReader.GetBoolean(3);
			vDataEntry.mb_bExcludeSelf						= vReader.GetBoolean(4);
			vDataEntry.mb_bOnlySelf							= vReader.GetBoolean(5);
			vDataEntry.mb_bExcludeBorn						= vReader.GetBoolean(6);
			vDataEntry.mb_vExcludeType						= vReader.GetString(7);;
			vDataEntry.mb_vExcludeNonType					= vReader.GetString(8);
			vDataEntry.mb_vExcludeCharType					= vReader.GetString(9);;
			vDataEntry.mb_vExcludeNonCharType				= vReader.GetString(10);
			// For a given ID, the last row wins.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID is not loaded.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
