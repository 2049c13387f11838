// Stand-in for Unity's Android bridge (a device is not here): Java objects record the calls made on
// them, and the activity's startActivity writes the intent to the log, which is the share sheet.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Debug.Log("[share sheet] " + args[0]);
        }

        public override string ToString() { return className + (calls.Any() ? " { " + string.Join("; ", calls) + " }" : ""); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            object value = typeof(T) == typeof(string) ? className + "." + fieldName : new AndroidJavaObject(fieldName);
            return (T)value;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
