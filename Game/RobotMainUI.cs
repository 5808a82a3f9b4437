/*
 * Control panel for the robot test harness, built on NGUI widgets. Init fills the inputs from
 * GameSetting, and the getters parse the current input text on every call. The click handlers
 * toggle RunTest, RunLog and RobotManager's mode, and relabel their buttons. RobotManager polls
 * these flags and getters, then writes its status and log lines back through SetRobotState and
 * Output.
 */
using UnityEngine;

public class RobotMainUI : MonoBehaviour
{
    public UITextList OutputTextList;

    public UIInput LoginIPInput;
    public UIInput LoginPortInput;
    public UIInput RobotCountInput;
    public UIInput ConnectStepTimeInput;
    public UIInput BeginAccountIndex;

    public UIToggle CBBehaviorAutoMove;
    public UIToggle CBBehaviorUseSkill;

    public UILabel LabInOutMapName;

    public UILabel RobotTotalCountState;
    public UILabel RobotInMapCountState;

    public UILabel RobotSkillCountState;

    public UILabel RobotRunControl;
    public UILabel RobotLogControl;
    public UILabel StressControl;

    public bool RunTest = false;
    public bool RunLog = false;
    public bool RunStress = false;

    public void Init()
    {
        LoginIPInput.value = GameSetting.Instance.AuthServerIP;
        LoginPortInput.value = GameSetting.Instance.AuthServerPort.ToString();
        BeginAccountIndex.value = GameSetting.Instance.RobotStart.ToString();
        RobotCountInput.value = GameSetting.Instance.RobotCount.ToString();
        ConnectStepTimeInput.value = GameSetting.Instance.RobotConnectStep.ToString();
    }

    public void Output(int iInfoLevel, string kInfoContent)
    {
        // Wraps the text in NGUI colour tags: level 0 white, 1 yellow, 2 red. For example,
        // Output(2, "x") adds "[ff0000]x[-]". Any other level adds nothing.
        switch(iInfoLevel)
        {
            case 0:
                OutputTextList.Add("[ffffff]" + kInfoContent + "[-]");
                break;
            case 1:
                OutputTextList.Add("[cccc00]" + kInfoContent + "[-]");
                break;
            case 2:
                OutputTextList.Add("[ff0000]" + kInfoContent + "[-]");
                break;
        }
    }

    public string GetServerIP()
    {
        return LoginIPInput.value;
    }

    public int GetServerPort()
    {
        // The text is parsed on each call, and int.Parse throws FormatException for empty or
        // non-numeric text.
        return int.Parse(LoginPortInput.value);
    }

    public int GetRobotCount()
    {
        return int.Parse(RobotCountInput.value);
    }

    public int GetBeginAccountIndex()
    {
        return int.Parse(BeginAccountIndex.value);
    }

    public float GetConnectStepTime()
    {
        // float.Parse throws FormatException for empty or non-numeric text, as the integer getters
        // do.
        return float.Parse(ConnectStepTimeInput.value);
    }

    public bool GetBehavior_AutoMove()
    {
        return CBBehaviorAutoMove.value;
    }

    public bool GetBehavior_UseSkill()
    {
        return CBBehaviorUseSkill.value;
    }

    public string GetBehavior_InOutMapName()
    {
        return LabInOutMapName.text;
    }

    /// <summary>
    /// Takes strings already built by RobotManager, e.g. "7/10" for the total and "5/2/3" for the
    /// per-state counts.
    /// </summary>
    public void SetRobotState(string kTotoalCount, string kInMapCount)
    {
        RobotTotalCountState.text = kTotoalCount;
        RobotInMapCountState.text = kInMapCount;
    }

    public void OnRunTestClick()
    {
        // The label shows what the next click will do, so it reads "Stop" while the test is
        // running.
        if(!RunTest)
        {
            RunTest = true;
            RobotRunControl.text = "Stop";
        }
        else
        {
            RunTest = false;
            RobotRunControl.text = "Run";
        }
    }

    public void OnLogControlClick()
    {
        if(!RunLog)
        {
            RunLog = true;
            RobotLogControl.text = "Hide";
        }
        else
        {
            // Hiding clears the list. Lines logged while hidden are never added, because
            // RobotManager.Output only writes when RunLog is true.
            OutputTextList.Clear();
            RunLog = false;
            RobotLogControl.text = "Show";
        }
    }

    public void OnControlMode()
    {
        // The mode lives in the RobotManager singleton. The label names the current mode and the
        // mode a click switches to. Robot mode reconnects dropped robots; stress mode leaves them
        // disconnected.
        if(!RobotManager.Instance.mb_bRobotMode)
        {
            RobotManager.Instance.mb_bRobotMode = true;
            StressControl.text = "当前为[*机器人*]模式\n点击以压力测试模式运行";
        }
        else
        {
            RobotManager.Instance.mb_bRobotMode = false;
            StressControl.text = "当前为[*压力测试*]模式\n点击以机器人模式运行";
        }
    }

}
