// 游戏配置文件处理类
using System;
using UnityEngine;
using System.IO;
using System.Text;


/// <summary>
/// Process-wide settings object holding key/value pairs from the CONFIG section of an encrypted
/// INI-style file in the persistent data path; every property reads from the parsed settings, which
/// stay empty until InitDefault runs.
/// </summary>
public class GameSetting
{
	private const string mb_vSection = "CONFIG";
	private string mb_vFilePath;
    private GameVersion mb_vGameVersionObj = new GameVersion();
	private IniFileParser mb_vSetting = new IniFileParser();

	/// <summary>
	/// Created eagerly with the type; nothing is loaded here, so callers must run InitDefault
	/// before reading any property.
	/// </summary>
	static private GameSetting mb_skInstance = new GameSetting();
	static public GameSetting Instance
	{
		get
		{
			return mb_skInstance;
		}
	}

    /// <summary>
    /// Reads the settings file as plain UTF-8 text without decryption; a missing file leaves the
    /// current settings untouched.
    /// </summary>
    private void FillUNEncrypt()
    {
        if (File.Exists(mb_vFilePath))
        {
            StreamReader sr = new StreamReader(mb_vFilePath, Encoding.UTF8);
            mb_vSetting.ParseString(sr.ReadToEnd());
            sr.Close();
        }
    }

    /// <summary>
    /// Reads the whole file, decrypts it with Encryptor and parses the text; when the file is
    /// absent nothing is parsed and the cleared settings remain.
    /// </summary>
    private void Fill()
    {
		if (File.Exists(mb_vFilePath))
		{
	        byte[] encodeData = File.ReadAllBytes(mb_vFilePath);
			string strParse = Encryptor.DecodeString(encodeData);
	        mb_vSetting.ParseString(strParse);
		}
    }

    public void InitDefault()
    {
        // Clearing first keeps keys from an earlier load from surviving a reload of a file that no
        // longer has them.
        mb_vSetting.Clear();
		mb_vFilePath = Path.Combine(Application.persistentDataPath, "gamesetting.enc");
		Fill();
        // GameVersion.Init returns false unless the value has exactly four dot-separated parts;
        // the result is ignored here, so a bad VERSION leaves every version field empty.
        mb_vGameVersionObj.Init(mb_vSetting.GetSetting(mb_vSection, "VERSION"));
    }

    public bool IsNewGameSetting(byte[] bytes)
    {
        InitDefault();

        IniFileParser otherSetting = new IniFileParser();
        string parseStr = Encryptor.DecodeString(bytes);
        otherSetting.ParseString(parseStr);
        GameVersion otherGameVersion = new GameVersion();

        otherGameVersion.Init(otherSetting.GetSetting(GameSetting.mb_vSection, "VERSION"));
        GameVersion.CompareRet ret = mb_vGameVersionObj.Compare(otherGameVersion);

        if (ret == GameVersion.CompareRet.HotUpdate || ret == GameVersion.CompareRet.ReDownload)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The white-user check wins over the iOS review check; each special key falls back to
    /// AUTH_SERVER when it is empty.
    /// </summary>
    public string AuthServerIP
    {
        get
        {
            if (UserInfo.Instance.WhiteUser)
            {
                if (mb_vSetting.GetSetting(mb_vSection, "AUTH_SERVER_WHITEUSER") != string.Empty)
                {
                    return mb_vSetting.GetSetting(mb_vSection, "AUTH_SERVER_WHITEUSER");
                }

                ToolKitBaseDebugManager.LogError("AUTH_PORT_WHITEUSER cann't be found!");
            }
			else if (ControlCenter.mb_bIsIOSReviewVersion)
			{ 
				if(mb_vSetting.GetSetting(mb_vSection,"AUTH_SERVER_REVIEW") != string.Empty)
				{
					return mb_vSetting.GetSetting(mb_vSection, "AUTH_SERVER_REVIEW"); 				
				}			
			}

            return mb_vSetting.GetSetting(mb_vSection, "AUTH_SERVER");
        }
    }

    /// <summary>
    /// Uses the same precedence as AuthServerIP; int.Parse throws if a present port value is not a
    /// whole number.
    /// </summary>
    public int AuthServerPort
    {
        get
        {
            if (UserInfo.Instance.WhiteUser)
            {
                if (mb_vSetting.GetSetting(mb_vSection, "AUTH_PORT_WHITEUSER") != string.Empty)
                {
                    return int.Parse(mb_vSetting.GetSetting(mb_vSection, "AUTH_PORT_WHITEUSER"));
                }
                ToolKitBaseDebugManager.LogError("AUTH_PORT_WHITEUSER cann't be found!");
            }
			else if (ControlCenter.mb_bIsIOSReviewVersion)
			{
				if (mb_vSetting.GetSetting(mb_vSection, "AUTH_PORT_REVIEW") != string.Empty)	
				{
					return int.Parse(mb_vSetting.GetSetting(mb_vSection, "AUTH_PORT_REVIEW"));	
				}
			}
			
			// Only the base key is trimmed; an empty AUTH_PORT is logged and becomes port 0 rather
			// than throwing.
			string fVersion = mb_vSetting.GetSetting(mb_vSection, "AUTH_PORT").Trim();
			if (string.IsNullOrEmpty(fVersion))
			{
				Debug.LogError("Not found AUTH_PORT value");
				fVersion = "0";
			}
            return int.Parse(fVersion);
        }
    }

    public GameVersion GameVersionObj
    {
        get
        {
            return mb_vGameVersionObj;
        }
    }

    public string UpdateServerIP
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vSection, "UPDATE_URL");
        }
    }

    public string ReportURL
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vSection, "EXCEPTION_REPORT");
        }
    }

    /// <summary>Host (and port) of the telco SMS payment gateway that GUIINDRecharge posts to.</summary>
    public string IndPayServer
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vSection, "IND_PAY_SERVER");
        }
    }

    public string Announcement
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vSection, "ANNOUNCEMENT_URL");
        }
    }

    public string UpdateList
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vSection, "UPDATE_LIST");
        }
    }

    /// <summary>
    /// An empty ROBOTCOUNT means 0 robots; any other non-numeric value throws from int.Parse.
    /// </summary>
    public int RobotCount
    {
        get
        {
            string fRobotCount = mb_vSetting.GetSetting(mb_vSection, "ROBOTCOUNT");
            if (fRobotCount == string.Empty)
            {
                return 0;
            }
            else
            {
                return int.Parse(fRobotCount);
            }
        }
    }

    public int RobotStart
    {
        get
        {
            // An empty ROBOTSTART defaults to 1.
            string fRobotStart = mb_vSetting.GetSetting(mb_vSection, "ROBOTSTART");
            if (fRobotStart == string.Empty)
            {
                return 1;
            }
            else
            {
                return int.Parse(fRobotStart);
            }
        }
    }

    public float RobotConnectStep
    {
        get
        {
            string fRobotStep = mb_vSetting.GetSetting(mb_vSection, "ROBOTCONNECTSTEP");
            if (fRobotStep == string.Empty)
            {
                return 0.05f;
            }
            else
            {
                // Parsing with the invariant culture makes "0.05" read as a dot decimal even on
                // devices whose locale uses a comma.
                return float.Parse(fRobotStep, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
