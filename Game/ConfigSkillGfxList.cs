/*
 * Reads the SkillGfxList table into DataEntry objects keyed by effect ID. Each row mixes text,
 * Fix64 values parsed from text, a boolean and two vectors parsed by ToolKitBaseHelper, all read
 * by column position.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSkillGfxList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSkillGfxList()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SkillGfxList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vGfxResName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vDescript = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_fTime = Fix64.Parse(lb_vQueryResult.GetString(3));
			// Column 4 is read with GetBoolean, so the true default on mb_bBind only holds for
			// entries not created by Init.
			lb_vDataEntry.mb_bBind = lb_vQueryResult.GetBoolean(4);
			lb_vDataEntry.mb_vGfxBindNodeName = lb_vQueryResult.GetString(5);
			// Position and rotation arrive as text in columns 6 and 7 and become
			// Protocol.ST_Vector3Int_PB values.
			lb_vDataEntry.mb_vPostion = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(6));
			lb_vDataEntry.mb_vRotation = ToolKitBaseHelper.ParseVectorInt3Parameter(lb_vQueryResult.GetString(7));
			// Scale, like the time in column 3, is parsed from text into Fix64.
			lb_vDataEntry.mb_fScale = Fix64.Parse(lb_vQueryResult.GetString(8));
			// The last row read for a repeated ID is the one kept.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// A missing ID returns null instead of throwing.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vGfxResName = string.Empty;
		public string mb_vDescript = string.Empty;
		public Fix64 mb_fTime = Fix64.Zero;
		public bool mb_bBind = true;
		public string mb_vGfxBindNodeName = string.Empty;
		public Protocol.ST_Vector3Int_PB mb_vPostion;
		public Protocol.ST_Vector3Int_PB mb_vRotation;
		public Fix64 mb_fScale = Fix64.Zero;

        public DataEntry()
        {
        }
	}
}
