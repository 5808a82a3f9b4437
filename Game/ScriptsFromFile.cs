/*
 * Runs the assigned Lua text asset once in a new LuaState at Start.
 */
using UnityEngine;
using LuaInterface;

public class ScriptsFromFile : MonoBehaviour
{
    public TextAsset scriptFile;

    void Start()
    {
        LuaState lua = new LuaState();
        lua.DoString(scriptFile.text);
    }

    void Update() { }
}
