// Stand-in for the Unity engine's Android bridge (no Java on these machines): calls are logged and answer
// what the host set for that class and member, else the type's default.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
        private readonly string className;

        static AndroidJavaObject()
        {
            Host.Resetting += delegate () { answers.Clear(); };
        }

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(Call(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            Host.Write("Android get " + className + "." + fieldName);
            return Answer<T>(className + "." + fieldName);
        }

        private string Call(string methodName, object[] args)
        {
            List<string> shown = new List<string>();
            foreach (object arg in args)
            {
                shown.Add(arg == null ? "null" : arg.ToString());
            }
            Host.Write("Android call " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
            return className + "." + methodName;
        }

        private static T Answer<T>(string key)
        {
            object value;
            if (answers.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// Host-facing: what a Java class's static method or field answers.
    /// </summary>
    public static class AndroidHost
    {
        public static void Answer(string className, string member, object value)
        {
            AndroidJavaObject.answers[className + "." + member] = value;
        }
    }
}
