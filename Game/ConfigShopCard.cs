/*
 * Caches the ShopCard table as DataEntry objects keyed by card ID. Init fills the cache once, and
 * GetEntryPtr and ContainsID read it afterwards.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigShopCard
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigShopCard()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "ShopCard";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		// HasRows is false for an empty result, so the loop is skipped and the map stays empty
		// after the Clear.
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			// Columns 0 to 5 are read by position, so reordering the table's columns would put
			// values into the wrong fields.
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_iRarity = lb_vQueryResult.GetInt32(2);
			lb_vDataEntry.mb_iInitPrice = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_iMultiple = lb_vQueryResult.GetInt32(4);
			lb_vDataEntry.mb_iCount = lb_vQueryResult.GetInt32(5);
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// A missing ID gives null rather than an exception, so callers test the result or call
		// ContainsID first.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vDescript = string.Empty;
		public int mb_iRarity;
		public int mb_iInitPrice;
		public int mb_iMultiple;
		public int mb_iCount;

        public DataEntry()
        {
        }
	}
}
