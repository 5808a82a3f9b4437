/*
 * Loads every row of the TriggerList table into mb_vDataEntryTable as DataEntry objects keyed by
 * their ID, then serves lookups by that ID. Init clears the table first, so it can be called again
 * to reload. Nothing can be looked up until Init has run. Its layout matches the TriggerLevelUp
 * loader apart from the extra columns.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

/*
 * 数值策划配置文件解析工具类，触发器
*/
 
public class ConfigTriggerList
{
	/// <summary>
	/// One table row. The seventeen columns are read strictly by position 0 to 16, so the column
	/// order of the table must match the order of the assignments in Init.
	/// </summary>
	public class  DataEntry
	{
		//唯一标识ID
		public int mb_iID;
		
		//触发器显示名
		public string mb_vName = string.Empty;
		
		//对应原型类名
		public string mb_vProtoType = string.Empty;
		
		//生成特效
		public string mb_vCreateGfx = string.Empty;
		
		//提示特效
		public string mb_vTipGfx = string.Empty;
		
		//出生特效
		public string mb_vLiveGfx = string.Empty;
		
		//销毁特效
		public string mb_vDestroyGfx = string.Empty;
		
		//遮挡过滤方法ID
		public int mb_iFilterFuncID;
		
		//提示特效存活时间
		public Fix64 mb_fTriggerTipTime = Fix64.Zero;
		
		//触发器出生特效播放时间（毫秒 ）
		public Fix64 mb_fTriggerLiveGfxTime = Fix64.Zero;
		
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
		
		//触发器碰撞半径
		public string mb_vTriggerCollision = string.Empty;
		
		//触发特效
		public string mb_vCollisionFunc = string.Empty;
	}
	
	public Hashtable mb_vDataEntryTable = new Hashtable(); // 数据哈希表
	
	public void Init()
	{
		/*清楚哈希表中包含的所有数据*/
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager kEntryData = ToolKitBaseDBManager.Instance;
		string strTableName = "TriggerList";
		SqliteDataReader reader = kEntryData.Query(strTableName);
		// An empty result ends the loop at once, and the table stays empty.
		while(reader.HasRows && reader.Read())
		{
			DataEntry kConfigEntry = new DataEntry();
			kConfigEntry.mb_iID = reader.GetInt32(0);
			kConfigEntry.mb_vName = reader.GetString(1);
			kConfigEntry.mb_vProtoType = reader.GetString(2);
			kConfigEntry.mb_vCreateGfx = reader.GetString(3);
			kConfigEntry.mb_vTipGfx = reader.GetString(4);
			kConfigEntry.mb_vLiveGfx = reader.GetString(5);
			kConfigEntry.mb_vDestroyGfx = reader.GetString(6);
			kConfigEntry.mb_iFilterFuncID = reader.GetInt32(7);
			// The time columns are stored as text and go through Fix64.Parse instead of a numeric
			// getter.
			kConfigEntry.mb_fTriggerTipTime = Fix64.Parse(reader.GetString(8));
			kConfigEntry.mb_fTriggerLiveGfxTime = Fix64.Parse(reader.GetString(9));
			kConfigEntry.mb_fTriggerLifeTime = Fix64.Parse(reader.GetString(10));
			kConfigEntry.mb_fTriggerDestroyGfxTime = Fix64.Parse(reader.GetString(11));
			kConfigEntry.mb_iTriggerCount = reader.GetInt32(12);
			kConfigEntry.mb_fTriggerStepTime = Fix64.Parse(reader.GetString(13));
			kConfigEntry.mb_iOnce = reader.GetInt32(14);
			kConfigEntry.mb_vTriggerCollision = reader.GetString(15);
			kConfigEntry.mb_vCollisionFunc = reader.GetString(16);
			// A repeated ID replaces the earlier entry instead of throwing, so the last row read
			// wins.
			mb_vDataEntryTable[kConfigEntry.mb_iID] = kConfigEntry;
		}
		reader.Close();
	}

	public DataEntry GetEntryPtr(int iID)
	{
		// The Hashtable indexer yields null for an unknown key, so callers get null rather than an
		// exception and should check ContainsID or test the result.
		return mb_vDataEntryTable[iID] as DataEntry;
	}

	public bool ContainsID( int iID )
	{
		// Keys are boxed ints from mb_iID, so an int argument matches them by value.
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
}
