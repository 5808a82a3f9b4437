// Stand-in for uLua's LuaInterface.LuaFunction, not uLua itself: wraps NLua's LuaFunction.
// Numbers come back as double, as they did from uLua's Lua 5.1 (NLua's Lua 5.4 gives long for integers).
using System;

namespace LuaInterface
{
    public class LuaFunction
    {
        private readonly LuaState mb_vOwner;
        private readonly NLua.LuaFunction mb_vFunction;

        public LuaFunction(LuaState vOwner, NLua.LuaFunction vFunction)
        {
            mb_vOwner = vOwner;
            mb_vFunction = vFunction;
        }

        /// <summary>The state the function lives in.</summary>
        public LuaState Owner
        {
            get { return mb_vOwner; }
        }

        /// <summary>The NLua function this one hands on to.</summary>
        public NLua.LuaFunction Function
        {
            get { return mb_vFunction; }
        }

        /// <summary>
        /// Calls the function with the arguments and returns its results (an empty array when it returns nothing).
        /// </summary>
        public object[] Call(params object[] vArgs)
        {
            object[] vResults = mb_vFunction.Call(vArgs ?? new object[0]);
            return ToLua51(vResults) ?? new object[0];
        }

        /// <summary>
        /// Lua 5.4 integers (long) become double, as every Lua 5.1 number was; other values pass unchanged.
        /// </summary>
        internal static object ToLua51(object vValue)
        {
            if (vValue is long)
            {
                return (double)(long)vValue;
            }
            return vValue;
        }

        internal static object[] ToLua51(object[] vValues)
        {
            if (vValues == null)
            {
                return null;
            }
            for (int i = 0; i < vValues.Length; i++)
            {
                vValues[i] = ToLua51(vValues[i]);
            }
            return vValues;
        }
    }
}
