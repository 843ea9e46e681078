/*
 * Relays the EventSystem's pointer-down, click and drag callbacks for this object to C# events, so
 * other scripts can react to touches on a card without implementing the handler interfaces
 * themselves.
 */
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.

public class ProcessTouchCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerClickHandler
{
	public delegate void BeginDrag(PointerEventData data);
	public delegate void Drag(PointerEventData data);
	public delegate void EndDrag(PointerEventData data);
	public delegate void PointerClick(PointerEventData data);
	public delegate void PointerDown(PointerEventData data);

	public event BeginDrag OnBeginDragCard;
    public event Drag OnDragCard;
    public event EndDrag OnEndDragCard;
	public event PointerDown OnPointerDownCard;
	public event PointerClick OnPointerClickCard;

	/// <summary>
	/// Each relay checks for subscribers first, since raising an event with none would throw a
	/// NullReferenceException.
	/// </summary>
	public void OnBeginDrag(PointerEventData data) {
		if (OnBeginDragCard != null)
        {
			OnBeginDragCard(data);
		}
	}
	public void OnDrag(PointerEventData data) {
		if (OnDragCard != null)
        {
			OnDragCard(data);
		}
	}

	public void OnEndDrag(PointerEventData data) {
		if(OnEndDragCard != null){
			OnEndDragCard(data);
		}
	}

	/// <summary>
	/// Pointer-down arrives before any drag begins or a click is reported.
	/// </summary>
	public void OnPointerDown (PointerEventData data) {
        if(OnPointerDownCard != null){
			OnPointerDownCard(data);
		}
	}

	public void OnPointerClick(PointerEventData data)
    {
        if(OnPointerClickCard != null){
			OnPointerClickCard(data);
		}
    }
}
