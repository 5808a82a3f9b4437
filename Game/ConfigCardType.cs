/*
 * Loads the "CardType" table from the database into memory when Init runs, turning each row into a
 * DataEntry keyed by its integer ID, and answers lookups by ID afterwards. Init reads the columns
 * by position, so the column order of the table decides which field each value fills. Before Init,
 * or after it finds no rows, the table is empty: GetEntryPtr returns null and ContainsID returns
 * false.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigCardType
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string 	mb_vName							= string.Empty;
		public string 	mb_vDescript						= string.Empty;
		public string 	mb_vIcon							= string.Empty;
		public string 	mb_vIconInfo							= string.Empty;
		public int		mb_iType							= 0;
		public bool		mb_bShow							= true;
		public int		mb_iShowType						= 0;
		public int		mb_iCost							= 0;
		public int		mb_iDeploySize						= 0;
		/// <summary>
		/// Fix64 fields are filled by running Fix64.Parse on text columns, not by a numeric read.
		/// </summary>
		public Fix64	mb_fDeployTime						= Fix64.Zero;
		public Fix64	mb_fDeployHeight					= Fix64.Zero;
		public int		mb_iRarity							= 0;
		public string 	mb_vDeployPic							= string.Empty;
		public int		mb_iDeployHeight					= 0;
		public string 	mb_vDeployGfx							= string.Empty;
		public int		mb_iUseFunc						= 0;
	}
	
	/// <summary>
	/// Keys are boxed int IDs and the values are stored as object, which GetEntryPtr casts back to
	/// DataEntry.
	/// </summary>
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigCardType ()
	{
	}

	public void Init()
	{
		// Clearing first lets a second Init rebuild the table without keeping entries from the
		// earlier load.
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		
		string tbl = "CardType";
		
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vName								= vReader.GetString(1);
			vDataEntry.mb_vDescript							= vReader.GetString(2);
			vDataEntry.mb_vIcon								= vReader.GetString(3);
			vDataEntry.mb_vIconInfo							= vReader.GetString(4);
			vDataEntry.mb_iType								= vReader.GetInt32(5);
			vDataEntry.mb_bShow								= vReader.GetBoolean(6);
			vDataEntry.mb_iShowType							= vReader.GetInt32(7);
			vDataEntry.mb_iCost								= vReader.GetInt32(8);
			vDataEntry.mb_iDeploySize						= vReader.GetInt32(9);
			vDataEntry.mb_fDeployTime						= Fix64.Parse(vReader.GetString(10));
			vDataEntry.mb_fDeployHeight						= Fix64.Parse(vReader.GetString(11));
			vDataEntry.mb_iRarity							= vReader.GetInt32(12);
			vDataEntry.mb_vDeployPic						= vReader.GetString(13);
			vDataEntry.mb_iDeployHeight						= vReader.GetInt32(14);
			vDataEntry.mb_vDeployGfx						= vReader.GetString(15);
			vDataEntry.mb_iUseFunc						= vReader.GetInt32(16);
			
			// A later row with the same ID replaces the earlier one.
			mb_vDataEntryTable[vDataEntry.mb_iID]			= vDataEntry;
		}
		vReader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// Returns null for an unknown ID, because the Hashtable indexer yields null and the as
		// cast passes it through.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
}
