using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// Drives one level's turn loop: rotate the shape by dragging, tap to throw the current ball, flood
/// its color across connected units, then recount colors to update completion and spawn the next
/// ball.
/// </summary>
public class PlayerClick : MonoBehaviour {

    public int numberOfBallsForPlayer;
    public int additionalBalls;
    public float victorySpeedRot = 45;
    private Vector3 initpos = Vector3.zero;

    [HideInInspector]
    public bool turnIsFinished = true;
    [HideInInspector]
    public int nextBallColor = -1;

    private List<int> listOfBannedColor = new List<int>();

    public static float victoryRatio = 0.995f;


    public static PlayerClick instance;

    public Variable_Float currentPercentCompletion;
    public Variable_Int currentBallCounter;
    public Variable_Bool playerCanPlay;

    public Manager_Skin managerSkin;

    public ParticleSystem psSplash;
    public ParticleSystem psSplashFinish;
    public ParticleSystem psClick;

    public LayerMask raycastMask;

    public Variable_Event onClick;

    //Camera Axis to keep in local to
    public Transform CameraAxis;

    //Raycast for the Hit Fun
    private RaycastHit rayHit;

    //Thrown to explode
    private bool ballExists = false;

    //Color thrown for debug and packaging via inspector
    [HideInInspector]
    public int colorOfThrowBall;

    //Counter to Keep track of increments via spheres found
    [HideInInspector]
    public int counter = 0;
    [HideInInspector]
    public bool shouldFall = false;

    [HideInInspector]
    public Vector3 hitPoint;

    public Variable_Event fallEvent;

    public bool shouldRotate = false;

    private float secondCounter = 0;
    private bool counterRoutineRunning = false;


    private bool hasMoved = false;

    private Color psColor;

    [HideInInspector]
    public int totalCounterOfColoredBalls;

    private PlayerSphereScript newBall;
    [SerializeField]
    public UnityEvent_Base nomoreBallsEvent;
    [SerializeField]
    public Holder_Haptic collideHaptic;

    //HOLD onto the object to show next ballColor
    [HideInInspector]
    public PlayerSphereScript nextBallGO;

    private bool skipLevel = false;

    public GameObject chestObject;
    public Variable_Bool isChestEnding;
    public Variable_Int chestBallCounter;
    public GameObject chestTextToShow;

    private void Awake() {
        // A second instance replaces the static one; Destroy here removes only the older
        // component, not its GameObject.
        if (instance != null) {
            Destroy(instance);
        }
        instance = this;
    }

    /// <summary>
    /// Simple Way to clean to eliminate throwball. (No throw)
    /// </summary>
    public void CleanUpScene() {
        Debug.Log("PlayerClick : Clear");
        // Resets per-level state so the next CreateScene starts with no banned colors, no queued
        // next color and no victory pending.
        counter = 0;
        colorOfThrowBall = 0;
        nextBallColor = -1;
        secondCounter = 0;
        ballExists = false;
        RemoveThrowBall();
        shouldFall = false;
        listOfBannedColor.Clear();
    }

    /// <summary>
    /// Simple Way to clean, to eliminate current throwball.
    /// </summary>
    public void RemoveThrowBall() {
        if (newBall != null) {
            ballExists = false;
            Destroy(newBall.gameObject);
        }
    }

    /// <summary>
    /// Initial Call for Base PlayerClick creation.
    /// Called once when scenes are Created.
    /// </summary>
    public void CreateScene() {
        Debug.Log("PlayerClick : Create");
        // A color is picked before the ball exists, but InstantiateNewThrowBallRoutine picks again
        // one frame later, so this value is overwritten.
        colorOfThrowBall = SelectColorsRandom();
        currentPercentCompletion.RuntimeValue = 0;
        InstantiateNewThrowBall();
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary> 
    void Update() {
        // All drag and tap input is ignored while a menu holds playerCanPlay false.
        if (!playerCanPlay.runtimeValue) {
            return;
        }
        //ROT X Easy to Define.
        float rotX = Manager_PlayerInput.DeltaOn360Clamped().x;
        float rotY = Manager_PlayerInput.DeltaOn360Clamped().y;

        //Build Axis Logic
        Transform _targetRot = Raycaster.instance.shapeParent;
        // A drag starts once either axis moves more than 2 units; after that hasMoved keeps it
        // rotating even when the delta falls back under 2.
        if ((Mathf.Abs(rotX) > 2f || Mathf.Abs(rotY) > 2f || hasMoved) && Input.GetMouseButton(0)) {
            if (Raycaster.instance.raycastIsCreated) {
                _targetRot.Rotate(Camera.main.transform.up, -rotX, Space.World);
                _targetRot.Rotate(Camera.main.transform.right, -rotY, Space.World);
            }
            hasMoved = true;
        }
        //IF your Tap on a Ball Color, thrown it.
        if (Input.GetMouseButtonUp(0)) {
            // A release ends a throw only if no drag happened during this press, so rotating never
            // fires a ball.
            if (!hasMoved) {
                if (ballExists) {
                    Click();
                }
            } else {
                hasMoved = false;
            }
        }
    }

    void CalcRotationCamera() {
        print(Input.mousePosition.x - initpos.x);
    }

    void Click() {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out rayHit, 15, raycastMask)) {
            // Cleared before the throw so a second tap cannot start another throw until a new ball
            // is spawned.
            ballExists = false;
            counter = 0;

            // Once victory is reached the finishing ball costs no ball from the counter.
            currentBallCounter.RuntimeValue = shouldFall ? currentBallCounter.runtimeValue : currentBallCounter.runtimeValue - 1;
            onClick.Raise();

            print("Raycast : " + rayHit.collider.name);
            UnitScript _hitUnit = rayHit.collider.transform.GetComponentInParent<UnitScript>();
            hitPoint = rayHit.point;
            StartCoroutine(ThrowBallLocal(rayHit.point, _hitUnit));
            if (shouldFall) {
                StartCoroutine(Delayed100Percent());
            }
        }
    }

    /// <summary>
    /// Completion is forced to 1 one second after the finishing throw, while the camera victory
    /// spin runs alongside.
    /// </summary>
    IEnumerator Delayed100Percent() {
        StartCoroutine(VictoryRotateRoutine());
        yield return new WaitForSeconds(1);
        currentPercentCompletion.RuntimeValue = 1;
    }

    IEnumerator VictoryRotateRoutine() {
        yield return new WaitForSeconds(.5f);
        float _totalTime = 2;
        float _angleGoal = 45;
        float _angleCounter = _angleGoal;
        float _rotateAmount = 0;

        do {
            yield return null;

            // Spin speed ramps up by 35 per second until it passes 45, then stays at 45; rotation
            // per frame is that speed halved.
            _rotateAmount = _rotateAmount <= _angleGoal ? _rotateAmount + 35f * Time.deltaTime : _angleGoal;

            CameraAxis.Rotate(0, (_rotateAmount / _totalTime) * Time.deltaTime, 0);

            _angleCounter -= ((_rotateAmount / _totalTime) * Time.deltaTime);

        } while (_angleCounter > 0);
    }

    private IEnumerator CounterTotal() {
        Debug.Log("COUNTER TOTAL CALLED");
        // Waits until 0.1 s passes with no further call; each CallCounterTotal resets
        // secondCounter, so bursts of calls give a single recount.
        while (secondCounter < 0.1f) {
            secondCounter += Time.deltaTime;
            yield return null;
        }

        // Counts units per material index; each unit color must be a valid index into the material
        // list.
        int[] _countTab = new int[Raycaster.instance.GetListOfMaterials().Length];
        for (int j = 0; j < Raycaster.instance.listOfInstObjects.Count; j++) {
            _countTab[Raycaster.instance.listOfInstObjects[j].color]++;
        }

        //FORLOOP IF COLORS ARENT FOUND, ADD THAT COLOR TO BANNED LIST
        for (int i = 0; i < _countTab.Length; i++) {
            // A color with no units left on the shape is banned so it is never offered again; bans
            // only grow until CleanUpScene.
            if (_countTab[i] == 0) {
                Debug.Log("Removed color : " + i);
                if (!listOfBannedColor.Contains(i)) {
                    listOfBannedColor.Add(i);
                }
            }
        }

        int _maxCount = Mathf.Max(_countTab);
        // Completion is the share held by the most common color, e.g. 647 of 650 units gives about
        // 0.995, which meets victoryRatio.
        float _calcCurrentRatio = (float)_maxCount / Raycaster.instance.GetTotalVertex();
        currentPercentCompletion.RuntimeValue = skipLevel ? 1 : _calcCurrentRatio;

        print("MAX COLOR = " + _maxCount);
        Debug.Log(string.Format("Ratio is currently {0}", _calcCurrentRatio));
        // Victory or a skip sets shouldFall, which turns the next spawned ball into the finishing
        // ball.
        if (_calcCurrentRatio >= victoryRatio || skipLevel) {
            skipLevel = false;
            Debug.Log(string.Format("Reached victory ratio of {0}", victoryRatio));
            shouldFall = true;
            Raycaster.instance.ColorAllBalls();
        }

        counterRoutineRunning = false;

        InstantiateNewThrowBall();
        turnIsFinished = true;

    }

    /// <summary>
    /// Adds the extra balls, then spawns a ball since the level had stopped at zero.
    /// </summary>
    public void RequestMoreBalls() {
        currentBallCounter.RuntimeValue += additionalBalls;
        InstantiateNewThrowBall();
    }

    public void CallCounterTotal() {
        if (!counterRoutineRunning) {
            secondCounter = 0;
            counterRoutineRunning = true;
            StartCoroutine(CounterTotal());
        } else {
            secondCounter = 0;
        }
    }

    public void CallSkipLevel() {
        skipLevel = true;
        RemoveThrowBall();
        CallCounterTotal();

    }

    IEnumerator ThrowBallLocal(Vector3 _target, UnitScript _targetScript) {
        //Transform Target position in self space
        Vector3 _selfTargPos = Raycaster.instance.shapeParent.InverseTransformPoint(_target);

        //Parent the ball in Appropriate Space
        newBall.SelfTransform.parent = Raycaster.instance.shapeParent;
        newBall.SetPSSpace(false);

        //Wait a frame
        yield return null;

        //Play the animation
        newBall.GetComponent<Animator>().SetTrigger("Throw");

        //This Function Can probably be Broken in several Methods
        float _distTarg = Vector3.Distance(_selfTargPos, newBall.SelfTransform.localPosition);

        //Velocity on Self gives a normalized Aim direction
        Vector3 _aimVect = Vector3.Normalize(_selfTargPos - newBall.SelfTransform.localPosition);

        print("DISTANCE : " + _distTarg);

        //Time to calculate smooting and if Ball Hit or not.
        float _distTime = 0;

        //Store Initial positions for Lerp process
        Vector3 _initBallPos = newBall.SelfTransform.localPosition;
        Vector3 _initNextBallPos = Vector3.zero;
        Vector3 _initNexBallScale = Vector3.zero;
        Transform _nextBallChild = null;

        //Distance that the Flash is going to be vector at.
        //in self space, but towards the cam?
        Vector3 distToAdd = Vector3.Normalize(Camera.main.transform.position - _target) * 0.5f;

        //Set up Next Ball values at the end
        if (nextBallGO != null) {
            // The next ball slides into the current ball's spawn spot, reaching it at a fifth of
            // the flight.
            _initBallPos = new Vector3(0, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);
            _initNextBallPos = nextBallGO.SelfTransform.localPosition;
            _nextBallChild = nextBallGO.SelfTransform.GetChild(0);
            _initNexBallScale = _nextBallChild.localScale;
        }

        //Lerp The Ball for the traveling (moving)
        while (_distTime < 1) {
            float _speed = 2f;
            newBall.SelfTransform.localPosition += _aimVect * _distTarg * _speed * Time.deltaTime;
            _distTime += Time.deltaTime * _speed;

            //Lerp Next Ball
            if (nextBallGO != null) {
                nextBallGO.SelfTransform.localPosition = Vector3.Lerp(_initNextBallPos, _initBallPos, _distTime / .2f);
                _nextBallChild.localScale = Vector3.Lerp(_initNexBallScale, Vector3.one, _distTime / .2f);
            }
            yield return null;
        }

        //Call Haptic SDK
        collideHaptic.PlayHaptic();

        if (shouldFall) {
            SplashPS(newBall.SelfTransform.position + distToAdd, true);
            //Fall event should go through "Grass"
            fallEvent.Raise();

            Destroy(newBall.gameObject);

            if (isChestEnding.runtimeValue) {
                ChestEnding();
            }

            // The finishing throw triggers no color spread or recount.
            yield break;
        } else {
            SplashPS(newBall.SelfTransform.position + distToAdd, false);
            Destroy(newBall.gameObject);
            CheckRoutine(_targetScript, colorOfThrowBall, -1);
        }
    }

    public void ChestEnding() {
        // Faces the chest at the camera's current heading, offset by 22.5 degrees.
        float _angle = CameraAxis.eulerAngles.y + 22.5f;
        chestObject.transform.rotation = Quaternion.Euler(0, 180 + _angle, 0);
        // Toggling off then on restarts the chest object's enable behavior.
        chestObject.SetActive(false);
        chestObject.SetActive(true);
        chestTextToShow.SetActive(true);
        chestBallCounter.RuntimeValue = 0;
    }

    /// <summary>
    /// Goes through the list of instantiated Shapes and
    /// Does a recursive search until i get the correct Well Connected color gradient level
    /// Kept Very similar to Dijkstra's algorithm
    /// The System's computational power is negligeable for 650 units, but if i were to make bigger shapes,
    /// Some strats would be used like a NxN Grid lock that i would verify before play, or like an approximation value that would
    /// round up close Splash selection.
    /// </summary>
    /// <param name="_target"></param>
    /// <param name="_color"></param>
    private void CheckRoutine(UnitScript _target, int _color, int _previous) {
        // Each throw floods afresh: the marks left by the previous throw are cleared first.
        for (int i = 0; i < Raycaster.instance.listOfInstObjects.Count; i++) {
            Raycaster.instance.listOfInstObjects[i].ResetBall();
        }
        List<UnitScript> currentlyChecked = new List<UnitScript>();
        List<UnitScript> previouslyChecked = new List<UnitScript>();

        UnitScript _justChecked = null;

        //The res is the amount of gradiant
        //Logically; 1 Checked + number of time checked
        int res = 0;

        // The hit unit is only queued if its own check succeeds; otherwise nothing spreads but a
        // recount still runs.
        _justChecked = _target.NewSelfCheck(0, _color, -1);
        if (_justChecked != null) {
            currentlyChecked.Add(_target);
        }

        UnitScript.expPos = _target.SelfTransform.position;

        while (currentlyChecked.Count > 0) {
            res++;
            previouslyChecked = new List<UnitScript>(currentlyChecked);
            currentlyChecked.Clear();

            for (int i = 0; i < previouslyChecked.Count; i++) {
                //For all of the _target's adjacentUnits (targs)
                for (int j = 0; j < previouslyChecked[i].listOfAdjacentUnit.Count; j++) {
                    //If target is not checked
                    if (!previouslyChecked[i].listOfAdjacentUnit[j].hasBeenChecked) {
                        //target new self check
                        _justChecked = previouslyChecked[i].listOfAdjacentUnit[j].NewSelfCheck(res, _color, _target.previousColor);
                        if (_justChecked != null) {
                            currentlyChecked.Add(_justChecked);
                        }
                    }
                }
            }
        }

        // The ring count later sets the wait before the next ball, giving the spread animation
        // time to finish.
        totalCounterOfColoredBalls = res;
        CallCounterTotal();
    }

    /// <summary>
    /// Simple Instantiation Call to spawn SplashPS
    /// </summary>
    /// <param name="pos"></param>
    private void SplashPS(Vector3 pos, bool isFinish) {
        ParticleSystem _tempPS;
        if (isFinish) {
            _tempPS = Instantiate(psSplashFinish);

        } else {
            _tempPS = Instantiate(psSplash);
            var mainpsMain = _tempPS.main;
            mainpsMain.startColor = psColor;
        }
        _tempPS.transform.position = pos;
    }

    /// <summary>
    /// Refill 
    /// </summary>
    public void InstantiateNewThrowBall() {
        StartCoroutine(InstantiateNewThrowBallRoutine());
    }

    private IEnumerator InstantiateNewThrowBallRoutine() {
        // Waits a frame so objects destroyed this frame are gone before new balls spawn.
        yield return null;

        // Out of balls and not won: the no-more-balls event fires after the spread delay and no
        // ball is spawned.
        if (shouldFall == false && currentBallCounter.runtimeValue == 0) {
            StartCoroutine(NoMoreBallsRoutine());
            turnIsFinished = true;
            RemoveThrowBall();
            yield break;
        }

        if (!shouldFall) {
            print("NOT SHOULD FALL");
            //Instantiate Player's Ball
            newBall = Instantiate(managerSkin.GetPlayerSkin().ballObject, CameraAxis).GetComponent<PlayerSphereScript>();
            newBall.SelfTransform.localPosition = new Vector3(0, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);

            //If first random ball
            //Let KNow when targeting first object, after destruction, it will be random.
            if (Raycaster.instance.playerLevel.runtimeValue == 0 && Raycaster.instance.gamePhase.runtimeValue == 0) {
                // The very first ball of the first level always uses color 1.
                colorOfThrowBall = 1;
            } else {
                colorOfThrowBall = nextBallColor != -1 ? nextBallColor : SelectColorsRandom();
            }

            //Turn newBall in Color
            newBall.TurnToColor(colorOfThrowBall);

            psColor = Raycaster.instance.GetListOfMaterials()[colorOfThrowBall].color;
            InstantiateNextBall();
        } else {
            // Delay of 0.025 s per spread ring, e.g. 20 rings wait 0.5 s.
            float waitTime = totalCounterOfColoredBalls * 0.025f;
            yield return new WaitForSeconds(waitTime);
            //Create final splashligin
            newBall = Instantiate(managerSkin.GetPlayerSkin().ballObject, CameraAxis).GetComponent<PlayerSphereScript>();
            newBall.SelfTransform.localPosition = new Vector3(0, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);
            newBall.TurnToFinishBall();
            newBall.finishBallGameObject.SetActive(true);
            DestroyNextBall();
        }


        ballExists = true;
    }

    IEnumerator NoMoreBallsRoutine() {
        float waitTime = totalCounterOfColoredBalls * 0.025f;
        yield return new WaitForSeconds(waitTime);
        nomoreBallsEvent.Invoke();
    }

    /// <summary>
    /// To Dynamically destroy / recreate balls after kind of background Change.
    /// </summary>
    public void RefreshCurrentBalls() {
        if (newBall != null) {
            Destroy(newBall.gameObject);
            //Instantiate Player's Ball
            newBall = Instantiate(managerSkin.GetPlayerSkin().ballObject, CameraAxis).GetComponent<PlayerSphereScript>();
            newBall.SelfTransform.localPosition = new Vector3(0, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);
            //Turn newBall in Color
            newBall.TurnToColor(colorOfThrowBall);
        }

        if (nextBallGO != null) {
            Destroy(nextBallGO.gameObject);
            //Instantiate Player's Ball
            nextBallGO = Instantiate(managerSkin.GetPlayerSkin().nextObject, CameraAxis).GetComponent<PlayerSphereScript>();
            nextBallGO.SelfTransform.localPosition = new Vector3(-.2f, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);
            nextBallGO.selfMeshRenderer.transform.localScale = new Vector3(.5f, .5f, .5f);
            //Turn newBall in Color
            nextBallGO.TurnToColor(nextBallColor);
        }
    }

    private void InstantiateNextBall() {
        DestroyNextBall();
        //If this is the last ball to be thrown
        if (currentBallCounter.runtimeValue == 1 || shouldFall) {
            nextBallColor = -1;
        } else {
            nextBallGO = Instantiate(managerSkin.GetPlayerSkin().nextObject, CameraAxis).GetComponent<PlayerSphereScript>();
            Vector3 pos = new Vector3(-.2f, -.32f, -3.74f + Manager_PlayerInput._globalAddZ);
            nextBallGO.SelfTransform.localPosition = pos;

            nextBallGO.selfMeshRenderer.transform.localScale = new Vector3(.5f, .5f, .5f);

            if (Raycaster.instance.playerLevel.runtimeValue == 0 && Raycaster.instance.gamePhase.runtimeValue == 0) {
                nextBallColor = 1;
            } else {
                nextBallColor = SelectColorsRandom();
            }

            //Triggers the Animation
            NextBallIndicatorScript.handler.SelfState(true);

            //Turn newBall in Color
            nextBallGO.TurnToColor(nextBallColor);
        }
    }

    private int SelectColorsRandom() {
        int _colorToReturn = -1;
        //If there is space in appearable balls
        if (listOfBannedColor.Count < Raycaster.instance.GetListOfMaterials().Length) {
            do {
                _colorToReturn = Random.Range(0, Raycaster.instance.GetListOfMaterials().Length);
            } while (listOfBannedColor.Contains(_colorToReturn));
            return _colorToReturn;
        } else {
            //if There iznt space
            return listOfBannedColor[listOfBannedColor.Count - 1];
        }
    }

    public void DestroyNextBall() {
        NextBallIndicatorScript.handler.SelfState(false);
        nextBallColor = -1;
        if (nextBallGO != null) {
            Destroy(nextBallGO.gameObject);
        }
    }
    private Vector3 NewAimDirection(Vector3 _initPos, Vector3 _target, float _yToAdd) {
        return Vector3.Normalize(new Vector3(_target.x, _target.y + _yToAdd, _target.z) - _initPos);
    }
}
