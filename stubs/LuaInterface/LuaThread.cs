// Stand-in for uLua's LuaInterface.LuaThread, not uLua itself: a Lua coroutine driven from C#,
// made and stepped with Lua's own coroutine.create/resume/status through NLua.
using System;

namespace LuaInterface
{
    public class LuaThread
    {
        private readonly LuaState mb_vState;
        private readonly LuaFunction mb_vFunction;
        private object mb_vCoroutine;
        private object[] mb_vLastResults = new object[0];

        /// <summary>
        /// A coroutine over <paramref name="vFunction"/>; it doesn't run until Start.
        /// </summary>
        public LuaThread(LuaState vState, LuaFunction vFunction)
        {
            if (vState == null)
            {
                throw new ArgumentNullException("vState");
            }
            if (vFunction == null)
            {
                throw new ArgumentNullException("vFunction");
            }
            mb_vState = vState;
            mb_vFunction = vFunction;
        }

        /// <summary>What the last Resume got back from coroutine.yield or the function's return.</summary>
        public object[] LastResults
        {
            get { return mb_vLastResults; }
        }

        /// <summary>
        /// Makes the coroutine and runs the function up to its first yield (or its end).
        /// </summary>
        public object[] Start(params object[] vArgs)
        {
            object[] vMade = mb_vState.GetFunction("coroutine.create").Call(mb_vFunction.Function);
            mb_vCoroutine = vMade[0];
            return Resume(vArgs);
        }

        /// <summary>
        /// Runs the coroutine on from where it yielded; returns the values it yields or returns.
        /// A Lua error inside it is thrown as NLua.Exceptions.LuaException.
        /// </summary>
        public object[] Resume(params object[] vArgs)
        {
            if (mb_vCoroutine == null)
            {
                throw new InvalidOperationException("LuaThread.Resume called before Start.");
            }
            object[] vCallArgs = new object[1 + (vArgs == null ? 0 : vArgs.Length)];
            vCallArgs[0] = mb_vCoroutine;
            if (vArgs != null)
            {
                Array.Copy(vArgs, 0, vCallArgs, 1, vArgs.Length);
            }
            object[] vResults = mb_vState.GetFunction("coroutine.resume").Call(vCallArgs);
            if (vResults.Length == 0 || !(vResults[0] is bool) || !(bool)vResults[0])
            {
                string sError = vResults.Length > 1 && vResults[1] != null ? vResults[1].ToString() : "unknown error";
                throw new NLua.Exceptions.LuaException("Lua coroutine failed: " + sError);
            }
            mb_vLastResults = new object[vResults.Length - 1];
            Array.Copy(vResults, 1, mb_vLastResults, 0, mb_vLastResults.Length);
            return mb_vLastResults;
        }

        /// <summary>
        /// True once the coroutine has returned or failed (false before Start).
        /// </summary>
        public bool IsDead()
        {
            if (mb_vCoroutine == null)
            {
                return false;
            }
            object[] vStatus = mb_vState.GetFunction("coroutine.status").Call(mb_vCoroutine);
            return vStatus.Length > 0 && "dead".Equals(vStatus[0]);
        }
    }
}
