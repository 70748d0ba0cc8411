using UnityEngine;

// Pages through the stage pages under its content, one page in view.
public class ScrollView : MonoBehaviour {
	public Transform content;

	public void Init() {
		for (int i = 0; i < content.childCount; i++) {
			content.GetChild(i).gameObject.SetActive(i == 0);
		}
	}
}
