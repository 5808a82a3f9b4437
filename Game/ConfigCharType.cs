/*
 * Builds an in-memory lookup of the "CharType" table. Init clears the Hashtable, reads the 28
 * columns of each row by position into a new DataEntry and stores it under the row's ID. The read
 * order in Init differs from the order the fields are declared in, so a column's position, not
 * where its field sits in DataEntry, decides which field it fills. GetEntryPtr and ContainsID see
 * only what the last Init call loaded.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ConfigCharType
{
	public class DataEntry
	{
		public int		mb_iID								= 0;
		public string 	mb_vName							= string.Empty;
		public string 	mb_vDescript						= string.Empty;
		public string 	mb_vResNameFriend					= string.Empty;
		public string 	mb_vResNameEnemy					= string.Empty;
		public int		mb_iActiveObjectType				= 0;
		public int		mb_iShapeRadius						= 0;
		public int		mb_iBuildingSize					= 0;

		public int		mb_iBloodType						= 0;
		public int		mb_iShapeHeight						= 0;
		/// <summary>
		/// Each Fix64 field is filled by running Fix64.Parse on the column's text, so these columns
		/// hold numbers written as strings.
		/// </summary>
		public Fix64	mb_fShapeWeight						= Fix64.Zero;
		public Fix64	mb_fShapeScale						= Fix64.Zero;
		public int		mb_iInitHeight						= 0;
		public int		mb_iShadowLevel						= 0;
		public Fix64	mb_fRotSpeed						= Fix64.Zero;
		public int		mb_iMoveSpeed						= 0;
		/// <summary>
		/// Stored as the unparsed column text.
		/// </summary>
		public string	mb_vSkillTypeIDList					= string.Empty;
		public Fix64	mb_fBeAttackFlashInterval			= Fix64.Zero;
		public Fix64	mb_fBeAttackInterval				= Fix64.Zero;
		
		public int		mb_iGfxScale						= 0;
		public int		mb_iSpecDeathRate					= 0;
		public string	mb_vSpecDeathGfx					= string.Empty;
		public string	mb_vSpecDeathAudio					= string.Empty;
		public string	mb_vGfxBindType						= string.Empty;
		public string	mb_vWorkArea						= string.Empty;
		public int		mb_iAIFuncID						= 0;
		
		public Fix64	mb_fMaxHP_Rate						= Fix64.Zero;
		public Fix64	mb_fDamage_Rate						= Fix64.Zero;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable();

	public ConfigCharType ()
	{
	}

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		ToolKitBaseDBManager vDBManager = ToolKitBaseDBManager.Instance;
		string tbl = "CharType";
		Mono.Data.Sqlite.SqliteDataReader vReader = vDBManager.Query(tbl);
		while ( vReader.HasRows && vReader.Read() )
		{
			DataEntry vDataEntry							= new DataEntry();
			vDataEntry.mb_iID								= vReader.GetInt32(0);
			vDataEntry.mb_vName								= vReader.GetString(1);
			vDataEntry.mb_vDescript							= vReader.GetString(2);
			vDataEntry.mb_vResNameFriend					= vReader.GetString(3);
			vDataEntry.mb_vResNameEnemy						= vReader.GetString(4);
			vDataEntry.mb_iActiveObjectType					= vReader.GetInt32(5);
			vDataEntry.mb_iShapeRadius						= vReader.GetInt32(6);
			vDataEntry.mb_iBuildingSize						= vReader.GetInt32(7);
			// Column 8 fills mb_vGfxBindType, which is declared much lower. Columns 8 to 12 carry
			// these display fields before the shape fields that start at column 13.
			vDataEntry.mb_vGfxBindType						= vReader.GetString(8);
			vDataEntry.mb_iGfxScale							= vReader.GetInt32(9);
			vDataEntry.mb_iSpecDeathRate					= vReader.GetInt32(10);
			vDataEntry.mb_vSpecDeathGfx						= vReader.GetString(11);
			vDataEntry.mb_vSpecDeathAudio					= vReader.GetString(12);
			vDataEntry.mb_iBloodType						= vReader.GetInt32(13);
			vDataEntry.mb_iShapeHeight						= vReader.GetInt32(14);
			vDataEntry.mb_fShapeWeight						= Fix64.Parse(vReader.GetString(15));
			vDataEntry.mb_fShapeScale						= Fix64.Parse(vReader.GetString(16));
			vDataEntry.mb_iInitHeight						= vReader.GetInt32(17);
			vDataEntry.mb_iShadowLevel						= vReader.GetInt32(18);
			vDataEntry.mb_fRotSpeed							= Fix64.Parse(vReader.GetString(19));
			vDataEntry.mb_iMoveSpeed						= vReader.GetInt32(20);
			vDataEntry.mb_vSkillTypeIDList					= vReader.GetString(21);
			vDataEntry.mb_fBeAttackFlashInterval			= Fix64.Parse(vReader.GetString(22));
			vDataEntry.mb_fBeAttackInterval					= Fix64.Parse(vReader.GetString(23));
			// Column 24 fills the work area and column 25 the AI function ID, and the two rate
			// columns end the row.
			vDataEntry.mb_vWorkArea							= vReader.GetString(24);
			vDataEntry.mb_iAIFuncID							= vReader.GetInt32(25);
			vDataEntry.mb_fMaxHP_Rate						= Fix64.Parse(vReader.GetString(26));
			vDataEntry.mb_fDamage_Rate						= Fix64.Parse(vReader.GetString(27));
			// A repeated ID overwrites the entry from the earlier row.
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
