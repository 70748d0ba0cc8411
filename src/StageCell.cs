/*
 * One stage button. Each setter pushes its value straight into the UI (stars, lock icon, label),
 * and a click is forwarded to onclick with the cell itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StageCell : MonoBehaviour, IPointerClickHandler {
	public Text textId;
	public Image imageLock;
	public Image[] stars;

    public UnityEngine.Events.UnityAction<StageCell> onclick;

    private int stageId;
	public int StageId {
		get {
			return this.stageId;
		}
		set {
			stageId = value;
		}
	}

	private int star;
	public int Star {
		get {
			return this.star;
		}
		set {
			this.star = value;
			// Shows as many stars as the value up to three, e.g. 2 enables the first two; values
			// above 3 show all three.
			stars[0].enabled = star > 0;
			stars[1].enabled = star > 1;
			stars[2].enabled = star > 2;
		}
	}

	private bool isLocked;
	public bool IsLocked {
		get {
			return this.isLocked;
		}
		set {
			this.isLocked = value;
			// A locked cell shows the lock icon in place of its number.
			this.imageLock.enabled = value;
			this.textId.enabled = !value;
		}
	}

	private int stageText;
	public int StageText {
		get {
			return this.stageText;
		}
		set {
			this.stageText = value;
			// The displayed number is the cell's position on its page, separate from StageId.
			this.textId.text = this.stageText.ToString();
		}
	}

    #region IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData) {
        if (onclick != null) {
            onclick(this);
        }
    }

    #endregion
}
