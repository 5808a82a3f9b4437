// Stand-in for uLua's LuaInterface.LuaState, not uLua itself: hands on to NLua's Lua
// (Lua 5.4 through KeraLua). Only what the game calls: new, DoString, GetFunction.
using System;

namespace LuaInterface
{
    /// <summary>
    /// One Lua interpreter. The .NET bridge (luanet.load_assembly, luanet.import_type, import)
    /// is open, as it is in uLua.
    /// </summary>
    public class LuaState : IDisposable
    {
        private NLua.Lua mb_vLua;

        public LuaState()
        {
            mb_vLua = new NLua.Lua();
            mb_vLua.LoadCLRPackage();
        }

        /// <summary>The NLua interpreter this state hands on to.</summary>
        public NLua.Lua Lua
        {
            get { return mb_vLua; }
        }

        /// <summary>
        /// Reads or sets a global, or a field along a dotted path ("table.field").
        /// </summary>
        public object this[string sFullPath]
        {
            get { return LuaFunction.ToLua51(mb_vLua[sFullPath]); }
            set { mb_vLua[sFullPath] = value; }
        }

        /// <summary>
        /// Runs a chunk of Lua source and returns what it returns. A Lua error is thrown as
        /// NLua.Exceptions.LuaScriptException.
        /// </summary>
        public object[] DoString(string sChunk)
        {
            return LuaFunction.ToLua51(mb_vLua.DoString(sChunk));
        }

        public object[] DoString(string sChunk, string sChunkName)
        {
            return LuaFunction.ToLua51(mb_vLua.DoString(sChunk, sChunkName));
        }

        /// <summary>
        /// The function stored at a global name or dotted path, or null when there is none.
        /// </summary>
        public LuaFunction GetFunction(string sFullPath)
        {
            NLua.LuaFunction vFunction = mb_vLua[sFullPath] as NLua.LuaFunction;
            if (vFunction == null)
            {
                return null;
            }
            return new LuaFunction(this, vFunction);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (mb_vLua != null)
            {
                mb_vLua.Dispose();
                mb_vLua = null;
            }
        }
    }
}
