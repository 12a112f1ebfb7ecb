// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject) (engine not available here): each call is recorded in EngineHost.AndroidCalls and logged; nothing runs.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string path;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            Record("new " + className, args);
        }

        internal AndroidJavaObject(string path, bool quiet) : this(path) { }

        AndroidJavaObject(string path) { this.path = path; }

        public void Call(string methodName, params object[] args) => Record("Call " + path + "." + methodName, args);

        /// A static field: an AndroidJavaObject standing for it, or the type's default.
        public T GetStatic<T>(string fieldName)
        {
            Record("GetStatic " + path + "." + fieldName, null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(path + "." + fieldName, true) : default;
        }

        public void Dispose()
        {
        }

        static void Record(string call, object[] args)
        {
            string entry = args == null ? call : call + "(" + string.Join(", ", args.Select(a => a?.ToString() ?? "null")) + ")";
            EngineHost.AndroidCalls.Add(entry);
            Debug.Log("Android " + entry);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
            EngineHost.AndroidCalls.Add("class " + className);
            Debug.Log("Android class " + className);
        }
    }
}
