// Stand-in for the Unity engine (UnityEngine.Events, UnityEditor.Events.UnityEventTools): a plain replacement written
// from the callers in src/. A persistent call (set in the scene, as the inspector does) names a target object and its
// method; it is called before the listeners added at run time, and Instantiate points it at the target's clone.
// Listeners added at run time are called in the order they were added, and are not cloned.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase
	{
		readonly List<(Object target, MethodInfo method)> m_PersistentCalls = new List<(Object, MethodInfo)>();

		internal void AddPersistent(Delegate call)
		{
			if (!(call.Target is Object target)) { throw new ArgumentException("A persistent listener needs a method of a UnityEngine.Object."); }
			m_PersistentCalls.Add((target, call.Method));
		}

		internal void InvokePersistent(object[] args)
		{
			foreach (var c in m_PersistentCalls.ToArray()) {
				if (Object.IsNull(c.target)) { continue; }
				try { c.method.Invoke(c.target, args); }
				catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw(); }
			}
		}

		/// <summary>A new event of the same type with the persistent calls, their targets mapped (Instantiate).</summary>
		internal UnityEventBase ClonePersistent(Func<Object, Object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (var c in m_PersistentCalls) { copy.m_PersistentCalls.Add((map(c.target), c.method)); }
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (UnityAction call in m_Calls.ToArray()) { call(); }
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (UnityAction<T0> call in m_Calls.ToArray()) { call(arg0); }
		}
	}
}

namespace UnityEditor.Events
{
	/// <summary>Sets an event's persistent calls, as the inspector does for a scene.</summary>
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call) { unityEvent.AddPersistent(call); }

		/// <summary>A dynamic call: it gets the event's argument.</summary>
		public static void AddPersistentListener<T0>(UnityEngine.Events.UnityEvent<T0> unityEvent, UnityEngine.Events.UnityAction<T0> call) { unityEvent.AddPersistent(call); }
	}
}
