/*
 * Loads the "ChestDetail" table into DataEntry objects keyed by ID when Init runs. Most columns
 * are read directly as integers or strings. The two price columns are text that
 * ToolKitBaseHelper.ParseVectorInt3Parameter turns into Protocol.ST_Vector3Int_PB values. Lookups
 * by ID go through GetEntryPtr and ContainsID.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using Protocol;

public class ConfigChestDetail
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public int		mb_iChestType						= 0;
		public int		mb_iLevel							= 0;
		public int		mb_iOpenTime							= 0;
		/// <summary>
		/// Stays null until Init fills it from the parsed price text.
		/// </summary>
		public Protocol.ST_Vector3Int_PB	mb_vBuyPrice		= null;
		public Protocol.ST_Vector3Int_PB	mb_vAccPrice		= null;
		public int		mb_iMinCopper							= 0;
		public int		mb_iMaxCopper							= 0;
		/// <summary>
		/// Both diamond fields hold the raw column text; this class does not parse them.
		/// </summary>
		public string	mb_vDiamond								= string.Empty;
		public string	mb_vDiamondRate								= string.Empty;
		public int		mb_iCardCount								= 0;
		public int		mb_iCardTypeCount								= 0;
		public int		mb_iMaxRare								= 0;
		public int		mb_iMaxEpic								= 0;
		public int		mb_iRareRate								= 0;
		public int		mb_iEpicRate								= 0;
		public int		mb_iBonusCard								= 0;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigChestDetail ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "ChestDetail";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_iChestType						= vReader.GetInt32(1);
			vDataEntry.mb_iLevel							= vReader.GetInt32(2);
			vDataEntry.mb_iOpenTime							= vReader.GetInt32(3);
			
			// Columns 4 and 5 hold the price text, and the helper's result is stored as it is
			// returned.
			vDataEntry.mb_vBuyPrice				= ToolKitBaseHelper.ParseVectorInt3Parameter(vReader.GetString(4));
			vDataEntry.mb_vAccPrice				= ToolKitBaseHelper.ParseVectorInt3Parameter(vReader.GetString(5));
			
			vDataEntry.mb_iMinCopper						= vReader.GetInt32(6);
			vDataEntry.mb_iMaxCopper						= vReader.GetInt32(7);
			vDataEntry.mb_vDiamond							= vReader.GetString(8);
			vDataEntry.mb_vDiamondRate						= vReader.GetString(9);
			vDataEntry.mb_iCardCount						= vReader.GetInt32(10);
			vDataEntry.mb_iCardTypeCount						= vReader.GetInt32(11);
			vDataEntry.mb_iMaxRare							= vReader.GetInt32(12);
			vDataEntry.mb_iMaxEpic							= vReader.GetInt32(13);
			vDataEntry.mb_iRareRate							= vReader.GetInt32(14);
			vDataEntry.mb_iEpicRate							= vReader.GetInt32(15);
			vDataEntry.mb_iBonusCard						= vReader.GetInt32(16);
			// A later row with a repeated ID replaces the earlier one.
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
