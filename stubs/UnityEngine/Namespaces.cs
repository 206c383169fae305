// Stand-in for the Unity engine: namespaces that src/ names only in a using line (nothing of them is used).
// A namespace exists in an assembly only through a type in it, hence one internal marker each.
namespace UnityEngine.Profiling
{
	static class NamespaceMarker { }
}
