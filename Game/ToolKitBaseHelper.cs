/*
 * Static helpers shared across the game. They convert between integer centimetres in protocol
 * vectors and Fix64 metres, parse delimited parameter strings, and pick random items from a seed
 * that reproduces its results. They also search transform trees, format durations with localized
 * unit words, replace substrings, read the Android MAC address and MD5-hash passwords. The shared
 * mutable state is CurrentSeed, which each RandomInt call advances, and the cached MAC_ADDRESS.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 此类管理一些常用的方法和一些管理器之外的其他管理的数据
/// </summary>
public class ToolKitBaseHelper
{
	public enum SceneLogicType
	{
		SLD_TEST = 1, //测试地图
    }
    public static string INVALID_AUDIO_NAME = "xx";

    /// <summary>
    /// Fixed-point multiply by 0.01, so 250 cm gives 2.5 m.
    /// </summary>
    public static Fix64 ConvertCM2M(int cm)
    {
        return Fix64.FastMul((Fix64)cm, (Fix64)0.01f); //相乘比较快
    }

    /// <summary>
    /// Multiplies by 100 and converts through long to int, so 2.5 m gives 250.
    /// </summary>
    public static int ConverM2CM(Fix64 m)
    {
        return (int)(long)(m * (Fix64)100L);
    }

    /// <summary>
    /// Each axis is converted on its own; ConvertCoordinateFromVec3Int performs the reverse.
    /// </summary>
    public static Protocol.ST_Vector3Int_PB ConvertCoordinateFromVector3(Vector3d vCoordinate)
    {
        Protocol.ST_Vector3Int_PB vOut = new Protocol.ST_Vector3Int_PB();
        vOut.X = ConverM2CM(vCoordinate.x);
        vOut.Y = ConverM2CM(vCoordinate.y);
        vOut.Z = ConverM2CM(vCoordinate.z);

        return vOut;
    }

    public static Vector3d ConvertCoordinateFromVec3Int(Protocol.ST_Vector3Int_PB vCoordinate)
    {
        return new Vector3d()
        {
            x = ConvertCM2M(vCoordinate.X),
            y = ConvertCM2M(vCoordinate.Y),
            z = ConvertCM2M(vCoordinate.Z),
        };
    }

	/// <summary>
	/// The format is "key=v1|v2;key2=v3". For example, "a=1|2;b=3" gives ("a",["1","2"]) and
	/// ("b",["3"]). A segment without exactly one '=' logs an error and returns only the pairs
	/// parsed so far, so a trailing ';' or an empty string ends with that error.
	/// </summary>
	public static List<KeyValuePair<string, string[]>> ParseParameterList(string vContent)
	{
		List<KeyValuePair<string, string[]>> rt = new List<KeyValuePair<string, string[]>> () ;
		string[] parameters = vContent.Split(';') ;
        foreach (string parameter in parameters)
		{
			string[] keyValue = parameter.Split('=');
			if(keyValue.Length != 2)
			{
                ToolKitBaseDebugManager.LogError("Parse Error with: " + vContent);
                return rt ;
			}
			string[] values = keyValue[1].Split('|') ;
			KeyValuePair<string,string[]> pair = new KeyValuePair<string, string[]> ( keyValue[0], values ) ;
			rt.Add( pair ) ;
		}
		return rt ;
	}

	/// <summary>
	/// Expects exactly three space-separated integers such as "10 -5 3". Any other count returns
	/// the vector unfilled, and a non-numeric part makes int.Parse throw.
	/// </summary>
	public static Protocol.ST_Vector3Int_PB ParseVectorInt3Parameter(string ParameterList)
	{
		string[] vGoverPoints = ParameterList.Split(' ');
        Protocol.ST_Vector3Int_PB vStart = new Protocol.ST_Vector3Int_PB();
		if(vGoverPoints.Length==3)
		{
            vStart.X = int.Parse(vGoverPoints[0]);
            vStart.Y = int.Parse(vGoverPoints[1]);
            vStart.Z = int.Parse(vGoverPoints[2]);
		}
		return vStart;
	}
    
    /// <summary>
    /// "1 2 3|4 5 6" gives two vectors. An empty string still gives one unfilled vector, not an
    /// empty list.
    /// </summary>
    public static List<Protocol.ST_Vector3Int_PB> ParseVectorInt3List(string ParameterList)
    {
        List<Protocol.ST_Vector3Int_PB> rt = new List<Protocol.ST_Vector3Int_PB>();

        string[] args = ParameterList.Split('|');
        foreach (string arg in args)
        {
            rt.Add(ParseVectorInt3Parameter(arg));
        }
        
        return rt;
    }

    /// <summary>
    /// int.Parse throws on empty or non-numeric parts, so "" or a trailing '|' throws instead of
    /// returning a shorter list.
    /// </summary>
    public static List<int> ParseIntList(string ParameterList)
    {
        List<int> rt = new List<int>();

        string[] args = ParameterList.Split('|');
        foreach (string arg in args)
        {
            rt.Add(int.Parse(arg));
        }

        return rt;
    }

    /// <summary>
    /// 从一个列表中随机抽取指定个数的元素
    /// </summary>
    /// <param name="iPickMaxCount">最多抽取</param>
    public static List<T> PickRandomInList<T>(List<T> vPickPool, int iPickMaxCount)
    {
        // If the pool holds no more than the requested count, a copy of the whole pool is returned
        // in order. Otherwise it draws without replacement from a copy, so vPickPool is never
        // changed. A count of zero or less always gives an empty list. Each draw calls RandomInt,
        // so results follow CurrentSeed: from a pool of 5, picking 2 gives two distinct items and
        // advances the seed twice.
        List<T> vReturn = new List<T>();

        int vSize = vPickPool.Count;
        if (vSize <= iPickMaxCount)
        {
            for (int i = 0; i < vSize; i++)
            {
                vReturn.Add(vPickPool[i]);
            }

            return vReturn;
        }

        List<T> vPickPoolTemp = new List<T>();
        for (int i = 0; i < vSize; i++)
        {
            vPickPoolTemp.Add(vPickPool[i]);
        }

        while (iPickMaxCount > 0)
        {
            iPickMaxCount--;
            int index = ToolKitBaseHelper.RandomInt(0, vPickPoolTemp.Count);
            vReturn.Add(vPickPoolTemp[index]);
            vPickPoolTemp.RemoveAt(index);
        }

        return vReturn;
    }
	
	/// <summary>
	/// 从某个对象开始查找指定的Child
	/// </summary>
	public static Transform FindChildRecursive(Transform vRoot, string vChindName)
	{
		//====奇怪的寻找算法=====
		Transform vResult = vRoot.Find(vChindName);
		if (null != vResult)//找到
		{
			return vResult;
		}
		//====递归寻找===========

		foreach (Transform vChild in vRoot)
		{
			// Transform.Find only matches direct children or a '/' path, so each child's subtree
			// is searched in turn, depth-first. The first match in child order wins.
			vResult = FindChildRecursive(vChild, vChindName);
			if (null != vResult)
			{
				return vResult;
			}
		}
		//=======================

		return null;//没找到
	}

	public static void DisableAllChild(Transform vRoot)
	{
		int iSum = vRoot.childCount;
		foreach (Transform vChild in vRoot)
		{
			// Only direct children are deactivated; deeper descendants keep their own flags but
			// become inactive in the hierarchy.
			vChild.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 返回指定Root下面所有的GameObject的名字列表
	/// </summary>
	public static List<string> IterateChild(Transform vRoot)
	{
        List<string> rt = new List<string>();
		// Pre-order walk that excludes the root's own name. For a root with children A (containing
		// B) and C, the result is A, B, C.
		foreach (Transform vChild in vRoot)
		{
            rt.Add(vChild.name);

            foreach (string childrootname in IterateChild(vChild))
            {
                rt.Add(childrootname);
            }
		}
		return rt;
    }

    static readonly int _seedChanger = 12345678;
    public static int CurrentSeed = 87654321;
    private static readonly System.Random _localRandom = new System.Random();
    /// <summary>
    /// 生成一个随机的整数，iFrom包含，iTo不包含,此方法基于CurrentSeed，相同的种子会得到相同的随机序列
    /// </summary>
    public static int RandomInt(int iFrom, int iTo)
    {
        // Writes the global UnityEngine.Random seed, then adds _seedChanger (integer overflow
        // wraps). Starting from the same CurrentSeed therefore repeats the same sequence, and any
        // other UnityEngine.Random use continues from this reseeded state.
        Random.seed = CurrentSeed;
        int r = Random.Range(iFrom, iTo);
        CurrentSeed += _seedChanger;
        return r;
    }
    
    //=====================================================================
    /// <summary>
    /// 生成一个随机的整数，iFrom包含，iTo不包含,此方法以当前时间为种子
    /// </summary>
    public static int LocalRandom(int iFrom, int iTo)
    {
        // System.Random is created once when the class loads and is independent of CurrentSeed. It
        // throws if iFrom is greater than iTo.
        return _localRandom.Next(iFrom, iTo);
    }
    //=====================================================================
    /// <summary>
    /// 时间格式化 10:02
    /// </summary>
    public static string	GetTime( float fTime )
    {
        // Minutes are not capped, so 3725 s gives "62:05".
        int iMinute = Mathf.FloorToInt( fTime/60.0f );
        int iSecond = (Mathf.FloorToInt( fTime )) % 60;

		string strTimes = iMinute.ToString()+":"+iSecond.ToString("D2");
		//根据需要格式化
		return strTimes;
    }

    public static string GetTimeHMS(float fTime)
    {
        // 3725 s gives "01:02:05"; hours above 99 simply grow longer.
        int ih = Mathf.FloorToInt(fTime / 3600.0f);
        int im = Mathf.FloorToInt(fTime%3600.0f / 60.0f);
        int iSecond = (Mathf.FloorToInt(fTime)) % 60;

        string strTimes = ih.ToString("D2") + ":" + im.ToString("D2") + ":" + iSecond.ToString("D2");
        //根据需要格式化
        return strTimes;
    }

    //-------------------
    /// <summary>
    /// 格式化时间格式为 XX天XX小时
    /// </summary>
    public static string GetTimeString(int iTime)
    {
        float time = iTime;
        // Shows only the two largest units, with unit words from LangLocalize.Get. For example,
        // 90061 s gives 1 day 01 hours, and 5 s gives 05 seconds.
        int iDay = Mathf.FloorToInt(time / (3600.0f*24.0f));
        int iHour = Mathf.FloorToInt(time %(3600.0f * 24.0f)/3600.0f);
        int iMinute = Mathf.FloorToInt(time % 3600.0f / 60.0f);
        int iSecond = Mathf.FloorToInt(time) % 60;

        if (iDay > 0)
            return (iDay.ToString() + LangLocalize.Get("天") + iHour.ToString("D2") + LangLocalize.Get("小时"));
        else if (iHour >0)
            return (iHour.ToString() + LangLocalize.Get("小时") + iMinute.ToString("D2")+LangLocalize.Get("分"));
        else if(iMinute > 0)
            return (iMinute.ToString() + LangLocalize.Get("分") + iSecond.ToString("D2") + LangLocalize.Get("秒"));
        else
            return (iSecond.ToString("D2") + LangLocalize.Get("秒"));
    }

    /// <summary>
    /// 格式化时间格式为 XX小时XX分XX秒
    /// </summary>
    public static string GetTimeString2(int iTime)
    {
        float time = iTime;
        // Hours are taken modulo one day, so days are dropped: 90061 s gives 1 hour 1 minute 1
        // second, with no zero padding.
        int iHour = Mathf.FloorToInt(time % (3600.0f * 24.0f) / 3600.0f);
        int iMinute = Mathf.FloorToInt(time % 3600.0f / 60.0f);
        int iSecond = Mathf.FloorToInt(time) % 60;

        return (iHour.ToString() + LangLocalize.Get("小时") + iMinute.ToString() + LangLocalize.Get("分") + iSecond.ToString() + LangLocalize.Get("秒"));
    }
    //--------
    public static string GetTimeString3(int iTime)
    {
        float time = iTime;
        // 3725 s gives 1 hour 2 minutes; days and seconds are dropped.
        int iHour = Mathf.FloorToInt(time % (3600.0f * 24.0f) / 3600.0f);
        int iMinute = Mathf.FloorToInt(time % 3600.0f / 60.0f);

        return (iHour.ToString() + LangLocalize.Get("小时") + iMinute.ToString() + LangLocalize.Get("分"));
    }

    /// <summary>
    ///  XX小时
    /// </summary>
    public static string GetHourString(int iTime)
    {
        float time = iTime;
        // Whole hours, floored and with no day limit: 7199 s gives 1.
        int iHour = Mathf.FloorToInt(time / 3600.0f);

        return (iHour.ToString() + LangLocalize.Get("小时"));
    }

    public static string StringReplace(string str, string toRep, string strRep, bool bToStar = false)
    {
        // Returning early on an empty toRep also keeps the loop below from running forever, since
        // pos would never advance.
        if (string.IsNullOrEmpty(toRep))
        {
            return str;
        }

        // Star mode uses one '*' per character of toRep, so ("abcab","ab",_,true) gives "**c**".
        if (bToStar)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < toRep.Length; ++i)
            {
                sb.Append('*');
            }

            strRep = sb.ToString();
        }

        StringBuilder Str = new StringBuilder();

        int pos = 0;
        int j = 0;
        while (true)
        {
            string substr = str.Substring(pos);

            j = substr.IndexOf(toRep);
            if (j == -1)
            {
                Str.Append(substr);
                break;
            }

            Str.Append(substr.Substring(0, j)).Append(strRep);

            // Skipping past the match keeps replacements from overlapping, so replacing "aa" with
            // "b" in "aaa" gives "ba".
            pos = pos + j + toRep.Length;
        }

        return Str.ToString();
    }

    public enum BGMType
    {
        BGMT_NORMAL = 0,
        BGMT_60s = 1,
        BGMT_ADD = 2,
        BGMT_LOADING = 3,
    }

    public static readonly float STANDARD_WIDTH = 720;
    public static readonly float STANDARD_HEIGHT = 1280;

    public static string MAC_ADDRESS = string.Empty;
    public static string GetMacAddress()
    {
        // Once a non-empty address has been stored, later calls return it without calling into
        // Java again.
        if(MAC_ADDRESS != string.Empty)
        {
            return MAC_ADDRESS;
        }

        string strMacAdress = string.Empty;
        
        AndroidJavaObject jo = null;
        if (jo == null)
        {
            using (AndroidJavaObject jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo = jc.Call<AndroidJavaObject>("getSystemService", "wifi");
            }
        }
        // Calls the Android WiFi service's getConnectionInfo().getMacAddress() through the current
        // activity.
        strMacAdress = jo.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");

        MAC_ADDRESS = strMacAdress;
        return strMacAdress;
    }

	/// <summary>
	/// 密码加密
	/// </summary>
	public static string Encrypt(string strPwd)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		// Uses Encoding.Default, so the hash of non-ASCII passwords depends on the platform's
		// default encoding.
		byte[] bt = Encoding.Default.GetBytes(strPwd);
		byte[] btRet = md5.ComputeHash(bt);
		md5.Clear();
		string strEnc = string.Empty;

		for (int i = 0; i < btRet.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so 0x0a gives "0a" and the result is 32
			// characters.
			strEnc += btRet[i].ToString("x").PadLeft(2, '0');
		}

		return strEnc;
	}
}
