/*
 * Caches the SkillAudioConfig table by ID. Each entry keeps three audio resource strings plus a
 * volume and a delay, both parsed into Fix64.
 */
using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;

public class ConfigSkillAudioConfig
{
	public Hashtable mb_vDataEntryTable = new Hashtable();

    public ConfigSkillAudioConfig()
    {
    }

	public void Init()
	{
		mb_vDataEntryTable.Clear();
		
		ToolKitBaseDBManager lb_vInst = ToolKitBaseDBManager.Instance;
		
		string lb_vTableName = "SkillAudioConfig";
		SqliteDataReader lb_vQueryResult = lb_vInst.Query(lb_vTableName);
		// If the query returns no rows, nothing is added and every later lookup misses.
		while(lb_vQueryResult.HasRows && lb_vQueryResult.Read())
		{
			DataEntry lb_vDataEntry = new DataEntry();
			lb_vDataEntry.mb_iID = lb_vQueryResult.GetInt32(0);
			lb_vDataEntry.mb_vAudio1 = lb_vQueryResult.GetString(1);
			lb_vDataEntry.mb_vAudio2 = lb_vQueryResult.GetString(2);
			lb_vDataEntry.mb_vAudio3 = lb_vQueryResult.GetString(3);
			// Volume and delay are stored as text and converted with Fix64.Parse, giving
			// fixed-point values instead of floats.
			lb_vDataEntry.mb_fVolume = Fix64.Parse(lb_vQueryResult.GetString(4));
			lb_vDataEntry.mb_fDelay = Fix64.Parse(lb_vQueryResult.GetString(5));
			mb_vDataEntryTable[lb_vDataEntry.mb_iID] = lb_vDataEntry;
		}
		lb_vQueryResult.Close();
	}
	
	public DataEntry GetEntryPtr(int iID)
	{
		// Null for an unknown ID.
		return mb_vDataEntryTable[iID] as DataEntry;
	}
	
	public bool ContainsID(int iID)
	{
		return mb_vDataEntryTable.ContainsKey(iID);
	}
	
	public class DataEntry
	{
		public int mb_iID;
		public string mb_vAudio1 = string.Empty;
		public string mb_vAudio2 = string.Empty;
		public string mb_vAudio3 = string.Empty;
		/// <summary>
		/// Init replaces these Fix64.Zero defaults for every loaded row, so they only show in
		/// entries built outside Init.
		/// </summary>
		public Fix64 mb_fVolume = Fix64.Zero;
		public Fix64 mb_fDelay = Fix64.Zero;

        public DataEntry()
        {
        }
	}
}
