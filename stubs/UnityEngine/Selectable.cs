// Stand-in for the Unity engine (UnityEngine.UI): the base of UI controls a pointer can use.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// In a scene every UI control sits on a RectTransform.
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
	{
		public bool interactable { get; set; } = true;

		public virtual bool IsInteractable()
		{
			return interactable;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}
}
