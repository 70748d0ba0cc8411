/*
 * Guide overlay whose numbered guide objects and hint texts other panels switch directly; its OK
 * button closes guide1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;



public class GuidePanel : Panel {
    public Button buttonOK;
    public GameObject guide2, guide3, guide4,guide5,guide6;
    public Text hintText2, hintText3, hintText4;

    // Use this for initialization
    void Start() {
        SDK.CloseBannerAd();

        // OK stays disabled for 2 s after Start, so the first guide cannot be dismissed at once.
        buttonOK.interactable = false;

        buttonOK.onClick.AddListener(ButtonOK_Click);

        DOVirtual.DelayedCall(2, () =>
        {
            buttonOK.interactable = true;
        });
    }



    private void ButtonOK_Click() {
        transform.Find("guide1").gameObject.SetActive(false);
        Hide();
    }

    /// <summary>
    /// Deactivates guide2 through guide6 by child name; guide1 is left alone, and a missing child
    /// would make Find return null and throw.
    /// </summary>
    public void HideAll() {
        transform.Find("guide2").gameObject.SetActive(false);
        transform.Find("guide3").gameObject.SetActive(false);
        transform.Find("guide4").gameObject.SetActive(false);
        transform.Find("guide5").gameObject.SetActive(false);
        transform.Find("guide6").gameObject.SetActive(false);
    }
}
