/*
 * Loads every row of the TriggerLevelUp table into mb_vDataEntryTable as DataEntry objects keyed
 * by their ID, then answers lookups by that ID. Init clears the table before reading, so calling
 * it again reloads from scratch, and GetEntryPtr or ContainsID find nothing until it has run.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

/*
 * 数值策划配置文件解析工具类，触发器受击表
*/
 
public class ConfigTriggerLevelUp
{
	/// <summary>
	/// One table row; columns are read by position 0 to 9 in field order, and the Fix64 fields are
	/// parsed from text columns.
	/// </summary>
	public class  DataEntry
	{
		//唯一标识ID
		public int mb_iID;
		
		//关联的配置表ID
		public int mb_iTriggerID;

		//等级
		public int mb_iLevel;
		
		//生成特效
		public string mb_vCreateGfx = string.Empty;
		
		//触发器存活时间（毫秒）
		public Fix64 mb_fTriggerLifeTime = Fix64.Zero;
		
		//销毁特效前停溜时间
		public Fix64 mb_fTriggerDestroyGfxTime = Fix64.Zero;
		
		//触发器在存活时间内遍历次数
		public int mb_iTriggerCount;
		
		//遍历时间间隔
		public Fix64 mb_fTriggerStepTime = Fix64.Zero;
		
		//是否只执行一次
		public int mb_iOnce;
		
		//触发特效
		public string mb_vCollisionFunc = string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable(); // 数据哈希表
	
	public void Init()
	{
		/*清楚哈希表中包含的所有数据*/
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager kEntryData = ToolKitBaseDBManager.Instance;
		string strTableName = "TriggerLevelUp";
		SqliteDataReader reader = kEntryData.Query(strTableName);
		// HasRows stops the loop at once on an empty result, leaving the table empty.
		while(reader.HasRows && reader.Read())
		{
			DataEntry kConfigEntry = new DataEntry();
			kConfigEntry.mb_iID = reader.GetInt32(0);
			kConfigEntry.mb_iTriggerID = reader.GetInt32(1);
			kConfigEntry.mb_iLevel = reader.GetInt32(2);
			kConfigEntry.mb_vCreateGfx = reader.GetString(3);
			kConfigEntry.mb_fTriggerLifeTime = Fix64.Parse(reader.GetString(4));
			kConfigEntry.mb_fTriggerDestroyGfxTime = Fix64.Parse(reader.GetString(5));
			kConfigEntry.mb_iTriggerCount = reader.GetInt32(6);
			kConfigEntry.mb_fTriggerStepTime = Fix64.Parse(reader.GetString(7));
			kConfigEntry.mb_iOnce = reader.GetInt32(8);
			kConfigEntry.mb_vCollisionFunc = reader.GetString(9);
			// Indexer assignment instead of Add, so a repeated ID overwrites the earlier row
			// rather than throwing.
			mb_vDataEntryTable[kConfigEntry.mb_iID] = kConfigEntry;
		}
		reader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// A missing ID gives null, because the Hashtable indexer returns null and the as cast
		// passes it through.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID( int iID )
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
}
