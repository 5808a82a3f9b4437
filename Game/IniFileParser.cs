using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// INI text: "[SECTION]" lines open a section, "KEY=VALUE" lines set a key in it (the value is
/// everything after the first '=', so base64 values keep their padding). Lines starting with ';'
/// or '#' are comments; names and values are trimmed. Keys before the first section belong to the
/// section "". Names are case-sensitive; sections and keys keep the order they were first added in.
/// </summary>
public class IniFileParser
{
    private class Section
    {
        public string mb_sName;
        public List<string> mb_vKeys = new List<string>();
        public Dictionary<string, string> mb_vValues = new Dictionary<string, string>(StringComparer.Ordinal);
    }

    private List<Section> mb_vSections = new List<Section>();
    private Dictionary<string, Section> mb_vSectionMap = new Dictionary<string, Section>(StringComparer.Ordinal);

    /// <summary>
    /// Adds the settings of the text to those held; a key given again takes the new value.
    /// </summary>
    public void ParseString(string sText)
    {
        if (string.IsNullOrEmpty(sText))
        {
            return;
        }

        string sSection = string.Empty;
        string[] vLines = sText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < vLines.Length; ++i)
        {
            string sLine = vLines[i].Trim().TrimStart('\uFEFF');
            if (sLine.Length == 0 || sLine[0] == ';' || sLine[0] == '#')
            {
                continue;
            }

            if (sLine[0] == '[' && sLine[sLine.Length - 1] == ']')
            {
                sSection = sLine.Substring(1, sLine.Length - 2).Trim();
                _findSection(sSection, true);
                continue;
            }

            int iEqual = sLine.IndexOf('=');
            if (iEqual <= 0)
            {
                continue;
            }
            AddSetting(sSection, sLine.Substring(0, iEqual).Trim(), sLine.Substring(iEqual + 1).Trim());
        }
    }

    /// <summary>
    /// Returns "" when the section or the key is absent.
    /// </summary>
    public string GetSetting(string sSection, string sKey)
    {
        Section vSection = _findSection(sSection, false);
        if (null == vSection || null == sKey)
        {
            return string.Empty;
        }

        string sValue;
        if (vSection.mb_vValues.TryGetValue(sKey, out sValue))
        {
            return sValue;
        }
        return string.Empty;
    }

    /// <summary>
    /// Sets the key, adding the section and the key when they are new.
    /// </summary>
    public void AddSetting(string sSection, string sKey, string sValue)
    {
        if (string.IsNullOrEmpty(sKey))
        {
            return;
        }

        Section vSection = _findSection(sSection, true);
        if (!vSection.mb_vValues.ContainsKey(sKey))
        {
            vSection.mb_vKeys.Add(sKey);
        }
        vSection.mb_vValues[sKey] = sValue ?? string.Empty;
    }

    public void DeleteSetting(string sSection, string sKey)
    {
        Section vSection = _findSection(sSection, false);
        if (null == vSection || null == sKey)
        {
            return;
        }

        if (vSection.mb_vValues.Remove(sKey))
        {
            vSection.mb_vKeys.Remove(sKey);
        }
    }

    /// <summary>
    /// The settings as INI text that ParseString reads back to the same settings.
    /// </summary>
    public string SettingToString()
    {
        StringBuilder vBuilder = new StringBuilder();
        for (int i = 0; i < mb_vSections.Count; ++i)
        {
            Section vSection = mb_vSections[i];
            if (vSection.mb_sName.Length > 0)
            {
                vBuilder.Append('[').Append(vSection.mb_sName).Append("]\r\n");
            }
            else if (vSection.mb_vKeys.Count == 0)
            {
                continue;
            }

            for (int k = 0; k < vSection.mb_vKeys.Count; ++k)
            {
                string sKey = vSection.mb_vKeys[k];
                vBuilder.Append(sKey).Append('=').Append(vSection.mb_vValues[sKey]).Append("\r\n");
            }
        }
        return vBuilder.ToString();
    }

    public void Clear()
    {
        mb_vSections.Clear();
        mb_vSectionMap.Clear();
    }

    /// <summary>
    /// The section "" is kept first, so that its keys, written without a header, come before any
    /// "[SECTION]" line when the text is read back.
    /// </summary>
    private Section _findSection(string sName, bool bCreate)
    {
        if (null == sName)
        {
            sName = string.Empty;
        }

        Section vSection;
        if (mb_vSectionMap.TryGetValue(sName, out vSection) || !bCreate)
        {
            return vSection;
        }

        vSection = new Section();
        vSection.mb_sName = sName;
        mb_vSectionMap.Add(sName, vSection);
        if (sName.Length == 0)
        {
            mb_vSections.Insert(0, vSection);
        }
        else
        {
            mb_vSections.Add(vSection);
        }
        return vSection;
    }
}
