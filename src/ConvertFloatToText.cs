/*
 * Drives a progress bar and its percentage label from fractions passed to UpdatePercent, while
 * Update moves the fill toward that target a little each frame. The first time a fraction reaches
 * PlayerClick.victoryRatio, the label shows 100% after a delay scaled by the colored-ball count.
 * If PlayerClick allows falling, the victory sequence also runs. On the last level part that
 * sequence shows a ball bonus and fireworks, then opens the level-end scene and, 0.4 s later,
 * calls SDK.instance.Inters. ResetVictoryState sets the bar, its color and the label back to zero
 * for a new attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ConvertFloatToText : MonoBehaviour {
    private TextMeshProUGUI tmpPro;
    public Variable_Int ballCounter;
    public Holder_UIScene LevelEnd;
    public Image progressBar;
    public Color baseProgressColor;
    public Color fullProgressColor;
    public GameObject victoryText;
    public GameObject ballCounterImage;
    public GameObject psToPlay;
    public GameObject reflet;
    public GameObject finishBallText;
    public GameObject targetObject;
    public Holder_Haptic victoryHaptic;
    float fillToAim;
    /// <summary>
    /// hasInvoked lets the victory threshold fire only once, until On100Percent clears it again.
    /// </summary>
    bool hasInvoked;

    void Awake () {
        tmpPro = GetComponent<TextMeshProUGUI>();
        progressBar.fillAmount = 0;
        reflet.SetActive(false);
        ballCounterImage.SetActive(false);
        finishBallText.SetActive(false);
        hasInvoked = false;
    }

    public void UpdateTargetObject()
    {
        // Marks the victory threshold along the bar: with a bar 600 wide and a ratio of 0.8, the
        // marker sits at x 480, with y fixed at -100.
        targetObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(progressBar.GetComponent<RectTransform>().sizeDelta.x * PlayerClick.victoryRatio, -100);
    }

    public void UpdatePercent(float _percent)
    {
        // The label shows the fraction rounded to a whole percent, so 0.456 becomes "46%".
        string percent = Mathf.RoundToInt(_percent * 100).ToString() + "%";
        if (_percent >= PlayerClick.victoryRatio && !hasInvoked)
        {
            hasInvoked = true;
            // Once the threshold is crossed, the target is forced to 1 so the bar fills
            // completely, and the label is left for DelayFinishBallText to set.
            _percent = 1;
            StartCoroutine(DelayFinishBallText());
        }
        else
        {
            tmpPro.text = percent;
        }
        fillToAim = _percent;

        if (_percent == 1 && PlayerClick.instance.shouldFall)
        {
            On100Percent();
        }
    }

    IEnumerator DelayFinishBallText()
    {
        // Waits 0.025 s per colored ball, the same step UnitScript uses between wave pulses, so 40
        // balls give 1 s.
        float seconds = PlayerClick.instance.totalCounterOfColoredBalls * 0.025f;
        yield return new WaitForSeconds(seconds);
        tmpPro.text = "100%";
        progressBar.color = fullProgressColor;
        reflet.SetActive(true);
        finishBallText.SetActive(true);

    }

	void Update () {  //Animation of the progress bar
        // The fill grows 0.01 per frame, so an empty bar needs about 100 frames to fill.
        if (progressBar.fillAmount <= fillToAim)
        {
            progressBar.fillAmount += 0.01f;
        }
    }

    void On100Percent()  //Victory event and Fireworks Display
    {
        // Clearing hasInvoked lets a later level part cross the threshold again.
        hasInvoked = false;
        victoryHaptic.PlayHaptic(); //Haptic


        // Only the final part shows the bonus and fireworks and ends the level; earlier parts get
        // the victory text alone.
        if (Raycaster.instance.gamePhase.runtimeValue == Raycaster.instance.nbOfLevelParts.runtimeValue)
        {
            TextMeshProUGUI victory = victoryText.GetComponent<TextMeshProUGUI>();
            victory.text = "恭贺成功!";
            victoryText.SetActive(true);


            if (ballCounter.runtimeValue > 0 && !PlayerClick.instance.isChestEnding.runtimeValue)
            {
                print("AFFICHAGE BALL COUNTER");
                // Each remaining ball is worth 1000 points, so 3 balls show +3000.
                int bonusScore = ballCounter.runtimeValue * 1000;
                TextMeshProUGUI ballCounterText = ballCounterImage.GetComponent<TextMeshProUGUI>();
                ballCounterText.text = ballCounter.runtimeValue + " 个球\n +" + bonusScore + " 得分!";
                ballCounterImage.SetActive(true);
            }
            GameObject temp = Instantiate(psToPlay);
            temp.transform.parent = PlayerClick.instance.CameraAxis;
            temp.transform.localPosition = new Vector3(0, -3, 10);
            // Invoke finds methods by name, so renaming GameEnd or inter silently stops these
            // delayed calls.
            Invoke("GameEnd", 1f);
        }
        else
        {
            TextMeshProUGUI victory = victoryText.GetComponent<TextMeshProUGUI>();
            victory.text = "恭贺成功!";
            victoryText.SetActive(true);
        }
    }

    public void ResetVictoryState()
    {
        fillToAim = 0;
        progressBar.fillAmount = 0;
        victoryText.SetActive(false);
        progressBar.color = baseProgressColor;
        reflet.SetActive(false);
        tmpPro.text = "0%";
    }

    void GameEnd()
    {
        LevelEnd.OpenScene();
        Invoke("inter",0.4f);
    }

    void inter()
    {
        SDK.instance.Inters();
    }
}
