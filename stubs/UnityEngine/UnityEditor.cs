// Stand-in for the Unity engine (UnityEditor): the editor namespaces, imported by the game only in editor/iOS builds; nothing in them is used.
namespace UnityEditor
{
	internal static class EditorNamespaceMarker
	{
	}
}

namespace UnityEditor.Callbacks
{
	internal static class CallbacksNamespaceMarker
	{
	}
}
