// Stand-in for the Unity engine (Input): a plain replacement written from the callers in src/.
// The host sets buttons, axes and touches for each frame.
namespace UnityEngine
{
	public static class Input
	{
		internal static void Reset() { }
	}
}
