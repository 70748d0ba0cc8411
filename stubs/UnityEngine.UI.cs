// Stand-in for Unity's UI, events and pointer events: the members that the game's scripts call.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Selectable : Behaviour { public bool interactable = true; }

	// A click reaches onClick only while the button is active, enabled and interactable.
	public class Button : Selectable, IPointerClickHandler {
		public UnityEvent onClick = new UnityEvent();
		/// <summary>
		/// The PointerEventData is ignored in this stub, whereas Unity's Button responds only to a
		/// left-button click.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public bool isOn = true;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onValueChanged.Invoke(isOn = !isOn); }
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T0> {
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) => calls += call;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
