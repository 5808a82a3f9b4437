/*
 * Parses a text list of files, one per line, where a line is either a bare path or
 * 'path,md5,size'; Launcher's first install copies each entry of FileList.
 */
using System.Collections.Generic;
using System;

class ListFile
{
	private	List<string>  mb_vFileList = new List<string>();
	private List<string>  mb_vMD5List = new List<string>();
	private List<int>  mb_vSizeList = new List<int>();

	public ListFile()
	{
	}

	public void FillFromString(string content)
	{	
		mb_vFileList.Clear();
		
		//get the path for reading file
		
		//deal with Windows OS
		string[] seperator = null;
		
		// If any CRLF is present the whole text is split on CRLF only, otherwise on LF; empty
		// lines are dropped either way.
		if(content.IndexOf("\r\n") >= 0)
		{
			seperator = new string[]{"\r\n"};
		}
		else
		{
			seperator = new string[]{"\n"};
		}
		
		string[] filePathList = content.Split(seperator,StringSplitOptions.RemoveEmptyEntries);

		foreach(string filePath in filePathList)
		{
			if (filePath.Contains(","))
			{
				// E.g. 'GUI/a.bin,abc,1024' adds 'GUI/a.bin', 'abc' and 1024; bare paths are added
				// to FileList only.
				string[] infoArray = filePath.Split(',');
				mb_vFileList.Add(infoArray[0]);
				mb_vMD5List.Add(infoArray[1]);
				mb_vSizeList.Add(int.Parse(infoArray[2]));

			}
			else
			{
				mb_vFileList.Add(filePath);
			}

		}
	}

	public List<string>  FileList
    {
		get{return mb_vFileList;}
	}
	public List<string>  MD5List
    {
		get{return mb_vMD5List;}
    }
	public List<int>  SizeList
    {
		get{return mb_vSizeList;}
    }
}
