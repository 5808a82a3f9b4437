/*
 * Formats battle events as single text lines and writes them to a stream with the current battle
 * frame appended. Each Register method clears the shared builder, appends a fixed tag and its
 * arguments, then hands the finished string to SaveEvent, which reuses the same builder to add "
 * Frame n" before writing and flushing. Every logging method does nothing unless enable is true,
 * and nothing is written unless wf is set. The single instance comes from the lazy Instance
 * property.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;

public class ToolKitBaseEventLogManager
{
    /// <summary>
    /// SaveEvent writes only when this is non-null, and flushes after every line so each event
    /// reaches the stream at once instead of waiting in a buffer.
    /// </summary>
    System.IO.StreamWriter wf;
    /// <summary>
    /// Checked at the top of every Register method, SaveEvent and ClearStringBuilder; when false
    /// each call returns without touching the builder or the writer.
    /// </summary>
    readonly bool enable;
    /// <summary>
    /// One builder shared by all methods; each call clears and refills it, so calls must not
    /// overlap, for example from two threads, or their text would mix.
    /// </summary>
    System.Text.StringBuilder sb = new System.Text.StringBuilder();

    public ToolKitBaseEventLogManager()
    {


    }

    static ToolKitBaseEventLogManager instance = null;
     
    /// <summary>
    /// Creates the instance on first access; the null check has no lock.
    /// </summary>
    public static ToolKitBaseEventLogManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ToolKitBaseEventLogManager();
            }
            return instance;
        }
    }
     
    public void Init()
    {
    }

    public void Reuse()
    {
    }
    
    /// <summary>
    /// Adds the battle frame to the given text and writes it as one line. Example: "StartLogic
    /// uiCharID 5" at frame 120 becomes "StartLogic uiCharID 5 Frame 120".
    /// </summary>
    public void SaveEvent(string vEventString)
    {
        if (enable)
        {
            float fTime = BattleManager.Instance.Frame;
            // Callers pass sb.ToString() rather than the builder, so the string they built
            // survives this clear and is copied back in as the start of the final line.
            ClearStringBuilder();
            sb.Append(vEventString);
            sb.Append(" Frame ");
            sb.Append(fTime);

            if (null != wf)
            {
                wf.WriteLine(sb.ToString());
                wf.Flush();
            }
        }
    }

    public void ClearStringBuilder()
    {
        if (enable)
        {
            // Remove(0, Length) empties the builder but keeps its allocated capacity for the next
            // event.
            sb.Remove(0, sb.Length);
        }
    }

    /// <summary>
    /// Writes the position with Vector3's own string form, unlike the other methods that write raw
    /// x y z values through AppendVector.
    /// </summary>
    public void RegisterCharBorn(int iCharID, int iCharType, Vector3 vPosition)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("Char Born CharID ");
            sb.Append(iCharID);
            sb.Append(" CharType ");
            sb.Append(iCharType);
            sb.Append(" Position ");
            sb.Append(vPosition);
            SaveEvent(sb.ToString());
        }
    }

    /// <summary>
    /// Example: RegisterSkillEvent(3, 9, 120, 480) at frame n writes "SkillEvent iSource 3 iTarget
    /// 9 iDamage 120 iLeftHP 480 Frame n".
    /// </summary>
    public void RegisterSkillEvent(uint uiSource, uint uiTarget, int iDamage, int iLeftHP)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("SkillEvent iSource ");
            sb.Append(uiSource);
            sb.Append(" iTarget ");
            sb.Append(uiTarget);
            sb.Append(" iDamage ");
            sb.Append(iDamage);
            sb.Append(" iLeftHP ");
            sb.Append(iLeftHP);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterPickEnemy(uint uiCharID, uint uiTarget)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("PickEnemy ");
            sb.Append(uiCharID);
            sb.Append(" uiTarget ");
            sb.Append(uiTarget);
            SaveEvent(sb.ToString());
        }
    }

    /// <summary>
    /// Writes the three components each followed by one space, e.g. (1, 2.5, 0) gives "1 2.5 0 ".
    /// Not guarded by enable, so callers check it first.
    /// </summary>
    void AppendVector(Vector3 vVector)
    {
        sb.Append(vVector.x);
        sb.Append(" ");
        sb.Append(vVector.y);
        sb.Append(" ");
        sb.Append(vVector.z);
        sb.Append(" ");
    }

    /// <summary>
    /// Adds one " Target id" pair per entry in list order; an empty list adds nothing and a null
    /// list throws on Count.
    /// </summary>
    void AppendTargets(List<uint> vTargetList)
    {
        for (int i = 0; i < vTargetList.Count; i++)
        {
            sb.Append(" Target ");
            sb.Append(vTargetList[i]);
        }
    }

    public void RegisterTestShapeCircle(Vector3 vCenter1, Vector3 vCenter2, float fDistance, float fRadius)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("TestShapeCircle vCenter1 ");
            AppendVector(vCenter1);
            sb.Append(" vCenter2 ");
            AppendVector(vCenter2);
            sb.Append(" fDistance ");
            sb.Append(fDistance);
            sb.Append(" fRadius ");
            sb.Append(fRadius);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterTestShapeRect(Vector3 vRect, Vector3 vCenter, float fX, float fZ)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("TestShapeRect vRect ");
            AppendVector(vRect);
            sb.Append(" vCenter ");
            AppendVector(vCenter);
            sb.Append(" fX ");
            sb.Append(fX);
            sb.Append(" fZ ");
            sb.Append(fZ);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterComputeLineLength(Vector3 vPoint1, Vector3 vPoint2, float fDistance)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("ComputeLineLength vPoint1 ");
            AppendVector(vPoint1);
            sb.Append(" vPoint2 ");
            AppendVector(vPoint2);
            sb.Append(" fDistance ");
            sb.Append(fDistance);
            SaveEvent(sb.ToString());
        }
    }

    /// <summary>
    /// Logs the character followed by every id in the nearby list, in list order.
    /// </summary>
    public void RegisterLockEnemy(uint uiCharID, List<uint> vNearByEnemyTargetList)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("LockEnemy iCharID ");
            sb.Append(uiCharID);
            AppendTargets(vNearByEnemyTargetList);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterFindNearest(Vector3 vCurrentLocation, uint uiTargetCharID)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("FindNearest vCurrentLocation ");
            AppendVector(vCurrentLocation);
            sb.Append(" uiTargetCharID ");
            sb.Append(uiTargetCharID);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterLocation(string vHint, Vector3 vCurrentLocation)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("Current Location Place vHint ");
            sb.Append(vHint);
            sb.Append("vCurrentLocation ");
            AppendVector(vCurrentLocation);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterCallRandom(int iFrom, int iTo, int iRandom)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("CallRandom iFrom ");
            sb.Append(iFrom);
            sb.Append("iTo ");
            sb.Append(iTo);
            sb.Append("iRandom ");
            sb.Append(iRandom);
            SaveEvent(sb.ToString());
        }
    }

    /// <summary>
    /// Same layout as the AfterRandom variant apart from the tag, so comparing the two lines for
    /// one skill shows any change in the target list.
    /// </summary>
    public void RegisterOnKeyEventBeforeRandom(uint uiCharID, int iSkillID, List<uint> vTargetList)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("OnKeyEvent BeforeRandom uiCharID ");
            sb.Append(uiCharID);
            sb.Append(" iSkillID ");
            sb.Append(iSkillID);
            AppendTargets(vTargetList);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterOnKeyEventAfterRandom(uint uiCharID, int iSkillID, List<uint> vTargetList)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("OnKeyEvent AfterRandom uiCharID ");
            sb.Append(uiCharID);
            sb.Append(" iSkillID ");
            sb.Append(iSkillID);
            AppendTargets(vTargetList);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterStartSkill(uint uiCharID, int iSkillID)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("StartSkill uiCharID ");
            sb.Append(uiCharID);
            sb.Append(" iSkillID ");
            sb.Append(iSkillID);
            SaveEvent(sb.ToString());
        }
    }

    public void RegisterStartLogic(uint uiCharID)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("StartLogic uiCharID ");
            sb.Append(uiCharID);
            SaveEvent(sb.ToString());
        }
    }

    /// <summary>
    /// The caller's string is concatenated as is; a null string leaves just "Call at ".
    /// </summary>
    public void RegisterCallStack(string vCallString)
    {
        if (enable)
        {
            ClearStringBuilder();
            sb.Append("Call at " + vCallString);
            SaveEvent(sb.ToString());
        }
    }
}
