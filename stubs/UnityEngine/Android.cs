// Stand-in for the Unity engine (AndroidJavaObject, AndroidJavaClass): a plain replacement written from the callers
// in src/. There is no Java side here: calls go nowhere, static fields give a stand-in object, nothing throws. Only the
// app's answer to an ad request is played: with no ad service, an UnityCallAndroid of REWARD, INTER, FULLSCREEN or NONE
// is answered "0" (not shown) on a later frame, as UnitySendMessage delivers it, to AndroidCallUnity of the GameObject
// PlatformControl; never "1". Other requests (CHANNEL, banners, native ads) get no answer.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly string[] s_AdRequests = { "REWARD", "INTER", "FULLSCREEN", "NONE" };
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "UnityCallAndroid" || Array.IndexOf(s_AdRequests, args[0] as string) < 0) { return; }
			GameObject target = GameObject.Find("PlatformControl");
			if (target == null) { return; }
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) {
				MethodInfo method = mb.GetType().GetMethod("AndroidCallUnity", new[] { typeof(string) });
				if (method != null) { mb.StartCoroutine(Answer(mb, method, "0")); }
			}
		}

		static IEnumerator Answer(MonoBehaviour target, MethodInfo method, string value)
		{
			yield return null;
			try { method.Invoke(target, new object[] { value }); }
			catch (TargetInvocationException ex) { Engine.LogException(ex.InnerException); }
		}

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
