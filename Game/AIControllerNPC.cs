/*
 * Rechecks and, when needed, replaces an NPC's current enemy on each update. A remembered target
 * is dropped if it no longer exists, fails the status check or is outside the guard radius, and
 * only then is a new guard target searched for. Per-object values such as the segment index and
 * the pick time are read from the state controller's runtime parameters rather than from fields.
 */
using UnityEngine;
using System;

public class AIControllerNPC : AIControllerAONormal
{
    public AIControllerNPC()
    { 

    }

    public override void UpdateData(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {
        Fix64 fCurrentFrameTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        
        Fix64 fCurrentStateActiveTime = vControledActiveObjectStateController.GetRunTimeParameter("AI-ActiveTime");
        bool bFirstIn = (fCurrentStateActiveTime > Fix64.MinValue);
        
        // The segment index is stored as a Fix64 runtime parameter and truncated to int here.
        int iCurrentSegment = (int)vControledActiveObjectStateController.GetRunTimeParameter("AI-Segment");
        
        // An index past the configured segments logs an error and returns before any target
        // change.
        if (iCurrentSegment >= mb_vAISegementDataList.Count)
        {
            ToolKitBaseDebugManager.LogError("AI have error segment " + vControledActiveObject.mb_iCharType);
            return;
        }
        AISegmentData vCurrentSegementData = mb_vAISegementDataList[iCurrentSegment];

        uint uiCurrentEnemyID = vControledActiveObject.CurrentEnemyCharID;
        if (uiCurrentEnemyID != GameControllerHelper.INVALID_ACTOR_ID)
        {
            ActiveObjectBase vCurrentEnemy = GameControllerHelper.FindActiveObject(uiCurrentEnemyID);
            if (vCurrentEnemy != null)
            {
                bool bValid = GameControllerHelper.CheckTargetStatusValid(vControledActiveObject, vCurrentEnemy);
                if (!bValid)
                {
                    uiCurrentEnemyID = GameControllerHelper.INVALID_ACTOR_ID;
                }
                else
                {
                    bValid = CheckEnemyGuardRadiusValid(vCurrentEnemy, vControledActiveObject);
                    if (!bValid)
                    {
                        uiCurrentEnemyID = GameControllerHelper.INVALID_ACTOR_ID;
                    }
                }        
            }
            else
            {
                uiCurrentEnemyID = GameControllerHelper.INVALID_ACTOR_ID;
            }
        }

        if (uiCurrentEnemyID == GameControllerHelper.INVALID_ACTOR_ID)
        {
            uiCurrentEnemyID = FindNPCGuardTarget(vControledActiveObject);
            if (uiCurrentEnemyID != GameControllerHelper.INVALID_ACTOR_ID)
            {
                // The pick time is stamped only when a fresh target is found, not when the old one
                // is kept.
                vControledActiveObjectStateController.SetRunTimeParameter("AI-PickTargetTime", fCurrentFrameTime);
            }            
        }

        // Written back on every path past the segment check, so a dropped target with no
        // replacement leaves the enemy as INVALID_ACTOR_ID.
        vControledActiveObject.CurrentEnemyCharID = uiCurrentEnemyID;
    }
}
