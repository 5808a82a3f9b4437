/*
 * Translates display text into the language held in the static mb_sLocalLang by using the Chinese
 * source string itself as the lookup key into ToolKitBaseDBManager's LangLocalizeInfoTable, then
 * reading that entry's column for the language. In Chinese mode the text-keyed paths return their
 * input untouched. Get normalises line breaks before the lookup, and the ReplaceJoinStr methods
 * translate a template and its substitute values separately and then splice them together. GetByID
 * instead looks up by number in the translation list. The numeric Get overloads let callers pass
 * any value through the same call.
 */
using UnityEngine;

public class LangLocalize
{
	public enum E_LOCALLANG
	{
		Chinese = 1,
		Vietnam,
		TraditionalChinese,
		Bahasa
	}

	public static E_LOCALLANG mb_sLocalLang = E_LOCALLANG.Chinese;

	public static string Get(string key)
	{
		// A null key (a tutorial player's name before the server sends it) comes back as it is, as in Chinese mode.
		if (!IsChinese(mb_sLocalLang) && key != null)
		{
			// Table keys hold line breaks as the two characters backslash and n, so CRLF is
			// converted before bare LF. Without that order, "a\r\nb" would keep a stray "\r". With
			// it, the result is "a\\nb". A miss returns the original key, not this normalised
			// copy.
			string n = key.Replace("\r\n", "\\n");
			n = n.Replace("\n", "\\n");
			
			if(ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(n))
			{
				// Only this path swaps full-width commas for ASCII ones. The ReplaceJoinStr
				// methods return the table text as stored.
				return ReplaceComma(GetLocalStr(mb_sLocalLang, n));
			}
		}
		return key;
	}
	
	public static string GetText(string text, params object[] args)
	{
		return string.Empty;
	}
	
	/// <summary>
	/// The numeric overloads return the value unchanged in every language.
	/// </summary>
	public static int Get(int key)
	{
		return key;
	}

	public static long Get(long key)
	{
		return key;
	}

	public static float Get(float key)
	{
		return key;
	}

	public static double Get(double key)
	{
		return key;
	}

	/// <summary>
	/// Looks up by integer ID in ConfigInfoTranslationList rather than by Chinese text. Unlike Get,
	/// it reads the mb_vChineses column in Chinese mode too, through the default branch.
	/// </summary>
	public static string GetByID(int iID)
	{
		ConfigTranslationList.DataEntry mLangLocalizeInfoTable =ToolKitBaseDBManager.Instance.ConfigInfoTranslationList. GetEntryPtr(iID);
		switch(mb_sLocalLang)
		{
		case E_LOCALLANG.Vietnam:
			return mLangLocalizeInfoTable.mb_vVietnam;
		case E_LOCALLANG.TraditionalChinese:
			return mLangLocalizeInfoTable.mb_vTraditionalChinese;
		case E_LOCALLANG.Bahasa:
			return mLangLocalizeInfoTable.mb_vBahasa;
		default:
			return mLangLocalizeInfoTable.mb_vChineses;
		}
	}
	
	public static string ReplaceComma(string sourceStr)
	{
		return sourceStr.Replace("，", ",");
	}

	/// <summary>
	/// Tries the whole source as a key. On a miss it retries with every fromStr turned into
	/// "&amp;", which is the placeholder form stored in the table, and then substitutes "&amp;"
	/// instead. Example: source "A5B", fromStr "5", toStr "6". If "A&amp;B" maps to "C&amp;D", the
	/// result is "C6D". toStr is translated too when it is itself a key. The final Replace hits
	/// every occurrence.
	/// </summary>
	public static string ReplaceJoinStr(string sourceStr, string fromStr, string toStr)
	{
		string outStr = sourceStr;
		string toR = toStr;
		string rep = fromStr;
		if (!IsChinese(mb_sLocalLang))
		{
			if (ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(sourceStr))
			{
				outStr = GetLocalStr(mb_sLocalLang, sourceStr);
			}
			else
			{
				string toRepStr = sourceStr.Replace(fromStr, "&");
				if (ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(toRepStr))
				{
					outStr = GetLocalStr(mb_sLocalLang, toRepStr);
					rep = "&";
				}
			}

			if (ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(toStr))
			{
				toR = GetLocalStr(mb_sLocalLang, toStr);
			}
		}
		outStr = outStr.Replace(rep, toR);
		return outStr;
	}
	
	/// <summary>
	/// Each toStrs element fills only the first remaining fromStr, left to right. For example,
	/// "&amp;/&amp;" with {"3","10"} becomes "3/&amp;" and then "3/10". Extra values are ignored
	/// once no placeholder is left. There is no "&amp;" retry here. Substitute values are looked up
	/// even in Chinese mode, where they map to their mb_vChineses column.
	/// </summary>
	public static string ReplaceJoinStrMultiTimes(string sourceStr, string fromStr, params string[] toStrs)
	{
		string outStr = sourceStr;
		string rep = fromStr;
		if (!IsChinese(mb_sLocalLang) && ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(sourceStr))
		{
			outStr = GetLocalStr(mb_sLocalLang, sourceStr);
		}
	
		
		for (int i = 0; i < toStrs.Length; i++)
		{
			string toStr = toStrs[i];
			if (ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.ContainsID(toStr))
			{
				toStr = GetLocalStr(mb_sLocalLang, toStr);
			}
			outStr = ReplaceFirstOldStr(outStr, rep, toStr);
		}
		return outStr;
	}
	
	/// <summary>
	/// Example: ("a&amp;b&amp;", "&amp;", "X") finds index 1 and yields "aXb&amp;". A missing
	/// oldString leaves the source unchanged.
	/// </summary>
	private static string ReplaceFirstOldStr(string sourceStr, string oldString, string newString)
	{
		int oldstring_startindex = sourceStr.IndexOf(oldString);
		if (oldstring_startindex < 0)
		{
			return sourceStr;
		}
		return sourceStr.Substring(0, oldstring_startindex) + newString + sourceStr.Substring(oldstring_startindex + oldString.Length);
	}
	
	private static bool IsChinese(E_LOCALLANG language)
	{
		return language == E_LOCALLANG.Chinese;
	}
	
	/// <summary>
	/// Expects a key that ContainsID has already confirmed. The Hashtable lookup yields null for an
	/// unknown key.
	/// </summary>
	private static string  GetLocalStr(E_LOCALLANG language, string context)
	{
		ConfigTranslationList.DataEntry mLangLocalizeInfoTable = ToolKitBaseDBManager.Instance.LangLocalizeInfoTable.GetEntryPtr(context);
		switch(language)
		{
		case E_LOCALLANG.Vietnam:
			return mLangLocalizeInfoTable.mb_vVietnam;
		case E_LOCALLANG.TraditionalChinese:
			return mLangLocalizeInfoTable.mb_vTraditionalChinese;
		case E_LOCALLANG.Bahasa:
			return mLangLocalizeInfoTable.mb_vBahasa;
		default:
			return mLangLocalizeInfoTable.mb_vChineses;
		}
	}
}
