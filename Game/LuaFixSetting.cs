/*
 * Singleton that, when the Lua fix table exists in persistent storage, initializes LuaFixMananger,
 * decodes the file with Encryptor and registers each 'Class.function' line with the manager. If
 * the file is absent Init does nothing.
 */
using System;
using System.IO;
using UnityEngine;

class LuaFixSetting
{
	private static LuaFixSetting mb_vInstance = new LuaFixSetting();

	public static LuaFixSetting Instance
	{
		get
		{
			return mb_vInstance;
		}
	}

	private string filePath;

	private string header;
	
	public void Init()
	{
		filePath = Path.Combine(Application.persistentDataPath, LauncherConstants.LUAFIXSET_FILE);

		header = "file://";

		if(File.Exists(filePath))
		{
			//init hotfix manager
			LuaFixMananger.Instance.Init();

			byte[] buff = File.ReadAllBytes(filePath);

			string fileContent = Encryptor.DecodeString(buff);
			
			string[] sepString = fileContent.Split('\n');
			
			for(int i = 0,iCount = sepString.Length;i < iCount;i++)
			{
				// Trimming a trailing CR lets CRLF files parse; e.g. 'Hero.Attack' registers class
				// 'Hero' and function 'Attack'.
				string[]  funcString = sepString[i].TrimEnd('\r').Split('.');

				// Lines without exactly one dot, such as blank ones, are skipped.
				if(funcString.Length != 2)
				{
					continue;
				}

				string className = funcString[0];

				string funcName = funcString[1];

				ToolKitBaseDebugManager.Log("Register " + className + "." + funcName); 

				LuaFixMananger.Instance.RegisterLuaFunction(className,funcName);
			}
		}
	}
}
