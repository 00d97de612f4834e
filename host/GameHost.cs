// The start's host part, in place of the Unity player: loads a scene, runs the player loop at 60
// frames a second and feeds it the typed commands (tap, drag, click, toggle, key, wait, screen, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DraneVan;
using Juicy;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>
    /// Frames run after a tap, drag, click, toggle or key command before Execute returns. The wait,
    /// screen and quit cases return early and skip them. For example, a click runs Run(1) and then
    /// these 2 frames, 3 in all.
    /// </summary>
    const int FramesAfterCommand = 2;
    /// <summary>
    /// A drag is 1 press frame, 15 move frames and 1 release frame, then the FramesAfterCommand
    /// frames. Each move advances 1/15 of the way, so the last move already sits on the end point.
    /// </summary>
    const int DragFrames = 15;

    /// <summary>
    /// Starts afresh as a new process would: the engine's state and the game's statics are reset,
    /// then the scene is loaded (woken, no frame run yet).
    /// </summary>
    public static void Boot(string scene, string cohortPath = null)
    {
        // The fields cleared below are statics, so they outlive a scene load. Without resetting
        // them, a second Boot in the same process would start with entries, sources and handlers
        // left by the earlier run.
        PlayerLoop.Reset();
        UI_SubCanvas.currentlyActiveSub.Clear();
        UI_SubCanvas.globalSubCanvasDict.Clear();
        Manager_Storage._storageDict.Clear();
        // The audio source list is replaced with a new empty List through SceneKit.SetStatic, not
        // cleared in place.
        SceneKit.SetStatic(typeof(Holder_Audio), "_listOfSources", new List<AudioSource>());
        Manager_PlayerInput._mouseDelta = Vector3.zero;
        JuicyABTestManager.onCohortSet = null;
        SceneKit.ClearStatics(typeof(JalvaTix));
        // The flag is reset here because both registered scene builders call SdkObjects.BuildOnce
        // before their own Build.
        SdkObjects.built = false;
        // Stored before the scenes are registered and loaded. Calling Boot without the argument
        // stores null.
        FileABTestManager.cohortPath = cohortPath;

        PlayerLoop.RegisterScene("Game", () =>
        {
            SdkObjects.BuildOnce();
            GameScene.Build();
        });
        PlayerLoop.RegisterScene("JalvaTixSample", () =>
        {
            SdkObjects.BuildOnce();
            SampleScene.Build();
        });
        PlayerLoop.LoadScene(scene);
    }

    /// <summary>
    /// Runs one typed command; false once the program should end (quit, or the game quit).
    /// </summary>
    public static bool Execute(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps. For
        // example, "  tap   10  20 " becomes ["tap", "10", "20"].
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines, and lines whose first word starts with #, run nothing. The result then only
        // reports whether a quit was already requested.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return !PlayerLoop.QuitRequested;
        }
        // Arguments are checked before any case runs, so the float.Parse, Point and Enum.Parse
        // calls below cannot throw on a short or malformed line. Unknown commands pass this check
        // because they need no arguments, and they reach the default case.
        if (!Readable(words))
        {
            Console.WriteLine("host: can't read: " + line.Trim());
            return !PlayerLoop.QuitRequested;
        }

        switch (words[0])
        {
            case "tap":
                // The press and release land on the same point in two consecutive frames.
                Vector2 point = Point(words, 1);
                Press(point);
                Release(point);
                break;
            case "drag":
                Vector2 from = Point(words, 1);
                Vector2 to = Point(words, 3);
                Press(from);
                for (int i = 1; i <= DragFrames; i++)
                {
                    // Worked example: from (0, 0) to (150, 300). The step i = 1 moves to (10, 20),
                    // and i = 15 moves to (150, 300).
                    Move(Vector2.Lerp(from, to, (float)i / DragFrames));
                }
                Release(to);
                break;
            case "click":
            case "toggle":
                // With no name word the search looks for an empty name. A null result means
                // FindSelectable has already printed why; neither branch below runs, but the
                // frames still do.
                Selectable target = FindSelectable(words.Length > 1 ? words[1] : "", words[0] == "toggle");
                if (target is Button button)
                {
                    button.Press();
                }
                else if (target is Toggle toggle)
                {
                    // The toggle is flipped by setting isOn directly, not through a pointer event
                    // on the screen.
                    toggle.isOn = !toggle.isOn;
                }
                Run(1);
                break;
            case "key":
                // Readable has already checked that the name parses, ignoring case, so "space" and
                // "Space" give the same KeyCode.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                // Only a key-up is staged. Frame then runs one frame and calls Input.ResetFrame.
                Input.SetKeysUp(new[] { key });
                Frame();
                break;
            case "wait":
                // Seconds become frames at 60 a second. For example, "wait 1.5" gives 90 frames,
                // and "wait 0.005" rounds to 0 frames. The return skips FramesAfterCommand.
                Run(Mathf.RoundToInt(float.Parse(words[1], CultureInfo.InvariantCulture) * 60f));
                return !PlayerLoop.QuitRequested;
            case "screen":
                // Prints the screen without running a frame.
                Console.Write(ScreenText());
                return !PlayerLoop.QuitRequested;
            case "quit":
                return false;
            default:
                Console.WriteLine("host: unknown command: " + line.Trim());
                return !PlayerLoop.QuitRequested;
        }

        Run(FramesAfterCommand);
        return !PlayerLoop.QuitRequested;
    }

    #region Frames and input

    /// <summary>
    /// Whether the command's arguments are there and readable: numbers for tap, drag and wait, a
    /// key name for key.
    /// </summary>
    static bool Readable(string[] words)
    {
        // The count of numeric arguments each command needs: tap 2, drag 4, wait 1, any other 0.
        // "tap 5" has 2 words, which is not more than 2, so it is rejected.
        int numbers = words[0] == "tap" ? 2 : words[0] == "drag" ? 4 : words[0] == "wait" ? 1 : 0;
        if (words.Length <= numbers)
        {
            return false;
        }
        for (int i = 1; i <= numbers; i++)
        {
            // These are the same number styles that float.Parse uses by default with a format
            // provider. So a word accepted here also parses in Point and in the wait case.
            if (!float.TryParse(words[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _))
            {
                return false;
            }
        }
        // key also needs a second word that names a KeyCode, ignoring case. Words beyond those a
        // command needs are ignored for every command.
        return words[0] != "key" || (words.Length > 1 && Enum.TryParse(words[1], true, out KeyCode _));
    }

    /// <summary>
    /// Reads two words as x and y. drag calls this at index 1 for its start point and at index 3
    /// for its end point.
    /// </summary>
    static Vector2 Point(string[] words, int index)
    {
        return new Vector2(float.Parse(words[index], CultureInfo.InvariantCulture), float.Parse(words[index + 1], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Once a quit is requested no further frame runs, but Input.ResetFrame is still called after
    /// every attempt.
    /// </summary>
    static void Frame()
    {
        if (!PlayerLoop.QuitRequested)
        {
            PlayerLoop.Frame();
        }
        Input.ResetFrame();
    }

    /// <summary>
    /// Input.ResetFrame is also called before the loop, so it runs even when frames is 0 or
    /// negative. The loop stops early as soon as a frame requests a quit.
    /// </summary>
    static void Run(int frames)
    {
        Input.ResetFrame();
        for (int i = 0; i < frames && !PlayerLoop.QuitRequested; i++)
        {
            Frame();
        }
    }

    /// <summary>
    /// Press, Move and Release differ only in the three mouse flags, (true, true, false), (false,
    /// true, false) and (false, false, true). These are paired with the touch phases Began, Moved
    /// and Ended at the same point.
    /// </summary>
    static void Press(Vector2 point)
    {
        Input.SetMouse(point, true, true, false);
        Input.SetTouches(MakeTouch(TouchPhase.Began, point));
        Frame();
    }

    static void Move(Vector2 point)
    {
        Input.SetMouse(point, false, true, false);
        Input.SetTouches(MakeTouch(TouchPhase.Moved, point));
        Frame();
    }

    static void Release(Vector2 point)
    {
        Input.SetMouse(point, false, false, true);
        Input.SetTouches(MakeTouch(TouchPhase.Ended, point));
        Frame();
    }

    static Touch MakeTouch(TouchPhase phase, Vector2 point)
    {
        // Every touch uses fingerId 0, so a drag's Began, Moved and Ended touches share one
        // finger.
        return new Touch { phase = phase, position = point, fingerId = 0 };
    }

    #endregion

    #region Click

    /// <summary>
    /// The Button (or Toggle) of the active object a player calls NAME, where the event system would
    /// let it be pressed: every canvas above it enabled, no CanvasGroup above it blocking, the
    /// control interactable. Prints why not otherwise.
    /// </summary>
    static Selectable FindSelectable(string name, bool toggle)
    {
        // Each matching object that fails a check overwrites this reason. When several active
        // objects share the name, the message shows why the last one checked failed. The first
        // object that passes every check is returned at once.
        string reason = "no active object named " + name;
        foreach (GameObject go in PlayerLoop.AllGameObjects())
        {
            if (!go.activeInHierarchy || DisplayName(go) != name)
            {
                continue;
            }
            // The toggle flag chooses the component to look for. Clicking an object that has only
            // a Toggle reports that it has no Button.
            Selectable selectable = toggle ? go.GetComponent<Toggle>() : go.GetComponent<Button>();
            if (selectable == null)
            {
                reason = name + " has no " + (toggle ? "Toggle" : "Button");
            }
            else if (!Canvas.IsShown(go))
            {
                reason = name + " is not shown (its canvas is off)";
            }
            else if (!selectable.enabled || !selectable.IsInteractable())
            {
                reason = name + " is not interactable";
            }
            else
            {
                return selectable;
            }
        }
        Console.WriteLine("host: can't " + (toggle ? "toggle " : "click ") + name + ": " + reason);
        return null;
    }

    /// <summary>
    /// The name a player uses: skin and shape buttons made by the lists are Skin0, Shape0...
    /// </summary>
    static string DisplayName(GameObject go)
    {
        // Skin buttons are checked before shape buttons, and both use their skinNumber field. For
        // example, a UI_Button_Shape with skinNumber 2 is called Shape2.
        UI_Button_Skin skin = go.GetComponent<UI_Button_Skin>();
        if (skin != null)
        {
            return "Skin" + skin.skinNumber;
        }
        UI_Button_Shape shape = go.GetComponent<UI_Button_Shape>();
        if (shape != null)
        {
            return "Shape" + shape.skinNumber;
        }
        return go.name;
    }

    #endregion

    #region Screen

    /// <summary>
    /// What a player would see: the panels shown, every shown text, image and toggle, the GUI
    /// labels of the last frame, and the game's counters.
    /// </summary>
    public static string ScreenText()
    {
        StringBuilder screen = new StringBuilder();
        // The invariant culture keeps the decimal point as '.'. For example, Time.time 3.456
        // prints as "t = 3.46 s".
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "=== screen: scene {0}, t = {1:0.00} s ===", PlayerLoop.ActiveScene, Time.time));

        List<string> panels = new List<string>();
        // A panel is listed only while its parentCanvas is set and enabled. Names appear in the
        // order FindObjectsOfType returns them.
        foreach (UI_SubCanvas panel in UnityEngine.Object.FindObjectsOfType<UI_SubCanvas>())
        {
            if (panel.parentCanvas != null && panel.parentCanvas.enabled)
            {
                panels.Add(panel.canvasName);
            }
        }
        screen.AppendLine("panels: " + string.Join(", ", panels));

        foreach (GameObject go in PlayerLoop.AllGameObjects())
        {
            // Objects with no Canvas above them are skipped, as are objects not shown. One object
            // can add several lines, one each for text, image and toggle.
            if (go.GetComponentInParent<Canvas>() == null || !Canvas.IsShown(go))
            {
                continue;
            }
            string name = Label(go);
            TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
            if (tmp != null && tmp.enabled)
            {
                screen.AppendLine("text " + name + ": " + OneLine(tmp.text));
            }
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                screen.AppendLine("text " + name + ": " + OneLine(text.text));
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                // Fill is printed only when it is not exactly 1. For example, 0.5 appends " fill
                // 0.50".
                string fill = image.fillAmount != 1f ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", image.fillAmount) : "";
                Selectable selectable = go.GetComponent<Selectable>();
                string state = selectable != null && !selectable.IsInteractable() ? " (not interactable)" : "";
                screen.AppendLine("image " + name + ": " + (image.sprite != null ? image.sprite.name : "none") + " " + ColorText(image.color) + fill + state);
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                screen.AppendLine("toggle " + name + ": " + (toggle.isOn ? "on" : "off"));
            }
        }

        if (Camera.main != null)
        {
            screen.AppendLine("camera background: " + ColorText(Camera.main.backgroundColor));
        }
        foreach (string label in GUI.Labels)
        {
            screen.AppendLine("gui: " + OneLine(label));
        }

        // Level is printed as runtimeValue + 1, so a stored 0 reads "level 1". Completion is
        // scaled by 100, so 0.375 prints "37.5%". These lines appear only in the Game scene once
        // its variables exist.
        if (PlayerLoop.ActiveScene == "Game" && GameScene.playerLevel != null)
        {
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "level {0} | part {1}/{2} | balls {3} | completion {4:0.0}% | score {5} | coins {6} | music {7}",
                GameScene.playerLevel.runtimeValue + 1, GameScene.gamePhase.runtimeValue, GameScene.nbOfLevelParts.runtimeValue,
                GameScene.currentBallCounter.runtimeValue, GameScene.currentPercentCompletion.runtimeValue * 100f,
                GameScene.currentScore.runtimeValue, GameScene.playerCoin.runtimeValue, MusicPlaying() ? "on" : "off"));
            screen.AppendLine(ShapeText());
            screen.AppendLine(HandText());
        }
        return screen.ToString();
    }

    /// <summary>
    /// The shape's balls counted by the colour they show, and the shape's turn.
    /// </summary>
    static string ShapeText()
    {
        // A SortedDictionary keeps the colours in name order. For example, the line reads "Blue 3,
        // Red 5" however the balls are listed.
        SortedDictionary<string, int> colours = new SortedDictionary<string, int>();
        int total = 0;
        if (Raycaster.instance != null)
        {
            foreach (UnitScript unit in Raycaster.instance.listOfInstObjects)
            {
                // Null entries and balls not active in the hierarchy are left out of both the
                // counts and the total.
                if (unit == null || !unit.gameObject.activeInHierarchy)
                {
                    continue;
                }
                MeshRenderer renderer = unit.GetComponentInChildren<MeshRenderer>();
                string colour = renderer != null && renderer.sharedMaterial != null ? renderer.sharedMaterial.name : "none";
                // TryGetValue leaves count at 0 for a colour not seen yet, so its first ball
                // stores 1.
                colours.TryGetValue(colour, out int count);
                colours[colour] = count + 1;
                total++;
            }
        }
        List<string> parts = new List<string>();
        foreach (KeyValuePair<string, int> pair in colours)
        {
            parts.Add(pair.Key + " " + pair.Value);
        }
        // With no ShapeParent the turn prints as (0, 0, 0). Otherwise each Euler angle is rounded
        // to a whole degree.
        Vector3 turn = GameScene.ShapeParent != null ? GameScene.ShapeParent.eulerAngles : Vector3.zero;
        return string.Format(CultureInfo.InvariantCulture, "shape: {0} balls ({1}) turned ({2:0}, {3:0}, {4:0})", total, string.Join(", ", parts), Mathf.RoundToInt(turn.x) + 0, Mathf.RoundToInt(turn.y) + 0, Mathf.RoundToInt(turn.z) + 0);
    }

    /// <summary>
    /// The balls in front of the camera: the one to throw and the next one, with their colours.
    /// </summary>
    static string HandText()
    {
        List<string> balls = new List<string>();
        // Every PlayerSphereScript in the scene is listed by object name and material name.
        // "(finishing ball)" is added only while its FinishBall child is active.
        foreach (PlayerSphereScript ball in UnityEngine.Object.FindObjectsOfType<PlayerSphereScript>())
        {
            Material material = ball.selfMeshRenderer != null ? ball.selfMeshRenderer.sharedMaterial : null;
            string finish = ball.finishBallGameObject != null && ball.finishBallGameObject.activeSelf ? " (finishing ball)" : "";
            balls.Add(ball.name + " " + (material != null ? material.name : "none") + finish);
        }
        return "balls in hand: " + (balls.Count > 0 ? string.Join(", ", balls) : "none");
    }

    static bool MusicPlaying()
    {
        // Music counts as on when any playing AudioSource sits on an object whose name ends in
        // "_music".
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (source.gameObject.name.EndsWith("_music") && source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Generic child names (a button's Label or Text, the parts of a skin or shape button) are shown
    /// with their parent's name.
    /// </summary>
    static string Label(GameObject go)
    {
        string name = DisplayName(go);
        Transform parent = go.transform.parent;
        // A child called Label or Text gets its parent's name in front, for example "Play/Text".
        // So does any child whose parent's display name differs from its object name, as with skin
        // and shape buttons; for example "Skin0/Counter".
        if (parent != null && (name == "Label" || name == "Text" || DisplayName(parent.gameObject) != parent.name))
        {
            return DisplayName(parent.gameObject) + "/" + name;
        }
        return name;
    }

    static string OneLine(string text)
    {
        // A null text becomes empty, and "a\r\nb" becomes "a / b", so every entry stays on one
        // line.
        return (text ?? "").Replace("\r", "").Replace("\n", " / ");
    }

    static string ColorText(Color color)
    {
        // The format "0.##" drops trailing zeros, so (1, 0.5, 0, 1) prints as "(1, 0.5, 0, 1)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", color.r, color.g, color.b, color.a);
    }

    #endregion
}
