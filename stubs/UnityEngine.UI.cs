/*
 * Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): Image and
 * Text hold what they would draw; PointerEventData and the handler interfaces carry the taps and
 * drags that the host delivers.
 */
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		public void SetNativeSize()
		{
			if (!ReferenceEquals(sprite, null))
				((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : Component
	{
		public string text = "";
		public Color color = new Color(0, 0, 0, 1);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public int clickCount;
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
