// Stand-in for the Unity engine (UnityEngine.GameObject): a plain replacement written from the callers in src/.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;
		internal Scene m_Scene;
		Transform m_Transform;

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Scene = Engine.ActiveSceneForNewObjects;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
			foreach (Type t in components) {
				if (!typeof(Transform).IsAssignableFrom(t)) { AddComponent(t); }
			}
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag is set that is not
		/// defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get {
				for (Transform t = m_Transform; t != null; t = t.parent) {
					if (!t.gameObject.m_ActiveSelf) { return false; }
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) { return; }
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (before != activeInHierarchy) { Engine.ActiveChanged(this, !before); }
		}

		// ---- components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			// This stub adds only the first type named by each RequireComponent, while Unity also
			// adds the second and third types the attribute names.
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(req.m_Type0) == null) { AddComponent(req.m_Type0); }
			}
			if (typeof(Transform).IsAssignableFrom(componentType)) {
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) {
					var rt = new RectTransform { m_GameObject = this, m_LocalPosition = m_Transform.m_LocalPosition, m_LocalScale = m_Transform.m_LocalScale, m_LocalRotation = m_Transform.m_LocalRotation };
					Transform old = m_Transform;
					rt.m_Parent = old.m_Parent;
					if (old.m_Parent != null) { old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt; }
					foreach (Transform ch in old.m_Children) { ch.m_Parent = rt; rt.m_Children.Add(ch); }
					m_Components[0] = rt;
					m_Transform = rt;
				}
				return m_Transform;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) {
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) { return c; }
			}
			return null;
		}
		public T[] GetComponents<T>() { return Collect<T>(false, false); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = Collect<T>(true, includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive); }
		/// <summary>
		/// This stub also searches inactive objects, while Unity's GetComponentInParent without an
		/// includeInactive argument returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) { return c; }
			}
			return default(T);
		}

		T[] Collect<T>(bool children, bool includeInactive)
		{
			List<Component> list = Collect(typeof(T), children, includeInactive);
			var arr = new T[list.Count];
			for (int i = 0; i < arr.Length; i++) { arr[i] = (T)(object)list[i]; }
			return arr;
		}

		internal List<Component> Collect(Type type, bool children, bool includeInactive)
		{
			var list = new List<Component>();
			if (children && !includeInactive && !activeInHierarchy) { return list; }
			CollectInto(type, children, includeInactive, list);
			return list;
		}

		void CollectInto(Type type, bool children, bool includeInactive, List<Component> list)
		{
			foreach (Component c in m_Components) {
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) { list.Add(c); }
			}
			if (!children) { return; }
			foreach (Transform child in m_Transform.m_Children.ToArray()) {
				if (includeInactive || child.gameObject.m_ActiveSelf) {
					child.gameObject.CollectInto(type, true, includeInactive, list);
				}
			}
		}

		// ---- find

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllGameObjects()) {
				if (!go.activeInHierarchy) { continue; }
				if (name.Contains("/")) {
					string path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					if (go.transform.parent == null && go.name == path.Substring(0, slash)) {
						Transform t = go.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
					}
				} else if (go.name == name) {
					return go;
				}
			}
			return null;
		}
	}
}
