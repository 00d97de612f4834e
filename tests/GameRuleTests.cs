// Rules the game jobs rest on, grouped by part; each drives the running Game scene.
using System.Linq;
using DraneVan;
using UnityEngine;
using Xunit;
using static GamePlay;

// Levels and parts: colours, boss levels, patches, the first ball.
public class GameLevelRuleTests
{
    /// <summary>
    /// The columns are level, part and bossMode, followed by the expected material count, the first
    /// material's name and the part count. At level 2, bossMode 3 expects four colours starting
    /// with BossCrimson and one part. bossMode 0 at the same level expects three colours starting
    /// with White and three parts.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 3, 2, "Red", 3)]
    [InlineData(1, 1, 3, 2, "Orange", 3)]
    [InlineData(0, 2, 3, 3, "Red", 3)]
    [InlineData(3, 0, 3, 3, "Red", 3)]
    [InlineData(4, 5, 3, 4, "Orange", 3)]
    [InlineData(2, 0, 3, 4, "BossCrimson", 1)]
    [InlineData(2, 0, 0, 3, "White", 3)]
    public void LevelAndPartGetGroupColoursOrBossColours(int level, int part, int bossMode, int colours, string first, int parts)
    {
        Play.Start();
        GameScene.playerLevel.runtimeValue = level;
        GameScene.gamePhase.runtimeValue = part;
        GameScene.bossMode.runtimeValue = bossMode;
        // Called directly after the three values are set, so the materials checked follow these
        // values rather than those read at boot.
        Raycaster.instance.SetupBeforeCreate();
        Material[] materials = Raycaster.instance.GetListOfMaterials();
        Assert.Equal(colours, materials.Length);
        Assert.Equal(first, materials[0].name);
        Assert.Equal(parts, GameScene.nbOfLevelParts.runtimeValue);
    }

    [Theory]
    [InlineData(3, 2)]
    [InlineData(4, 3)]
    public void SmallestPatchEntryForTheColoursIsUsed(int colours, int painted)
    {
        Play.Start();
        PlayerPrefs.SetString("STO", "PlayerInfo>playerLevel:1");
        // One difficulty group fixes the colour count. The patch entries below are deliberately
        // out of numberOfColor order.
        Raycaster.instance.listOfDiffGroup = new[] { new DifficultyGroup { numberOfColor0 = colours } };
        Raycaster.instance.listOfPatchSize = new[]
        {
            new PatchSizeNumber { numberOfColor = 4, patchCount = 4, patchSize = 9f },
            new PatchSizeNumber { numberOfColor = 2, patchCount = 2, patchSize = 9f },
            new PatchSizeNumber { numberOfColor = 3, patchCount = 3, patchSize = 9f },
            new PatchSizeNumber { numberOfColor = 5, patchCount = 5, patchSize = 9f },
        };
        // In both rows, every ball is expected to carry colour colours − 1: 3 colours give 2, and
        // 4 give 3.
        Play.Run("wait 1");
        Assert.All(Balls, ball => Assert.Equal(painted, ball.color));
    }

    [Fact]
    public void EveryBallOfFirstPartOfFirstLevelIsColourOne()
    {
        Begin();
        Play.Run("click Play");
        // Balls in front of z −0.5 get colour 1 and the rest get 0. Over three taps, both the held
        // and the next ball must stay colour 1.
        Paint(p => p.z < -0.5f ? 1 : 0);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(1, PlayerClick.instance.colorOfThrowBall);
            Assert.Equal(1, PlayerClick.instance.nextBallColor);
            Play.Run("tap 540 960", "wait 1.5");
        }
    }
}

// Throws: the flood, the completion and the colours left to offer.
public class GameThrowRuleTests
{
    static void Throw(int colour)
    {
        // Overrides the held colour just before the tap, so each throw uses a known colour
        // whatever the game dealt.
        PlayerClick.instance.colorOfThrowBall = colour;
        Play.Run("tap 540 960", "wait 1.5");
    }

    [Fact]
    public void FloodStopsAtOtherColoursAndStartsAfreshEachThrow()
    {
        Begin("playerLevel:3");
        Play.Run("click Play", "wait 1");
        // Lays three depth bands: colour 0 in front of z −0.4, colour 2 up to z 0, and colour 0
        // behind. The back 0 band is therefore cut off from the front one by colour 2.
        Paint(p => p.z < -0.4f ? 0 : p.z < 0f ? 2 : 0);
        int front = Balls.Count(b => b.transform.position.z < -0.4f);
        Throw(1);
        // Only the front band turns 1, and the score equals its size, so the flood did not cross
        // the 2 band to the back 0 balls.
        Assert.All(Balls, b => Assert.Equal(b.transform.position.z < -0.4f ? 1 : b.transform.position.z < 0f ? 2 : 0, b.color));
        Assert.Equal(front, GameScene.currentScore.runtimeValue);
        Throw(2);
        Assert.All(Balls, b => Assert.Equal(b.transform.position.z < 0f ? 2 : 0, b.color));
        // Throwing 2 turns the front band into 2 and merges it with the middle band. The score
        // grows by front again, not by the merged band, giving 2 × front in total.
        Assert.Equal(2 * front, GameScene.currentScore.runtimeValue);
    }

    [Theory]
    [InlineData(3, true, "100%")]
    [InlineData(4, false, "99%")]
    public void CompletionIsShareOfCommonestColourAndVictoryAt995(int others, bool victory, string shown)
    {
        Begin("playerLevel:3");
        Play.Run("click Play", "wait 1");
        // Picks the back balls by depth before painting, because Paint would otherwise recolour
        // them.
        UnitScript[] back = Balls.OrderByDescending(b => b.transform.position.z).Take(others).ToArray();
        Paint(p => p.z < -0.4f ? 0 : 1);
        foreach (UnitScript ball in back)
        {
            ball.ChangeColor(2);
        }
        Throw(1);
        // Completion is expected to be the share of the commonest colour after the throw. For
        // example, if the shape had 600 balls, 3 others would give 597/600 = 0.995, which wins and
        // shows 100%. Four others would give 596/600 ≈ 0.993, which does not win and shows 99%.
        Assert.Equal((float)(Balls.Count - others) / Balls.Count, GameScene.currentPercentCompletion.runtimeValue);
        Assert.Equal(victory, PlayerClick.instance.shouldFall);
        Assert.Contains("text Percent: " + shown, Play.Screen());
    }

    [Fact]
    public void ColourGoneFromShapeIsNeverOfferedAgain()
    {
        Begin("playerLevel:3");
        Play.Run("click Play", "wait 1");
        // Colour 2 lies in front of z −0.4. Behind it the shape splits by x into 0 and 1, so a
        // centre throw of 0 takes colour 2 off the shape.
        Paint(p => p.z < -0.4f ? 2 : p.x < 0f ? 0 : 1);
        Throw(0);
        Assert.Contains("Removed color : 2", Play.Log);
        // Deals twelve fresh throw balls. Neither the held nor the next colour may ever be 2
        // again.
        for (int i = 0; i < 12; i++)
        {
            PlayerClick.instance.InstantiateNewThrowBall();
            Play.Run("wait 0.05");
            Assert.NotEqual(2, PlayerClick.instance.colorOfThrowBall);
            Assert.NotEqual(2, PlayerClick.instance.nextBallColor);
        }
    }
}

// Part and level ends, skip, game over.
public class GameEndRuleTests
{
    [Theory]
    [InlineData(1, true, true)]
    [InlineData(1, false, false)]
    [InlineData(0, true, false)]
    public void PartEndCountsPartAndOffersSkipAfterSecondWithVideo(int part, bool video, bool skip)
    {
        Begin();
        Play.Run("click Play");
        GameScene.gamePhase.runtimeValue = part;
        // Score 70 plus total 5 must give a total of 75. Per the data, skip is shown only at part
        // 1 with a video available, not without a video and not at part 0.
        GameScene.currentScore.runtimeValue = 70;
        GameScene.totalScore.runtimeValue = 5;
        SDK.instance.hasVideo = video;
        Phase_Manager.instance.GameTransition();
        Assert.Equal(part + 1, GameScene.gamePhase.runtimeValue);
        Assert.Equal(75, GameScene.totalScore.runtimeValue);
        Assert.Equal(skip, Phase_Manager.instance.skip.activeSelf);
    }

    [Theory]
    [InlineData(3, false, true)]
    [InlineData(1, true, true)]
    [InlineData(2, false, false)]
    public void LevelEndsAfterLastPartOrSkipWithBonusCoinAndSave(int part, bool skip, bool ends)
    {
        Begin();
        // Per the data, the level ends at part 3 without skip, or at part 1 with skip, but not at
        // part 2 without skip.
        GameScene.gamePhase.runtimeValue = part;
        GameScene.currentBallCounter.runtimeValue = 4;
        GameScene.currentScore.runtimeValue = 100;
        if (skip)
        {
            Phase_Manager.instance.SetSkipTrue();
        }
        Phase_Manager.instance.CreateNewScene();
        Play.Run("wait 4");
        // The expected 4100 is the score of 100 plus 4000 for the four remaining balls. The coin,
        // the next level and the saved "playerLevel:1|playerCoin:1" must appear only when the
        // level ends.
        Assert.Equal(ends ? 4100 : 100, GameScene.currentScore.runtimeValue);
        Assert.Equal(ends ? 1 : 0, GameScene.playerCoin.runtimeValue);
        Assert.Equal(ends ? 1 : 0, GameScene.playerLevel.runtimeValue);
        Assert.Equal(ends, PlayerPrefs.GetString("STO").Contains("playerLevel:1|playerCoin:1"));
    }

    [Theory]
    [InlineData(false, "wait 6")]
    [InlineData(false, "click NoThanks")]
    [InlineData(true, "click Revive")]
    public void DecliningRestartsLevel(bool videoWithoutReward, string decline)
    {
        RunOutOfBalls();
        if (videoWithoutReward)
        {
            // In the third row the video plays but gives no reward, so pressing Revive must
            // restart the level just like declining.
            SDK.instance.NextVideoWithoutReward();
        }
        Play.Run(decline, "wait 5");
        string screen = Play.Screen();
        Assert.Contains("panels: Menu\n", screen);
        // A restart returns to the menu at part 0 of 3, with one ball, no score, and a shape of
        // 600 Red balls.
        Assert.Contains("part 0/3 | balls 1 | completion 0.0% | score 0", screen);
        Assert.Contains("shape: 600 balls (Red 600)", screen);
    }

    [Fact]
    public void WithoutVideoOnlyRetryIsOffered()
    {
        Begin(null, "strings diffstring nbball:1|x|y|z");
        // Video is switched off before Play is clicked, which is why RunOutOfBalls is not reused
        // here.
        SDK.instance.hasVideo = false;
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 6");
        string screen = Play.Screen();
        Assert.Contains("image Retry", screen);
        Assert.DoesNotContain("image Revive", screen);
        Assert.DoesNotContain("image NoThanks", screen);
        Play.Run("click Retry", "wait 1");
        Assert.Contains("panels: Menu\n", Play.Screen());
    }
}

// Shop, skins, Instagram pop-up and shape list.
public class GameShopRuleTests
{
    [Theory]
    [InlineData(1, 1, 0, 1, false)]
    [InlineData(0, 1, 0, 2, false)]
    [InlineData(3, 2, 3, 1, true)]
    public void SkinTapSpendsOneCoinOrOpensInstagram(int coins, int skin, int coinsAfter, int priceAfter, bool insta)
    {
        // The columns are the starting coins, the skin tapped, the coins after, that skin's price
        // after, and whether the Insta panel opens. In every row the chosen skin stays 0, so a tap
        // never equips the skin.
        Begin("playerCoin:" + coins);
        Play.Run("click Shop", "click Skin" + skin);
        Assert.Equal(coinsAfter, GameScene.playerCoin.runtimeValue);
        Assert.Equal(priceAfter, Price(skin));
        Assert.Equal(0, GameScene.playerSkinChoice.runtimeValue);
        Assert.Equal(insta, Play.Screen().Contains("image InstaPanel"));
    }

    [Fact]
    public void X4CostMultipliesCoinPricesOnce()
    {
        // The same cohort file is used by both starts. The second start keeps the prefs, and the
        // prices must be identical both times.
        string cohort = Cohort("bools x4Cost true");
        Begin(null, "bools x4Cost true");
        Assert.Equal(new[] { 0, 8, 1, 20 }, Enumerable.Range(0, 4).Select(Price));
        Play.Start("Game", cohort, true);
        Play.Run("wait 1");
        Assert.Equal(new[] { 0, 8, 1, 20 }, Enumerable.Range(0, 4).Select(Price));
    }

    [Theory]
    [InlineData("playerCoin:1", false)]
    [InlineData("playerCoin:2", true)]
    [InlineData("playerCoin:9|skin1:0", false)]
    public void NewIconShowsWhenCoinSkinIsAffordable(string save, bool shown)
    {
        Begin(save);
        // The icon must show with 2 coins but not with 1. It must also stay hidden with 9 coins
        // once the save holds skin1:0.
        Assert.Equal(shown, Play.Screen().Contains("image NewIcon"));
    }

    [Theory]
    [InlineData(0, -7170, "距下次奖励还有 22 小时 : 0 分 (not")]
    [InlineData(-1, 3630, "距下次奖励还有 1 小时 : 0 分 (not")]
    [InlineData(-1, -3600, "观看视频, /  获得一个新球!")]
    public void RewardedCoinLockTextCountsDownADay(int day, int seconds, string text)
    {
        Begin();
        System.DateTime now = System.DateTime.Now;
        // The day offset and seconds offset are stored under "TimeDay" and "TimeScends". A text
        // ending in " (not" marks rows where the button must be non-interactable. That suffix is
        // stripped before the label check.
        PlayerPrefs.SetInt("TimeDay", now.Day + day);
        PlayerPrefs.SetInt("TimeScends", (int)now.TimeOfDay.TotalSeconds + seconds);
        Play.Run("click Shop");
        Assert.Contains("text RewardedCoin/Label: " + text.Replace(" (not", ""), Play.Screen());
        Assert.Equal(text.EndsWith("(not"), Play.Screen().Contains("image RewardedCoin: RewardedCoin (1, 1, 1, 1) (not interactable)"));
    }

    [Theory]
    [InlineData(true, false, 2, 1, true)]
    [InlineData(true, false, 3, 1, false)]
    [InlineData(true, false, 0, 1, false)]
    [InlineData(true, false, 2, 0, false)]
    [InlineData(false, true, 2, 1, false)]
    [InlineData(true, true, 0, 1, true)]
    public void InstagramPopUpOpensOnEvenLevelsAfterStartWithRewardPending(bool show, bool forced, int level, int reward, bool open)
    {
        Begin();
        // Only the pop-up marked endGamePopup is checked.
        PopUp_Insta insta = Object.FindObjectsOfType<PopUp_Insta>().First(p => p.endGamePopup);
        GameScene.showInsta.runtimeValue = show;
        GameScene.playerLevel.runtimeValue = level;
        GameScene.rewardSkin.runtimeValue = reward;
        // Per the data, the pop-up opens at level 2 with show set and a pending reward, or
        // whenever the forced flag is set. It stays closed at levels 3 and 0, with no reward
        // pending, or when show is off without forcing.
        insta.CheckIfShouldOpen(forced);
        Assert.Equal(open, insta.thisPanel.activeSelf);
    }

    [Fact]
    public void InstagramButtonOpensPageAndGivesSpecialSkin()
    {
        Begin();
        Play.Run("click Shop", "click Skin2", "click InstaGo", "wait 1");
        // The button must open the page, close the panel, save rewardSkin as 0, and make skin 2
        // selectable on the next tap.
        Assert.Contains("Application.OpenURL: https://www.instagram.com/colorballs", Play.Log);
        Assert.DoesNotContain("image InstaPanel", Play.Screen());
        Assert.Contains("rewardSkin:0", PlayerPrefs.GetString("STO"));
        Play.Run("click Skin2");
        Assert.Equal(2, GameScene.playerSkinChoice.runtimeValue);
    }

    [Theory]
    [InlineData(false, "panels: Menu\n")]
    [InlineData(true, "panels: End\n")]
    public void ShopBackReturnsWhereItWasOpened(bool fromEnd, string panels)
    {
        Begin(null, "ints bossMode 1");
        if (fromEnd)
        {
            // Throws and waits until the End panel is up, so the shop is opened from there.
            Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 5");
        }
        Play.Run("click Shop", "click Back");
        Assert.Contains(panels, Play.Screen());
        // Going back must leave a saved "STO" entry whichever panel the shop was opened from.
        Assert.True(PlayerPrefs.HasKey("STO"));
    }

    [Theory]
    [InlineData("", "Shape0")]
    [InlineData("shape1:t|shape2:t", null)]
    public void ShapeListMarksNewestUnlockedUnlessLastIs(string save, string marked)
    {
        Begin(save);
        Play.Run("click Shapes");
        // Collects the shape rows carrying the NEW tag. An empty save marks only Shape0, and with
        // shapes 1 and 2 unlocked none is marked.
        string[] marks = Play.Screen().Split('\n').Where(line => line.EndsWith("/NewText: NEW")).ToArray();
        Assert.Equal(marked == null ? new string[0] : new[] { "text " + marked + "/NewText: NEW" }, marks);
    }

    [Fact]
    public void ShapeListStaysClosedWhileItsFlagIsOff()
    {
        Begin("shapeListBool:f");
        Assert.DoesNotContain("image Shapes", Play.Screen());
        // With the flag off, the Shapes button is gone, and opening the list directly returns 0
        // and leaves the menu up.
        Assert.Equal(0f, Object.FindObjectOfType<UI_ShapeList>().OpenSub());
        Assert.Contains("panels: Menu\n", Play.Screen());
    }
}

// Interface parts, pools and parsers.
public class GameUiRuleTests
{
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, -1)]
    public void PanelSlidesInThenOutToItsSide(bool inversedClose, int side)
    {
        Play.Start();
        UI_SubCanvas menu = Object.FindObjectsOfType<UI_SubCanvas>().First(p => p.canvasName == "Menu");
        menu.typeOfOpen = UI_SubCanvas.ClassicOpen.LeftRight;
        menu.inversedClose = inversedClose;
        Play.Run("wait 2");
        Assert.Equal(0f, menu.ParentRectTransform.anchoredPosition.x);
        Play.Run("click OKWelcome", "click Play");
        // Mid-slide, the sign of x must match the side: +1 normally and −1 with inversedClose. The
        // panel must not be interactable during the slide.
        Assert.Equal(side, System.Math.Sign(menu.ParentRectTransform.anchoredPosition.x));
        Assert.False(menu.SelfCanvasGroup.interactable);
        Play.Run("wait 2");
        // Once closed, the panel sits at −1080 with its canvas off in both rows, and interaction
        // is restored.
        Assert.Equal(-1080f, menu.ParentRectTransform.anchoredPosition.x);
        Assert.False(menu.parentCanvas.enabled);
        Assert.True(menu.SelfCanvasGroup.interactable);
    }

    [Theory]
    [InlineData(600, 1500, 190f, 200f)]
    [InlineData(1500, 600, 0f, 0f)]
    public void ShopListScrollsWithinItsLimits(int from, int to, float low, float high)
    {
        Begin();
        // Drags twice in the same direction. Pulling down from 600 to 1500 must stop between 190
        // and 200, and pushing up must stay at 0.
        Play.Run("click Shop", "drag 540 " + from + " 540 " + to, "drag 540 " + from + " 540 " + to);
        float y = Object.FindObjectOfType<UI_BallList>().skinListRect.anchoredPosition.y;
        Assert.InRange(y, low, high);
    }

    [Fact]
    public void PoolReusesParkedObject()
    {
        Play.Start();
        GameObject prefab = new GameObject("Crate");
        GameObject parked = Object.Instantiate(prefab);
        Manager_Storage.NewDestroy(parked);
        Assert.False(parked.activeSelf);
        // A parked copy is handed back and reactivated instead of being cloned. A second request
        // with nothing parked makes a new object that is neither the copy nor the prefab.
        Assert.Same(parked, Manager_Storage.NewInstantiate(prefab));
        Assert.True(parked.activeSelf);
        GameObject fresh = Manager_Storage.NewInstantiate(prefab);
        Assert.NotSame(parked, fresh);
        Assert.NotSame(prefab, fresh);
    }

    [Fact]
    public void AudioPoolStopsAtSixteenSources()
    {
        Play.Start();
        Holder_Audio holder = ScriptableObject.CreateInstance<Holder_Audio>();
        holder._soundToPlay = new AudioClip("Pop", 1f);
        for (int i = 0; i < 20; i++)
        {
            holder.PlayClip();
        }
        // Twenty plays must leave sixteen non-music sources, all still playing.
        Assert.Equal(16, Object.FindObjectsOfType<AudioSource>().Count(s => !s.name.EndsWith("_music")));
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.isPlaying));
        PlayerLoop.LoadScene("Game");
        // After a scene reload, a play must still find a source that plays this clip.
        holder.PlayClip();
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip == holder._soundToPlay && s.isPlaying);
    }

    [Fact]
    public void SettingsPopUpDeploysThenShrinks()
    {
        Begin();
        Play.Run("click Settings");
        // Right after the click the button shows but is not interactable. It becomes usable after
        // 0.3 s, and a second click hides it after another 0.3 s.
        Assert.Contains("image Sound: Sound (1, 1, 1, 1) (not interactable)", Play.Screen());
        Play.Run("wait 0.3");
        Assert.Contains("image Sound: Sound (1, 1, 1, 1)\n", Play.Screen());
        Play.Run("click Settings", "wait 0.3");
        Assert.DoesNotContain("image Sound", Play.Screen());
    }

    [Theory]
    [InlineData("nbball:7", 7)]
    [InlineData("a|nbball:7|b|nbball:9", 9)]
    [InlineData("nbball:x", 10)]
    [InlineData("nbball:7:8", 10)]
    [InlineData("balls:7", 10)]
    public void DifficultyStringSetsBallsPerLevel(string text, int balls)
    {
        Play.Start();
        // Sections are split by "|", and the last valid nbball wins. Text that is not a number,
        // has an extra field or uses another key leaves the count at 10.
        DifficultyHolder.ParseString(text);
        Assert.Equal(balls, PlayerClick.instance.numberOfBallsForPlayer);
    }

    [Theory]
    [InlineData("strings diffstring nbball:5", "Sphere")]
    [InlineData("ints meshList 2", "Pebble")]
    public void CohortNeedsFourDiffFieldsAndPicksMeshList(string setting, string mesh)
    {
        Begin(null, setting);
        // A diff string with one field is not applied, so the count stays at 10. Per the second
        // row, meshList 2 picks the Pebble mesh.
        Assert.Contains("balls 10 |", Play.Screen());
        Assert.Equal(mesh, Raycaster.instance.meshList[0].name);
    }

    [Fact]
    public void CohortBossModeReachesReturningPlayer()
    {
        Begin();
        // Shop then Back writes the save, so the second start below is a returning player.
        Play.Run("click Shop", "click Back");
        Play.Start("Game", Cohort("ints bossMode 2"), true);
        Play.Run("wait 1");
        Assert.Equal(2, GameScene.bossMode.runtimeValue);
    }

    [Theory]
    [InlineData("Level {0}", true, 4, "Level 5")]
    [InlineData("", false, 3, "3")]
    public void IntTextUsesFormatAndPlusOne(string format, bool plusOne, int value, string text)
    {
        Play.Start();
        GameObject go = new GameObject("Text");
        TMPro.TextMeshProUGUI label = go.AddComponent<TMPro.TextMeshProUGUI>();
        ConvertIntToText convert = go.AddComponent<ConvertIntToText>();
        convert.additionalText = format;
        // plusUn adds one before formatting: 4 becomes "Level 5". With an empty format and no
        // plus, 3 prints as "3".
        convert.plusUn = plusOne;
        convert.SetBall(value);
        Assert.Equal(text, label.text);
    }
}
