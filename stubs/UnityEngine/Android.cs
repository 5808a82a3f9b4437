// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject), not the
// engine: no Java VM. Every call goes to the static CallHandler hook (null by default: calls return defaults),
// so that a later stand-in (e.g. the store) can answer them.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Answers Call/CallStatic/Get/GetStatic: (object, "Call"|"CallStatic"|"Get"|"GetStatic"|"Set"|"SetStatic", member, args, return type) → value.</summary>
        public static Func<AndroidJavaObject, string, string, object[], Type, object> CallHandler;

        public string ClassName { get; private set; }
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        object Ask(string kind, string member, object[] args, Type ret)
        {
            Func<AndroidJavaObject, string, string, object[], Type, object> h = CallHandler;
            // With no CallHandler set, every call returns null, so typed calls give default(T);
            // Unity calls into the Java VM instead and throws AndroidJavaException for a missing
            // member.
            if (h == null) return null;
            return h(this, kind, member, args ?? new object[0], ret);
        }
        static T As<T>(object o)
        {
            if (o is T) return (T)o;
            if (o == null) return default(T);
            try { return (T)Convert.ChangeType(o, typeof(T)); } catch (Exception) { return default(T); }
        }

        public void Call(string methodName, params object[] args) { Ask("Call", methodName, args, typeof(void)); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Ask("Call", methodName, args, typeof(ReturnType))); }
        public void CallStatic(string methodName, params object[] args) { Ask("CallStatic", methodName, args, typeof(void)); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return As<ReturnType>(Ask("CallStatic", methodName, args, typeof(ReturnType))); }
        public FieldType Get<FieldType>(string fieldName) { return As<FieldType>(Ask("Get", fieldName, null, typeof(FieldType))); }
        public void Set<FieldType>(string fieldName, FieldType val) { Ask("Set", fieldName, new object[] { val }, typeof(void)); }
        public FieldType GetStatic<FieldType>(string fieldName) { return As<FieldType>(Ask("GetStatic", fieldName, null, typeof(FieldType))); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { Ask("SetStatic", fieldName, new object[] { val }, typeof(void)); }
        /// <summary>
        /// Empty here, while Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
