// 游戏版本处理类
using System;


/// <summary>
/// Holds a four-part dotted version string, root.month.week.svn, and classifies another version
/// against it.
/// </summary>
public class GameVersion
{
	public enum CompareRet
	{
		Equal = 0,
		HotUpdate = 1,
		ReDownload = 2,
		AlreadyNewest = 3,
	}

    /// <summary>
    /// Counts parts after empty entries are dropped, so "1..2.3.4" still counts as four parts.
    /// </summary>
    private const int VERSION_FIELD = 4;

	private string mb_vFullVersion;
	private string mb_vRootVersion;
	private string mb_vMonthVersion;
	private string mb_vWeekVersion;
	private string mb_vSVNVersion;

	private void Clean()
	{
        mb_vFullVersion = string.Empty;
        mb_vRootVersion = string.Empty;
        mb_vMonthVersion = string.Empty;
        mb_vWeekVersion = string.Empty;
        mb_vSVNVersion = string.Empty;
	}

	/// <summary>
	/// Compares two version fields as numbers when both are numeric, so 10 is above 9; else as text.
	/// </summary>
	private static int CompareField(string sField, string sOtherField)
	{
		long lField, lOtherField;
		// Mixed input such as "9" against "1a" falls back to a culture-aware string comparison.
		if (long.TryParse(sField, out lField) && long.TryParse(sOtherField, out lOtherField))
		{
			return lField.CompareTo(lOtherField);
		}
		return sField.CompareTo(sOtherField);
	}

    public bool Init(string version)
    {
        // Clearing first means a failed parse leaves every field empty instead of stale values
        // from an earlier Init.
        Clean();

        string[] cSeparate = new string[] { "." };
        string[] versions = version.Split(cSeparate, StringSplitOptions.RemoveEmptyEntries);
        if (versions.Length == VERSION_FIELD)
        {
            mb_vFullVersion = version;
            mb_vRootVersion = versions[0];
            mb_vMonthVersion = versions[1];
            mb_vWeekVersion = versions[2];
            mb_vSVNVersion = versions[3];
            return true;
        }

        return false;
    }
	
	/// <summary>
	/// 版本比较
	/// </summary>
	public CompareRet Compare(GameVersion otherVersion)
	{
		if (mb_vFullVersion.Equals(otherVersion.VersionString))
		{
			return CompareRet.Equal;
		}
		
		int ret = 0;
		ret = CompareField(mb_vRootVersion, otherVersion.RootVersion);
		if (ret < 0)
		{
			return CompareRet.ReDownload;
		}
		else if (ret > 0)
		{
			return CompareRet.AlreadyNewest;
		}
		
		ret = CompareField(mb_vMonthVersion, otherVersion.MonthVersion);
		if (ret < 0)
		{
			return CompareRet.ReDownload;
		}
		else if (ret > 0)
		{
			return CompareRet.AlreadyNewest;
		}
		
		ret = CompareField(mb_vWeekVersion, otherVersion.WeekVersion);
		if (ret < 0)
		{
			return CompareRet.HotUpdate;
		}
		else if (ret > 0)
		{
			return CompareRet.AlreadyNewest;
		}
		
		ret = CompareField(mb_vSVNVersion, otherVersion.SVNVersion);
		if (ret < 0)
		{
			return CompareRet.HotUpdate;
		}
		else if (ret > 0)
		{
			return CompareRet.AlreadyNewest;
		}
		
		return CompareRet.Equal;
	}
	
	public string VersionString
	{
		get { return mb_vFullVersion; }
	}
	
	public string RootVersion
	{
		get { return mb_vRootVersion; }
	}
	
	public string MonthVersion
	{
		get { return mb_vMonthVersion; }
	}
	
	public string WeekVersion
	{
		get { return mb_vWeekVersion; }
	}
	
	public string SVNVersion
	{
		get { return mb_vSVNVersion; }
	}
}
