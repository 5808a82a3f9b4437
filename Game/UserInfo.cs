/*
 * Keeps the player's saved login data in an INI-style file named "userinfo" under
 * persistentDataPath, read once when the single instance is created. The ROOT section holds the
 * current user name and the whitelist flag; every other value sits in a section named after the
 * current user. Setters change only the parsed data in memory, except LastLoginTimeStamp and
 * WhiteUser, which also save the file; other changes persist only when SaveInfo is called.
 */
using System.IO;
using UnityEngine;

public class UserInfo
{
    private const string mb_vRoot = "ROOT";
    private const string mb_vUserName = "USERNAME";
    private const string mb_vPassword = "PASSWORD";
    private const string mb_vNormalChapterID = "NORMALCHAPTERID";
    private const string mb_vEliteChapterID = "ELITECHAPTERID";
    private const string mb_vChapterType = "CHAPTERTYPE";
    private const string mb_vSelectServer = "SELECT_SERVER";
    private const string mb_vWhiteUser = "WHITEUSER";
    private const string mb_vMailTimeStamp = "MailTimeStamp";
    private const string mb_vActivityRecord = "ActivityRecord";
    private const string mb_vLastLoginTimeStamp = "LASTLOGINTIMESTAMP";

    private static UserInfo mb_vInstance = null;

    /// <summary>
    /// 用于保存用户登录信息的文件的路径
    /// </summary>
    private string mb_vFilePath;

    IniFileParser mb_vSetting = new IniFileParser();

    /// <summary>
    /// 指示当前的section标签
    /// </summary>
    string mb_vCurrentSection = string.Empty;
    
    public UserInfo()
    {
        mb_vFilePath = System.IO.Path.Combine( Application.persistentDataPath, "userinfo");
        if (true == File.Exists(mb_vFilePath))
        {
            mb_vSetting.ParseString(File.ReadAllText(mb_vFilePath));
            // The user name saved under ROOT becomes the section for all per-user reads.
            mb_vCurrentSection = mb_vSetting.GetSetting(mb_vRoot, mb_vUserName);
        }
    }

    public static UserInfo Instance
    {
        get
        {
            if (null == mb_vInstance)
            {
                mb_vInstance = new UserInfo();
            }

            return mb_vInstance;
        }
    }

    /// <summary>
    /// 保存登录信息
    /// </summary>
    public void SaveInfo()
    {
        string fileString = mb_vSetting.SettingToString();

        // The folder is created only when the file does not exist yet; WriteAllText then replaces
        // the whole file with every section.
        if (false == System.IO.File.Exists(mb_vFilePath))
        {
            string dir = System.IO.Path.GetDirectoryName(mb_vFilePath);
            if (false == Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        System.IO.File.WriteAllText(mb_vFilePath, fileString);
    }

    /// <summary>
    /// 获取/设置用户名
    /// </summary>
    public string UserName
    {
        get
        {
            return mb_vCurrentSection;
        }

        set
        {
            // Switching the name also switches the section that Password and the other per-user
            // properties read and write.
            mb_vSetting.AddSetting(mb_vRoot, mb_vUserName, value);
            mb_vCurrentSection = value;
        }
    }

    /// <summary>
    /// 获取/设置密码
    /// </summary>
    public string Password
    {
        get
        {
            // Returns the stored string as it is, encrypted or not, depending on how it was saved.
            return mb_vSetting.GetSetting(mb_vCurrentSection, mb_vPassword);
        }

        set
        {
            string password = string.Empty;
            // The value is stored unchanged when the login marks it as a default password,
            // otherwise encrypted with ToolKitBaseHelper.Encrypt; a null or empty value leaves the
            // stored password untouched.
            if (GUILoginManager.Instance.Login.mb_bIsDefaultPassword)
            {
                password = value;
            }
            else
            {
                password = ToolKitBaseHelper.Encrypt(value);
            }

            if (false == string.IsNullOrEmpty(value))
            {
                mb_vSetting.AddSetting(mb_vCurrentSection, mb_vPassword, password);
            }
        }
    }

    public string MailTimeStamp
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vCurrentSection, mb_vMailTimeStamp);
        }

        set
        {
            if (false == string.IsNullOrEmpty(value))
            {
                mb_vSetting.AddSetting(mb_vCurrentSection, mb_vMailTimeStamp, value);
            }
        }
    }

    public string LastLoginTimeStamp
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vCurrentSection, mb_vLastLoginTimeStamp);
        }

        set
        {
            if (false == string.IsNullOrEmpty(value))
            {
                mb_vSetting.AddSetting(mb_vCurrentSection, mb_vLastLoginTimeStamp, value);
            }
            
            // Saves even when the value was empty and nothing changed.
            SaveInfo();
        }
    }

    public bool WhiteUser
    {
        get
        {
            // Any stored value other than an empty string counts as whitelisted; the setter writes
            // "True" or removes the key.
            if (string.Empty == mb_vSetting.GetSetting(mb_vRoot, mb_vWhiteUser))
            {
                return false;
            }

            return true;
        }

        set
        {
            if ( value == true )
            {
                mb_vSetting.AddSetting( mb_vRoot, mb_vWhiteUser, value.ToString() );
            }
            else
            {
                mb_vSetting.DeleteSetting( mb_vRoot, mb_vWhiteUser );
            }

            SaveInfo();
        }
    }

    public string ActivityRecord
    {
        get
        {
            return mb_vSetting.GetSetting(mb_vCurrentSection, mb_vActivityRecord);
        }

        set
        {
            if (false == string.IsNullOrEmpty(value))
            {
                mb_vSetting.AddSetting(mb_vCurrentSection, mb_vActivityRecord, value);
            }
        }
    }
}
