/*
 * Animates a guide hint by swapping two objects every 0.4 s; its button closes the guide panel and
 * sets time back to normal.
 */
using DG.Tweening;
using UnityEngine;


public class Guide1 : MonoBehaviour {

    public Transform obj1, obj2;
    Vector3 pos;


    // Use this for initialization
    void Start() {
        ShowGuide1();
    }


    /// <summary>
    /// Each call schedules one swap that calls this again, so the loop never ends; if both objects
    /// start active, two chains run, and if neither is active, nothing happens.
    /// </summary>
    void ShowGuide1()
    {
        if (obj1.gameObject.activeSelf)
        {
            DOVirtual.DelayedCall(0.4f, () =>
            {
                obj1.gameObject.SetActive(false);
                obj2.gameObject.SetActive(true);
                ShowGuide1();
            });
        }

        if (obj2.gameObject.activeSelf)
        {
            DOVirtual.DelayedCall(0.4f, () =>
            {
                obj1.gameObject.SetActive(true);
                obj2.gameObject.SetActive(false);
                ShowGuide1();
            });
        }

    }

    public void Button_OnClick()
    {
        gameObject.SetActive(false);
        UI.guidePanel.Hide();
        // Sets the time scale back to 1 after the guide closes.
        Time.timeScale = 1;
    }
}
