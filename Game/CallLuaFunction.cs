using UnityEngine;
using LuaInterface;

public class CallLuaFunction : MonoBehaviour
{
    // luaFunc returns a single value
    string script =
    @"
            function luaFunc(message)
                print(message)
                return 42
            end
        ";

    /// <summary>
    /// Runs the script once, then looks up and calls one of its global functions by name.
    /// </summary>
    void Start()
    {
        // Create a script environment
        LuaState lua = new LuaState();

        // Load our script
        lua.DoString(script);

        // Get a function object
        LuaFunction func = lua.GetFunction("luaFunc");

        // Call our Lua function passing it a string value
        object[] ret = func.Call("I called a lua function!");

        // Print our return value
        print(ret[0]);
    }

    void Update()
    { }
}
