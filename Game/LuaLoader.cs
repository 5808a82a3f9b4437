/*
 * Lazily created singleton whose Init coroutine reads every file directly inside
 * persistentDataPath/Lua, decodes it with Encryptor and stores the text by file name, yielding one
 * frame per file. IsDone turns true only after the loop ends; GetScript returns null for unknown
 * names.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LuaLoader
{
	private static LuaLoader instance;
	
	private bool bIsDone = false;

	private Dictionary<string, string> vLuaScriptDic = new Dictionary<string, string>();

	public LuaLoader()
	{
	}

	public static LuaLoader Instance
	{

		get
		{
			if(instance == null)
			{
				instance = new LuaLoader();
			}

			return instance;
		}
	}

    public IEnumerator Init()
    {
		bIsDone = false;

		string LuaPath = Path.Combine(Application.persistentDataPath, "Lua/");

		if (Directory.Exists(LuaPath))
		{
			string[] LuaFileList = Directory.GetFiles(LuaPath);
			foreach (string LuaFile in LuaFileList)
			{
				byte[] vBuff = File.ReadAllBytes(LuaFile);

				string content = Encryptor.DecodeString(vBuff);

                if (content != null)
                {
					// Keyed without extension, so 'main.lua' is fetched as 'main'; a null decode
					// result is left out.
					vLuaScriptDic.Add(Path.GetFileNameWithoutExtension(LuaFile), content);
				}
				yield return null;
			}
		}
		bIsDone = true;
	}


	public bool IsDone
	{
		get { return bIsDone; }
	}

	public string GetScript(string ScriptName)
	{
		if(vLuaScriptDic.ContainsKey(ScriptName))
			return vLuaScriptDic[ScriptName];

		return null;
	}
}
