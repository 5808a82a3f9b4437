/*
 * Shows one clan battle record: both sides' info and crowns, and how long ago the fight took
 * place. Init fills the widgets and starts a coroutine that every 10 seconds raises a flag and
 * adds 10 to the elapsed seconds. Update rewrites the time label only when the flag is set, so the
 * text changes about once every ten seconds rather than every frame.
 */
using System.Collections;
using UnityEngine;

public class GUIClanFBResult : GUIBase
{
    [SerializeField]
    public UILabel mb_vMineScore;
    [SerializeField]
    public UILabel mb_vEnemyScore;
    [SerializeField]
    public UILabel mb_vTimestamp;
    [SerializeField]
    public GUIActivityLogItemInfo mb_vMineInfo;
    [SerializeField]
    public GUIActivityLogItemInfo mb_vEnemyInfo;

    private int mb_iRecordID;
    private bool mb_vIsUpdateTime;
    /// <summary>
    /// Seconds elapsed since the fight, not an absolute time.
    /// </summary>
    private int mb_vTimeStamp;
    private IEnumerator mb_vWatchRoutine;

    public void Init(Protocol.ST_Record_PB vRecord)
    {
        mb_vMineInfo.Init(vRecord.MyInfo);
        mb_vEnemyInfo.Init(vRecord.OppInfo);
        mb_iRecordID = vRecord.RecordID;
        mb_vMineScore.text = vRecord.MyCrown.ToString();
        mb_vEnemyScore.text = vRecord.OppCrown.ToString();
        
        RefreshTime(vRecord.FightTime);
    }

    private void RefreshTime(int timeStamp)
    {
        // Elapsed seconds are computed once from the time manager's current seconds; a coroutine
        // left from an earlier Init is stopped first, so only one adds to the count.
        mb_vTimeStamp = ToolKitBaseTimeManager.Instance.GetCurrentSec() - timeStamp;
        if (mb_vWatchRoutine != null)
        {
            StopCoroutine(mb_vWatchRoutine);
        }
        mb_vWatchRoutine = WatchTimeCount();
        StartCoroutine(mb_vWatchRoutine);
    }

    void Update()
    {
        UpdateTimeUI();
    }

    public void UpdateTimeUI()
    {
        if(mb_vIsUpdateTime)
        {
            mb_vTimestamp.text = ToolKitBaseTimeManager.Instance.GetPassTimeDesc(mb_vTimeStamp);
            mb_vIsUpdateTime = false;
        }
    }
    
    IEnumerator WatchTimeCount()
    {
        while (true)
        {
            mb_vIsUpdateTime = true;
            yield return new WaitForSeconds(10);
            mb_vTimeStamp += 10; 
        }
    }
}
