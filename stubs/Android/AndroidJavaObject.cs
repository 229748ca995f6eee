// Small working replacement for Unity's AndroidJavaObject (the bridge to the game's Android plugin), written from the game's calls: it logs each call and answers default values.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Stands for a Java object of the native plugin. No Java runs here: every call is logged
    /// with the class, the method and its arguments, and calls that answer give default(T),
    /// so no rewarded video is ever ready and no purchase is paid. Nothing calls the game back.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log("Call", methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log("CallStatic", methodName, args);
            return default(T);
        }

        void Log(string kind, string methodName, object[] args)
        {
            var parts = new[] { methodName }.Concat((args ?? new object[0]).Select(Format));
            Debug.Log("AndroidJavaObject " + className + "." + kind + "(" + string.Join(", ", parts) + ")");
        }

        static string Format(object a)
        {
            if (a == null) return "null";
            if (a is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return a.ToString();
        }
    }
}
