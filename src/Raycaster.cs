/*
 * Builds and tears down a level's shape of balls. CreateScene picks a colour set, a difficulty
 * group and a mesh from the player level, keeps one point per distinct mesh vertex, and spawns a
 * UnitScript there in batches. It then links neighbours and paints random spherical patches of
 * colour. CleanUpScene shrinks the balls and then destroys them. SetupBeforeCreate fills
 * colorMaterials, colorQty and meshToCreate for the later steps, so the order of calls matters. A
 * static instance lets other scripts reach it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Raycaster : MonoBehaviour
{
    public static Raycaster instance;
    public Variable_Int playerLevel;
    public Variable_Int gamePhase;
    public Variable_Int nbOfLevelParts;
    public LayerMask collideMask;
    public UnitScript baseColorObject;
    public Material finishBallMaterial;
    public Mesh[] meshList;
    public ColorScheme[] colorSchemes;
    public ColorScheme bossColorScheme;

    /// <summary>
    /// Holds the first colorQty materials of the chosen scheme; the colour indices used by
    /// ColorObjects run from 0 to its length minus one.
    /// </summary>
    Material[] colorMaterials;
    Mesh meshToCreate;
    int colorQty;
    public DifficultyGroup[] listOfDiffGroup;
    public PatchSizeNumber[] listOfPatchSize;

    public Transform shapeParent;
    public Transform cameraAxis;
    /// <summary>
    /// Holds one entry per distinct vertex position of meshToCreate in mesh-local space; it is
    /// rebuilt by BuildFromVertices and cleared by CleanUpScene.
    /// </summary>
    List<Vector3> finalVertexList = new List<Vector3>();
    [HideInInspector]
    public List<UnitScript> listOfInstObjects = new List<UnitScript>();

    public bool raycastIsCreated;

    Transform currentEnvBase;

    int envCounter = 0;
    
    public bool fastCleanup;

    public Variable_Int bossMode;

    public GameObject tutoParent;
    public GameObject tutoText;
    public GameObject bossTutoText;
    private void Awake()
    {
        if (instance != null)
        {
            // Destroying the stored component removes only that older Raycaster, not its
            // GameObject, so the newest Awake owns the static handle.
            Destroy(instance);
        }
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (MarReceive.GetInstance().isSupportExit()) {
                MarReceive.GetInstance().Exit();
            }
            else {
                Application.Quit(); 
            }
        }
    }

    public void SetFastCleanup()
    {
        fastCleanup = true;
    }
    public IEnumerator CreateScene()
    {
        // Stays false until colouring has finished, so callers can poll it to know the scene is
        // ready.
        raycastIsCreated = false;
        Debug.Log("Raycaster : Create");
        // Each step reads what the one before it set: the mesh, then the vertex list, then the
        // spawned objects and colorQty.
        SetupBeforeCreate();
        BuildFromVertices();
        yield return StartCoroutine(InstantiateBaseObjects());
        yield return StartCoroutine("DelayObject");
        raycastIsCreated = true;
    }

    public IEnumerator CleanUpScene()
    {
        // The shrink animation, or the chest-ending pause, finishes before anything is destroyed.
        yield return StartCoroutine(DelayedDestroy());
        Debug.Log("Raycaster : Clear");
        finalVertexList.Clear();

        int _yieldCounter = 0;

        for (int i = 0; i < listOfInstObjects.Count; i++)
        {

            Manager_Storage.NewDestroy(listOfInstObjects[i].gameObject);
            _yieldCounter++;
            // Yields after every 201 destroys; for example, 450 objects are spread over three
            // frames.
            if (_yieldCounter > 200)
            {
                _yieldCounter = 0;
                yield return null;
            }
        }
        listOfInstObjects.Clear();
        fastCleanup = false;
    }

    public bool IsThisBossMode()
    {
        // A value of 0 turns boss levels off and also prevents a modulo by zero.
        if (bossMode.runtimeValue == 0)
            return false;

         // With bossMode 5, level 4 gives (4+1)%5 = 0 and is a boss level, while level 5 gives 1
         // and is not.
         int _diffVar  = (playerLevel.runtimeValue + 1) % bossMode.runtimeValue;
        print("MODULOOOOO : " + _diffVar);
        if (_diffVar  == 0)
            return true;
        else
            return false;
    }

    public void SetupBeforeCreate()
    {
         if(IsThisBossMode())
        {
            // The part count also feeds the level number sent by CallJuicyGameStart.
            nbOfLevelParts.RuntimeValue = 1;
        }
        else
        {
            nbOfLevelParts.RuntimeValue = 3;
        }


        // Schemes cycle with the level: with 3 schemes, level 7 uses scheme 1.
        int _colorSchemeNumber = (playerLevel.runtimeValue) % colorSchemes.Length;
        Material[] _baseColors = colorSchemes[_colorSchemeNumber].materialColors;
        colorQty = 0;

        if (IsThisBossMode())
        {
            _baseColors = bossColorScheme.materialColors;
        }

        DifficultyGroup _group = null;
        
        int _currentBase = -1;
        for (int i = 0; i < listOfDiffGroup.Length; i++)
        {
            // Picks the group with the highest baseLevel not above the player level; with groups
            // at 0, 10 and 20, level 15 gets 10.
            if (listOfDiffGroup[i].baseLevel <= playerLevel.runtimeValue && listOfDiffGroup[i].baseLevel > _currentBase)
            {
                _group = listOfDiffGroup[i];
                _currentBase = _group.baseLevel;
          
            }
        }

        if(_group != null)
        {
            Debug.Log(string.Format("Selected diffgroup for level {0}", _group.baseLevel));
            // Phases above 2 reuse numberOfColor2; with no matching group, colorQty stays 0.
            switch (gamePhase.runtimeValue)
            {
                case 0:
                    colorQty = _group.numberOfColor0;
                    break;
                case 1:
                    colorQty = _group.numberOfColor1;
                    break;
                case 2:
                    colorQty = _group.numberOfColor2;
                    break;
                default:
                    colorQty = _group.numberOfColor2;
                    break;
            }
        }

        if (IsThisBossMode())
        {
            colorQty = _baseColors.Length;
        }

        // The chosen scheme must hold at least colorQty materials, because the copy indexes it
        // directly.
        colorMaterials = new Material[colorQty];
        for (int a = 0; a < colorMaterials.Length; a++)
        {
            colorMaterials[a] = _baseColors[a];
        }


        // Meshes also cycle with the level, by modulo of the list length.
        int _levelInt = (playerLevel.runtimeValue) % meshList.Length;
        meshToCreate = meshList[_levelInt];

    }

    IEnumerator DelayedDestroy()
    {
        // A chest ending skips the shrink and only pauses for 0.5 s.
        if(PlayerClick.instance.isChestEnding.runtimeValue)
        {
            yield return new WaitForSeconds(.5f);
        }
        else
        {
            if (listOfInstObjects.Count > 0)
            {
                for (int i = 0; i < listOfInstObjects.Count; i++)
                {
                    StartCoroutine(SmallRoutine(listOfInstObjects[i].ChildTransform));
                }
                // isChestEnding is false in this branch, so the wait is 1.5 s, matching
                // SmallRoutine's 1 s delay plus 0.5 s shrink outside phase 0.
                float _delay = PlayerClick.instance.isChestEnding.runtimeValue ? .5f : 1.5f;
                yield return new WaitForSeconds(_delay);
            }
        }
    }

    IEnumerator SmallRoutine(Transform _toScale)
    {
        float _delay = PlayerClick.instance.isChestEnding.runtimeValue ? .1f : 1f;
        if(gamePhase.runtimeValue != 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        float _time = 0.5f;
        float _baseTime = 0f;

        while (_time > _baseTime)
        {
            // Scale falls linearly with elapsed time over 0.5 s, for example to 0.5 at 0.25 s.
            float lerpScale = Mathf.Lerp(1f, 0f, _baseTime / _time);
            _toScale.localScale = Vector3.one * lerpScale;
            _baseTime += Time.deltaTime;
            yield return null;
        }
    }
    void BuildFromVertices()
    {
        Vector3[] _vertexArray = meshToCreate.vertices;
        finalVertexList.Clear();


        // Meshes repeat positions for split normals or UVs; exact-equality hashing keeps one of
        // each, so a 24-vertex cube yields 8 balls.
        HashSet<Vector3> _set = new HashSet<Vector3>();
        for (int i = 0; i < _vertexArray.Length; i++)
        {
            _set.Add(_vertexArray[i]);
        }

        finalVertexList = new List<Vector3>(_set);

        print("Number Of Vertex: " + finalVertexList.Count);
    }

    IEnumerator InstantiateBaseObjects()
    {
        int _yieldCounter = 0;

        for (int i = 0; i < finalVertexList.Count; i++)
        {
            // Each ball is parented before it is placed, at its vertex plus this object's
            // position, which ignores this transform's rotation and scale.
            UnitScript _go = Manager_Storage.NewInstantiate(baseColorObject.gameObject).GetComponent<UnitScript>();
            _go.transform.parent = shapeParent;
            _go.transform.rotation = Quaternion.identity;
            _go.ResetBall();
            _go.CallIntroAnimation();
            _go.ChangeColor(0, true);
            _go.SelfTransform.position = finalVertexList[i] + transform.position;
            listOfInstObjects.Add(_go);

            _yieldCounter++;
            // Spawns 50 balls per frame to spread the cost.
            if(_yieldCounter >= 50)
            {
                _yieldCounter = 0;
                yield return null;
            }
        }

        // Neighbour linking starts a frame later, once every ball exists and is placed.
        yield return null;
        _yieldCounter = 0;

        for (int i = 0; i < listOfInstObjects.Count; i++)
        {
            listOfInstObjects[i].SetAdjacentUnit();
            _yieldCounter++;
            if (_yieldCounter >= 200)
            {
                _yieldCounter = 0;
                yield return null;
            }
        }
    }

    IEnumerator DelayObject()
    {
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(ColorObjects());
    }
    IEnumerator ColorObjects()
    {
        int _colorCounter = 0;
        // On the very first level and phase, patches are skipped and every ball keeps colour 0
        // from instantiation.
        if (playerLevel.runtimeValue == 0 && gamePhase.runtimeValue == 0)
            yield break;

        PatchSizeNumber _good = null;
        // Takes the entry with the fewest colours that is still at least colorQty and below 10;
        // with colorQty 4 and entries 3, 5 and 7, it picks 5.
        int _currentDiff = 10;
        for (int i = 0; i < listOfPatchSize.Length; i++)
        {
            if(listOfPatchSize[i].numberOfColor >= colorQty && listOfPatchSize[i].numberOfColor < _currentDiff)
            {
                _good = listOfPatchSize[i];
                _currentDiff = _good.numberOfColor;
            }
        }

        if(_good != null)
        {
            for (int a = 0; a < _good.patchCount; a++)
            {
                // Each patch is centred on a random ball; overlapping patches overwrite earlier
                // colours.
                int _currentObjectNumber = Random.Range(0, listOfInstObjects.Count);
                Collider[] _col = Physics.OverlapSphere(listOfInstObjects[_currentObjectNumber].transform.position, _good.patchSize, collideMask);

                for (int b = 0; b < _col.Length; b++)
                {
                    _col[b].GetComponent<UnitScript>().ChangeColor(_colorCounter, true);

                }
                _colorCounter++;
                // Colours cycle, so with 3 materials the patches get 0, 1, 2, 0, and so on.
                if (_colorCounter >= colorMaterials.Length)
                {
                    _colorCounter = 0;
                }
            }
        }
        
        //round 1
        yield return null;
        for (int a = 0; a < listOfInstObjects.Count; a++)
        {
            listOfInstObjects[a].CheckIfIsolated();
        }
        //round 2
        yield return null;
        // The second pass runs a frame after the first and sees its results.
        for (int a = 0; a < listOfInstObjects.Count; a++)
        {
            listOfInstObjects[a].CheckIfIsolated();
        }
    }


    void SetObjectsTriggers()
    {
        // Walks backwards so each RemoveAt leaves unvisited indices unchanged; Unity's == null
        // also matches destroyed objects.
        for (int a = listOfInstObjects.Count - 1; a > -1; a--)
        {
            if (listOfInstObjects[a] == null)
            {
                listOfInstObjects.RemoveAt(a);
            }
        }

        for (int i = 0; i < listOfInstObjects.Count; i++)
        {

            listOfInstObjects[i].selfCollider.isTrigger = true;
        }
    }

    public int GetTotalVertex()
    {
        return finalVertexList.Count;
    }

    public void EnableAllRigidbodies()
    {
        for (int a = 0; a < listOfInstObjects.Count; a++)
        {
            listOfInstObjects[a].selfRigid.useGravity = true;
            listOfInstObjects[a].selfRigid.isKinematic = false;
        }
    }

    public Material[] GetListOfMaterials()
    {
        return colorMaterials;
    }


    public void CallJuicyGameStart()
    {
        Debug.Log("Juicy GameStart called from Raycast");
       // Level 2 with 3 parts in phase 1 reports 2*3 + 2 = 8.
       Juicy.JalvaTix.NotifyGameStart((playerLevel.runtimeValue * nbOfLevelParts.runtimeValue) + (gamePhase.runtimeValue + 1));
    }

    public void ColorAllBalls()
    {
        for (int a = 0; a < listOfInstObjects.Count; a++)
        {
            if(listOfInstObjects[a].color != PlayerClick.instance.colorOfThrowBall)
            {
                listOfInstObjects[a].ChangeColor(PlayerClick.instance.colorOfThrowBall, false);
               listOfInstObjects[a].CallAnimationNew(PlayerClick.instance.colorOfThrowBall, true);
            }
        }
    }

    public void DisplayTutoBossMode()
    {
        Debug.Log("CHECH DE BOSS MODE POUR LE TUTO");
        tutoParent.SetActive(true);
        if (IsThisBossMode())
        {
            bossTutoText.SetActive(true);
            tutoText.SetActive(false);
        }
        else
        {
            bossTutoText.SetActive(false);
            tutoText.SetActive(true);
        }
    }
}
