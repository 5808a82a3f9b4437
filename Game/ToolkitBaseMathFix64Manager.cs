/*
 * Loads a fixed-point sine lookup table from a text file in the app's persistent data folder and
 * fills Fix64.SinLut with it. Init reads the file, parses comma-separated hexadecimal values in
 * order into the table, and logs any failure and how long loading took.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;

/// <summary>
/// this class used to initialize lut file
///  Lut file list:
///  "SinLut.txt"
///  "TanLut.txt"
/// </summary>
public class ToolkitBaseMathFix64Manager
{
    //lut file name
    private const string MATH_FIX64_SIN__FILE = "SinLut.txt";
    private const string MATH_FIX64_TAN__FILE = "TanLut.txt";

    /// <summary>
    /// Lookup files are read from this folder, joined with a "/" and the file name.
    /// </summary>
    private string mb_vLutDir = Application.persistentDataPath;
    /// <summary>
    ///constructor
    /// </summary>
    public ToolkitBaseMathFix64Manager()
    {

    }
    static ToolkitBaseMathFix64Manager instance = new ToolkitBaseMathFix64Manager();
    public static ToolkitBaseMathFix64Manager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Returns false and logs an error when the file is missing, or returns whatever the parser
    /// returns.
    /// </summary>
    private bool ReadLutFile(string vLutFilename)
    {
        bool vRet;
        // filename
        string vFilename = mb_vLutDir + "/" + vLutFilename;
        if (System.IO.File.Exists(vFilename))
        {
            // open the reader
            StreamReader vReader = new StreamReader(vFilename, System.Text.Encoding.UTF8);
            vRet = this.ParseMathLutString(vReader.ReadToEnd(), vLutFilename);
            // close the file
            vReader.Close();
            return vRet;
        }
        else
        {
            ToolKitBaseDebugManager.LogError("Can't find LutFile:" + vFilename);
            return false;
        }
    }
    /// <summary>
    /// initialize math
    /// </summary>
    public void Init()
    {
        DateTime d1 = DateTime.Now;
        // Only the sine file is read here.
        bool ret = this.ReadLutFile(MATH_FIX64_SIN__FILE);
        if (!ret)
        {
            ToolKitBaseDebugManager.LogError("ReadLutFile SinLut.txt failed");
        }
        DateTime d2 = DateTime.Now;
        TimeSpan dif = d2 - d1;
        ToolKitBaseDebugManager.Log("Fix64 load spending time:" + dif.TotalMilliseconds.ToString());
    }

    private bool ParseMathLutString(string vFileContent, string vLutFilename)
    {
        int vilindex = 0;
        // The file is split on newlines and each line is trimmed, so Windows line endings and
        // blank lines are tolerated.
        string[] OneLine = vFileContent.Split('\n');
        foreach (string fileLine in OneLine)
        {
            string trimmedLine = fileLine.Trim();
            if (trimmedLine == string.Empty)
            { continue; }
            char[] charSplit = { ',' };

            string[] lutFileArray = trimmedLine.Split(charSplit);
            try
            {
                // The last field of each line is never parsed, so each line's values are expected
                // to end with a comma.
                for (int i = 0; i < (lutFileArray.Length - 1); i++)
                {
                    // A trailing "L" is removed and the rest is read as base 16; for example
                    // "0x1AL" becomes 26.
                    string tmp = lutFileArray[i].Replace("L", string.Empty).Trim();
                    if (vLutFilename == MATH_FIX64_SIN__FILE)
                    {
                        // The index runs on across lines, so values fill the table in file order.
                        Fix64.SinLut[vilindex++] = Convert.ToInt64(tmp, 16);
                    }
                    else if (vLutFilename == MATH_FIX64_TAN__FILE)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                // A bad hex value, or more values than the table holds, stops parsing here, and
                // values already written stay in the table.
                ToolKitBaseDebugManager.LogError(e.Message + ", ReadLut " + vLutFilename + "index:" + vilindex);
                return false;
            }
        }
        return true;
    }
}
