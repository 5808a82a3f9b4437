/*
 * Keeps a Fix64 process clock for game logic and manages temporary changes to Unity's
 * Time.timeScale. UpdateLogic must run each step: it recomputes the clock and, once the clock
 * passes a registered end time, restores scale 1 and runs the stored callback once. The scale
 * methods only set that end time. Also gives wall-clock readings and a relative-time label.
 */
using System;
using UnityEngine;

/*
 * 根据TimeScale为了和游戏加减乘除顺畅，这里返回的是Fix64类型
 * */
[ExecuteInEditMode]
public class ToolKitBaseTimeManager : MonoBehaviour
{


    static ToolKitBaseTimeManager instance;
    public static ToolKitBaseTimeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<ToolKitBaseTimeManager>();
            }

            return instance;
        }
    }

    Fix64 mb_fProcessTime;

    //临时设置时间比例
    Fix64 mb_fControlScaleEndTime = Fix64.Zero;
    EventDelegate mb_vSlowFinish;

    public readonly int MIN_SEC = 60;
    public readonly int HOUR_SEC = 3600;
    public readonly int DAY_SEC = 24 * 3600;
    public readonly int TEN_DAY_SEC = 10 * 24 * 3600;


    public void UpdateLogic()
    {
        if (!Application.isPlaying)
        {
            mb_fProcessTime = (Fix64)Time.realtimeSinceStartup;
     
        }
        else
        {
            long tick = BattleManager.Instance.Frame;
            // Example: frame 300 with a fixedDeltaTime of 0.02 gives 6.0 seconds.
            mb_fProcessTime = (Fix64)tick * (Fix64)Time.fixedDeltaTime;
        }

        // Zero means no change is pending; the strict comparison means the clock must move past
        // the end time, not just reach it.
        if (mb_fControlScaleEndTime != Fix64.Zero && mb_fProcessTime > mb_fControlScaleEndTime)
        {
            mb_fControlScaleEndTime = Fix64.Zero;
            Time.timeScale = 1.0f;
           

            if (null != mb_vSlowFinish)
            {
                mb_vSlowFinish.Execute();
                mb_vSlowFinish = null;
            }
        }
    }

    public Fix64 GetProcessTimeFix64()
    {
        return mb_fProcessTime;
    }

    public float GetProcessTimeFloat()
    {
		return (float)mb_fProcessTime;
    }

    public float GetSystemTime()
    {
        if (!Application.isPlaying)
        {
            return Time.realtimeSinceStartup;
        }
        else
        {
            return Time.time;
        }
    }

    public void PauseGame()
    {

		// Slows the game to scale 0.05 rather than stopping it, and sets no callback.
		RegisterScaleTime(Fix64.MaxValue, 0.05f, null);
	}

    public void ResumeGame()
    {

		ClearScaleTime();
    }

    public void RegisterScaleTime(Fix64 fEndTime, float fScale, EventDelegate vCallBack)
    {

        // fEndTime is a duration added to the clock, e.g. a clock of 10 and 2 give an end of 12.
        // Any earlier callback is replaced without running.
        mb_fControlScaleEndTime = mb_fProcessTime + fEndTime;
        Time.timeScale = fScale;
        mb_vSlowFinish = vCallBack;
    }

    public void ClearScaleTime()
    {
        if (mb_fControlScaleEndTime != Fix64.Zero)
        {
            // Moves the end to the current clock, so the first UpdateLogic after the clock
            // advances restores scale 1 and runs the callback.
            mb_fControlScaleEndTime = mb_fProcessTime;
        }
    }

	public long GetCurrentMs(){

		// The start value is shifted by ToLocalTime and compared with local DateTime.Now;
		// GetCurrentSec does the same in whole seconds cast to int.
		DateTime dateStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		long mCurrentMillis = (long)(DateTime.Now - dateStart).TotalMilliseconds;
		return mCurrentMillis;
	}

	public int GetCurrentSec(){
		
		DateTime dateStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		int mCurrentMillis = (int)(DateTime.Now - dateStart).TotalSeconds;
		return mCurrentMillis;
	}

    /// <summary>
    /// Example: 90 gives 1 plus the minutes text, 7200 gives 2 plus the hours text, 200000 gives 2
    /// plus the days text; negative input takes the first branch.
    /// </summary>
    public string GetPassTimeDesc(int passSecond)
    {
        if (passSecond < MIN_SEC)
        {
            return LangLocalize.Get("刚刚");
        }
        else if (passSecond < HOUR_SEC)
        {
            int pass = passSecond / MIN_SEC;
            return pass + LangLocalize.Get("分钟前");
        }
        else if (passSecond < DAY_SEC)
        {
            int pass = passSecond / HOUR_SEC;
            return pass + LangLocalize.Get("小时前");
        }
        else if (passSecond < TEN_DAY_SEC)
        {
            int pass = passSecond / DAY_SEC;
            return pass + LangLocalize.Get("天前");
        }
        else
        {
            return LangLocalize.Get("很久以前");
        }
    }

}
