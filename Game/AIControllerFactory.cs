/*
 * Keeps one AI controller per configured AI id. Init walks the configured AI list, builds an
 * AIControllerNPC from each entry and stores it by id. FindAIController hands back that same
 * shared instance for every caller, or null for an id never loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIControllerFactory
{
    protected Dictionary<int, AIControllerBase> mb_vDataEntries;

    public AIControllerFactory()
    { }

    private static AIControllerFactory instance = null;
    public static AIControllerFactory Instance 
    {
        get 
        {
            if (instance==null)
            {
                instance = new AIControllerFactory();
            }
            return instance; 
        }   
    }

    /// <summary>
    /// Must run before FindAIController, which reads the dictionary created only here; running it
    /// again discards and rebuilds every controller.
    /// </summary>
    public void Init()
    {
        mb_vDataEntries = new Dictionary<int, AIControllerBase>();

        ConfigAIList vAIList = ToolKitBaseDBManager.Instance.ConfigInfoAIList;
        foreach (System.Collections.DictionaryEntry vEntry in vAIList.mb_vDataEntryTable)
        {
            int iAIID = (int)vEntry.Key;

            ConfigAIList.DataEntry vAIData = vEntry.Value as ConfigAIList.DataEntry;

            AIControllerNPC vNewAI = new AIControllerNPC();
            vNewAI.InitFromLogicData(vAIData);

            mb_vDataEntries.Add(iAIID, vNewAI);
        }
    }

    public AIControllerBase FindAIController(int iAIID)
    {
        if (!mb_vDataEntries.ContainsKey(iAIID))
        {
            return null;
        }
        return mb_vDataEntries[iAIID];
    }
}
