/*
 * Builds a reverse index from each translation entry's Chinese text to the entry, so translations
 * can be found by the displayed string. Init must run after ConfigInfoTranslationList is filled.
 * When Chinese texts repeat, the last entry iterated wins.
 */
using System.Collections;

public class LangLocalizeTable
{
	public Hashtable mb_vDataEntryTable = new Hashtable();
	public void Init()
	{
		mb_vDataEntryTable.Clear ();
		foreach (DictionaryEntry DictEnt in ToolKitBaseDBManager.Instance.ConfigInfoTranslationList.mb_vDataEntryTable)
		{
			ConfigTranslationList.DataEntry vEntry = DictEnt.Value as ConfigTranslationList.DataEntry;
			mb_vDataEntryTable[vEntry.mb_vChineses] = vEntry;
		}
	}

	public ConfigTranslationList.DataEntry GetEntryPtr(string vChineses)
	{
		// Returns null for an unknown key.
		return mb_vDataEntryTable[vChineses] as ConfigTranslationList.DataEntry;
	}
	
	public bool ContainsID(string vChineses)
	{
		return mb_vDataEntryTable.ContainsKey(vChineses);
	}
}
