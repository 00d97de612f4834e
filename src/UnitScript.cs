/*
 * Represents one colored ball. It caches its transform, its collider and the child that carries
 * its mesh, so every animation scales or moves the child rather than the collider. SetAdjacentUnit
 * gathers touching balls with a physics overlap. CheckIfIsolated and NewSelfCheck use that list to
 * recolor the ball, either to match its neighbours or as one step of a spreading fill that
 * PlayerClick counts. Each recolor plays a scale pulse delayed by step count or distance. The fall
 * routines drop the ball, delayed by its distance from PlayerClick's hit point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitScript : MonoBehaviour
{
    [HideInInspector]
    public Transform SelfTransform;
    [HideInInspector]
    public Transform ChildTransform;
    [HideInInspector]
    public Rigidbody selfRigid;
    [HideInInspector]
    public SphereCollider selfCollider;
    [HideInInspector]
    MeshRenderer selfMeshRend;
    /// <summary>
    /// Index into Raycaster's material list; it must stay below that list's length.
    /// </summary>
    [HideInInspector]
    public int color;
    public float ballScale = 1;
    public LayerMask ballsToCollide;
    public SphereCollider raycastCollider;
    /// <summary>
    /// hasBeenChecked and previousColor (-1 when unvisited) mark a ball as visited for one fill,
    /// until ResetBall clears them.
    /// </summary>
    public bool hasBeenChecked;
    public int previousColor = -1;
    public List<UnitScript> listOfAdjacentUnit = new List<UnitScript>();
    public Variable_Int playerScoreVar;

    /// <summary>
    /// Shared by every ball: colorChangeRoutine delays each pulse by the ball's distance from this
    /// point.
    /// </summary>
    public static Vector3 expPos;

    void Awake()  //Initialisation
    {
        selfCollider = GetComponent<SphereCollider>();
        // Needs a child at index 0 that has a MeshRenderer.
        selfMeshRend = transform.GetChild(0).GetComponent<MeshRenderer>();
        SelfTransform = transform;
        ChildTransform = SelfTransform.GetChild(0);
    }

    public void ResetBall()  //Reset hasBeenChecked
    {
        previousColor = -1;
        hasBeenChecked = false;
    }
    


    public void SetAdjacentUnit()   //Initialisation of listOfAdjacentUnit
    {
        listOfAdjacentUnit.Clear();
        // Searches a radius of 0.06 around the centre on the ballsToCollide layers, skipping its
        // own object and any collider without a UnitScript.
        Collider[] unitsCloseToMe = Physics.OverlapSphere(SelfTransform.position, 0.06f, ballsToCollide);
        for (int k = 0; k < unitsCloseToMe.Length; k++)
        {
            if (unitsCloseToMe[k].GetComponent<UnitScript>() && unitsCloseToMe[k].gameObject != this.gameObject)
            {
                listOfAdjacentUnit.Add(unitsCloseToMe[k].GetComponent<UnitScript>());
            }
        }
    }

    public void CheckIfIsolated()   //Colorize isolated ball
    {
        int sameColorLength = 0;
        for (int i = 0; i < listOfAdjacentUnit.Count; i++)
        {
            if (listOfAdjacentUnit[i].color == color)
            {
                sameColorLength++;
            }
        }
        // The ball keeps its color when at least two neighbours share it.
        if (sameColorLength >= 2) return;

        // Otherwise it takes the most common neighbour color, with the lowest index winning ties.
        // Neighbours of colors 2, 2 and 1 give counts [0,1,2] and color 2. With no neighbours
        // every count is 0, so color 0 is chosen.
        int[] colorCounts = new int[Raycaster.instance.GetListOfMaterials().Length];

        for (int i = 0; i < listOfAdjacentUnit.Count;i++)
        {
            colorCounts[listOfAdjacentUnit[i].color]++;
        }
        int highestVal = Mathf.Max(colorCounts);
        for (int i = 0; i < colorCounts.Length; i++)
        {
            if (highestVal == colorCounts[i])
            {
                ChangeColor(i);
                return;
            }
        }
    }

    public UnitScript NewSelfCheck(int _iter, int _colorToCheck, int _previousColor)  //Check if adjacent balls are the same color
    {
        // Each ball joins a fill at most once. It returns itself when it joins and null when it
        // stops the spread.
        if (hasBeenChecked) return null;
        hasBeenChecked = true;
        // A ball that already has the target color and matches the chain joins without recoloring
        // or scoring. Its pulse is delayed by half the step, so _iter 7 gives 3 and a 0.075 s
        // wait.
        if (_previousColor == color && color == _colorToCheck)
        {
            if (previousColor == -1)
            {
                previousColor = color;
                PlayerClick.instance.counter++;
                CallAnimationWave(_iter / 2, color, false);

                return this;
            }
            else
            return null;
        }
        else if (_previousColor != color && _previousColor != -1)
        {
            // A ball whose color differs from the chain's color halts the fill. A _previousColor
            // of -1, as at the starting ball, accepts any color.
            return null;
        }

        // Recoloring keeps the old color in previousColor, raises PlayerClick's counter and the
        // score by one each, and starts the pulse after _iter × 0.025 s.
        previousColor = color;
        color = _colorToCheck;
        PlayerClick.instance.counter++;
        playerScoreVar.RuntimeValue++;

        CallAnimationWave(_iter, color, false);
        return this;
    }

    public void ChangeColor(int _color, bool includeMat = true)  //Setup new color for the given ball
    {
        color = _color;
        // With includeMat false only the index changes, and the material is left for a later pulse
        // to swap.
        if (includeMat)
        {
            selfMeshRend.sharedMaterial = Raycaster.instance.GetListOfMaterials()[_color];
        }
    }
    public void CallFallRoutine()
    {
        if (PlayerClick.instance.isChestEnding.runtimeValue)
        {
            StartCoroutine(FallInChestRoutine());
        }
        else
        {
            StartCoroutine(FallRoutine());
        }
    }

    IEnumerator FallRoutine()  //Fall 
    {

        // The wait is the distance from the hit point divided by 3, so 1.5 units gives 0.5 s and
        // nearer balls go first.
        float awaitedSeconds = Vector3.Distance(PlayerClick.instance.hitPoint, SelfTransform.position) / 3;
        yield return new WaitForSeconds(awaitedSeconds);
        // A pulse with no material swap runs to completion before the ball starts falling.
        yield return StartCoroutine(colorChangeRoutineWave(0, 0, true));


        float j = 1;

        // The floor the ball falls to lies between -2.15 and -2.08.
        float finalVal = Random.Range(-2.08f, -2.15f);

        Vector3 insideCircle = Random.insideUnitSphere;
        Vector3 tempPos = new Vector3(SelfTransform.position.x, SelfTransform.position.y, SelfTransform.position.z);

        while (SelfTransform.position.y > finalVal)
        {
     

            // Speed grows 0.3 per frame up to about 8 units/s, so how fast it ramps up depends on
            // the frame rate.
            if (j < 8)
            {
                j += 0.3f;
            }

            // tempPos holds the position, so any other write to the transform is overwritten on
            // the next frame. insideUnitSphere adds a random horizontal drift of at most 1 unit/s.
            tempPos.y -= j * Time.deltaTime;
            tempPos.x += insideCircle.x * Time.deltaTime;
            tempPos.z += insideCircle.z * Time.deltaTime;
            SelfTransform.position = tempPos;
            yield return null;
        }

        // After reaching the floor, the ball rises at 0.5 units/s back up to -2.02.
        while (SelfTransform.position.y < -2.02f)
        {
            tempPos.y -= -0.5f * Time.deltaTime;
            tempPos.x += insideCircle.x * Time.deltaTime;
            tempPos.z += insideCircle.z * Time.deltaTime;
            SelfTransform.position = tempPos;
            yield return null;
        }

        float Mult = -1;

        // From here it bobs between about -2.05 and -2.02 at 0.05 units/s while drifting. The loop
        // ends only when the coroutine is stopped or the object is disabled or destroyed.
        while (true)
        {
            tempPos.x += insideCircle.x * Time.deltaTime;
            tempPos.z += insideCircle.z * Time.deltaTime;

            if (SelfTransform.position.y > -2.02f)
            {
                Mult = -1;
            }
            else if (SelfTransform.position.y < -2.05f)
            {
                Mult = 1;
            }
            tempPos.y += 0.05f * Time.deltaTime * Mult;
            SelfTransform.position = tempPos;
            yield return null;
        }
    }

    IEnumerator FallInChestRoutine()
    {


        float time = Vector3.Distance(PlayerClick.instance.hitPoint, SelfTransform.position) / 3;
        yield return new WaitForSeconds(time);
        yield return StartCoroutine(colorChangeRoutineWave(0, 0, true));

        Vector3 insideCircle = Random.insideUnitSphere;

        Vector3 tempPos = new Vector3(SelfTransform.position.x, SelfTransform.position.y, SelfTransform.position.z);

        float j = 1;
        // The accelerating fall stops at y -0.6, before the ball is pulled into the chest.
        while (SelfTransform.position.y > -0.6f)
        {
            if (j < 8)
            {
                j += 0.3f;
            }
            tempPos.y -= j * Time.deltaTime;
            tempPos.x += insideCircle.x * Time.deltaTime;
            tempPos.z += insideCircle.z * Time.deltaTime;
            SelfTransform.position = tempPos;
            yield return null;
        }

        Vector3 targetV = new Vector3(0, -2, 0);
        Vector3 refV = Vector3.zero;
        float randSpeed = 4;
        // SmoothDamp pulls the ball toward (0, -2, 0) with a smooth time of deltaTime × 4, about
        // 0.067 s at 60 fps. It stops within about 0.32 units, the square root of 0.1.
        while (Vector3.SqrMagnitude(SelfTransform.position - targetV) > 0.1f)
        {
            SelfTransform.position = Vector3.SmoothDamp(SelfTransform.position, targetV, ref refV, Time.deltaTime * randSpeed);
            yield return null;
        }
        // Counts the ball as arrived, then after 0.5 s hides its mesh by setting the scale to
        // zero; the object itself stays active.
        PlayerClick.instance.chestBallCounter.RuntimeValue++;
        yield return new WaitForSeconds(0.5f);

        ChildTransform.localScale = Vector3.zero;

    }

    public void CallAnimation()  //Enable scale animation for edited balls
    {
        // The string form is required, because only a coroutine started by name can be stopped by
        // name. This lets a running pulse restart from the beginning.
        StopCoroutine("AnimationRoutine");
        StartCoroutine("AnimationRoutine");
    }

    public void CallAnimationNew(int _colorToReach = 0, bool _shortened = false)
    {
        StartCoroutine(colorChangeRoutine(_colorToReach, _shortened));
    }

    IEnumerator colorChangeRoutine(int _colorToReach = 0, bool _shortened = false)
    {

        float _baseTimer = 0;
        float totalTimer = 0.2f;

        float time;
        if (!_shortened)
        {
            // Waits 0.3 s per unit of distance from expPos, or 0.1 s less when shortened, so 2
            // units give 0.6 s or 0.5 s.
            time = 0.3f * Vector3.Distance(SelfTransform.position, expPos);
        }
        else
        {
            time = 0.3f * Vector3.Distance(SelfTransform.position, expPos) - 0.1f;
        }

        yield return new WaitForSeconds(time);

        // The material is swapped to _colorToReach only when it differs from the one for the
        // current color index.
        if (selfMeshRend.sharedMaterial != Raycaster.instance.GetListOfMaterials()[color])
        {
            selfMeshRend.sharedMaterial = Raycaster.instance.GetListOfMaterials()[_colorToReach];
        }
        while (_baseTimer < totalTimer)
        {
            float TempMult = 1;
            // The scale factor rises from 1 to 2 over the first 0.1 s and falls back over the next
            // 0.1 s, so both 0.05 s and 0.15 s give 1.5.
            if (_baseTimer < totalTimer / 2)
            {
                TempMult = 1 + (1 * (_baseTimer / (totalTimer / 2)));
            }
            else
            {
                TempMult = 2 - (1 * (_baseTimer - (totalTimer / 2))) / (totalTimer / 2);
            }

            ChildTransform.localScale = Vector3.one * TempMult * ballScale;
            _baseTimer += Time.deltaTime;
            yield return null;
        }
        // The last frame may stop short of 1, so the scale is snapped to ballScale.
        ChildTransform.localScale = Vector3.one * ballScale;
    }

    public void CallAnimationWave(int _counter, int _colorToReach = 0, bool _noMat = false)
    {
        StartCoroutine(colorChangeRoutineWave(_counter, _colorToReach, _noMat));
    }

    IEnumerator colorChangeRoutineWave(int _counter, int _colorToReach = 0, bool _noMat = false)
    {
        float _baseTimer = 0;
        float totalTimer = 0.2f;

        // Waits 0.025 s per step, so step 8 starts 0.2 s later and the pulses spread as a wave.
        // _noMat leaves the material unchanged.
        yield return new WaitForSeconds(_counter * 0.025f);
        if (selfMeshRend.sharedMaterial != Raycaster.instance.GetListOfMaterials()[color] && !_noMat)
        {
            selfMeshRend.sharedMaterial = Raycaster.instance.GetListOfMaterials()[_colorToReach];
        }
        while (_baseTimer < totalTimer)
        {
            float TempMult = 1;
            if (_baseTimer < totalTimer / 2)
            {
                TempMult = 1 + (1 * (_baseTimer / (totalTimer / 2)));
            }
            else
            {
                TempMult = 2 - (1 * (_baseTimer - (totalTimer / 2))) / (totalTimer / 2);
            }

            ChildTransform.localScale = Vector3.one * TempMult * ballScale;
            _baseTimer += Time.deltaTime;
            yield return null;
        }
        ChildTransform.localScale = Vector3.one * ballScale;
    }

    IEnumerator AnimationRoutine()
    {
        // Starts from ballScale whatever the current scale is, and steps 0.2 per frame up to 2 ×
        // ballScale and back down. With ballScale 1 that is about five frames each way.
        float s = 1 * ballScale;
        while (ChildTransform.localScale.x < 2 * ballScale)
        {
            s += 0.2f;
            ChildTransform.localScale = new Vector3(s, s, s);
            yield return null;
        }

        while (ChildTransform.localScale.x > 1 * ballScale)
        {
            s -= 0.2f;
            ChildTransform.localScale = new Vector3(s, s, s);
            yield return null;
        }
        ChildTransform.localScale = Vector3.one * ballScale;
    }

    public void CallIntroAnimation()
    {
        StartCoroutine(IntroAnimationRoutine());
    }

    IEnumerator IntroAnimationRoutine()
    {

        ChildTransform.localScale = Vector3.one * ballScale;
        // The child starts 60 units above its place, waits a random 0 to 0.5 s, then drops 3 units
        // per frame for 20 frames before snapping to zero.
        ChildTransform.localPosition = new Vector3(0, 60, 0);
        yield return new WaitForSeconds(Random.Range(0,0.5f));
        Vector3 tempVect = new Vector3(0, -3, 0);


        while (ChildTransform.localPosition.y > 0)
        {
            ChildTransform.localPosition += tempVect;
            yield return null;
        }
        ChildTransform.localPosition = new Vector3(0, 0, 0);

    }
}
