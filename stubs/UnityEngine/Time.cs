// Stand-in for the Unity engine (Time, Debug, Application, SystemLanguage): a plain replacement written from the callers in src/.
// The clock is simulated: every frame lasts 1/60 s, so runs and tests repeat exactly.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 60f;
		static float s_LevelLoadTime;

		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float deltaTime { get { return FrameLength * timeScale; } }
		public static float unscaledDeltaTime { get { return FrameLength; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }

		internal static void BeginFrame()
		{
			frameCount++;
			time += deltaTime;
			unscaledTime += FrameLength;
		}
		internal static void SceneLoaded() { s_LevelLoadTime = time; }
		internal static void Reset() { frameCount = 0; time = 0f; unscaledTime = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; s_LevelLoadTime = 0f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>Folder of save files: GAME_DATA_DIR, else ./save.</summary>
		public static string persistentDataPath
		{
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) { dir = "save"; }
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>The device's language: GAME_LANGUAGE (a SystemLanguage name, e.g. English; a name not listed below is Unknown), else Japanese.</summary>
		public static SystemLanguage systemLanguage
		{
			get {
				string name = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
				if (string.IsNullOrEmpty(name)) { return SystemLanguage.Japanese; }
				return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}
}
