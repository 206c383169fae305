// Stand-in for the Unity engine (UnityEngine.SceneManagement): a plain replacement written from the callers in src/.
// A scene's content comes from the builder the host registered under its name.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string m_Name;
		readonly int m_BuildIndex;

		internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_BuildIndex; } }
		public GameObject[] GetRootGameObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.AllGameObjects()) {
				if (go.transform.parent == null && go.m_Scene == this) { list.Add(go); }
			}
			return list.ToArray();
		}
		/// <summary>
		/// Equality here compares name and build index, so two scenes with the same name and index
		/// match; Unity compares each scene's handle instead.
		/// </summary>
		public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name && a.m_BuildIndex == b.m_BuildIndex; }
		public static bool operator !=(Scene a, Scene b) { return !(a == b); }
		public override bool Equals(object o) { return o is Scene s && this == s; }
		public override int GetHashCode() { return (m_Name ?? string.Empty).GetHashCode(); }
	}

	public static class SceneManager
	{
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }
		internal static void ClearEvents() { sceneLoaded = null; }

		public static Scene GetActiveScene() { return Engine.ActiveScene; }
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, LoadSceneMode.Single, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoad(sceneName, LoadSceneMode.Single, true); }
	}
}
