/*
 * Runs the skin-selection sub-canvas. It builds one button per visible skin, keeps the buttons'
 * selection and graphics in sync, and offers a once-per-day rewarded video that unlocks a skin and
 * adds a coin. Opening the panel sets playerCanPlay to false and closing it sets it back to true.
 * Update scrolls the list while a vertical drag lasts. A skin counts as still unlockable when its
 * relatedVar is above zero, cantBuyWithMoney is false and onlyShowVar is null. The reward cooldown
 * is stored in PlayerPrefs as a day-of-month and a seconds-since-midnight value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class UI_BallList : UI_SubCanvas {

    /// <summary>
    /// One entry per created button, in creation order; skins hidden by onlyShowVar get no entry.
    /// </summary>
    private List<UI_Button_Skin> listOfAllButts = new List<UI_Button_Skin>();
    public GameObject Star;
    public Manager_Savable savable;
    public Variable_Bool playerCanPlay;
    public UIEvent_ScrollableList scrollableList;
    public bool isScrollableActive = false;
    public bool isMoving = false;
    public Manager_Skin managerSkin;
    public Variable_Int playerSkinChoice;
    public TextMeshProUGUI playerCoinText;
    public UI_Button_Skin buttSkinPrefab;
    public RectTransform skinListRect;
    public Variable_Int playerCoinVar;
    public Variable_Int gamePhaseVar;
    /// <summary>
    /// CheckNewIcon shows or hides all of these objects together.
    /// </summary>
    public GameObject[] newIcon;

    public Variable_Bool cohort_Butt;
    public GameObject butt_Rewarded;
    public Button butt_Rewarded_Compo;
    public TextMeshProUGUI textOfButt;
    public Image rewardedIcon;

    public Variable_Int timerTime;
    public Variable_Int dayTime;

    public Holder_UIScene menuScene, endScene;

    public PopUp_Insta instaPopup;

    /// <summary>
    /// Creates a button for each skin whose onlyShowVar is null or currently true, handing it this
    /// panel, the skin's index in listOfAllSkins and the skin itself.
    /// </summary>
    public override void SetupSub() {
        base.SetupSub();
        for (int i = 0; i < managerSkin.listOfAllSkins.Length; i++) {
            if (managerSkin.listOfAllSkins[i].onlyShowVar == null || managerSkin.listOfAllSkins[i].onlyShowVar.runtimeValue) {
                UI_Button_Skin _tempButt = Instantiate(buttSkinPrefab, skinListRect);
                _tempButt.SetupButton(this, i, managerSkin.listOfAllSkins[i]);
                listOfAllButts.Add(_tempButt);
            }
        }
    }

    /// <summary>
    /// Function to Check IF a skin just got reached/unlocked but not yet have a button.
    /// </summary>
    public void RequestNewButtonCreationCheck() {
        // Lets skins that became visible after SetupSub get their buttons without recreating the
        // existing ones.
        for (int skinIndex = 0; skinIndex < managerSkin.listOfAllSkins.Length; skinIndex++) {
            //Check if the skin already has a button
            bool _showButton = false;
            // The scan does not stop at the first match; it only needs to learn whether any button
            // already refers to this skin by reference.
            for (int buttIndex = 0; buttIndex < listOfAllButts.Count; buttIndex++) {
                if (listOfAllButts[buttIndex].relatedSkin == managerSkin.listOfAllSkins[skinIndex]) {
                    _showButton = true;
                }
            }

            //if the button doesn't yet exist
            if (!_showButton) {
                // Same visibility test as SetupSub, so a skin whose onlyShowVar has since turned
                // true gets its button here, appended after the existing ones.
                if (managerSkin.listOfAllSkins[skinIndex].onlyShowVar == null || managerSkin.listOfAllSkins[skinIndex].onlyShowVar.runtimeValue) {
                    UI_Button_Skin _tempButt = Instantiate(buttSkinPrefab, skinListRect);
                    _tempButt.SetupButton(this, skinIndex, managerSkin.listOfAllSkins[skinIndex]);
                    listOfAllButts.Add(_tempButt);
                }
            }
        }
    }

    public void AdaptPlayerCoinText() {
        playerCoinText.text = string.Format("{0}", playerCoinVar.runtimeValue);
    }

    public void CheckAllSelected() {
        for (int i = 0; i < listOfAllButts.Count; i++) {
            listOfAllButts[i].CheckSelected(playerSkinChoice.runtimeValue);
        }
    }

    public void CheckAllGraphics() {
        for (int i = 0; i < listOfAllButts.Count; i++) {
            listOfAllButts[i].RefreshGraphics();
        }
    }

    /// <summary>
    /// Shows the icons when at least one skin has a positive relatedVar that the coin count covers,
    /// can be bought with money and has no onlyShowVar. For example, with 120 coins a skin at 100
    /// lights them and a skin at 150 does not.
    /// </summary>
    public void CheckNewIcon() {
        bool _showNewContentIcon = false;
        for (int j = 0; j < managerSkin.listOfAllSkins.Length; j++) {
            if (managerSkin.listOfAllSkins[j].relatedVar.runtimeValue > 0 && managerSkin.listOfAllSkins[j].relatedVar.runtimeValue <= playerCoinVar.runtimeValue && !managerSkin.listOfAllSkins[j].cantBuyWithMoney && managerSkin.listOfAllSkins[j].onlyShowVar == null) {
                _showNewContentIcon = true;
                break;
            }
        }
        for (int k = 0; k < newIcon.Length; k++) {
            newIcon[k].SetActive(_showNewContentIcon);
        }
    }

    /// <summary>
    /// Uses the same test as OpenSub and UnlockBall, without the coin comparison that CheckNewIcon
    /// adds.
    /// </summary>
    public bool CheckIfRemainingToUnlock() {
        for (int i = 0; i < managerSkin.listOfAllSkins.Length; i++) {
            if (managerSkin.listOfAllSkins[i].relatedVar.runtimeValue > 0 && !managerSkin.listOfAllSkins[i].cantBuyWithMoney && managerSkin.listOfAllSkins[i].onlyShowVar == null) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the panel height in both branches. The loop only decides whether the rewarded button
    /// keeps what CheckTime set or is greyed out with the all-unlocked text.
    /// </summary>
    public override float OpenSub() {
        base.OpenSub();
        isScrollableActive = true;
        playerCanPlay.runtimeValue = false;
        instaPopup.InstaClose();
        SelfRectTransform.anchoredPosition = Vector2.zero;
        scrollableList.SetUpScrollable(0);
        AdaptPlayerCoinText();
        CheckAllSelected();

        // The button is shown only when the SDK reports a video; CheckTime then sets whether it
        // can be pressed and what its label says.
        butt_Rewarded.SetActive(SDK.instance.hasVideo);

        Star.SetActive(false);
        CheckTime();
        for (int i = 0; i < managerSkin.listOfAllSkins.Length; i++) {
            if (managerSkin.listOfAllSkins[i].relatedVar.runtimeValue > 0 && !managerSkin.listOfAllSkins[i].cantBuyWithMoney && managerSkin.listOfAllSkins[i].onlyShowVar == null) {
                return SelfRectTransform.rect.height;
            }
        }
        // Reached only when no skin passes the unlock test, overriding the state CheckTime just
        // set.
        butt_Rewarded_Compo.interactable = false;
        rewardedIcon.color = Color.grey;
        textOfButt.text = "皮肤已全解锁";
        return SelfRectTransform.rect.height;
    }

    public override void CloseSub() {
        base.CloseSub();
        isScrollableActive = false;
        playerCanPlay.runtimeValue = true;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() {
        if (isScrollableActive) {
            // A drag starts once the vertical delta exceeds 5. It then keeps scrolling every
            // frame, even below that threshold, until the mouse button is released.
            if (Mathf.Abs(Manager_PlayerInput.DeltaOn360Clamped().y) > 5 || isMoving) {
                scrollableList.ScrollMenu(Manager_PlayerInput.DeltaOn360Clamped());
                isMoving = true;
            }
            if (Input.GetMouseButtonUp(0)) {
                isMoving = false;
            }
        }
    }
    /// <summary>
    /// Always shows the rewarded button. When no reward is available, the button is disabled and
    /// labelled as a connection error instead of showing the cooldown.
    /// </summary>
    public void StartRewardedRoutine(bool _rewardAvail) {
        butt_Rewarded.SetActive(true);
        if (_rewardAvail) {
            CheckTime();
        } else {
            butt_Rewarded_Compo.interactable = false;
            rewardedIcon.color = Color.grey;
            textOfButt.text = "CONNECTION ERROR";
        }
    }
    public void CheckTime() {
        int _currentDay = System.DateTime.Now.Day;
        // Seconds since local midnight; for example, 14:30:05 gives 14*3600 + 30*60 + 5 = 52205.
        int _scends = System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        // The cooldown applies if the reward was claimed on this same day of the month, or on the
        // previous day at a later clock time than now. In both cases fewer than 24 hours have
        // passed. Only the day of the month is stored and compared.
        if (PlayerPrefs.GetInt("TimeDay", 0) == _currentDay || ((_scends < PlayerPrefs.GetInt("TimeScends", 0)) && _currentDay - PlayerPrefs.GetInt("TimeDay", 0) == 1)) {
            butt_Rewarded_Compo.interactable = false;
            rewardedIcon.color = Color.grey;
            if (PlayerPrefs.GetInt("TimeDay", 0) == _currentDay) {
                // Same day: remaining time is 86400 minus the seconds elapsed since the claim. For
                // example, stored 36000 and now 52205 give 86400 - 16205 = 70195 s, shown as 19
                // hours and 29 minutes.
                int _totalTimer = 86400 - (_scends - PlayerPrefs.GetInt("TimeScends", 0));
                // Integer division truncates before RoundToInt runs, so hours and minutes are
                // always rounded down.
                int _toHour = Mathf.RoundToInt(_totalTimer / 3600);
                int _toMinutes = Mathf.RoundToInt((_totalTimer - _toHour * 3600) / 60);
                textOfButt.text = "距下次奖励还有 " + _toHour + " 小时 : " + _toMinutes + " 分";
            } else {
                // Previous day: the 24 hours end at the stored clock time today, so remaining time
                // is stored minus now. For example, stored 52205 and now 36000 leave 16205 s.
                int _totalTimer = PlayerPrefs.GetInt("TimeScends", 0) - _scends;
                int _toHour = Mathf.RoundToInt(_totalTimer / 3600);
                int _toMinutes = Mathf.RoundToInt((_totalTimer - _toHour * 3600) / 60);
                textOfButt.text = "距下次奖励还有 " + _toHour + " 小时 : " + _toMinutes + " 分";
            }
        } else {
            butt_Rewarded_Compo.interactable = true;
            rewardedIcon.color = Color.white;
            textOfButt.text = "观看视频,\n 获得一个新球!";
        }
    }

    /// <summary>
    /// Waits frame by frame while the SDK reports playback. Only if the SDK then allows the reward
    /// does it unlock a skin, add one coin, save and hide the rewarded button.
    /// </summary>
    private IEnumerator SkinUnlock() {
        SDK.instance.ShowVideo();
        while (SDK.instance.VideoIsPlay) {
            yield return null;
        }
        if (SDK.instance.CanGetReward) {
            UnlockBall();
            Star.SetActive(true);
            // Reopens the panel after one second so the new state is redrawn; that OpenSub call
            // hides Star again, so Star stays visible for about one second.
            Invoke("OpenSub", 1f);
            playerCoinVar.RuntimeValue += 1;
            savable.Save();
            butt_Rewarded.SetActive(false);
        }
        yield return null;
    }
    public void ShowReward() {
        StartCoroutine(SkinUnlock());
    }

    /// <summary>
    /// Stores the claim time first, one second before now, which starts CheckTime's cooldown. It
    /// then unlocks only the first skin in array order that passes the unlock test.
    /// </summary>
    private void UnlockBall() {
        PlayerPrefs.SetInt("TimeDay", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("TimeScends", System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second - 1);
        int _index = 0;
        for (int i = 0; i < managerSkin.listOfAllSkins.Length; i++) {
            if (managerSkin.listOfAllSkins[i].relatedVar.runtimeValue > 0 && !managerSkin.listOfAllSkins[i].cantBuyWithMoney && managerSkin.listOfAllSkins[i].onlyShowVar == null) {
                _index = i;
                // Setting relatedVar to zero removes the skin from every unlock test in this
                // class.
                managerSkin.listOfAllSkins[_index].relatedVar.runtimeValue = 0;
                OpenSub();
                listOfAllButts[_index].PlayClickEffect();
                listOfAllButts[_index].RefreshGraphics();
                savable.Save();

                return;
            }

        }

    }

    /// <summary>
    /// Returns to the menu scene in game phase 0 and to the end scene otherwise, saving in both
    /// cases.
    /// </summary>
    public void BackTypeButton() {
        if (gamePhaseVar.runtimeValue == 0) {
            menuScene.OpenScene();
        } else {
            endScene.OpenScene();
        }
        savable.Save();
    }

    public void CallInstaPopUp() {
        instaPopup.CheckIfShouldOpen(true);
    }
}
