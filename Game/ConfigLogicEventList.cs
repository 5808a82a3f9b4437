/*
 * Loads the "LogicEventList" table into DataEntry objects keyed by ID, reading seven columns by
 * position. The description is in column 1, ahead of the char type and the event type, which is
 * not the order the fields are declared in.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigLogicEventList
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public int		mb_iCharType						= 0;
		public int		mb_iEventType						= 0;
		public string 	mb_vDescription						= string.Empty;
		/// <summary>
		/// Despite its prefix, this field is a string, filled from the text of column 4.
		/// </summary>
		public string 	mb_iEventPara							= string.Empty;
		public string	mb_vHitCollision					= string.Empty;
		public string	mb_vCollisionFunc					= string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigLogicEventList ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "LogicEventList";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vDescription						= vReader.GetString(1);
			vDataEntry.mb_iCharType							= vReader.GetInt32(2);
			vDataEntry.mb_iEventType						= vReader.GetInt32(3);
			vDataEntry.mb_iEventPara						= vReader.GetString(4);
			vDataEntry.mb_vHitCollision						= vReader.GetString(5);
			// The hit collision and collision func fields keep the raw column text.
			vDataEntry.mb_vCollisionFunc					= vReader.GetString(6);
			
			// A later duplicate ID overwrites the earlier entry.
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
