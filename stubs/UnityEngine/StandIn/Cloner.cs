// Stand-in for the Unity engine: Instantiate. Clones a GameObject hierarchy with its components' serialized
// values (public or [SerializeField] fields, [Serializable] classes, arrays and lists deep-copied), and
// points references to objects inside the cloned hierarchy at their clones, as Unity's serializer does (the
// persistent calls of UnityEvents too; listeners added at run time are not cloned).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
	static class Cloner
	{
		sealed class RefEq : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
		{
			if (Object.IsNull(original)) { throw new ArgumentException("The Object you want to instantiate is null."); }
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) {
				var map0 = new Dictionary<object, object>(new RefEq());
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map0);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(new RefEq());
			var pairs = new List<(Component src, Component dst)>();
			GameObject clone = null;
			Engine.Build(() => {
				clone = CloneTree(srcGo, map, pairs);
				foreach (var p in pairs) { CopyFields(p.src, p.dst, map); }
				clone.name = srcGo.name + "(Clone)";
				// A clone of a prefab is always made active here; in Unity an inactive prefab
				// gives an inactive instance.
				if (srcGo.m_IsPrefab) { clone.m_ActiveSelf = true; }
				Transform t = clone.transform;
				if (parent != null) {
					t.m_Parent = parent;
					parent.m_Children.Add(t);
					if (worldStays) {
						t.position = srcGo.transform.position;
						t.rotation = srcGo.transform.rotation;
					}
				}
				if (place.HasValue) {
					t.position = place.Value.pos;
					t.rotation = place.Value.rot;
				}
			});
			return original is Component c ? (Object)map[c] : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			Type[] tt = src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
			var dst = new GameObject(src.name, tt);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add((src.transform, dst.transform));
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) { continue; }
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = dst;
				dst.m_Components.Add(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (Transform child in src.transform.m_Children) {
				if (child.m_Destroyed) { continue; }
				GameObject cc = CloneTree(child.gameObject, map, pairs);
				cc.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(cc.transform);
			}
			foreach (var p in pairs) {
				if (p.Item2.m_GameObject == dst && !(p.Item2 is Transform)) { Engine.ComponentAdded(p.Item2); }
			}
			return dst;
		}

		static readonly Assembly s_Engine = typeof(Object).Assembly;

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) { return false; }
			Type d = f.DeclaringType;
			if (d == typeof(Object) || d == typeof(Component) || d == typeof(MonoBehaviour) || d == typeof(GameObject)) { return false; }
			if (d == typeof(Behaviour)) { return f.Name == nameof(Behaviour.m_Enabled); }
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { return false; }
			if (d.Assembly == s_Engine) { return true; }
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (t == typeof(Transform) && (f.Name == nameof(Transform.m_Parent) || f.Name == nameof(Transform.m_Children))) { continue; }
					if (!IsSerialized(f)) { continue; }
					object v = f.GetValue(src);
					if (TryCopy(v, f.FieldType, map, out object nv)) { f.SetValue(dst, nv); }
				}
			}
		}

		static bool TryCopy(object v, Type declared, Dictionary<object, object> map, out object result)
		{
			result = v;
			// Null is copied as null; Unity's serializer instead fills null serialized arrays,
			// lists and custom-class fields with empty instances.
			if (v == null) { return true; }
			Type type = v.GetType();
			if (v is Object uo) {
				result = map.TryGetValue(uo, out object mapped) ? mapped : uo;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || v is string || v is decimal) { return true; }
			if (v is Events.UnityEventBase ev) {
				result = ev.ClonePersistent(o => map.TryGetValue(o, out object mapped) ? (Object)mapped : o);
				return true;
			}
			if (map.TryGetValue(v, out object done)) { result = done; return true; }
			if (v is Array arr) {
				Type et = type.GetElementType();
				Array na = Array.CreateInstance(et, arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++) {
					if (TryCopy(arr.GetValue(i), et, map, out object e)) { na.SetValue(e, i); }
				}
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(type);
				map[v] = nl;
				Type et = type.GetGenericArguments()[0];
				foreach (object e in (IList)v) {
					TryCopy(e, et, map, out object ne);
					nl.Add(ne);
				}
				result = nl;
				return true;
			}
			if (type.IsValueType) {
				if (type.Assembly == s_Engine) { return true; }
				object boxed = RuntimeHelpers.GetUninitializedObject(type);
				CopyAllFields(v, boxed, map);
				result = boxed;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
				&& !(v is IDictionary) && !type.Name.StartsWith("UnityEvent", StringComparison.Ordinal)) {
				object n = Activator.CreateInstance(type, true);
				// Recording the copy keeps a plain class that is reached twice shared as one copy
				// in the clone; Unity's serializer copies each such reference separately unless it
				// is marked SerializeReference.
				map[v] = n;
				CopyAllFields(v, n, map);
				result = n;
				return true;
			}
			return false;
		}

		static void CopyAllFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) { continue; }
					if (TryCopy(f.GetValue(src), f.FieldType, map, out object nv)) { f.SetValue(dst, nv); }
				}
			}
		}
	}
}
