// The start's build of scene `Game`: the game's objects made of the project's own classes and wired
// as the code implies. Art is a blank placeholder: meshes made in code, plain
// materials, sprites and clips.
//
// Names a player types for `click` and `toggle`:
//   Menu       Play, Shop, Shapes, Settings, Sound, Haptic, Ranking
//   In game    Skip
//   End        Next, Shop, InstaGo, InstaClose
//   Game over  Revive (the ok button), NoThanks, Retry
//   Shop       Skin0, Skin1, Skin2 (one per shown skin), RewardedCoin, Back, InstaGo, InstaClose
//   Shapes     Shape0, Shape1, Shape2, Back
//   Privacy    OKWelcome, ManageDataSettings, OKDataSettings, BackDataSettings, PartnerLink,
//              toggles AdsToggle, AnalyticsToggle
using System.Collections.Generic;
using Juicy;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The game's variables and objects are kept as statics. Build's later steps wire to objects made
/// by earlier ones, and GameHost reads several of these fields to write its screen text.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Layer 8 gives the mask 1 &lt;&lt; 8 = 256. The raycaster, each unit ball and PlayerClick all
    /// use this mask, and the UnitBall template is put on this layer so the masks match it.
    /// </summary>
    public const int BallLayer = 8;
    public const float BallRadius = 0.13f;

    /// <summary>
    /// These are public so that GameHost.ScreenText can read them. Every Build assigns them anew.
    /// </summary>
    public static Variable_Int playerLevel, gamePhase, nbOfLevelParts, bossMode, currentBallCounter, currentScore,
        totalScore, playerCoin, playerSkinChoice, chestBallCounter, playerLastShape, rewardSkin;
    public static Variable_Bool playerCanPlay, isChestEnding, sound, haptic, uiRaycast, shapeListBool, cohortButt,
        cohortSkip, showInsta, shouldConvert, hasBeenx4costed, noAds;
    public static Variable_Float currentPercentCompletion;

    public static Transform ShapeParent
    {
        get { return shapeParent; }
    }

    static Variable_Event onClick, fallEvent;
    static Variable_Bool[] shapeBools;
    static Variable_Int[] skinPrices;
    static Holder_Haptic hapticHolder;
    static Holder_Audio music, throwSound;
    static Holder_UIScene menuScene, inGameScene, endScene, gameOverScene, shopScene, shapesScene;
    static Manager_Skin managerSkin;
    static Manager_Shape managerShape;
    static Manager_Savable savable;
    static Mesh[] meshes;

    static Transform prefabs, cameraAxis, shapeParent, mainCanvas;
    static Raycaster raycaster;
    static PlayerClick playerClick;
    static Phase_Manager phaseManager;
    static InGame_Launcher launcher;
    static GameObject chest;
    static Button menuShopButton;
    static GameCenterScript gameCenter;

    /// <summary>
    /// The order matters. MakeAssets makes the variables and managers used by everything else.
    /// MakeWorld makes the raycaster, PlayerClick, Phase_Manager and launcher, whose events and
    /// methods MakePanels wires to. Run MakePanels first and launcher would still be null when
    /// MakeMenu reads launcher.startRoutinePhase2.
    /// </summary>
    public static void Build()
    {
        MakeAssets();
        MakeWorld();
        MakePanels();
        MakeCohorts();
    }

    #region Assets

    static void MakeAssets()
    {
        playerLevel = Int("playerLevel");
        gamePhase = Int("gamePhase");
        // Where Int is given a second argument it differs per variable: 3 for nbOfLevelParts and
        // bossMode, and 1 for rewardSkin.
        nbOfLevelParts = Int("nbOfLevelParts", 3);
        bossMode = Int("bossMode", 3);
        currentBallCounter = Int("currentBallCounter");
        currentScore = Int("currentScore");
        totalScore = Int("totalScore");
        playerCoin = Int("playerCoin");
        playerSkinChoice = Int("playerSkinChoice");
        chestBallCounter = Int("chestBallCounter");
        playerLastShape = Int("playerLastShape");
        rewardSkin = Int("rewardSkin", 1);
        // Index 2 reuses the rewardSkin variable itself. MakeSkins compares each entry with
        // rewardSkin to mark that skin alone as cantBuyWithMoney. The array's length of 4 sets how
        // many skins MakeSkins makes.
        skinPrices = new[] { Int("skin0", 0), Int("skin1", 2), rewardSkin, Int("skin3", 5) };

        playerCanPlay = Bool("playerCanPlay");
        isChestEnding = Bool("isChestEnding");
        sound = Bool("sound", true);
        haptic = Bool("haptic", true);
        uiRaycast = Bool("UIRaycast", true);
        shapeListBool = Bool("shapeListBool", true);
        cohortButt = Bool("cohort_Butt");
        cohortSkip = Bool("cohort_Skip");
        showInsta = Bool("showInsta", true);
        shouldConvert = Bool("shouldConvert");
        hasBeenx4costed = Bool("hasBeenx4costed");
        noAds = Bool("noAds");
        // The three shape flags set the size of listOfAllShapes below, and flag i is paired with
        // meshes[i], so meshes must have at least as many entries. Both have three.
        shapeBools = new[] { Bool("shape0", true), Bool("shape1"), Bool("shape2") };

        currentPercentCompletion = Float("currentPercentCompletion");
        onClick = Asset<Variable_Event>("onClick");
        fallEvent = Asset<Variable_Event>("fallEvent");

        hapticHolder = Asset<Holder_Haptic>("Holder_Haptic");
        // The haptic holder reads the same haptic variable that the menu's Haptic button inverts.
        hapticHolder.hapticEnabledVar = haptic;
        music = Audio("Music", true);
        throwSound = Audio("Throw", false);

        menuScene = UIScene("Menu");
        inGameScene = UIScene("InGame");
        endScene = UIScene("End");
        gameOverScene = UIScene("GameOver");
        shopScene = UIScene("Shop");
        shapesScene = UIScene("Shapes");

        // The meshes hold 600, 580 and 600 points, so their vertex arrays have 1800, 1740 and 1800
        // entries. Shape i and the mesh list cohorts index into this array.
        meshes = new[] { BallMesh("Sphere", 600, new Vector3(1f, 1f, 1f)), BallMesh("Egg", 580, new Vector3(0.9f, 1.15f, 0.9f)), BallMesh("Pebble", 600, new Vector3(1.1f, 0.85f, 1.1f)) };

        Manager_PlayerInfo playerInfo = Asset<Manager_PlayerInfo>("Manager_PlayerInfo");
        playerInfo.managerName = "PlayerInfo";
        // Only these variables are handed to playerInfo for saving, plus the skin and shape
        // variables appended below. Counters such as currentScore, totalScore, gamePhase and
        // currentBallCounter are not in the list.
        List<Variables_Behaviour> saved = new List<Variables_Behaviour> { playerLevel, playerCoin, playerSkinChoice, bossMode, sound, haptic, shapeListBool, hasBeenx4costed, playerLastShape, noAds };
        saved.AddRange(skinPrices);
        saved.AddRange(shapeBools);
        playerInfo.varToSave = saved.ToArray();

        savable = Asset<Manager_Savable>("Manager_Savable");
        savable.canSave = true;
        // playerInfo is the only manager handed to savable; the skin manager, shop, Phase_Manager
        // and launcher are each given this same savable.
        savable.listOfSavedManagers = new Manager_Behaviour[] { playerInfo };

        managerSkin = Asset<Manager_Skin>("Manager_Skin");
        managerSkin.playerSkinChoice = playerSkinChoice;
        managerSkin.shouldConvertVar = shouldConvert;
        managerSkin.hasBeenx4costed = hasBeenx4costed;
        managerSkin.savable = savable;

        managerShape = Asset<Manager_Shape>("Manager_Shape");
        managerShape.playerLastShape = playerLastShape;
        managerShape.listOfAllShapes = new Shape_Data[shapeBools.Length];
        for (int i = 0; i < shapeBools.Length; i++)
        {
            // Each shape gets its own sprite, named Shape0 to Shape2, and a new sprite named
            // ShapeLocked.
            managerShape.listOfAllShapes[i] = new Shape_Data { relatedBool = shapeBools[i], skinSprite = new Sprite("Shape" + i), skinSpriteLocked = new Sprite("ShapeLocked"), relatedMesh = meshes[i] };
        }
    }

    static Holder_Audio Audio(string name, bool isMusic)
    {
        Holder_Audio audio = Asset<Holder_Audio>("Holder_Audio_" + name);
        audio._soundToPlay = new AudioClip(name, 0.5f);
        audio._isLooping = isMusic;
        audio._volume = 1f;
        audio.isMusic = isMusic;
        // The music and the throw sound share one sound variable as relatedBool. They differ only
        // in looping and the isMusic flag.
        audio.relatedBool = sound;
        return audio;
    }

    /// <summary>
    /// Points spread evenly over a sphere (Fibonacci lattice) then stretched by scale, each listed
    /// three times as a mesh lists a vertex once per face using it.
    /// </summary>
    static Mesh BallMesh(string name, int count, Vector3 scale)
    {
        Vector3[] vertices = new Vector3[count * 3];
        // The golden angle is π(3 − √5), about 2.39996 radians. Turning by it for each point keeps
        // consecutive points from lining up.
        float goldenAngle = Mathf.PI * (3f - Mathf.Sqrt(5f));
        for (int i = 0; i < count; i++)
        {
            // The 0.5 offset keeps y off the exact poles. With count 600, y runs from 1 − 1/600 ≈
            // 0.99833 down to −0.99833.
            float y = 1f - 2f * (i + 0.5f) / count;
            // The ring is the radius of the circle at height y on a unit sphere, so each point
            // lies on that sphere before scale stretches it.
            float ring = Mathf.Sqrt(1f - y * y);
            float angle = goldenAngle * i;
            Vector3 vertex = new Vector3(Mathf.Cos(angle) * ring * scale.x, y * scale.y, Mathf.Sin(angle) * ring * scale.z);
            vertices[i] = vertex;
            vertices[count + i] = vertex;
            vertices[2 * count + i] = vertex;
        }
        return new Mesh { name = name, vertices = vertices };
    }

    static Material[] Scheme(params (string name, Color color)[] colors)
    {
        // Makes one material per name and colour pair, in the order given.
        Material[] materials = new Material[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = Mat(colors[i].name, colors[i].color);
        }
        return materials;
    }

    #endregion

    #region World

    static void MakeWorld()
    {
        // The Prefabs object is inactive, so every template made under it is inactive in the
        // hierarchy: ball templates, effects, skin and shape buttons, level dots. FindSelectable
        // therefore never picks one of them.
        prefabs = Make("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        cameraAxis = Make("CameraAxis").transform;
        // The camera sits 5 units back along z under CameraAxis, which the raycaster and
        // PlayerClick are both given.
        GameObject cameraObject = Make("Main Camera", cameraAxis, new Vector3(0f, 0f, -5f));
        // Camera.main finds the camera by this tag. ScreenText uses Camera.main to print the
        // background colour.
        cameraObject.tag = "MainCamera";
        Add<Camera>(cameraObject);
        SetField(Add<CameraDepthTextureMode>(cameraObject), "depthTextureMode", DepthTextureMode.Depth);

        Add<Manager_PlayerInput>(Make("Manager_PlayerInput"));

        shapeParent = Make("ShapeParent").transform;
        Add<WaterBob>(Make("Water", null, new Vector3(0f, -2.1f, 0f)));
        chest = Make("Chest", null, new Vector3(0f, -2f, 0f));
        Add<Animator>(chest);
        // The chest starts inactive; PlayerClick is given it as chestObject.
        chest.SetActive(false);

        MakeRaycaster();
        MakeSkins();
        MakePlayerClick();

        phaseManager = Add<Phase_Manager>(Make("Phase_Manager"));
        phaseManager.gamesCounter = gamePhase;
        phaseManager.numberOfLevelParts = nbOfLevelParts;
        phaseManager.currentScore = currentScore;
        phaseManager.totalScore = totalScore;
        phaseManager.remainingBalls = currentBallCounter;
        phaseManager.playerCoin = playerCoin;
        phaseManager.savable = savable;
        // fallEvent has two listeners, Phase_Manager's GameTransition and the UnitBall template's
        // CallFallRoutine. PlayerClick is handed the same event.
        ListenEvent(phaseManager.gameObject, fallEvent, phaseManager.GameTransition);

        launcher = Add<InGame_Launcher>(Make("InGame_Launcher"));
        launcher.StartGame = phaseManager;
        launcher.menuScene = menuScene;
        launcher.managerSavable = savable;
        // Launcher phase 1 runs x4Cost and phase 3 plays the music. MakeMenu and MakeEnd later add
        // phase 2 handlers, so the launcher must exist before MakePanels runs.
        On(launcher.startRoutinePhase1, managerSkin.x4Cost);
        On(launcher.startRoutinePhase3, music.PlayClip);
    }

    static void MakeRaycaster()
    {
        raycaster = Add<Raycaster>(Make("Raycaster"));
        raycaster.playerLevel = playerLevel;
        raycaster.gamePhase = gamePhase;
        raycaster.nbOfLevelParts = nbOfLevelParts;
        raycaster.bossMode = bossMode;
        raycaster.collideMask = 1 << BallLayer;
        raycaster.shapeParent = shapeParent;
        raycaster.cameraAxis = cameraAxis;
        raycaster.meshList = meshes;
        raycaster.finishBallMaterial = Mat("Gold", new Color(1f, 0.8f, 0.2f));
        // ShapeText counts balls by their material's name, so a ball showing one of these
        // materials is counted under a name such as Red or BossTeal.
        raycaster.colorSchemes = new[]
        {
            new ColorScheme { materialColors = Scheme(("Red", Color.red), ("Blue", Color.blue), ("Yellow", Color.yellow), ("Green", Color.green)) },
            new ColorScheme { materialColors = Scheme(("Orange", new Color(1f, 0.5f, 0f)), ("Purple", new Color(0.5f, 0f, 1f)), ("Cyan", Color.cyan), ("Pink", new Color(1f, 0.6f, 0.8f))) },
            new ColorScheme { materialColors = Scheme(("White", Color.white), ("Black", Color.black), ("Lime", new Color(0.6f, 1f, 0f)), ("Navy", new Color(0f, 0f, 0.5f))) },
        };
        raycaster.bossColorScheme = new ColorScheme { materialColors = Scheme(("BossCrimson", new Color(0.6f, 0f, 0.1f)), ("BossViolet", new Color(0.4f, 0f, 0.6f)), ("BossTeal", new Color(0f, 0.5f, 0.5f)), ("BossAmber", new Color(1f, 0.7f, 0f))) };
        raycaster.listOfDiffGroup = new[]
        {
            new DifficultyGroup { baseLevel = 0, numberOfColor0 = 2, numberOfColor1 = 2, numberOfColor2 = 3 },
            new DifficultyGroup { baseLevel = 2, numberOfColor0 = 3, numberOfColor1 = 3, numberOfColor2 = 4 },
        };
        raycaster.listOfPatchSize = new[]
        {
            new PatchSizeNumber { numberOfColor = 2, patchCount = 6, patchSize = 0.35f },
            new PatchSizeNumber { numberOfColor = 3, patchCount = 8, patchSize = 0.3f },
            new PatchSizeNumber { numberOfColor = 4, patchCount = 10, patchSize = 0.3f },
        };

        // The unit ball template is kinematic, has no gravity and a sphere collider of radius
        // 0.13, on layer 8. Its MeshRenderer is on the child Mesh, which ShapeText reaches with
        // GetComponentInChildren.
        GameObject unit = Make("UnitBall", prefabs);
        unit.layer = BallLayer;
        SphereCollider collider = Add<SphereCollider>(unit);
        collider.radius = BallRadius;
        Rigidbody body = Add<Rigidbody>(unit);
        body.useGravity = false;
        body.isKinematic = true;
        UnitScript unitScript = Add<UnitScript>(unit);
        unitScript.ballsToCollide = 1 << BallLayer;
        unitScript.raycastCollider = collider;
        unitScript.playerScoreVar = currentScore;
        Add<MeshRenderer>(Make("Mesh", unit.transform));
        ListenEvent(unit, fallEvent, unitScript.CallFallRoutine);
        // The raycaster is given this template UnitScript as baseColorObject.
        raycaster.baseColorObject = unitScript;
    }

    static void MakeSkins()
    {
        managerSkin.listOfAllSkins = new Skin_Data[skinPrices.Length];
        for (int i = 0; i < skinPrices.Length; i++)
        {
            // One entry per skinPrices variable, four in all. Skin i gets sprite Skin i and two
            // ball templates, Ball i and NextBall i. Only skin 3 gets cohortButt as onlyShowVar;
            // the others get null.
            managerSkin.listOfAllSkins[i] = new Skin_Data
            {
                relatedVar = skinPrices[i],
                skinSprite = new Sprite("Skin" + i),
                ballObject = BallPrefab("Ball" + i),
                nextObject = BallPrefab("NextBall" + i),
                cantBuyWithMoney = skinPrices[i] == rewardSkin,
                onlyShowVar = i == 3 ? cohortButt : null,
            };
        }
    }

    static GameObject BallPrefab(string name)
    {
        GameObject ball = Make(name, prefabs);
        PlayerSphereScript sphere = Add<PlayerSphereScript>(ball);
        Add<Animator>(ball);
        sphere.selfMeshRenderer = Add<MeshRenderer>(Make("Mesh", ball.transform));
        sphere.finishBallGameObject = Make("FinishBall", ball.transform);
        // The FinishBall child starts inactive. HandText adds "(finishing ball)" only once it is
        // active.
        sphere.finishBallGameObject.SetActive(false);
        sphere.trailGameObject = Make("Trail", ball.transform);
        Add<ParticleSystem>(sphere.trailGameObject);
        return ball;
    }

    static GameObject EffectPrefab(string name, float lifetime)
    {
        GameObject effect = Make(name, prefabs);
        Add<ParticleSystem>(effect);
        // The splash and click effects get a lifetime of 1; the Fireworks effect made in
        // MakeInGame gets 3.
        Add<TimedDestroyScript>(effect).timeToDestroy = lifetime;
        return effect;
    }

    static void MakePlayerClick()
    {
        playerClick = Add<PlayerClick>(Make("PlayerClick"));
        playerClick.numberOfBallsForPlayer = 10;
        playerClick.additionalBalls = 3;
        playerClick.currentPercentCompletion = currentPercentCompletion;
        // currentBallCounter is the same variable as Phase_Manager's remainingBalls, the in-game
        // Balls text, the percent text's ballCounter and the End panel's remainingBalls. All of
        // them read one counter.
        playerClick.currentBallCounter = currentBallCounter;
        playerClick.playerCanPlay = playerCanPlay;
        playerClick.managerSkin = managerSkin;
        playerClick.psSplash = EffectPrefab("Splash", 1f).GetComponent<ParticleSystem>();
        playerClick.psSplashFinish = EffectPrefab("SplashFinish", 1f).GetComponent<ParticleSystem>();
        playerClick.psClick = EffectPrefab("ClickEffect", 1f).GetComponent<ParticleSystem>();
        playerClick.raycastMask = 1 << BallLayer;
        playerClick.onClick = onClick;
        playerClick.CameraAxis = cameraAxis;
        playerClick.fallEvent = fallEvent;
        playerClick.collideHaptic = hapticHolder;
        playerClick.chestObject = chest;
        playerClick.isChestEnding = isChestEnding;
        playerClick.chestBallCounter = chestBallCounter;
    }

    #endregion

    #region UI

    static void MakePanels()
    {
        // The root canvas. Each MakePanel call puts its panel's own canvas under it.
        Canvas canvas = MakeCanvas("Manager_UI_Canvas", null);
        mainCanvas = canvas.transform;

        // The steps depend on one another's results. MakeInGame needs the settings pop-up from
        // MakeMenu. MakeEnd needs the shop from MakeShop, plus the menu Shop button and the game
        // center script set by MakeMenu.
        UI_Element_PopUp settings = MakeMenu();
        MakeInGame(settings);
        UI_BallList ballList = MakeShop();
        MakeEnd(ballList);
        MakeGameOver();
        MakeShapes();
        MakePanel<Sub_General>("General");

        // A 1080 by 1920 loading screen at the canvas origin, with its own image, Animator and
        // loading text.
        RectTransform loading = MakeUI("LoadingScreen", mainCanvas, 0, 0, 1080, 1920);
        Add<Image>(loading.gameObject).sprite = new Sprite("LoadingScreen");
        Add<Animator>(loading.gameObject);
        Add<UI_LoadingScreen>(loading.gameObject);
        MakeText("LoadingText", loading, "Loading...", 0, 0);
    }

    static T MakePanel<T>(string canvasName) where T : UI_SubCanvas
    {
        Canvas canvas = MakeCanvas("Panel_" + canvasName, mainCanvas);
        T panel = Add<T>(canvas.gameObject);
        // ScreenText lists a panel by canvasName, such as Menu or Shop, only while this
        // parentCanvas is enabled.
        panel.parentCanvas = canvas;
        panel.canvasName = canvasName;
        return panel;
    }

    static ConvertIntToText IntText(string name, Transform parent, string format, float x, float y, Variable_Int variable, bool plusOne = false)
    {
        TextMeshProUGUI text = MakeText(name, parent, "", x, y);
        ConvertIntToText convert = Add<ConvertIntToText>(text.gameObject);
        convert.additionalText = format;
        convert.plusUn = plusOne;
        // With a null variable the text gets no listener. ChestCoins on the End panel is built
        // this way; LevelText is the only call passing plusOne as true.
        if (variable != null)
        {
            ListenInt(text.gameObject, variable, convert.SetBall);
        }
        return convert;
    }

    static UICompo_SwapImage SwapIcon(string name, Transform parent, Variable_Bool flag, bool isHaptic)
    {
        // The icon starts on the name+"On" sprite, and name+"Off" becomes the false sprite.
        Image icon = MakeImage(name, parent, new Sprite(name + "On"), 0, 0, 100, 100);
        UICompo_SwapImage swap = Add<UICompo_SwapImage>(icon.gameObject);
        swap.varToListen = flag;
        swap.imageOnTrue = icon.sprite;
        swap.imageOnFalse = new Sprite(name + "Off");
        swap.selfImage = icon;
        swap.isHapticButt = isHaptic;
        return swap;
    }

    static UI_Element_PopUp MakeMenu()
    {
        UI_SubCanvas menuPanel = MakePanel<UI_SubCanvas>("Menu");
        Transform menu = menuPanel.transform;
        // Opening the menu sets playerCanPlay false. The Play button sets it true again among its
        // four handlers.
        On(menuPanel.openEvent, () => playerCanPlay.State(false));
        MakeText("Title", menu, "Color Balls", 0, 500);
        IntText("Coins", menu, "Coins {0}", -350, 850, playerCoin);
        MakeButton("Play", menu, "Play", 0, -500, inGameScene.OpenScene, () => playerCanPlay.State(true), raycaster.CallJuicyGameStart, raycaster.DisplayTutoBossMode);
        menuShopButton = MakeButton("Shop", menu, "Shop", -300, -750, shopScene.OpenScene);
        Button shapes = MakeButton("Shapes", menu, "Shapes", 0, -750, shapesScene.OpenScene);
        // The Shapes button is shown or hidden by shapeListBool; CheckShow runs at launcher phase
        // 2.
        UI_ShowStateVar showShapes = Add<UI_ShowStateVar>(menu.gameObject);
        showShapes.stateVar = shapeListBool;
        showShapes.gameObjectToShow = shapes.gameObject;
        showShapes.ShowWhenBoolIs = true;

        gameCenter = Add<GameCenterScript>(menu.gameObject);
        // Ranking is made with no handlers and gets ShowLeaderboard through onClick directly.
        Button ranking = MakeButton("Ranking", menu, "Ranking", 300, -750);
        ranking.onClick.AddListener(gameCenter.ShowLeaderboard);
        gameCenter.rankingButton = new[] { ranking.gameObject };

        UICheckIfDisplayNext noAdsCheck = Add<UICheckIfDisplayNext>(menu.gameObject);
        noAdsCheck.displayBuyNoAd = noAds;
        // The AdsRemoved and RemoveAds images share one position. noAds picks which is displayed
        // when DisplayButtons runs at launcher phase 2.
        noAdsCheck.displayIfTrue = MakeImage("AdsRemoved", menu, new Sprite("AdsRemoved"), -400, 700, 100, 100).gameObject;
        noAdsCheck.displayIfFalse = MakeImage("RemoveAds", menu, new Sprite("RemoveAds"), -400, 700, 100, 100).gameObject;

        RectTransform popUpRect = MakeUI("SettingsPopUp", menu, 400, 800, 150, 450);
        UI_Element_PopUp popUp = Add<UI_Element_PopUp>(popUpRect.gameObject);
        popUp.minR = 0;
        popUp.maxR = 150;
        popUp.vertGroup = Add<VerticalLayoutGroup>(popUpRect.gameObject);
        popUp.baseButt = MakeButton("Settings", popUpRect, null, 0, 0, popUp.SelectRoutine);
        Button soundButton = MakeButton("Sound", popUpRect, null, 0, -150, sound.InverseBool);
        Button hapticButton = MakeButton("Haptic", popUpRect, null, 0, -300, haptic.InverseBool);
        UICompo_SwapImage soundSwap = SwapIcon("SoundIcon", soundButton.transform, sound, false);
        UICompo_SwapImage hapticSwap = SwapIcon("HapticIcon", hapticButton.transform, haptic, true);
        // A change to sound both swaps its icon and inverts the music state; a change to haptic
        // only swaps its icon.
        ListenBool(soundButton.gameObject, sound, value => soundSwap.SwapImage(), value => music.InvertMusicState());
        ListenBool(hapticButton.gameObject, haptic, value => hapticSwap.SwapImage());
        popUp.arrayOfSubButts = new[] { soundButton, hapticButton };
        popUp.arrayOfSprites = new[] { soundButton.GetComponent<Image>(), hapticButton.GetComponent<Image>() };
        popUp.arrayOfSprites2 = new[] { soundSwap.selfImage, hapticSwap.selfImage };
        // Sound and Haptic start not interactable, and all their images start hidden. Until
        // something makes them interactable, FindSelectable refuses them with "is not
        // interactable".
        foreach (Button sub in popUp.arrayOfSubButts)
        {
            sub.interactable = false;
        }
        foreach (Image image in popUp.arrayOfSprites)
        {
            image.enabled = false;
        }
        foreach (Image image in popUp.arrayOfSprites2)
        {
            image.enabled = false;
        }

        // Launcher phase 2 also raises playerLevel and playerCoin, the variables the in-game Level
        // text and the menu's Coins text listen to.
        On(launcher.startRoutinePhase2, soundSwap.SwapImage, hapticSwap.SwapImage, noAdsCheck.DisplayButtons, showShapes.CheckShow, playerLevel.RaiseOnClick, playerCoin.RaiseOnClick);
        return popUp;
    }

    static void MakeInGame(UI_Element_PopUp settings)
    {
        Transform inGame = MakePanel<UI_SubCanvas>("InGame").transform;
        // Only the InGame panel gets a GraphicRaycaster and an EventSystem. Its
        // CanvasDetectRaycast reads uiRaycast and calls the settings pop-up's InstantShrink on its
        // false event, which is why the pop-up is passed in.
        Add<GraphicRaycaster>(inGame.gameObject);
        Add<EventSystem>(inGame.gameObject);
        CanvasDetectRaycast detect = Add<CanvasDetectRaycast>(inGame.gameObject);
        detect.UIRaycast = uiRaycast;
        detect.OnRaycastFalse.AddListener(settings.InstantShrink);
        phaseManager.animatorToClose = Add<Animator>(inGame.gameObject);

        IntText("LevelText", inGame, "Level {0}", 0, 850, playerLevel, true);

        RectTransform counterRect = MakeUI("LevelCounter", inGame, 0, 750, 600, 60);
        UI_LevelCounter levelCounter = Add<UI_LevelCounter>(counterRect.gameObject);
        RectTransform dots = MakeUI("LevelDots", counterRect, -120, 0, 400, 60);
        levelCounter.parentRT = dots;
        levelCounter.levelTextObj = dots.gameObject;
        levelCounter.bossImage = MakeImage("BossImage", counterRect, new Sprite("Boss"), 0, 0, 120, 120).gameObject;
        levelCounter.bossImage.SetActive(false);
        // The level dot and goal images are made under Prefabs as templates. CreateLevelImages
        // runs on sceneReloadEvent, and the counter updates on every gamePhase change.
        levelCounter.levelImage = MakeImage("LevelDot", prefabs, new Sprite("Dot"), 0, 0, 25, 25);
        levelCounter.destImage = MakeImage("LevelGoal", prefabs, new Sprite("Goal"), 0, 0, 40, 40);
        levelCounter.activeColors = new[] { Color.white, Color.grey };
        levelCounter.numberOfLevelParts = nbOfLevelParts;
        levelCounter.currentPhase = gamePhase;
        levelCounter.bossMode = bossMode;
        ListenInt(counterRect.gameObject, gamePhase, levelCounter.AdaptCurrentCompletion);

        TextMeshProUGUI percentText = MakeText("Percent", inGame, "0%", 0, 650);
        ConvertFloatToText percent = Add<ConvertFloatToText>(percentText.gameObject);
        percent.ballCounter = currentBallCounter;
        percent.LevelEnd = endScene;
        percent.progressBar = MakeImage("ProgressBar", inGame, new Sprite("Bar"), 0, 600, 600, 30);
        percent.baseProgressColor = Color.white;
        percent.fullProgressColor = Color.green;
        percent.targetObject = MakeImage("Target", percent.progressBar.transform, new Sprite("Target"), 0, 0, 20, 50).gameObject;
        percent.reflet = MakeImage("Reflet", percent.progressBar.transform, new Sprite("Reflet"), 0, 0, 600, 30).gameObject;
        percent.victoryText = MakeText("VictoryText", inGame, "", 0, 300).gameObject;
        percent.victoryText.SetActive(false);
        percent.ballCounterImage = MakeText("BallBonusText", inGame, "", 0, 150).gameObject;
        percent.finishBallText = MakeText("FinishBallText", inGame, "Throw the finishing ball!", 0, -350).gameObject;
        percent.psToPlay = EffectPrefab("Fireworks", 3f);
        percent.victoryHaptic = hapticHolder;
        // Each change to currentPercentCompletion calls UpdatePercent.
        ListenFloat(percentText.gameObject, currentPercentCompletion, percent.UpdatePercent);

        IntText("Balls", inGame, "{0} balls", -350, -800, currentBallCounter);

        RectTransform indicatorRect = MakeUI("NextBallIndicator", inGame, 0, 0, 100, 100);
        NextBallIndicatorScript indicator = Add<NextBallIndicatorScript>(indicatorRect.gameObject);
        Image nextBall = MakeImage("NextBall", indicatorRect, new Sprite("NextBallArrow"), -350, 600, 100, 100);
        MakeText("NextBallText", nextBall.transform, "Next", 0, 0, 100, 100);
        indicator.selfGO = nextBall.gameObject;
        indicator.selfRectTransform = nextBall.GetComponent<RectTransform>();

        GameObject skipHolder = MakeUI("SkipHolder", inGame, 0, 0, 100, 100).gameObject;
        UI_TimedSkipButton skipper = Add<UI_TimedSkipButton>(skipHolder);
        skipper.cohort_Skip = cohortSkip;
        // The Skip button is a child of SkipHolder, and Phase_Manager's skip field holds the same
        // object.
        skipper.buttonToEnable = MakeButton("Skip", skipHolder.transform, "Skip level", 350, -800, skipper.ShowReward).gameObject;
        phaseManager.skip = skipper.buttonToEnable;

        GameObject tuto = MakeUI("Tuto", inGame, 0, -600, 800, 200).gameObject;
        raycaster.tutoParent = tuto;
        raycaster.tutoText = MakeText("TutoText", tuto.transform, "Tap the shape to throw, drag to turn it", 0, 0, 800, 100).gameObject;
        raycaster.bossTutoText = MakeText("BossTutoText", tuto.transform, "Boss level: one part, every boss colour!", 0, 0, 800, 100).gameObject;
        tuto.SetActive(false);
        // The tutorial starts inactive. Each onClick hides it and plays the throw sound.
        ListenEvent(playerClick.gameObject, onClick, () => tuto.SetActive(false), throwSound.PlayClip);

        GameObject chestText = IntText("ChestText", inGame, "{0} balls in the chest", 0, -450, chestBallCounter).gameObject;
        // The chest text starts hidden; PlayerClick holds it as chestTextToShow, and
        // sceneReloadEvent hides it again.
        chestText.SetActive(false);
        playerClick.chestTextToShow = chestText;

        On(phaseManager.sceneReloadEvent, percent.ResetVictoryState, percent.UpdateTargetObject, levelCounter.CreateLevelImages, () => chestText.SetActive(false),
            () => percent.finishBallText.SetActive(false), () => percent.ballCounterImage.SetActive(false));
    }

    static PopUp_Insta MakeInsta(Transform parent, UI_BallList shop, bool endGamePopup)
    {
        // MakeInsta is called twice, for the Shop and End panels, so two objects are named InstaGo
        // and two InstaClose. A click reaches the first one that is active, shown and
        // interactable.
        PopUp_Insta insta = Add<PopUp_Insta>(MakeUI("Insta", parent, 0, 0, 800, 600).gameObject);
        Image panel = MakeImage("InstaPanel", insta.transform, new Sprite("InstaPanel"), 0, 0, 800, 600);
        MakeText("InstaText", panel.transform, "Follow us on Instagram to get the special ball!", 0, 150);
        insta.instaButt = MakeButton("InstaGo", panel.transform, "Instagram", 0, -50, insta.SendToInstagram);
        insta.closeButt = MakeButton("InstaClose", panel.transform, "Close", 0, -200, insta.InstaClose);
        insta.selfAnim = Add<Animator>(panel.gameObject);
        insta.thisPanel = panel.gameObject;
        insta.thisPanel.SetActive(false);
        insta.instaURL = "https://www.instagram.com/colorballs";
        insta.showVar = showInsta;
        insta.playerLevel = playerLevel;
        insta.startLevel = 1;
        insta.repeatLevel = 2;
        insta.rewardSkin = rewardSkin;
        insta.savable = savable;
        insta.relatedShop = shop;
        insta.shopScene = shopScene;
        // endGamePopup is false for the Shop's pop-up and true for the End panel's.
        insta.endGamePopup = endGamePopup;
        return insta;
    }

    static UIEvent_ScrollableList ScrollList(Transform panel, out RectTransform content)
    {
        RectTransform mask = MakeUI("ListMask", panel, 0, 0, 900, 1000);
        Add<RectMask2D>(mask.gameObject);
        // The 900 by 1200 content sits inside a 900 by 1000 mask clipped by RectMask2D. The
        // content is handed back through out into the caller's list field.
        content = MakeUI("ListContent", mask, 0, 0, 900, 1200);
        Add<VerticalLayoutGroup>(content.gameObject);
        UIEvent_ScrollableList list = Add<UIEvent_ScrollableList>(mask.gameObject);
        list.maskParent = mask;
        list.movingChild = content;
        list.scrollSpeed = 10f;
        return list;
    }

    static UI_BallList MakeShop()
    {
        UI_BallList shop = MakePanel<UI_BallList>("Shop");
        Transform panel = shop.transform;
        shop.scrollableList = ScrollList(panel, out shop.skinListRect);
        shop.Star = MakeImage("Star", panel, new Sprite("Star"), 0, 600, 150, 150).gameObject;
        shop.savable = savable;
        shop.playerCanPlay = playerCanPlay;
        shop.managerSkin = managerSkin;
        shop.playerSkinChoice = playerSkinChoice;
        shop.playerCoinVar = playerCoin;
        shop.gamePhaseVar = gamePhase;
        shop.cohort_Butt = cohortButt;
        shop.menuScene = menuScene;
        shop.endScene = endScene;
        shop.playerCoinText = MakeText("ShopCoins", panel, "", -350, 850);
        // Every change to playerCoin refreshes the shop's coin text.
        ListenInt(shop.gameObject, playerCoin, value => shop.AdaptPlayerCoinText());

        Button rewarded = MakeButton("RewardedCoin", panel, "", 0, -650, shop.ShowReward);
        shop.butt_Rewarded = rewarded.gameObject;
        shop.butt_Rewarded_Compo = rewarded;
        shop.textOfButt = rewarded.GetComponentInChildren<TextMeshProUGUI>();
        shop.rewardedIcon = MakeImage("RewardedIcon", rewarded.transform, new Sprite("Video"), -120, 0, 60, 60);
        MakeButton("Back", panel, "Back", 0, -850, shop.BackTypeButton);

        // The skin button template under Prefabs. DisplayName names copies of it Skin plus their
        // skinNumber, and its Button calls OnClickButton.
        RectTransform skinButton = MakeUI("SkinButton", prefabs, 0, 0, 200, 200);
        UI_Button_Skin skin = Add<UI_Button_Skin>(skinButton.gameObject);
        skin.selectedSprite = Add<Image>(skinButton.gameObject);
        skin.selectedSprite.sprite = new Sprite("SkinFrame");
        Add<Button>(skinButton.gameObject).onClick.AddListener(skin.OnClickButton);
        skin.skinSprite = MakeImage("SkinSprite", skinButton, null, 0, 0, 150, 150);
        skin.counterText = MakeText("Counter", skinButton, "", 0, 0, 150, 150);
        skin.specialIcon = MakeImage("SpecialIcon", skinButton, new Sprite("Instagram"), 0, 0, 100, 100);
        GameObject effect = Make("Effect", skinButton);
        Add<Animator>(effect);
        skin.objToEnableOnClick = new[] { effect };
        skin.stateColors = new[] { Color.grey, Color.green };
        // A gradient from yellow to red, fully opaque at both ends.
        skin.unloCkGrad.SetKeys(new[] { new GradientColorKey(Color.yellow, 0f), new GradientColorKey(Color.red, 1f) }, new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
        shop.buttSkinPrefab = skin;

        shop.instaPopup = MakeInsta(panel, shop, false);
        return shop;
    }

    static void MakeEnd(UI_BallList shop)
    {
        UI_SubCanvas end = MakePanel<UI_SubCanvas>("End");
        Transform panel = end.transform;
        MakeText("LevelComplete", panel, "Level complete!", 0, 500);
        IntText("EndScore", panel, "Score {0}", 0, 400, totalScore);

        UI_Endgame_ChestScript chestScript = Add<UI_Endgame_ChestScript>(end.gameObject);
        Add<Animator>(end.gameObject);
        chestScript.remainingBalls = currentBallCounter;
        chestScript.collectedBalls = chestBallCounter;
        chestScript.playerCoin = playerCoin;
        chestScript.convToText = IntText("ChestBalls", panel, "{0} balls collected", 0, 200, chestBallCounter);
        chestScript.convToTextCoinsConverted = IntText("ChestCoins", panel, "+{0} coins", 0, 100, null);
        chestScript.listOfObjects = new[] { chestScript.convToText.gameObject, chestScript.convToTextCoinsConverted.gameObject };
        // Next sets gamePhase and currentScore to 0, creates a new scene and opens the menu. These
        // are the same four steps as the Game Over panel's gameOverNoInvoke.
        chestScript.buttToDisable = MakeButton("Next", panel, "Next", 0, -500, () => gamePhase.SetValue(0), () => currentScore.SetValue(0), phaseManager.CreateNewScene, menuScene.OpenScene);
        On(end.openEvent, chestScript.CheckIfDisplayInfos, gameCenter.OnOpenCanvas);

        Button shopButton = MakeButton("Shop", panel, "Shop", -300, -750, shopScene.OpenScene);
        // One NewIcon goes on the menu's Shop button and one on the End panel's Shop button.
        // shop.CheckNewIcon runs on endGameEvent and at launcher phase 2.
        shop.newIcon = new[]
        {
            MakeImage("NewIcon", menuShopButton.transform, new Sprite("New"), 100, 50, 50, 50).gameObject,
            MakeImage("NewIcon", shopButton.transform, new Sprite("New"), 100, 50, 50, 50).gameObject,
        };
        PopUp_Insta endInsta = MakeInsta(panel, shop, true);

        On(phaseManager.endGameEvent, managerShape.UnlockNextShape, phaseManager.EndGameScoreAndLevel, shop.CheckNewIcon, () => endInsta.CheckIfShouldOpen(false));
        On(launcher.startRoutinePhase2, shop.CheckNewIcon);
    }

    static void MakeGameOver()
    {
        UI_SubCanvas gameOver = MakePanel<UI_SubCanvas>("GameOver");
        Transform panel = gameOver.transform;
        MakeText("GameOverText", panel, "Out of balls!", 0, 400);
        UI_GameOverRoutine routine = Add<UI_GameOverRoutine>(gameOver.gameObject);
        routine.gameOverFill = MakeImage("GameOverFill", panel, new Sprite("Countdown"), 0, 100, 300, 300);
        // Revive and Retry share the position (0, −300). Retry and NoThanks both call GameOverNo.
        routine.okButt = MakeButton("Revive", panel, "Revive (video)", 0, -300, routine.ShowReward).gameObject;
        routine.noButt = MakeButton("NoThanks", panel, "No thanks", 0, -500, routine.GameOverNo).gameObject;
        routine.retryButt = MakeButton("Retry", panel, "Retry", 0, -300, routine.GameOverNo).gameObject;
        routine.playerScore = currentScore;
        routine.playerLevel = playerLevel;
        routine.nbOfLevelParts = nbOfLevelParts;
        routine.gamesCounter = gamePhase;
        routine.playerCanPlay = playerCanPlay;
        routine.failHaptic = hapticHolder;
        // gameOverYesInvoke asks PlayerClick for more balls and reopens InGame. PlayerClick's
        // nomoreBallsEvent opens the Game Over panel.
        On(routine.gameOverYesInvoke, playerClick.RequestMoreBalls, inGameScene.OpenScene);
        On(routine.gameOverNoInvoke, () => gamePhase.SetValue(0), () => currentScore.SetValue(0), phaseManager.CreateNewScene, menuScene.OpenScene);
        gameOver.openEvent.AddListener(routine.OnOpenCanvas);
        On(playerClick.nomoreBallsEvent, gameOverScene.OpenScene);
    }

    static void MakeShapes()
    {
        UI_ShapeList shapes = MakePanel<UI_ShapeList>("Shapes");
        Transform panel = shapes.transform;
        shapes.scrollableList = ScrollList(panel, out shapes.skinListRect);
        shapes.shapeListBool = shapeListBool;
        shapes.buttToHide = new GameObject[0];
        shapes.playerCanPlay = playerCanPlay;
        shapes.managerShape = managerShape;
        MakeButton("Back", panel, "Back", 0, -850, menuScene.OpenScene);

        // The shape button template. Copies are named Shape plus their skinNumber through
        // DisplayName. Its Button is given no listener here.
        RectTransform shapeButton = MakeUI("ShapeButton", prefabs, 0, 0, 200, 200);
        UI_Button_Shape shape = Add<UI_Button_Shape>(shapeButton.gameObject);
        shape.selectedSprite = Add<Image>(shapeButton.gameObject);
        shape.selectedSprite.sprite = new Sprite("ShapeFrame");
        Add<Button>(shapeButton.gameObject);
        shape.skinSprite = MakeImage("ShapeSprite", shapeButton, null, 0, 0, 150, 150);
        shape.interDotText = MakeText("Locked", shapeButton, "?", 0, 0, 150, 150);
        shape.newText = MakeText("NewText", shapeButton, "NEW", 0, 80, 150, 50);
        shape.stateColors = new[] { Color.white, Color.grey };
        // Empty arrays are set here rather than leaving these fields null.
        shape.objToEnableOnClick = new GameObject[0];
        shape.scenesToClose = new Holder_UIScene[0];
        shapes.buttShapePrefab = shape;
    }

    #endregion

    static void MakeCohorts()
    {
        GameObject cohorts = Make("GameCohorts");
        Add<Cohort_ManageDiff>(cohorts);
        Cohort_MeshList meshList = Add<Cohort_MeshList>(cohorts);
        meshList.remoteName = "meshList";
        meshList.raycasterToModify = raycaster;
        meshList.meshList0 = meshes;
        // The five mesh lists are the three meshes in three rotated orders, then Sphere alone and
        // Egg alone.
        meshList.meshList1 = new[] { meshes[1], meshes[2], meshes[0] };
        meshList.meshList2 = new[] { meshes[2], meshes[0], meshes[1] };
        meshList.meshList3 = new[] { meshes[0] };
        meshList.meshList4 = new[] { meshes[1] };
        Cohort_ScriptableInt bossInt = Add<Cohort_ScriptableInt>(cohorts);
        bossInt.variableIntToSet = bossMode;
        bossInt.intName = "bossMode";
        Cohort_ScriptableBool chestBool = Add<Cohort_ScriptableBool>(cohorts);
        chestBool.variableBoolToSet = isChestEnding;
        chestBool.boolName = "chestEnding";
        Cohort_ScriptableBool x4Bool = Add<Cohort_ScriptableBool>(cohorts);
        x4Bool.variableBoolToSet = shouldConvert;
        x4Bool.boolName = "x4Cost";
        CohortLoadScene_ByString loadSample = Add<CohortLoadScene_ByString>(cohorts);
        // This names the second scene registered in GameHost.Boot, with the single parameter value
        // "sample".
        loadSample.sceneName = "JalvaTixSample";
        loadSample.parameterValues = new List<string> { "sample" };
    }
}
