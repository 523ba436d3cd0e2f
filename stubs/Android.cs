// Stand-in for the Android activity behind Unity's Java bridge, which shows ads and runs purchases: it prints
// and records each call with its arguments and never calls back, so no ad is shown and every purchase stays unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject {
        public List<string> calls = new List<string>();

        public void CallStatic(string methodName, params object[] args)
        {
            string call = string.Join(" ", args.Prepend(methodName));
            Console.WriteLine("activity: " + call);
            calls.Add(call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }
}
