/*
 * Answers lookups against the configuration tables held by ToolKitBaseDBManager.Instance, each a
 * Hashtable of data entries. Most finders scan a table and return the first entry whose fields
 * match, or else null, an empty list, 0 or a placeholder. Hashtable enumeration order is
 * unspecified, so which entry wins among several matches is not defined. Character attributes are
 * the exception: InitCache must run once the tables are loaded, so that
 * FindActiveObjectAttributeCSVEntry can read them from a dictionary keyed by type and level.
 * GetAttrValueByLevel chains these finders to derive card stats for a level, and
 * GetAttrShowInfoValue turns attribute values into display text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConfigHelper
{
    public static int SystemID_Talent_Health = 10001;
    public static int SystemID_Talent_Attack = 10002;
    public static int SystemID_Talent_Defend = 10003;
    public static int SystemID_Talent_Crihit = 10004;
    public static int SystemID_Talent_Cridef = 10005;
    public static int SystemID_Talent_Hit = 10006;
    public static int SystemID_Talent_Mis = 10007;

	/// <summary>
	/// Must run after the character attribute table is loaded and before any call to
	/// FindActiveObjectAttributeCSVEntry, which reads only the cache built here.
	/// </summary>
	public static void InitCache()
	{
		InitCharAttrCache();
	}
	/// <summary>
	/// Indexes every character attribute entry by the pair (mb_iType, mb_iLevel) and skips values
	/// that are not attribute entries. If two entries share a pair, the one enumerated last
	/// overwrites the other, and Hashtable order decides which that is. Running it again rewrites
	/// existing keys but removes none.
	/// </summary>
	private static void InitCharAttrCache()
	{
		Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCharAttribute.mb_vDataEntryTable;
		foreach (DictionaryEntry de in pHashTable)
		{
			ConfigCharAttribute.DataEntry pEntry = de.Value as ConfigCharAttribute.DataEntry;
			if(pEntry == null)
			{
				continue;
			}
			KeyValuePair<int,int> kKeypair = new KeyValuePair<int, int>(pEntry.mb_iType,  pEntry.mb_iLevel);
			ToolKitBaseDBManager.Instance.ConfigCharAttrCache[kKeypair] = pEntry;
		}
	}

    /// <summary>
    /// Linear scan for the entry with this skill type id and skill level; null when none matches.
    /// </summary>
    public static ConfigSkillLevelUp.DataEntry FindSkillLevelUpEntry(int iSkillID, int iLevel)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoSkillLevelUp.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigSkillLevelUp.DataEntry pEntry = de.Value as ConfigSkillLevelUp.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iSkillTypeID == iSkillID &&
                pEntry.mb_iSkillLevel == iLevel)
            {
                return pEntry;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Reads only the cache filled by InitCache, so every pair gives null until that has run.
    /// KeyValuePair compares both values, so (5, 3) finds only the entry with type 5 and level 3.
    /// </summary>
    public static ConfigCharAttribute.DataEntry FindActiveObjectAttributeCSVEntry(int iType, int iActiveObjectLevel)
    {
		KeyValuePair<int, int> kKeypair = new KeyValuePair<int, int>(iType,iActiveObjectLevel);
		if (ToolKitBaseDBManager.Instance.ConfigCharAttrCache.ContainsKey(kKeypair))
		{
			return ToolKitBaseDBManager.Instance.ConfigCharAttrCache[kKeypair];
		}
		else
		{
			return null;
		}
    }

    /// <summary>
    /// Same pairing as the character lookup, but it scans the spell attribute table on each call
    /// instead of using a cache.
    /// </summary>
    public static ConfigSpellAttribute.DataEntry FindSpellAttributeCSVEntry(int iType, int iSpellObjectLevel)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoSpellAttribute.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigSpellAttribute.DataEntry pEntry = de.Value as ConfigSpellAttribute.DataEntry;
            if (pEntry == null)
            {
                continue;
            }             
            if (pEntry.mb_iType  == iType &&
                pEntry.mb_iLevel == iSpellObjectLevel)
            {
                return pEntry;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns this level's mb_lLevelUpNeedEXP minus the previous level's. If level 2 holds 100 and
    /// level 3 holds 300, asking for level 3 gives 200. Returns 0 when no entry has the level as
    /// its id.
    /// </summary>
    public static uint GetPlayerLevelUpNeedExp(uint uiCurLevel)
    {
        long lNeedTotalExp = 0;
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoPlayerLevelUp.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigPlayerLevelUp.DataEntry pEntry = de.Value as ConfigPlayerLevelUp.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            // Level 1 returns its value whole, with nothing subtracted.
            if(pEntry.mb_iID == uiCurLevel && uiCurLevel == 1)
            {
                return (uint)pEntry.mb_lLevelUpNeedEXP;
            }

            // The previous level's entry is looked up by its id, whatever the Hashtable order.
            ConfigPlayerLevelUp.DataEntry pPrev = pHashTable[(int)uiCurLevel - 1] as ConfigPlayerLevelUp.DataEntry;
            // If nothing is stored under the previous id, nothing is subtracted and the level's
            // full value is returned.
            if(pPrev != null)
            {
                lNeedTotalExp = pPrev.mb_lLevelUpNeedEXP;
            }

            if( pEntry.mb_iID == uiCurLevel)
            {
                return ( uint )(pEntry.mb_lLevelUpNeedEXP - lNeedTotalExp);
            }
        }

        return 0;
    }

    /// <summary>
    /// Turns a total experience into the experience earned within the current level by subtracting
    /// the previous level's mb_lLevelUpNeedEXP. A total of 250 at level 3, with level 2 holding
    /// 100, gives 150. Level 1 returns the total unchanged, and 0 comes back when no previous entry
    /// is found.
    /// </summary>
    public static uint GetPlayerCurLevelExp(uint uiPlayerTotalExp, uint uiCurLevel)
    {
        if (1 == uiCurLevel)
        {
            return uiPlayerTotalExp;
        }

        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoPlayerLevelUp.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigPlayerLevelUp.DataEntry pEntry = de.Value as ConfigPlayerLevelUp.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iID == uiCurLevel - 1)
            {
                // Expects the total to be at least the previous level's value. The difference is
                // computed as a long and cast to uint, so a negative one wraps to a large number.
                return (uint)(uiPlayerTotalExp - pEntry.mb_lLevelUpNeedEXP);
            }
        }
        return 0;

    }

    /// <summary>
    /// Linear scan by mb_iID. The card info, character function and spell function finders below
    /// follow the same pattern and return null on no match.
    /// </summary>
    public static ConfigCardType.DataEntry FindCardTypeEntry(int iCardType)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCardType.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigCardType.DataEntry pEntry = de.Value as ConfigCardType.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iID == iCardType)
            {
                return pEntry;
            }
        }

        return null;
    }

    /// <summary>
    /// GetAttrValueByLevel passes either a card's mb_iShowType or, for hit speed, the card type
    /// itself as this id.
    /// </summary>
    public static ConfigCardInfo.DataEntry FindCardInfoEntry(int iInfoID)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCardInfo.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigCardInfo.DataEntry pEntry = de.Value as ConfigCardInfo.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iID == iInfoID)
            {
                return pEntry;
            }
        }

        return null;
    }

    public static ConfigCharFunc.DataEntry FindCardFuncEntry(int iFuncID)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCharFunc.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigCharFunc.DataEntry pEntry = de.Value as ConfigCharFunc.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iID == iFuncID)
            {
                return pEntry;
            }
        }

        return null;
    }

    public static ConfigSpellFunc.DataEntry FindSpellFuncEntry(int iFuncID)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoSpellFunc.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigSpellFunc.DataEntry pEntry = de.Value as ConfigSpellFunc.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iID == iFuncID)
            {
                return pEntry;
            }
        }

        return null;
    }

    /// <summary>
    /// Level-up rows are shared by rarity, not by card: the card type's mb_iRarity and the
    /// requested level select the row. Null when the card type is unknown or no row matches.
    /// </summary>
    public static ConfigCardLevelUp.DataEntry FindCardLevelUpEntry(int iCardType, int iCurLevelUp)
    {
        ConfigCardType.DataEntry pCardTypeEntry = ConfigHelper.FindCardTypeEntry(iCardType);
        if (pCardTypeEntry == null)
        {
            return null;
        }

        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCardLevelUp.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigCardLevelUp.DataEntry pEntry = de.Value as ConfigCardLevelUp.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iRarity == pCardTypeEntry.mb_iRarity &&
                pEntry.mb_iLevel == iCurLevelUp)
            {
                return pEntry;
            }
        }

        return null;
    }

	/// <summary>
	/// Finds the sign-in reward for a period and day, matching the day against mb_iCount.
	/// </summary>
	public static ConfigSignRewardList.DataEntry GetDateSignInfo(int iPeriod,int iDay)
	{
		Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoSignRewardList.mb_vDataEntryTable;
		foreach (DictionaryEntry de in pHashTable)
		{
			ConfigSignRewardList.DataEntry pEntry = de.Value as ConfigSignRewardList.DataEntry;
			if (pEntry == null)
			{
				continue;
			}
			
			if (pEntry.mb_iPeriod == iPeriod &&
			    pEntry.mb_iCount == iDay)
			{
				return pEntry;
			}
		}
		
		return null;
	}

    /// <summary>
    /// Counts every value in the card type table, including cards with mb_bShow false, which
    /// GetAllShowCard leaves out.
    /// </summary>
    public static int GetTotalCardCount()
    {
        return ToolKitBaseDBManager.Instance.ConfigInfoCardType.mb_vDataEntryTable.Count;
    }

    /// <summary>
    /// Builds a display entry for each card type with mb_bShow set: a level 1 card with no
    /// fragments, not new, in CIM_PLAN mode. It is built from config alone, and list order follows
    /// Hashtable enumeration.
    /// </summary>
    public static List<Protocol.ST_CardAssetEntry_PB> GetAllShowCard()
    {
        List<Protocol.ST_CardAssetEntry_PB> kCardAssetList = new List<Protocol.ST_CardAssetEntry_PB>();
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoCardType.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigCardType.DataEntry pEntry = de.Value as ConfigCardType.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_bShow == false)
            {
                continue;
            }

            Protocol.ST_CardAssetEntry_PB vEntry = new Protocol.ST_CardAssetEntry_PB();
            vEntry.CardFragment = 0;
            vEntry.CardLevel = 1;
            vEntry.CardType = pEntry.mb_iID;
            vEntry.NewCard = false;
            vEntry.CardState = (int)GUIHelper.CardIconMode.CIM_PLAN;

            kCardAssetList.Add(vEntry);
        }
        return kCardAssetList;
    }
    
    /// <summary>
    /// Collects the content keys of tips matching both type and sub type, picks one with
    /// ToolKitBaseHelper.LocalRandom and returns its localized text. Gives string.Empty when no tip
    /// matches. The typed foreach casts each value, so a value of another type throws instead of
    /// being skipped.
    /// </summary>
    public static string GetRandomTip(int iType, int iSubType)
    {
        List<string> vTextList = new List<string>();
        foreach (ConfigTipList.DataEntry pEntry in ToolKitBaseDBManager.Instance.ConfigInfoTipList.mb_vDataEntryTable.Values)
        {
            if (pEntry.mb_iType != iType || pEntry.mb_iSubType != iSubType)
            {
                continue;
            }

            vTextList.Add(pEntry.mb_vContent);
        }

        if (vTextList.Count > 0)
        {
            int iIndex = ToolKitBaseHelper.LocalRandom(0, vTextList.Count);
            return LangLocalize.Get(vTextList[iIndex]);
        }

        return string.Empty;
    }

    /// <summary>
    /// A card info row holds ten (type, value) column pairs, checked in order 1 to 10, and the
    /// first type equal to eType gives its raw text. If columns 3 and 7 both carry the type, column
    /// 3 wins. With no match the text "0" comes back, which the callers' float parses read as zero.
    /// </summary>
    public static string GetCardInfoValueByType(GUIHelper.AttrType eType, ConfigCardInfo.DataEntry vEntry)
    {
        if (vEntry.mb_iInfoColType1 == (int)eType)
        {
            return vEntry.mb_vValue1;
        }
        if (vEntry.mb_iInfoColType2 == (int)eType)
        {
            return vEntry.mb_vValue2;
        }
        if (vEntry.mb_iInfoColType3 == (int)eType)
        {
            return vEntry.mb_vValue3;
        }
        if (vEntry.mb_iInfoColType4 == (int)eType)
        {
            return vEntry.mb_vValue4;
        }
        if (vEntry.mb_iInfoColType5 == (int)eType)
        {
            return vEntry.mb_vValue5;
        }
        if (vEntry.mb_iInfoColType6 == (int)eType)
        {
            return vEntry.mb_vValue6;
        }
        if (vEntry.mb_iInfoColType7 == (int)eType)
        {
            return vEntry.mb_vValue7;
        }
        if (vEntry.mb_iInfoColType8 == (int)eType)
        {
            return vEntry.mb_vValue8;
        }
        if (vEntry.mb_iInfoColType9 == (int)eType)
        {
            return vEntry.mb_vValue9;
        }
        if (vEntry.mb_iInfoColType10 == (int)eType)
        {
            return vEntry.mb_vValue10;
        }
        return "0";
    }

    /// <summary>
    /// Derives a card stat for a level by chaining lookups. The card type's mb_iUseFunc either keys
    /// a spell attribute row, for spell cards, or names a character function whose mb_iTargetType
    /// keys the cached character attribute. Any missing link gives 0.
    /// </summary>
    public static float GetAttrValueByLevel(GUIHelper.AttrType eType, int iCardType, int iLevel)
    {
        switch(eType)
        {
            case GUIHelper.AttrType.AT_HP:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharFunc.DataEntry vFuncEntry = ConfigHelper.FindCardFuncEntry(vCardEntry.mb_iUseFunc);
                    if (vFuncEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharAttribute.DataEntry vAttrEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vFuncEntry.mb_iTargetType, iLevel);
                    if (vAttrEntry == null)
                    {
                        return 0;
                    }
                    return vAttrEntry.mb_iMaxHP;
                }
            case GUIHelper.AttrType.AT_DPS:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }
                    // Here the card info row is found through the card type's mb_iShowType, while
                    // the hit speed case looks it up by the card type id.
                    ConfigCardInfo.DataEntry vCardInfoEntry = ConfigHelper.FindCardInfoEntry(vCardEntry.mb_iShowType);
                    if (vCardInfoEntry == null)
                    {
                        return 0;
                    }
                    // Damage per second is damage divided by the hit speed text, rounded down.
                    // Damage 120 with hit speed 1.5 gives 80. float.Parse throws on text that is
                    // not a number; the table's decimal point is read in every locale.
                    string strHitSpeed = ConfigHelper.GetCardInfoValueByType(GUIHelper.AttrType.AT_HITSPPED, vCardInfoEntry);
                    // Recurses into the damage case, so DPS follows whatever that case returns for
                    // spell and non-spell cards.
                    float fValue = ConfigHelper.GetAttrValueByLevel(GUIHelper.AttrType.AT_DAMAGE, iCardType, iLevel);
                    return Mathf.Floor(fValue / float.Parse(strHitSpeed, System.Globalization.CultureInfo.InvariantCulture));
                }
            // All four attribute types report the same base value: spell damage for spell cards,
            // normal damage for the rest.
            case GUIHelper.AttrType.AT_DAMAGE:
            case GUIHelper.AttrType.AT_AREA_DAMAGE:
            case GUIHelper.AttrType.AT_POISON_DAMAGE:
            case GUIHelper.AttrType.AT_SPELL_HEAL:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }

                    if(vCardEntry.mb_iType == (int)GUIHelper.CardType.CT_SPELL)
                    {
                        ConfigSpellAttribute.DataEntry vAttrEntry = ConfigHelper.FindSpellAttributeCSVEntry(vCardEntry.mb_iUseFunc, iLevel);
                        if (vAttrEntry == null)
                        {
                            return 0;
                        }
                        return vAttrEntry.mb_iSpellDamage;
                    }
                    else
                    {
                        ConfigCharFunc.DataEntry vFuncEntry = ConfigHelper.FindCardFuncEntry(vCardEntry.mb_iUseFunc);
                        if (vFuncEntry == null)
                        {
                            return 0;
                        }
                        ConfigCharAttribute.DataEntry vAttrEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vFuncEntry.mb_iTargetType, iLevel);
                        if (vAttrEntry == null)
                        {
                            return 0;
                        }
                        return vAttrEntry.mb_iNormalDamage;
                    }
                }
            case GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE:
                {
                    // Unlike the other cases, the card info row is read by card type id.
                    ConfigCardInfo.DataEntry vCardInfoEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardInfo.GetEntryPtr(iCardType);
                    if (vCardInfoEntry == null)
                    {
                        return 0;
                    }
                    string strScale = ConfigHelper.GetCardInfoValueByType(GUIHelper.AttrType.AT_DEATH_DAMAGE_RATE, vCardInfoEntry);
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharFunc.DataEntry vFuncEntry = ConfigHelper.FindCardFuncEntry(vCardEntry.mb_iUseFunc);
                    if (vFuncEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharAttribute.DataEntry vAttrEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vFuncEntry.mb_iTargetType, iLevel);
                    if (vAttrEntry == null)
                    {
                        return 0;
                    }
                    // The scale text multiplies normal damage and the product is truncated toward
                    // zero: scale 0.5 with damage 131 gives 65.5, then 65. A row without the
                    // column yields "0", so 0.
                    return (int)(float.Parse(strScale, System.Globalization.CultureInfo.InvariantCulture) * vAttrEntry.mb_iNormalDamage);
                }
            case GUIHelper.AttrType.AT_SHIELD_HP:
                {
                    // As with the death damage rate, the card info row is keyed by card type id.
                    // Its scale multiplies max HP and the result is truncated: 0.3 with 1000 HP
                    // gives 300.
                    ConfigCardInfo.DataEntry vCardInfoEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardInfo.GetEntryPtr(iCardType);
                    if (vCardInfoEntry == null)
                    {
                        return 0;
                    }
                    string strScale = ConfigHelper.GetCardInfoValueByType(GUIHelper.AttrType.AT_SHIELD_HP, vCardInfoEntry);
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharFunc.DataEntry vFuncEntry = ConfigHelper.FindCardFuncEntry(vCardEntry.mb_iUseFunc);
                    if (vFuncEntry == null)
                    {
                        return 0;
                    }
                    ConfigCharAttribute.DataEntry vAttrEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vFuncEntry.mb_iTargetType, iLevel);
                    if (vAttrEntry == null)
                    {
                        return 0;
                    }
                    return (int)(float.Parse(strScale, System.Globalization.CultureInfo.InvariantCulture) * vAttrEntry.mb_iMaxHP);
                }
            // Tower damage is read only for spell cards; any other card type returns 0.
            case GUIHelper.AttrType.AT_BUILDING_DAMAGE:
            case GUIHelper.AttrType.AT_POISON_BUILDING_DAMAGE:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }

                    if (vCardEntry.mb_iType == (int)GUIHelper.CardType.CT_SPELL)
                    {
                        ConfigSpellAttribute.DataEntry vAttrEntry = ConfigHelper.FindSpellAttributeCSVEntry(vCardEntry.mb_iUseFunc, iLevel);
                        if (vAttrEntry == null)
                        {
                            return 0;
                        }
                        return vAttrEntry.mb_iSpellTowerDamage;
                    }

                    return 0;
                }
            // Spell cards read mb_iEffectLevel from the spell attribute; other cards read
            // mb_iSummonLevel from the character attribute.
            case GUIHelper.AttrType.AT_SUMMON_LEVEL:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }

                    if (vCardEntry.mb_iType == (int)GUIHelper.CardType.CT_SPELL)
                    {
                        ConfigSpellAttribute.DataEntry vAttrEntry = ConfigHelper.FindSpellAttributeCSVEntry(vCardEntry.mb_iUseFunc, iLevel);
                        if (vAttrEntry == null)
                        {
                            return 0;
                        }
                        return vAttrEntry.mb_iEffectLevel;
                    }
                    else
                    {
                        ConfigCharFunc.DataEntry vFuncEntry = ConfigHelper.FindCardFuncEntry(vCardEntry.mb_iUseFunc);
                        if (vFuncEntry == null)
                        {
                            return 0;
                        }
                        ConfigCharAttribute.DataEntry vAttrEntry = ConfigHelper.FindActiveObjectAttributeCSVEntry(vFuncEntry.mb_iTargetType, iLevel);
                        if (vAttrEntry == null)
                        {
                            return 0;
                        }
                        return vAttrEntry.mb_iSummonLevel;
                    }
                }
            // Reads the hit speed text of the card info row whose id is the card type; a row
            // without that column yields "0", so 0.
            case GUIHelper.AttrType.AT_HITSPPED:
                {
                    ConfigCardInfo.DataEntry vCardInfoEntry = ConfigHelper.FindCardInfoEntry(iCardType);
                    if (vCardInfoEntry == null)
                    {
                        return 0;
                    }

                    return float.Parse(ConfigHelper.GetCardInfoValueByType(GUIHelper.AttrType.AT_HITSPPED, vCardInfoEntry), System.Globalization.CultureInfo.InvariantCulture);
                }
            case GUIHelper.AttrType.AT_SPELL_TIME:
            case GUIHelper.AttrType.AT_SPELL_TIME_NOUPGRADE:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return 0;
                    }

                    // The spell attribute table is searched without checking the card's type, so
                    // any card whose mb_iUseFunc and level match a spell row gets that row's time.
                    ConfigSpellAttribute.DataEntry vAttrEntry = ConfigHelper.FindSpellAttributeCSVEntry(vCardEntry.mb_iUseFunc, iLevel);
                    if (vAttrEntry == null)
                    {
                        return 0;
                    }
                    // Rounds to one decimal by scaling by 10, rounding and dividing back by 10.
                    float fShowTime = Mathf.Round(vAttrEntry.mb_iSpellTime * 10) / 10f;
                    return fShowTime;
                }

            
            
        }
        // Any attribute type without a case above gives 0.
        return 0f;
    }

    /// <summary>
    /// Turns an attribute into display text. vValue is the raw column text, and most cases return
    /// it as is, append a localized unit suffix, or localize it as a key. Deploy time ignores
    /// vValue and reads the card type row, showing "???" for an unknown card.
    /// </summary>
    public static string GetAttrShowInfoValue(GUIHelper.AttrType eType, string vValue, int iCardType, int iLevel)
    {
        switch (eType)
        {
            case GUIHelper.AttrType.AT_HITSPPED:
                {
                    return vValue;
                }
            case GUIHelper.AttrType.AT_RADIUS:
                {
                    return vValue + LangLocalize.Get("米");
                }
            // Target and speed values are localization keys themselves, so they are translated
            // rather than shown raw.
            case GUIHelper.AttrType.AT_TARGET:
                {
                    return LangLocalize.Get(vValue);
                }
            case GUIHelper.AttrType.AT_SUMMON_INT:
                {
                    return vValue + LangLocalize.Get("秒");
                }
            case GUIHelper.AttrType.AT_DEPLOY_TIME:
                {
                    ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(iCardType);
                    if (vCardEntry == null)
                    {
                        return "???";
                    }
                    return vCardEntry.mb_fDeployTime.ToString() + LangLocalize.Get("秒");
                }
            case GUIHelper.AttrType.AT_COUNT:
                {
                    return vValue;
                }
            case GUIHelper.AttrType.AT_LIFE_TIME:
                {
                    return vValue + LangLocalize.Get("秒");
                }
            case GUIHelper.AttrType.AT_SPEED:
                {
                    return LangLocalize.Get(vValue);
                }
            case GUIHelper.AttrType.AT_ATT_DIS:
                {
                    return vValue;
                }
            case GUIHelper.AttrType.AT_SPELL_TIME:
            case GUIHelper.AttrType.AT_SPELL_TIME_NOUPGRADE:
                {
                    return vValue + LangLocalize.Get("秒");
                }
            case GUIHelper.AttrType.AT_CLONE_NORMAL:
                {
                    return vValue + LangLocalize.Get("级");
                }
            case GUIHelper.AttrType.AT_CLONE_RARE:
                {
                    return vValue + LangLocalize.Get("级");
                }
            case GUIHelper.AttrType.AT_CLONE_EPIC:
                {
                    return vValue + LangLocalize.Get("级");
                }
            case GUIHelper.AttrType.AT_CLONE_LEGENDARY:
                {
                    return vValue + LangLocalize.Get("级");
                }
            case GUIHelper.AttrType.AT_FOOD_SPEED:
                {
                    return vValue + LangLocalize.Get("秒/点");
                }
            default:
                {
                    // Upgradeable attributes are recomputed for iLevel, so the shown value follows
                    // the requested level rather than vValue. A broken lookup chain shows "0", and
                    // other attributes show "???".
                    if (GUIHelper.CanAttrUpgrade(eType) == true)
                    {
                        return GetAttrValueByLevel(eType, iCardType, iLevel).ToString();
                    }
                    return "???";
                }  
            
        }
    }

    /// <summary>
    /// Finds the chest row by chest type and level. GetOpenChestCost and GetOpenChestTime repeat
    /// the same match.
    /// </summary>
    public static ConfigChestDetail.DataEntry GetChestDetail(GameControllerHelper.ChestType eType, int iLevel)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoChestDetail.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigChestDetail.DataEntry pEntry = de.Value as ConfigChestDetail.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iChestType == (int)eType &&
                pEntry.mb_iLevel == iLevel)
            {
                return pEntry;
            }
        }

        return null;
    }

	/// <summary>
	/// The typed foreach casts every value, so a value that is not a chest info entry throws rather
	/// than being skipped.
	/// </summary>
	public static ConfigChestInfo.DataEntry GetChestInfo(int iID)
	{
		Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.mb_vDataEntryTable;
		foreach(ConfigChestInfo.DataEntry pEntry in pHashTable.Values)
		{
			if (pEntry.mb_iID == iID)
			{
				return pEntry;
			}
		}

		return null;
	}

    /// <summary>
    /// Prices the remaining time in proportion to the full open time and rounds up. An
    /// mb_vAccPrice.Z of 60 with 1800 left of an open time of 3600 gives 30. The math is in float,
    /// so 1 left of 3600 still costs 1. When no row matches, 999 is returned.
    /// </summary>
    public static int GetOpenChestCost(GameControllerHelper.ChestType eType, int iLevel, int iLeftTime)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoChestDetail.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigChestDetail.DataEntry pEntry = de.Value as ConfigChestDetail.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iChestType == (int)eType &&
                pEntry.mb_iLevel == iLevel)
            {
                return Mathf.CeilToInt((float)pEntry.mb_vAccPrice.Z * iLeftTime / pEntry.mb_iOpenTime);
            }
        }
        return 999;
    }

	/// <summary>
	/// Formats the row's open time with ToolKitBaseHelper.GetHourString; empty string when no row
	/// matches.
	/// </summary>
	public static string GetOpenChestTime(GameControllerHelper.ChestType eType, int iLevel)
	{
		Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoChestDetail.mb_vDataEntryTable;
		foreach (DictionaryEntry de in pHashTable)
		{
			ConfigChestDetail.DataEntry pEntry = de.Value as ConfigChestDetail.DataEntry;
			if (pEntry == null)
			{
				continue;
			}
			
			if (pEntry.mb_iChestType == (int)eType &&
			    pEntry.mb_iLevel == iLevel)
			{
				return ToolKitBaseHelper.GetHourString(pEntry.mb_iOpenTime);
			}
		}

		return string.Empty;
	}

    /// <summary>
    /// Returns every training entry with this type and level, in Hashtable enumeration order; an
    /// empty list when none match.
    /// </summary>
    public static List<ConfigTrainingList.DataEntry> FindTrainingListByTypeAndLevel(int iType, uint uiLevel)
    {
        List<ConfigTrainingList.DataEntry> vList = new List<ConfigTrainingList.DataEntry>();
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoTrainingList.mb_vDataEntryTable;
        foreach (ConfigTrainingList.DataEntry pEntry in pHashTable.Values)
        {
            if (pEntry.mb_iType == iType &&
                pEntry.mb_iLevel == uiLevel)
            {
                vList.Add(pEntry);
            }
        }
        return vList;
    }

    /// <summary>
    /// Every talk entry of the type, in enumeration order; an empty list when none match.
    /// </summary>
    public static List<ConfigTalkList.DataEntry> FindTalkListByType(int iType)
    {
        List<ConfigTalkList.DataEntry> vList = new List<ConfigTalkList.DataEntry>();
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoTalkList.mb_vDataEntryTable;
        foreach (ConfigTalkList.DataEntry pEntry in pHashTable.Values)
        {
            if (pEntry.mb_iType == iType)
            {
                vList.Add(pEntry);
            }
        }
        return vList;
    }
    
    /// <summary>
    /// Returns the first tournament of the type met during enumeration, or null.
    /// </summary>
    public static ConfigTournamentList.DataEntry FindTournamentByType(int iType)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoTournamentList.mb_vDataEntryTable;
        foreach (ConfigTournamentList.DataEntry pEntry in pHashTable.Values)
        {
            if (pEntry.mb_iType == iType)
            {
                return pEntry;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first arena whose mb_vOpenCard contains the card id's decimal text, or null.
    /// </summary>
    public static ConfigArenaList.DataEntry FindArenaByCard(int iCard)
    {
        string strCard = iCard.ToString();
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.mb_vDataEntryTable;
        foreach (ConfigArenaList.DataEntry pEntry in pHashTable.Values)
        {
            if (pEntry.mb_vOpenCard.Contains(strCard))
            {
                return pEntry;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds a diamond shop item by channel id and slot index; null when none matches.
    /// </summary>
    public static ConfigShopDiamond.DataEntry GetShopDiamondItem(int iChannelId, int iIndex)
    {
        foreach (ConfigShopDiamond.DataEntry pEntry in ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.mb_vDataEntryTable.Values)
        {
            if (pEntry.mb_iChannelID == iChannelId &&
                pEntry.mb_iIndex == iIndex)
            {
                return pEntry;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the store product id with string equality, which is exact and case-sensitive.
    /// </summary>
    public static ConfigShopDiamond.DataEntry GetShopDiamondItem(string productId)
    {
        foreach (ConfigShopDiamond.DataEntry pEntry in ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.mb_vDataEntryTable.Values)
        {
            if (pEntry.mb_vProductID == productId)
            {
                return pEntry;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds a skill trigger's level-up row for a level; null when none matches.
    /// </summary>
    public static ConfigTriggerLevelUp.DataEntry FindSkillTriggerLevelUpEntry(int iSkillTriggerID, int iLevel)
    {
        Hashtable pHashTable = ToolKitBaseDBManager.Instance.ConfigInfoTriggerLevelUp.mb_vDataEntryTable;
        foreach (DictionaryEntry de in pHashTable)
        {
            ConfigTriggerLevelUp.DataEntry pEntry = de.Value as ConfigTriggerLevelUp.DataEntry;
            if (pEntry == null)
            {
                continue;
            }

            if (pEntry.mb_iTriggerID == iSkillTriggerID &&
                pEntry.mb_iLevel == iLevel)
            {
                return pEntry;
            }
        }

        return null;
    }
}
