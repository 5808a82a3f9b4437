/*
 * Loads Lua script text through LuaLoader into one shared LuaState and keeps named functions from
 * it under a "file.function" key. Init must run before RegisterLuaFunction, because the state is
 * created only there.
 */
using LuaInterface;
using System.Collections.Generic;


public class LuaFixMananger
{
    public LuaState mb_vLuaState;

    /// <summary>
    /// Maps "file.function" keys to resolved functions; registering the same key again replaces the
    /// earlier entry.
    /// </summary>
    public Dictionary<string, LuaFunction> mb_vTable = new Dictionary<string,LuaFunction>();

    private static readonly LuaFixMananger instance = new LuaFixMananger();
    public static LuaFixMananger Instance
    {
        get
        {
            return instance;
        }
    }

    public void Init()
    {
        mb_vLuaState = new LuaState();
    }

    public void RegisterLuaFunction( string vFileName, string vFunctionName )
    {
        string fileString = LuaLoader.Instance.GetScript(vFileName);
        if (null == fileString)
        {
            ToolKitBaseDebugManager.LogError("Can Load Lua Script " + vFileName);
            return;
        }

        // Running the script first defines its globals, which the lookup below resolves.
        mb_vLuaState.DoString(fileString);

        string strKey = vFileName + "." + vFunctionName;

        LuaFunction vFunction = mb_vLuaState.GetFunction(strKey);
        if ( null == vFunction )
        {
            ToolKitBaseDebugManager.LogError("Can Load Lua Function " + strKey);
            return;
        }

        if (mb_vTable.ContainsKey(strKey))
        {
            mb_vTable[strKey] = vFunction;
        }
        else
        {
            mb_vTable.Add(strKey, vFunction);
        }
    }
}
