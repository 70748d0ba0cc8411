using UnityEngine;
using UnityEngine.EventSystems;

// A hold button: IsPressed while it is held down.
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool IsPressed { get; private set; }

	public void OnPointerDown(PointerEventData eventData) {
		IsPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		IsPressed = false;
	}
}
