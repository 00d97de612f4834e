// Playing the Game scene as a player would: a fresh start (with a save or a cohort file), aimed taps
// at the shape, and the shape's balls as the player sees them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class GamePlay
{
    /// <summary>
    /// Starts the Game scene, with a cohort file built from the settings when any are given. The
    /// save text is written under the "STO" key after the boot, so it lands in the fresh prefs file
    /// that Play.Start has just chosen. The random seed is fixed at 7, so the same test sees the
    /// same spawns on every run. The one-second wait comes before clicking OKWelcome.
    /// </summary>
    public static void Begin(string save = null, params string[] cohort)
    {
        Play.Start("Game", cohort.Length > 0 ? Cohort(cohort) : null);
        if (save != null)
        {
            PlayerPrefs.SetString("STO", "PlayerInfo>" + save);
        }
        UnityEngine.Random.InitState(7);
        Play.Run("wait 1", "click OKWelcome");
    }

    /// <summary>
    /// A cohort file from settings such as "ints bossMode 1" or "strings diffstring nbball:5|x|y|z".
    /// </summary>
    public static string Cohort(params string[] settings)
    {
        // Groups the settings by their first word, each entry being a name/value pair. For
        // example, "ints bossMode 1" gives {"ints":[{"name":"bossMode","value":1}]}. Words past
        // the third are dropped, and a setting with fewer than three words throws. Since the split
        // is on single spaces, a value containing a space is cut at the first one.
        Dictionary<string, List<Dictionary<string, object>>> lists = new Dictionary<string, List<Dictionary<string, object>>>();
        foreach (string setting in settings)
        {
            string[] words = setting.Split(' ');
            // Only "ints", "bools" and "floats" are parsed. Any other first word, such as
            // "strings", keeps the third word as raw text.
            object value = words[0] == "ints" ? int.Parse(words[2]) : words[0] == "bools" ? bool.Parse(words[2]) : words[0] == "floats" ? float.Parse(words[2]) : words[2];
            if (!lists.ContainsKey(words[0]))
            {
                lists[words[0]] = new List<Dictionary<string, object>>();
            }
            lists[words[0]].Add(new Dictionary<string, object> { { "name", words[1] }, { "value", value } });
        }
        return Play.CohortFile(JsonSerializer.Serialize(lists));
    }

    public static List<UnitScript> Balls
    {
        // Returns the Raycaster's own list, so Paint and the counts see the live balls.
        get { return Raycaster.instance.listOfInstObjects; }
    }

    public static int[] Counts()
    {
        // Has one slot per material, with ball.color used as the index, so a colour at or past the
        // material count throws.
        int[] counts = new int[Raycaster.instance.GetListOfMaterials().Length];
        foreach (UnitScript ball in Balls)
        {
            counts[ball.color]++;
        }
        return counts;
    }

    public static UnitScript BallAt(float x, float y)
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(x, y, 0f));
        // Casts at most 15 units, against the ball layer only. It gives null on a miss, or when
        // the hit object has no UnitScript.
        return Physics.Raycast(ray, out RaycastHit hit, 15f, 1 << GameScene.BallLayer) ? hit.collider.GetComponent<UnitScript>() : null;
    }

    public static HashSet<UnitScript> Region(UnitScript start)
    {
        // Runs a breadth-first flood through listOfAdjacentUnit, keeping only balls of the start's
        // colour. Add returns false for a ball already taken, which ends cycles. The start ball is
        // always in the result.
        HashSet<UnitScript> region = new HashSet<UnitScript> { start };
        Queue<UnitScript> queue = new Queue<UnitScript>(region);
        while (queue.Count > 0)
        {
            foreach (UnitScript next in queue.Dequeue().listOfAdjacentUnit)
            {
                if (next.color == start.color && region.Add(next))
                {
                    queue.Enqueue(next);
                }
            }
        }
        return region;
    }

    /// <summary>
    /// The tap a player would choose: the visible spot whose flood leaves the commonest colour largest.
    /// </summary>
    public static string Aim()
    {
        // Taps are only simulated here. Each region is recoloured on a copy of the counts, and the
        // real shape is left untouched.
        int hand = PlayerClick.instance.colorOfThrowBall;
        int[] counts = Counts();
        string best = "tap 540 960";
        int bestMax = -1;
        // Scans a 19 by 19 grid from 270 to 810 and from 690 to 1230, in steps of 30. When no ball
        // is hit or every hit already has the hand colour, the centre tap is kept.
        for (int x = 270; x <= 810; x += 30)
        {
            for (int y = 690; y <= 1230; y += 30)
            {
                UnitScript ball = BallAt(x, y);
                if (ball == null || ball.color == hand)
                {
                    continue;
                }
                int size = Region(ball).Count;
                int[] after = (int[])counts.Clone();
                after[ball.color] -= size;
                after[hand] += size;
                // A strict comparison keeps the first spot on ties. For example, with counts
                // [10,5,3] and hand 1, a size-3 region of colour 2 gives [10,8,0] (max 10). A
                // size-4 region of colour 0 gives [6,9,3] (max 9), so the earlier spot wins.
                if (after.Max() > bestMax)
                {
                    bestMax = after.Max();
                    best = "tap " + x + " " + y;
                }
            }
        }
        return best;
    }

    public static void PlayToVictory()
    {
        // Makes at most ten throws. It stops early once shouldFall is set or the ball counter
        // reaches zero.
        for (int i = 0; i < 10 && !PlayerClick.instance.shouldFall && GameScene.currentBallCounter.runtimeValue > 0; i++)
        {
            Play.Run(Aim(), "wait 1.5");
        }
    }

    public static void FinishPart()
    {
        PlayToVictory();
        Play.Run("tap 540 960", "wait 4");
    }

    /// <summary>
    /// Level 1 with one ball: the first part is won with it, the second starts with none left.
    /// </summary>
    public static void RunOutOfBalls()
    {
        // The "nbball:1" diff string gives one ball per part. Two taps then use it and try again,
        // and the six-second wait lets the out-of-balls screen come up.
        Begin(null, "strings diffstring nbball:1|x|y|z");
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 6");
    }

    public static int Price(int skin)
    {
        // Reads the price from the runtime value of the skin's relatedVar, using the first
        // UI_BallList found.
        return UnityEngine.Object.FindObjectOfType<UI_BallList>().managerSkin.listOfAllSkins[skin].relatedVar.runtimeValue;
    }

    public static void Paint(Func<Vector3, int> colourAt)
    {
        foreach (UnitScript ball in Balls)
        {
            // Each ball's colour comes from its world position, which lets tests lay colour bands
            // by depth.
            ball.ChangeColor(colourAt(ball.transform.position));
        }
    }
}
