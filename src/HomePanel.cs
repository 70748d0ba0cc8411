/*
 * Main menu that shows the coin total and pulses the sign button. It also opens the genre list,
 * the store, the sign view and the tips overlay, and toggles all sound.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomePanel : Panel {
    public GameObject hint;
    public GameObject signView;
    public Text totalCoins;
    public GameObject tips;
    public Transform signBut;

    [HideInInspector]
    public bool isOn;


    // Use this for initialization
    void Start() {
        SDK.CloseBannerAd();

        totalCoins.text = Game.userData.coins.ToString();

        transform.Find("ButtonTips").GetComponent<Button>().onClick.AddListener(ButtonTipsOn_Click);
        SetSign();
    }

    private void SetSign() {
       // Grows to 1.2 over 1 s, then shrinks to 0.8 over 1 s, and repeats forever through nested
       // delayed calls.
       signBut.DOScale(new Vector3(1.2f, 1.2f, 0), 1);

        DOVirtual.DelayedCall(1.0f, () =>
        {
            signBut.DOScale(new Vector3(0.8f, 0.8f, 0), 1);

            DOVirtual.DelayedCall(1.0f, () =>
            {
                SetSign();
            });
        });
    }

    public void ButtonStart_Click()
    {
        UI.HideAllPanel();
        UI.calssifyPanel.Show();


        AudioManager.PlaySound("click");
    }

    public void Quit()
    {
        SDK.QuiteGame();
    }

    public void ButtonSign_Click()
    {
        signView.SetActive(true);
        AudioManager.PlaySound("click");
    }

    public void ButtonTipsOn_Click()
    {
        tips.SetActive(true);
        // The close button is added only on the first click, so repeat clicks do not stack
        // listeners.
        if (!tips.GetComponent<Button>())
        {
            tips.AddComponent<Button>().onClick.AddListener(()=>
            {
                tips.SetActive(false);
            });
        }
    }

    public void ButtonStore_Click() {
        UI.HideAllPanel();
        UI.storePanel.Show(0);
        // Both the Unity and DOTween time scales are set to 0 after the store opens, so scaled
        // timers and tweens stop while it shows.
        Time.timeScale = 0;
        DOTween.timeScale = 0;
        AudioManager.PlaySound("click");
    }

    public void ButtonOther_Click() {
        hint.SetActive(true);
        // The hint hides after 2 s of scaled time.
        StartCoroutine("CloseHint");
    }

    IEnumerator CloseHint() {
        yield return new WaitForSeconds(2);
        hint.SetActive(false);
    }

    /// <summary>
    /// b true means sound on; music and effects are muted or unmuted together before the click and
    /// background music play.
    /// </summary>
    public void ToggleSound_Changed(bool b) {
        isOn = b;
        AudioManager.SetMusicMute(!b);
        AudioManager.SetSoundMute(!b);
        AudioManager.PlaySound("click", false, true);
        AudioManager.PlayMusic("bgm", true);
    }

    public override void Show() {
        base.Show();
        SDK.CloseBannerAd();
        SDK.GameADprestrain(2);
        
        // A null guard, since Show can run before user data exists.
        if (Game.userData != null) {
            totalCoins.text = Game.userData.coins.ToString();
        }
    }
}
