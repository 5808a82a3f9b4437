/*
 * Loads the SkillList table into DataEntry objects keyed by skill ID and serves lookups from them.
 * Sixteen columns are copied by position, and only the skill length is converted, from text to
 * Fix64. The hit point list, the four hit collision strings and the collision function name stay
 * as raw text.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSkillList
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSkillList()
    {
    }

	public void Init()
	{
		// Clearing first means calling Init again reloads the table rather than merging into old
		// data.
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SkillList";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		// An empty result leaves the table empty, so GetEntryPtr then returns null for every ID.
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			// Columns 0 to 15 are read in fixed order, so inserting or moving a column in the
			// table shifts every later field.
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vName = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vProtoType = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_vDescription = lb_vQueryResult.GetString(3);
			lb_vDataEntry.mb_vAnimationName = lb_vQueryResult.GetString(4);
			lb_vDataEntry.mb_iTargetType = lb_vQueryResult.GetInt32(5);
			lb_vDataEntry.mb_iMaxDistance = lb_vQueryResult.GetInt32(6);
			lb_vDataEntry.mb_iMinDistance = lb_vQueryResult.GetInt32(7);
			lb_vDataEntry.mb_iSkillMaxCount = lb_vQueryResult.GetInt32(8);
			// Column 9 holds the skill length as text, parsed to Fix64.
			lb_vDataEntry.mb_fSkillLength = Fix64.Parse(lb_vQueryResult.GetString(9));
			// These five strings are stored exactly as read, and this class does not split or
			// parse them.
			lb_vDataEntry.mb_vHitPointList = lb_vQueryResult.GetString(10);
			lb_vDataEntry.mb_vHitCollision1 = lb_vQueryResult.GetString(11);
			lb_vDataEntry.mb_vHitCollision2 = lb_vQueryResult.GetString(12);
			lb_vDataEntry.mb_vHitCollision3 = lb_vQueryResult.GetString(13);
			lb_vDataEntry.mb_vHitCollision4 = lb_vQueryResult.GetString(14);
			lb_vDataEntry.mb_vCollisionFunc = lb_vQueryResult.GetString(15);
			// A repeated ID overwrites the earlier row.
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// The Hashtable indexer yields null for a missing key, and the as cast passes that
		// through.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		// Lets callers check for an ID before fetching it.
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vName = string.Empty;
		public string mb_vProtoType = string.Empty;
		public string mb_vDescription = string.Empty;
		public string mb_vAnimationName = string.Empty;
		public int mb_iTargetType;
		public int mb_iMaxDistance;
		public int mb_iMinDistance;
		public int mb_iSkillMaxCount;
		public Fix64 mb_fSkillLength = Fix64.Zero;
		public string mb_vHitPointList = string.Empty;
		public string mb_vHitCollision1 = string.Empty;
		public string mb_vHitCollision2 = string.Empty;
		public string mb_vHitCollision3 = string.Empty;
		public string mb_vHitCollision4 = string.Empty;
		public string mb_vCollisionFunc = string.Empty;

        public DataEntry()
        {
        }
	}
}
