/*
 * Reads and edits values in one XML file at a time through backslash-separated paths. Open loads
 * the file and keeps its root element. GetString and SetString use SplitValuePath to turn a path
 * into child names and an optional attribute, walk down from the root, and read or overwrite that
 * element's text or attribute. The typed getters and setters are thin wrappers over these two.
 * Edits stay in memory and mark the engine dirty; Close writes to the opened file only when dirty,
 * while CloseWithoutSave drops the flags without saving.
 */
using System.IO;
using System.Xml;

public class ToolKitXmlEngine
{    
    #region CTor
    public bool Open(string fileName)
    {
        mb_vRootNode = null;
        if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
        {
            mb_sDocumentName = fileName;
            // Clearing XmlResolver stops the load from fetching external DTDs or entities.
            mb_vDocument.XmlResolver = null;
            mb_vDocument.Load(fileName);
            mb_vRootNode = mb_vDocument.DocumentElement;
        }

        // A failed open clears any earlier root, so this reports false rather than keeping a
        // document opened before.
        mb_bIsOpen = null != mb_vRootNode;
        return mb_bIsOpen;
    }
    public void Close()
    {
        if (mb_bIsOpen && mb_bIsDirty)
        {
            mb_vDocument.Save(mb_sDocumentName);
        }

        mb_bIsOpen = false;
        mb_bIsDirty = false;
    }
    public void CloseWithoutSave()
    {
        mb_bIsOpen = false;
        mb_bIsDirty = false;
    }
    #endregion
    #region Set Get
    public bool GetString(string valueName, ref string value)
    {
        if (!mb_bIsOpen)
        {
            // While no file is open, every getter and setter logs and returns false, including
            // after Close.
            ToolKitBaseDebugManager.Log("The file '" + mb_sDocumentName + "' is not open");
            return false;
        }

        bool retValue = false;

        if ((null != mb_vRootNode) && (!string.IsNullOrEmpty(valueName)))
        {
            XmlElement xe = mb_vRootNode;
            // SplitValuePath stores its result in fields, so the walk below must follow it
            // directly.
            SplitValuePath(valueName);

            // retValue is reset for each name, so it ends true only if every name matched. If
            // a step misses, the search stops there.
            foreach (string name in mb_sChildNames)
            {
                retValue = false;

                XmlNodeList nodeList = xe.ChildNodes;
                foreach (XmlNode node in nodeList)
                {                    
                    // The path starts below the root, whose own name is never matched. At each
                    // level the first child with that name is taken: "Audio\Music:volume" goes
                    // root, then the first Audio, then the first Music, and reads the attribute
                    // volume.
                    if (node.Name == name)
                    {
                        xe = node as XmlElement;
                        retValue = true;
                        break;
                    }
                }
                if (!retValue)
                {
                    break;
                }
            }

            if (retValue)
            {
                // With no attribute in the path, the element's text is read. A self-closing
                // element such as <Music/> counts as empty, so the call returns false and sets
                // value to empty.
                if (mb_sPropertyName != string.Empty)
                {
                    retValue = xe.HasAttribute(mb_sPropertyName);
                    // A missing attribute also returns false and sets value to empty.
                    value = (retValue) ? xe.GetAttribute(mb_sPropertyName) : string.Empty;
                }
                else
                {                   
                    retValue = !xe.IsEmpty;
                    value = (retValue) ? xe.InnerText : string.Empty;
                }
            }           
        }

        return retValue;
    }
    public bool SetString(string valueName, string value)
    {
        if (!mb_bIsOpen)
        {
            ToolKitBaseDebugManager.Log("The file '" + mb_sDocumentName + "' is not open");
            return false;
        }

        bool retValue = false;

        if ((null != mb_vRootNode) && (!string.IsNullOrEmpty(valueName)))
        {
            XmlElement xe = mb_vRootNode;
            SplitValuePath(valueName);

            foreach (string name in mb_sChildNames)
            {
                retValue = false;

                XmlNodeList nodeList = xe.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    if (node.Name == name)
                    {
                        xe = node as XmlElement;
                        retValue = true;
                        break;
                    }
                }
                if (!retValue)
                {
                    break;
                }
            }

            // SetString only changes attributes and text that already exist: a missing attribute,
            // an empty element or a path that does not match returns false and adds nothing.
            if (retValue)
            {
                if (mb_sPropertyName != string.Empty)
                {
                    retValue = xe.HasAttribute(mb_sPropertyName);
                    if (retValue)
                    {
                        xe.SetAttribute(mb_sPropertyName, value);
                    }
                }
                else
                {
                    retValue = !xe.IsEmpty;
                    if (retValue)
                    {
                        xe.InnerText = value;
                    }
                }

                // Dirty is only ever raised here, so one successful set is enough for Close to
                // save.
                mb_bIsDirty = mb_bIsDirty || retValue;
            }
        }

        return retValue;
    }
    public bool GetInt(string valueName, ref int value)
    {
        string strValue = string.Empty;
        if (GetString(valueName, ref strValue))
        {
            // int.Parse and bool.Parse throw on text they cannot read rather than returning false;
            // bool.Parse accepts "true" or "false" in any letter case.
            value = int.Parse(strValue);
            return true;
        }
        return false;
    }
    public bool SetInt(string valueName, int value)
    {
        return SetString(valueName, value.ToString());
    }
    public bool GetBoolean(string valueName, ref bool value)
    {
        string strValue = string.Empty;
        if (GetString(valueName, ref strValue))
        {
            value = bool.Parse(strValue);
            return true;
        }
        return false;
    }
    public bool SetBoolean(string valueName, bool value)
    {
        // bool.ToString writes "True" or "False", which GetBoolean parses back.
        return SetString(valueName, value.ToString());
    }
    public bool GetFloat(string valueName, ref float value)
    {
        string strValue = string.Empty;
        if (GetString(valueName, ref strValue))
        {
            // Float and double text is written and read with the invariant culture, so a file reads
            // back the same in every locale.
            value = float.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }
        return false;
    }
    public bool SetFloat(string valueName, float value)
    {
        return SetString(valueName, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
    public bool GetDouble(string valueName, ref double value)
    {
        string strValue = string.Empty;
        if (GetString(valueName, ref strValue))
        {
            value = double.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }
        return false;
    }
    public bool SetDouble(string valueName, double value)
    {
        return SetString(valueName, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
    #endregion        
    #region property
    private void SplitValuePath(string valuePath)
    {
        if (!valuePath.Contains(":"))
        {
            // Without a colon, the whole path is element names split on backslashes.
            mb_sChildNames = valuePath.Split('\\');
            mb_sPropertyName = string.Empty;
            return;
        }
        // Only the text before the first colon and the text between the first and second colons
        // are used: "A\B:c" gives the names A and B and the attribute c.
        string[] cols = valuePath.Split(':');
        mb_sChildNames = cols[0].Split('\\');
        mb_sPropertyName = cols[1];
    }
    #endregion
    #region Data
    private XmlDocument mb_vDocument = new XmlDocument();
    private XmlElement mb_vRootNode = null;
    /// <summary>
    /// Hold the last parsed path; every Get or Set overwrites them.
    /// </summary>
    private string[] mb_sChildNames;
    private string mb_sPropertyName = string.Empty;
    /// <summary>
    /// Kept from the last successful Open, so Close saves to that file and the not-open message
    /// names it.
    /// </summary>
    private string mb_sDocumentName = string.Empty;
    private bool mb_bIsOpen = false;
    private bool mb_bIsDirty = false;
    #endregion
}
