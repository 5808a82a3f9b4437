/*
 * Stores key-frame events from the protocol by frame ID and replays their actions as the battle
 * reaches each key frame. InputKeyFrame fills the map, and UpdateKeyFrame looks up the event one
 * frame behind the key frame it is given and runs its card-play actions. It returns false when
 * that event has not yet arrived, except in training, replay and tutorial modes. Init must run
 * before use, and Reuse clears all stored events.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyFrameEventManager 
{
    private static KeyFrameEventManager instance = null;

    public static KeyFrameEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new KeyFrameEventManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Event per frame ID; an ID can appear only once, so the last input for it wins.
    /// </summary>
    private Dictionary<long,Protocol.ST_KeyFrameEvent_PB> mb_vKeyFrameEventMap;
    
    public void Init()
    {
        mb_vKeyFrameEventMap = new Dictionary<long, Protocol.ST_KeyFrameEvent_PB>();
    }

    public void Reuse()
    {
        mb_vKeyFrameEventMap.Clear();
    }

	//经过排序后的顺序输入
    public void InputKeyFrame(Protocol.ST_KeyFrameEvent_PB vKeyFrameEvent)
    {
        // A duplicate frame ID is logged and then replaces the stored event.
        if (mb_vKeyFrameEventMap.ContainsKey(vKeyFrameEvent.FrameID))
        {
            ToolKitBaseDebugManager.LogError("Duplicate Key Frame Event " + vKeyFrameEvent.FrameID);

            //替换之前的
            mb_vKeyFrameEventMap[vKeyFrameEvent.FrameID] = vKeyFrameEvent;
            return;
        }

        mb_vKeyFrameEventMap.Add(vKeyFrameEvent.FrameID, vKeyFrameEvent);
    }

    public void CardCostWhenReocverOffline()
    {
        //先找到当前时间的帧
        long lCurKeyFrame = (BattleManager.Instance.Frame / (BattleManager.Instance.KeyFrameStep));
        long lLastKeyFrame = lCurKeyFrame - 1;

        if (mb_vKeyFrameEventMap.ContainsKey(lLastKeyFrame))
        {
            for (int i = 0; i < mb_vKeyFrameEventMap[lLastKeyFrame].ActionList.Count; i++)
            {
                Protocol.ST_KeyFrameAction_PB vAction = mb_vKeyFrameEventMap[lLastKeyFrame].ActionList[i];
                if (vAction.OpType == 0 && (ulong)vAction.UID == ControlCenter.Instance.mb_vPlayer.UID)
                {
                }
            }
        }
    }

    /// <summary>
    /// <para> Update Key Frame Event According To Key Frame </para>
    /// <para> must find in order </para>
    /// </summary>
    /// <returns>
    /// false, just wait for network data
    /// </returns>
    public bool UpdateKeyFrame(long lKeyFrame, bool bNeedRecoverOffline)
    {
        // Key frame 0 sets up the battle: pathing is refreshed and towers are spawned.
        if (lKeyFrame == 0)
        {
            UpdateStartFrame();
            return true;
        }

        //忽略第一帧
        if (lKeyFrame == 1)
        {
            return true;
        }

        //注意第一帧是数据为空帧，因此做特殊处理
        long lEventFrame = lKeyFrame - 1;

        if (mb_vKeyFrameEventMap.ContainsKey(lEventFrame))
        {
            ProcessActionList(mb_vKeyFrameEventMap[lEventFrame].ActionList, bNeedRecoverOffline);
            return true;
        }

        // These modes never wait for network data, so a missing event does not stall them.
        if (BattleManager.Instance.Training
            || BattleManager.Instance.Replay
            || BattleManager.Instance.Tutorial)
        {
            return true;
        }

        // False tells the caller to wait for this event.
        return false;
    }

    //包含指定逻辑帧
    public bool ContainKeyFrame(long lKeyFrame)
    {
        // Takes the event's own frame ID, with none of the minus-one offset used in
        // UpdateKeyFrame.
        return mb_vKeyFrameEventMap.ContainsKey(lKeyFrame);
    }

    private void UpdateStartFrame()
    {
        WorldManager.Instance.RefreshPathing();

        ToolKitBaseSpawnHelper.SpawnTower();
    }

    private void ProcessActionList(List<Protocol.ST_KeyFrameAction_PB> vActionList, bool bNeedRecoverOffline)
    {
        for (int i = 0; i < vActionList.Count; i++)
        {
            Protocol.ST_KeyFrameAction_PB vAction = vActionList[i];

            // Only OpType 0 actions are handled; all others are ignored.
            if (vAction.OpType == 0)//出牌
            {
                ProcessCardOp(vAction, bNeedRecoverOffline);
            }
        }
    }

    private void ProcessCardOp(Protocol.ST_KeyFrameAction_PB vAction, bool bNeedRecoverOffline)
    {
        // Runs for card actions from any player, not just the local one.
        GUIBattleManager.Instance.BattleBottom.ReleaseCard(vAction.CardType);

        ConfigCardType.DataEntry pDataEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(vAction.CardType);
        int iUseFunc = pDataEntry.mb_iUseFunc;
        CardFuncHelper.ProcessFunc(pDataEntry.mb_iType, pDataEntry.mb_fDeployTime, iUseFunc, vAction);

        // In offline recovery, the card is also restored in the battle bottom bar, but only for
        // the local player's own actions.
        if (bNeedRecoverOffline && (ulong)vAction.UID == ControlCenter.Instance.mb_vPlayer.UID)
        {
            GUIBattleManager.Instance.BattleBottom.RecoverOfflineActionCard(pDataEntry.mb_iID);
        }
    }
}
