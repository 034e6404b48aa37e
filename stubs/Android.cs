// Stand-in for Unity's Android bridge (AndroidJavaObject / AndroidJavaClass): records calls, the activity never answers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every Call / CallStatic made on any object, as "method(arg1,arg2)".</summary>
        public static List<string> Calls = new List<string>();

        private static readonly AndroidJavaObject s_activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        private readonly string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        public T GetStatic<T>(string field)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && field == "currentActivity")
            {
                return (T)(object)s_activity;
            }
            return default(T);
        }

        public void Call(string method, params object[] args)
        {
            Calls.Add(method + "(" + string.Join(",", args) + ")");
        }

        public void CallStatic(string method, params object[] args)
        {
            Calls.Add(method + "(" + string.Join(",", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
