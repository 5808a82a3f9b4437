/*
 * Holds the ShopGold rows as DataEntry objects keyed by ID. Init clears the table and refills it
 * from the database, after which the lookups read it.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigShopGold
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigShopGold()
    {
    }

	public void Init()
	{
		// Clearing first means a second Init reflects only the current table contents.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "ShopGold";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			// Five columns are read by ordinal: 0, 3 and 4 as integers and 1 and 2 as text, so the
			// table layout must keep that order.
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vIcon = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_iPrice = lb_vQueryResult.GetInt32(3);
			lb_vDataEntry.mb_iCropper = lb_vQueryResult.GetInt32(4);
			// A duplicate ID replaces the entry read earlier.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null when the ID was not loaded.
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
		public string mb_vIcon = string.Empty;
		public int mb_iPrice;
		public int mb_iCropper;

        public DataEntry()
        {
        }
	}
}
