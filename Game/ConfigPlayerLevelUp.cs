/*
 * Loads the "PlayerLevelUp" table into entries keyed by ID. The four attack range and rate values
 * are read with GetFloat into float fields, not parsed into Fix64. The experience value is an int
 * read with GetInt32.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigPlayerLevelUp
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string 	mb_vDescript							= string.Empty;
		/// <summary>
		/// These defaults last only until Init, which overwrites the flag from column 2 through
		/// GetBoolean.
		/// </summary>
		public bool		mb_bCanLevelUp							= true;
		public int		mb_lLevelUpNeedEXP							= 0;
		public int		mb_iDefendLevel							= 0;
		public float	mb_fEmperorAttackRange							= 0;
		public float	mb_fEmperorAttackRate							= 0;
		public float	mb_fPrincessAttackRange							= 0;
		public float	mb_fPrincessAttackRate							= 0;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigPlayerLevelUp ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "PlayerLevelUp";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vDescript							= vReader.GetString(1);
			vDataEntry.mb_bCanLevelUp						= vReader.GetBoolean(2);
			vDataEntry.mb_lLevelUpNeedEXP					= vReader.GetInt32(3);
			vDataEntry.mb_iDefendLevel						= vReader.GetInt32(4);
			// Columns 5 to 8 are read as floats in this order: emperor range, emperor rate,
			// princess range, princess rate.
			vDataEntry.mb_fEmperorAttackRange				= vReader.GetFloat(5);
			vDataEntry.mb_fEmperorAttackRate				= vReader.GetFloat(6);
			vDataEntry.mb_fPrincessAttackRange				= vReader.GetFloat(7);
			vDataEntry.mb_fPrincessAttackRate				= vReader.GetFloat(8);
			
			// A repeated ID keeps the last row.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID is missing.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
