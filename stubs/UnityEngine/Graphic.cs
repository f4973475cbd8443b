// Stand-in for the Unity engine (UnityEngine.UI): UI graphics (colour, raycast target); nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;

		public virtual void SetNativeSize()
		{
		}

		/// <summary>
		/// What SetNativeSize does: the RectTransform takes the image's own size in pixels.
		/// </summary>
		protected void SetSize(float width, float height)
		{
			if (transform is RectTransform rect)
			{
				rect.anchorMax = rect.anchorMin;
				rect.sizeDelta = new Vector2(width, height);
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }

		public override void SetNativeSize()
		{
			if (sprite != null)
			{
				SetSize(sprite.rect.width, sprite.rect.height);
			}
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }

		public override void SetNativeSize()
		{
			if (texture != null)
			{
				SetSize(texture.width, texture.height);
			}
		}
	}

	public class Text : MaskableGraphic
	{
		public FontStyle fontStyle { get; set; } = FontStyle.Normal;
	}
}
