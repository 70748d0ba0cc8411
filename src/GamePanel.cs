/*
 * In-race HUD panel. Show resets it each time a race is presented: it preloads ads, plays the
 * opening music, shows the store and look buttons, sets the timer to "0.00" and sometimes shows a
 * bike promotion. Input stays off until Init or InitFalseTrue(true) sets isInit. After that,
 * Update copies the four long-press buttons into the GameController's speed and steering flags
 * every frame. A touch in the lower part of the screen either leaves the map view through BackMap
 * or fires onStart once. ButtonLook_Click and Show flip isMapClosed to choose between those two
 * paths.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;



public class GamePanel : Panel {
    public GameObject objTips;
    public Text textTimer;
    public GameController game;
    public UnityAction onStart;

    public LongPressButton buttonSpeedUp;
    public LongPressButton buttonSpeedDown;
    public LongPressButton buttonLeft;
    public LongPressButton buttonRight;

    public GameObject look;
    public GameObject lookback;

    public GameObject storeBtn;

    /// <summary>
    /// A separate Game instance used only for the BackMap call; other Game calls here go through
    /// the type's static members.
    /// </summary>
    Game g = new Game();


    /// <summary>
    /// Gates Update: Show sets it false, and Init sets it true, so no input is read between showing
    /// the panel and Init.
    /// </summary>
    private bool isInit;

    void Start() {
        SDK.BannerAdShow();

        // Rebinds the buttons by GameObject name at Start, replacing inspector values; a button
        // whose name is not found keeps its inspector value.
        LongPressButton[] lbs = GetComponentsInChildren<LongPressButton>();
        foreach (LongPressButton lb in lbs) {
            if (lb.name == "ButtonLeft")
            {
                buttonLeft = lb;
            }
            else if (lb.name == "ButtonRight")
            {
                buttonRight = lb;
            }
            else if (lb.name == "ButtonSpeedUp")
            {
                buttonSpeedUp = lb;
            }
            else if (lb.name == "ButtonSpeedDown")
            {
                buttonSpeedDown = lb;
            }
        }

    }

    OpeningAni oa;
    public bool isMapClosed;

    public void Init() {
        isInit = true;
        textTimer.text = "0.00";
    }

    public void InitFalseTrue(bool tf)
    {
        isInit = tf;
    }

    // Update is called once per frame
    void Update() {
        if (!isInit) {
            return;
        }
        // This return comes before the flag reset, so while the guide panel is visible the game
        // keeps the flags from the last processed frame.
        if (UI.guidePanel.gameObject.activeSelf)
        {
            return;
        }


        // Flags are cleared every frame so a released button stops acting; if both buttons of a
        // pair are held, speed-up wins over speed-down and left over right.
        game.IsSpeedUp = false;
        game.IsSpeedDown = false;
        game.IsTurnLeft = false;
        game.IsTurnRight = false;

        if (buttonSpeedUp.IsPressed) {
            game.IsSpeedUp = true;
        } else if (buttonSpeedDown.IsPressed) {
            game.IsSpeedDown = true;
        }

        if (buttonLeft.IsPressed) {
            game.IsTurnLeft = true;
        } else if (buttonRight.IsPressed) {
            game.IsTurnRight = true;
        }

        // onStart is nulled after its call, so the race starts once per assignment; only touches
        // below 80% of the screen height count, e.g. y < 1536 on a 1920-pixel-high screen.
        if ( onStart != null && Input.touchCount>0  )
        {

            if (Input.GetTouch(0).position.y< Screen.height*0.8f)
            {
                // While the map view is open the touch closes it, sets isMapClosed again and
                // goes on to start the race; the look button is enabled again 2 s later.
                if (!isMapClosed)
                {
                    g.BackMap();
                    DOVirtual.DelayedCall(2, () =>
                    {
                        transform.Find("Content/look").GetComponent<Button>().enabled=true;
                    });
                }

                if (isMapClosed)
                {
                    look.SetActive(false);
                    lookback.SetActive(false);
                    storeBtn.SetActive(false);

                    onStart();
                    onStart = null; 
                    objTips.SetActive(false);
                }
                
            }
            
        }
        
        
    }



    /// <summary>
    /// Rounds to two decimals, e.g. 3.5 gives "3.50".
    /// </summary>
    public void SetTimer(float t) {
        textTimer.text = string.Format("{0:0.00}", t);
    }

    // 暂停
    public void ButtonPause_Click() {
        AudioManager.StopSound();
        UI.pausePanel.Show();
        
        AudioManager.PlaySound("click");
    }

    // 重新开始
    public void ButtonRestart_Click() {
        // Content is hidden and the current stage reloaded before Show, which resets the HUD and
        // leaves isInit false until Init is called again.
        UI.gamePanel.HideContent();
        UI.HideAllPanel();
        Game.LoadStage(0);
        UI.gamePanel.Show();
        
        AudioManager.PlaySound("click", false, true);

    }

    // 查看地图: the next touch back from the map calls BackMap.
    public void ButtonLook_Click() {
        // The look button is disabled so it cannot be pressed again while the map is open; Update
        // re-enables it 2 s after BackMap.
        isMapClosed = false;
        look.GetComponent<Button>().enabled = false;
        lookback.SetActive(true);
    }

    // 返回商店界面
    public void ButtonStore_Click() {
        // The stage is cleared before the store opens with the current stageId.
        Game.ClearStage();
        UI.HideAllPanel();
        UI.storePanel.Show(Game.userData.stageId);
        
        AudioManager.PlaySound("click");

    }

    public void HideContent() {
        // Child 0 is the HUD content root, which ShowContent reaches by path as "Content".
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ShowContent() {
        // On stage 3 a timed guide runs: guide6 for 1 s, then guide4 with a hint for 0.5 s, then
        // the guide panel hides; Update ignores input while it is visible.
        if (Game.userData.stageId == 3) {
            UI.guidePanel.Show();
            UI.guidePanel.guide6.SetActive(true);

            DOVirtual.DelayedCall(1.0f, () =>
            {
                UI.guidePanel.guide6.SetActive(false);
                UI.guidePanel.guide4.SetActive(true);

                UI.guidePanel.hintText3.text = "进入环形轨道，注意调整车身角度";
                
                DOVirtual.DelayedCall(0.5f, () =>
                {
                    UI.guidePanel.guide4.SetActive(false);
                    UI.guidePanel.Hide();
                });
            });
        }

        textTimer.text = "0.00";
        // Maps stageId to 1..8 within its group, e.g. 11 gives 3 and 16 gives 8 instead of 0.
        int stageNum = Game.userData.stageId % 8;
        if (Game.userData.stageId % 8 == 0) {
            stageNum = 8;
        }
        transform.Find("Content/ImageTimer/stageText").GetComponent<Text>().text = UI.calssifyPanel.typeText + "-" + stageNum;
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public override void Show() {
        base.Show();

        // Preloads ad slots 3, 4 and 5.
        SDK.GameADprestrain(3);
        SDK.GameADprestrain(4);
        SDK.GameADprestrain(5);

        SDK.BannerAdShow();

        AudioManager.PlayMusic("openning", true);

        storeBtn.SetActive(true);
        look.SetActive(true);
        look.GetComponent<Button>().enabled = true;
        lookback.SetActive(false);

        // The int overload excludes the maximum, so this picks 2..9; a match with the owned bike
        // bumps it by one, so 9 can become 10, and the promoted bike always differs from bikeId.
        int bike = UnityEngine.Random.Range(2, 10);

        if (Game.userData.bikeId == bike)
        {
            bike++;
        }
        
        // The promotion appears when failNums is a positive multiple of three (3, 6, 9…) and hides
        // itself after 8 s.
        if (UI.failPanel.failNums % 3 == 0 && UI.failPanel.failNums != 0)
        {
            transform.Find("Content/titlestore").gameObject.SetActive(true);
            transform.Find("Content/titlestore/bikeimage").GetComponent<Image>().sprite = Resources.Load("Icon/bike" + bike, typeof(Sprite)) as Sprite;
            transform.Find("Content/titlestore/bikename").GetComponent<Text>().text = TableManager.StoreTable.GetRow(bike).Name;
            DOVirtual.DelayedCall(8, () =>
            {
                transform.Find("Content/titlestore").gameObject.SetActive(false);
            });
        }
        else
        {
            transform.Find("Content/titlestore").gameObject.SetActive(false);
        }



        // With isMapClosed true, the first qualifying touch starts the race rather than calling
        // BackMap.
        isMapClosed = true;

        textTimer.text = "0.00";
        isInit = false;
        objTips.SetActive(true);


    }

}
