/*
 * Reads the ShopDiamond table into a Hashtable of DataEntry rows keyed by ID. Init rebuilds the
 * table from scratch on each call, and the two lookup methods only read from it.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigShopDiamond
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigShopDiamond()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "ShopDiamond";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_iChannelID = lb_vQueryResult.GetInt32(1);
			lb_vDataEntry.mb_iIndex = lb_vQueryResult.GetInt32(2);
			lb_vDataEntry.mb_vChannelName = lb_vQueryResult.GetString(3);
			lb_vDataEntry.mb_vProductID = lb_vQueryResult.GetString(4);
			lb_vDataEntry.mb_vIcon = lb_vQueryResult.GetString(5);
			lb_vDataEntry.mb_vTitle = lb_vQueryResult.GetString(6);
			lb_vDataEntry.mb_vPrice = lb_vQueryResult.GetString(7);
			// Column 8 is read as an integer into mb_vBuyPrice, while column 7 stays as the text
			// mb_vPrice, so the two price columns need different storage types.
			lb_vDataEntry.mb_vBuyPrice = lb_vQueryResult.GetInt32(8);
			lb_vDataEntry.mb_iRecharge = lb_vQueryResult.GetInt32(9);
			// Rows are keyed by column 0 alone. Two rows with the same ID but a different
			// mb_iChannelID therefore leave only the one read later.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		// The reader is closed only after every row has been copied into DataEntry objects, which
		// keep no link to it.
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Yields null for an unknown ID through the Hashtable indexer and the as cast.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public int mb_iChannelID;
		public int mb_iIndex;
		public string mb_vChannelName = string.Empty;
		public string mb_vProductID = string.Empty;
		public string mb_vIcon = string.Empty;
		public string mb_vTitle = string.Empty;
		public string mb_vPrice = string.Empty;
		public int mb_vBuyPrice;
		public int mb_iRecharge;

        public DataEntry()
        {
        }
	}
}
