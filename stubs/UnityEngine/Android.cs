// Stand-in for the phone's activity, reached through the engine's Java bridge (UnityEngine): a
// device's program, not here. Each call prints "activity: NAME" and goes to the handler the host sets.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The activity's side: set by the host.
        /// </summary>
        public static Action<string> handler;

        public void Call(string methodName)
        {
            Console.WriteLine("activity: " + methodName);
            handler?.Invoke(methodName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
