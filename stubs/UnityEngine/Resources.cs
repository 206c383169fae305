// Stand-in for the Unity engine (Resources and assets): a plain replacement written from the callers in src/.
// TextAssets are the files of the Resources folder on disk; art (sprites, fonts, textures, clips, animation
// assets) is a blank placeholder object named by its path.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
	}

	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; } = new Rect(0f, 0f, 1f, 1f);
		public Texture2D texture { get; internal set; }
		/// <summary>
		/// The pivot is dropped in this stub, while Unity's Sprite keeps it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Font : Object { }

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

		internal static void ClearCache() { s_Cache.Clear(); }

		static string FindFile(string path)
		{
			string full = Path.Combine(Engine.ResourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) { return null; }
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) {
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) { return f; }
			}
			return null;
		}

		/// <summary>Without a type: the file's own kind by its extension (font, texture, else text).</summary>
		public static Object Load(string path)
		{
			string file = FindFile(path);
			return file == null ? null : Load(path, KindOf(file));
		}

		static Type KindOf(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".ttf": case ".otf": return typeof(Font);
				case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
				default: return typeof(TextAsset);
			}
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (s_Cache.TryGetValue((path, type), out Object cached) && cached) { return cached; }
			Object obj;
			if (type == typeof(TextAsset) || type == typeof(Object)) {
				string file = FindFile(path);
				if (file == null) { return null; }
				obj = new TextAsset(File.ReadAllBytes(file));
			} else if (typeof(ScriptableObject).IsAssignableFrom(type)) {
				obj = ScriptableObject.CreateInstance(type);
			} else if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) {
				// This stub loads no prefabs, so a GameObject or component type always gives null,
				// while Unity returns the prefab or a component on its root.
				return null;
			} else {
				obj = (Object)Activator.CreateInstance(type, true);
			}
			obj.name = Path.GetFileName(path);
			s_Cache[(path, type)] = obj;
			return obj;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return (T[])LoadAll(path, typeof(T)); }
		public static Object[] LoadAll(string path, Type type)
		{
			var list = new List<Object>();
			string dir = Path.Combine(Engine.ResourcesPath, path);
			if (Directory.Exists(dir)) {
				foreach (string f in Directory.GetFiles(dir)) {
					Type kind = KindOf(f);
					if (type.IsAssignableFrom(kind)) { list.Add(Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), kind)); }
				}
			}
			return (Object[])Engine.ToArray(list, type);
		}

		public static Object[] FindObjectsOfTypeAll(Type type) { return (Object[])Engine.ToArray(Engine.FindAll(type, true), type); }
	}
}
