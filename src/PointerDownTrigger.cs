/*
 * Forwards each pointer-down event on this UI element to the TriggerEvent assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerDownTrigger : MonoBehaviour, IPointerDownHandler {
	public EventTrigger.TriggerEvent onPointerDown;
	public void OnPointerDown(PointerEventData eventData) {
		onPointerDown.Invoke (eventData);
	}
}
