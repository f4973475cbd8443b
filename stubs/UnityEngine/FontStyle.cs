// Stand-in for the Unity engine (UnityEngine): the font styles of UI text.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}
}
