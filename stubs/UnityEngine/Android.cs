// Stand-in for the Unity engine's Android Java interop; as off Android, every use throws.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's AndroidJavaObject implements IDisposable, but this stub does not.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw Unavailable(); }

        public FieldType GetStatic<FieldType>(string fieldName) => throw Unavailable();
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => throw Unavailable();
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => throw Unavailable();
        public void Call(string methodName, params object[] args) => throw Unavailable();

        static Exception Unavailable() => new Exception("AndroidJavaObject is only available on Android");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
