// Stands in for the Android device behind Unity's AndroidJavaClass: no Java runs; a toast's
// text is printed and runOnUiThread runs its runnable at once.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        protected string className;
        object[] args;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            else if (methodName == "show" && className == "android.widget.Toast") Debug.Log("[toast] " + ((AndroidJavaObject)this.args[1]).args[0]);
        }

        /// <summary>
        /// Unity runs the Java method and returns its result; this stub returns a new object
        /// instead, and CallStatic ignores the method name.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(className, args); }
        public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(int) ? default(T) : (T)(object)new AndroidJavaObject(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
