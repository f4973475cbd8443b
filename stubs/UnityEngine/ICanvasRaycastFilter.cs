// Stand-in for the Unity engine (UnityEngine): lets a UI element accept or reject a pointer at a screen point.
namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
