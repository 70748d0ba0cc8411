/*
 * Popup whose layout depends on the exact message passed to Show; its ad button grants coins.
 */
using UnityEngine;


public class MessagePanel : Panel
{
    public GameObject storelockobj, adlockobj;

    // Use this for initialization
    void Start () {
        SDK.CloseBannerAd();
    }

    public void CloseButton() {
        gameObject.SetActive(false);
    }

    public void AdButton() {
        // Credits 30 coins right after the ad request, saves them, and refreshes the coin labels
        // on both the home and store panels.
        SDK.GameADshow(1);
        Game.userData.coins += 30;
        Game.SaveUserData();
        UI.homePanel.totalCoins.text = Game.userData.coins.ToString();
        UI.storePanel.totalCoins.text = Game.userData.coins.ToString();
        gameObject.SetActive(false);
    }

    public void Show(string s) {
        SDK.CloseBannerAd();
        this.gameObject.SetActive(true);
        // Only these two exact strings change the layout; any other string falls to default, which
        // activates the panel with the child state left by the previous call.
        switch (s) {

            case "金币不足请充值":
                transform.Find("Image").gameObject.SetActive(true);
                storelockobj.SetActive(false);
                adlockobj.SetActive(false);
                UI.storePanel.ButtonShowTopUp_Click();
                // Adds a Button to the panel root so a tap anywhere closes it; this happens only
                // once.
                if (!gameObject.GetComponent<UnityEngine.UI.Button>())
                {
                    gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(CloseButton);
                }
                break;

            case "金币不足，可通过完成关卡获取" :
                adlockobj.SetActive(true);
                 transform.Find("Image").gameObject.SetActive(false);
                storelockobj.SetActive(false);
                break;
            default:
                break;
        }
    }
}
