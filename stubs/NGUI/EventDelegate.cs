// Stand-in for NGUI's EventDelegate, not NGUI itself: a callback that is either a plain
// delegate or a target MonoBehaviour plus a method name, called by reflection with its
// parameters, as the game's buttons, toggles and dialogs use it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// A callback kept in the List&lt;EventDelegate&gt; fields of buttons, toggles, tweens and the game's
/// own dialogs. Built from a Callback, or from a target and a method name that is found by
/// reflection (public or not) and called with the values of <see cref="parameters"/>.
/// </summary>
[Serializable]
public class EventDelegate
{
    /// <summary>A callback that takes no arguments.</summary>
    public delegate void Callback();

    /// <summary>One argument handed to the named method.</summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>Object the value is read from when <see cref="field"/> is set, else the value itself.</summary>
        public UnityEngine.Object obj;
        /// <summary>Name of a field or property of <see cref="obj"/> to read the value from.</summary>
        public string field;

        object mValue;
        bool mHasValue;

        public Parameter() { }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        public Parameter(object val)
        {
            mValue = val;
            mHasValue = true;
        }

        /// <summary>The argument: the given value, else obj.field, else obj.</summary>
        public object value
        {
            get
            {
                if (mHasValue) return mValue;
                if (obj == null) return null;
                if (string.IsNullOrEmpty(this.field)) return obj;
                Type t = obj.GetType();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (Type walk = t; walk != null; walk = walk.BaseType)
                {
                    FieldInfo fi = walk.GetField(this.field, flags | BindingFlags.DeclaredOnly);
                    if (fi != null) return fi.GetValue(obj);
                    PropertyInfo pi = walk.GetProperty(this.field, flags | BindingFlags.DeclaredOnly);
                    if (pi != null && pi.CanRead) return pi.GetValue(obj, null);
                }
                return null;
            }
            set
            {
                mValue = value;
                mHasValue = true;
            }
        }

        /// <summary>Type of the current value (typeof(void) when there is none).</summary>
        public Type type
        {
            get
            {
                object v = value;
                return v == null ? typeof(void) : v.GetType();
            }
        }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    // Worked out again after a copy (Instantiate), from the target and method name.
    [NonSerialized] Callback mCachedCallback;
    [NonSerialized] MethodInfo mMethod;
    [NonSerialized] bool mCached;

    /// <summary>Removed from its list after it has run once through <see cref="Execute(List{EventDelegate})"/>.</summary>
    public bool oneShot = false;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set
        {
            mTarget = value;
            mCachedCallback = null;
            mCached = false;
            mMethod = null;
            mParameters = null;
        }
    }

    public string methodName
    {
        get { return mMethodName; }
        set
        {
            mMethodName = value;
            mCachedCallback = null;
            mCached = false;
            mMethod = null;
            mParameters = null;
        }
    }

    /// <summary>
    /// The arguments of the named method, one slot per parameter of that method (empty for a
    /// Callback or a method without parameters). Callers fill the slots with new Parameter(value).
    /// </summary>
    public Parameter[] parameters
    {
        get
        {
            if (!mCached) Cache();
            return mParameters;
        }
    }

    /// <summary>True when there is something to call.</summary>
    public bool isValid
    {
        get
        {
            if (mCachedCallback != null) return true;
            return mTarget != null && !string.IsNullOrEmpty(mMethodName);
        }
    }

    /// <summary>True when the callback's target (if any) is alive and enabled.</summary>
    public bool isEnabled
    {
        get
        {
            if (mCachedCallback != null)
            {
                MonoBehaviour mb = mCachedCallback.Target as MonoBehaviour;
                return (object)mb == null || (mb != null && mb.enabled);
            }
            return mTarget != null && mTarget.enabled;
        }
    }

    void Set(Callback call)
    {
        mTarget = null;
        mMethodName = null;
        mMethod = null;
        mCachedCallback = call;
        mParameters = new Parameter[0];
        mCached = true;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCachedCallback = null;
        mMethod = null;
        mParameters = null;
        mCached = false;
    }

    /// <summary>Finds the named method on the target's class or its bases and sizes the parameter slots.</summary>
    void Cache()
    {
        mCached = true;
        if (mCachedCallback != null)
        {
            if (mParameters == null) mParameters = new Parameter[0];
            return;
        }
        mMethod = null;
        if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type walk = mTarget.GetType(); walk != null && mMethod == null; walk = walk.BaseType)
            {
                foreach (MethodInfo mi in walk.GetMethods(flags))
                {
                    if (mi.Name == mMethodName)
                    {
                        mMethod = mi;
                        break;
                    }
                }
            }
            if (mMethod == null)
            {
                Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            }
        }
        int iCount = mMethod == null ? 0 : mMethod.GetParameters().Length;
        if (mParameters == null || mParameters.Length != iCount)
        {
            Parameter[] vOld = mParameters;
            mParameters = new Parameter[iCount];
            if (vOld != null)
            {
                for (int i = 0; i < iCount && i < vOld.Length; i++) mParameters[i] = vOld[i];
            }
        }
        if (mMethod != null && mMethod.ReturnType == typeof(void) && iCount == 0)
        {
            mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethod, false);
        }
    }

    /// <summary>Calls the callback or the named method; false when there was nothing to call.</summary>
    public bool Execute()
    {
        if (!mCached) Cache();
        if (mCachedCallback != null)
        {
            MonoBehaviour mb = mCachedCallback.Target as MonoBehaviour;
            // A destroyed target is skipped, as with a method name.
            if ((object)mb != null && mb == null) return false;
            mCachedCallback();
            return true;
        }
        if (mMethod == null || mTarget == null) return false;

        ParameterInfo[] vInfos = mMethod.GetParameters();
        object[] vArgs = new object[vInfos.Length];
        for (int i = 0; i < vInfos.Length; i++)
        {
            Parameter p = (mParameters != null && i < mParameters.Length) ? mParameters[i] : null;
            vArgs[i] = ConvertArg(p == null ? null : p.value, vInfos[i].ParameterType);
        }
        try
        {
            mMethod.Invoke(mTarget, vArgs);
        }
        catch (TargetInvocationException ex)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
        }
        return true;
    }

    static object ConvertArg(object val, Type t)
    {
        if (t.IsByRef) t = t.GetElementType();
        if (val == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t.IsInstanceOfType(val)) return val;
        if (t.IsEnum) return Enum.ToObject(t, val);
        if (val is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(val, t);
        return val;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (obj is Callback)
        {
            Callback cb = (Callback)obj;
            if (cb.Equals(mCachedCallback)) return true;
            return mTarget == (cb.Target as MonoBehaviour) && string.Equals(mMethodName, cb.Method.Name);
        }
        EventDelegate del = obj as EventDelegate;
        if (del != null)
        {
            if (mCachedCallback != null || del.mCachedCallback != null)
            {
                if (mMethod == null && del.mMethod == null) return Equals(mCachedCallback, del.mCachedCallback);
            }
            return (object)mTarget == (object)del.mTarget && string.Equals(mMethodName, del.mMethodName);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mMethodName == null ? 0 : mMethodName.GetHashCode();
    }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mMethodName ?? "[delegate]";
    }

    /// <summary>
    /// Runs every delegate of the list in order; a delegate may change the list while it runs.
    /// One-shot delegates are removed after they have run.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    /// <summary>Adds the callback unless an equal one is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(callback)) return d;
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    /// <summary>Adds the delegate unless an equal one is there already.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev != null && ev.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(ev)) return;
        }
        ev.oneShot = oneShot;
        list.Add(ev);
    }
}
