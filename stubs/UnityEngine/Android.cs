// Stand-in for the Unity engine (AndroidJavaObject, AndroidJavaClass): a plain replacement written from the callers
// in src/. There is no Java side here: calls go nowhere, static fields give a stand-in object, nothing throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { }

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) { return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName); }
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
