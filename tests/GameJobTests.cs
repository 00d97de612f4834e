// One test per game job, played through the scene the start builds and its typed input.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GamePlay;

/// <summary>
/// Each test starts play through the static GamePlay helpers, drives it with typed host commands
/// (click, tap, drag, wait, key), then checks the rendered screen text, the log, the scene's
/// runtime values and the PlayerPrefs save.
/// </summary>
public class GameJobTests
{
    [Fact]
    public void StartBuildsFirstPartAndOpensMenu()
    {
        Play.Start();
        // The screen is captured one second in, while the loading image still shows; after a
        // further 3.5 seconds the 600-ball shape is built and LoadingScreen is gone, and with no
        // save yet LOADED is never logged.
        Play.Run("wait 1");
        string loading = Play.Screen();
        Play.Run("wait 3.5");
        Assert.Contains("Number Of Vertex: 600", Play.Log);
        Assert.DoesNotContain("LOADED", Play.Log);
        Assert.Contains("image LoadingScreen", loading);
        Assert.Contains("panels: Menu\n", loading);
        Assert.Contains("shape: 600 balls (Red 600)", loading);
        Assert.DoesNotContain("LoadingScreen", Play.Screen());
    }

    [Fact]
    public void PlayOpensGameAndReportsStart()
    {
        Begin();
        Play.Run("click Play");
        string screen = Play.Screen();
        Assert.Contains("panels: InGame\n", screen);
        Assert.Contains("text TutoText", screen);
        Assert.DoesNotContain("BossTutoText", screen);
        Assert.Contains("GameStart : level = 1", Play.Log);
        Assert.True(GameScene.playerCanPlay.runtimeValue);
    }

    [Fact]
    public void DragTurnsShapeWithoutThrowing()
    {
        Begin();
        // The drag from (300, 960) to (700, 1100) must turn ShapeParent away from identity without
        // throwing: the hand still holds 10 balls and no Raycast line is logged.
        Play.Run("click Play", "drag 300 960 700 1100", "wait 1");
        Assert.NotEqual(Quaternion.identity, GameScene.ShapeParent.rotation);
        Assert.Contains("balls 10 |", Play.Screen());
        Assert.DoesNotContain("Raycast :", Play.Log);
    }

    [Fact]
    public void ThrowFloodsRegionAndRecounts()
    {
        Begin("playerLevel:1");
        Play.Run("click Play", "wait 1");
        // Aim gives a tap command whose second and third words are the screen x and y, so the ball
        // under that point and the size of its region are known before the tap is played.
        string tap = Aim();
        string[] words = tap.Split(' ');
        UnitScript target = BallAt(float.Parse(words[1]), float.Parse(words[2]));
        int flooded = Region(target).Count;
        // The hand colour is read before the tap, so it is the colour of the ball actually thrown,
        // which the target must take on.
        int hand = PlayerClick.instance.colorOfThrowBall;
        Play.Run(tap, "wait 1.5");
        int[] counts = Counts();
        string screen = Play.Screen();
        Assert.Equal(hand, target.color);
        // The score after one throw must equal the region size counted beforehand, and the hand
        // drops from 10 to 9.
        Assert.Equal(flooded, GameScene.currentScore.runtimeValue);
        Assert.Contains("balls 9 |", screen);
        // The percent is the largest colour count over all balls, rounded to the nearest int: 450
        // of 600 balls gives 75%.
        Assert.Contains("text Percent: " + Mathf.RoundToInt(counts.Max() * 100f / Balls.Count) + "%", screen);
        Assert.Contains("image NextBall:", screen);
        Assert.Contains("NextBall0(Clone)", screen);
    }

    [Fact]
    public void PartsEndThenLevelEnds()
    {
        Begin();
        // Two centre taps, each followed by 1.5 seconds for the throw to land, win the first part
        // and show the victory text.
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 1.5");
        Assert.Contains("text VictoryText: 恭贺成功!", Play.Screen());
        Play.Run("wait 3");
        Assert.Contains("part 1/3", Play.Screen());
        // After 3 more seconds the level is on part 1 of 3, and the new shape has exactly two
        // colours in use.
        Assert.Equal(2, Counts().Count(count => count > 0));
        FinishPart();
        PlayToVictory();
        // The balls left and the score are read just before the last throw, so the bonus can be
        // checked: 3 balls left must show +3000 and raise the score by 3 * 1000.
        int left = GameScene.currentBallCounter.runtimeValue;
        int score = GameScene.currentScore.runtimeValue;
        Play.Run("tap 540 960", "wait 1.5");
        Assert.Contains("text BallBonusText: " + left + " 个球 /  +" + left + "000 得分!", Play.Screen());
        Play.Run("wait 3");
        string end = Play.Screen();
        Assert.Equal(score + left * 1000, GameScene.currentScore.runtimeValue);
        Assert.Contains("panels: End\n", end);
        Assert.Contains("level 2 |", end);
        Assert.Contains("coins 1 |", end);
        Assert.Contains("GameEnd :", Play.Log);
        Assert.Contains("SDK : Inters", Play.Log);
        // The End panel shows level 2 and 1 coin, and the STO save string must hold both values.
        Assert.Contains("playerLevel:1|playerCoin:1", PlayerPrefs.GetString("STO"));
        // Next loads the following level, whose shape has 580 vertices and whose first material is
        // Orange.
        Play.Run("click Next", "wait 4");
        Assert.Contains("Number Of Vertex: 580", Play.Log);
        Assert.Equal("Orange", Raycaster.instance.GetListOfMaterials()[0].name);
    }

    [Fact]
    public void BossLevelHasOnePartOfBossColours()
    {
        // With playerLevel:2 in the save, the level is a boss level: one part, the boss tutorial
        // and image, no level dots, and the four boss materials in this order.
        Begin("playerLevel:2");
        Play.Run("click Play", "wait 1");
        string screen = Play.Screen();
        Assert.Contains("text BossTutoText", screen);
        Assert.Contains("image BossImage", screen);
        Assert.DoesNotContain("LevelDot", screen);
        Assert.Contains("part 0/1", screen);
        Assert.Equal(new[] { "BossCrimson", "BossViolet", "BossTeal", "BossAmber" }, Raycaster.instance.GetListOfMaterials().Select(m => m.name));
    }

    [Fact]
    public void OutOfBallsThenRevive()
    {
        RunOutOfBalls();
        string over = Play.Screen();
        Assert.Contains("panels: GameOver\n", over);
        Assert.Contains("image Revive", over);
        Assert.Contains("image NoThanks", over);
        // Reviving from the GameOver panel returns to InGame with 3 balls in hand, Ball0 among
        // them.
        Play.Run("click Revive", "wait 3.5");
        string screen = Play.Screen();
        Assert.Contains("panels: InGame\n", screen);
        Assert.Contains("balls 3 |", screen);
        Assert.Contains("balls in hand: Ball0", screen);
    }

    [Fact]
    public void SkipAfterSecondPartEndsLevel()
    {
        Begin();
        Play.Run("click Play");
        FinishPart();
        FinishPart();
        // Skip shows only once two parts are finished; skipping, then one tap and 4 seconds, must
        // reach the End panel at level 2.
        Assert.Contains("image Skip", Play.Screen());
        Play.Run("click Skip", "wait 5", "tap 540 960", "wait 4");
        string screen = Play.Screen();
        Assert.Contains("panels: End\n", screen);
        Assert.Contains("level 2 |", screen);
    }

    [Fact]
    public void BuySkinWithCoinsThenSelectIt()
    {
        Begin("playerCoin:2");
        // Two coins in the save make the NewIcon show on the menu.
        Assert.Contains("image NewIcon", Play.Screen());
        // Three clicks on Skin1 must take both coins and leave skin 1 chosen, so after Back the
        // hand holds the Blue Ball1 and NextBall1 clones and the save records the choice.
        Play.Run("click Shop", "click Skin1", "click Skin1", "click Skin1", "click Back", "wait 0.5");
        string screen = Play.Screen();
        Assert.Contains("coins 0 |", screen);
        Assert.Contains("balls in hand: Ball1(Clone) Blue, NextBall1(Clone) Blue", screen);
        Assert.Contains("playerSkinChoice:1", PlayerPrefs.GetString("STO"));
    }

    [Fact]
    public void ShapeListMarksNewestUnlockedShape()
    {
        // The extra setting ints bossMode 1 lets two throws end the level; the unlock is logged
        // and must survive a restart that keeps PlayerPrefs.
        Begin(null, "ints bossMode 1");
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 5");
        Assert.Contains("LE UNLOCK SEMIVALIDE", Play.Log);
        Play.Start(keepPrefs: true);
        Play.Run("wait 5", "click Shapes");
        string screen = Play.Screen();
        Assert.Contains("panels: Shapes\n", screen);
        // After the restart shape 1 is marked NEW, shape 0 has no mark and shape 2 still shows as
        // locked.
        Assert.Contains("text Shape1/NewText: NEW", screen);
        Assert.DoesNotContain("Shape0/NewText", screen);
        Assert.Contains("text Shape2/Locked: ?", screen);
    }

    [Fact]
    public void SaveIsReadAtNextStart()
    {
        Begin();
        // A rewarded coin from the shop is saved, so the next start logs LOADED and shows 1 coin;
        // the day of the month is stored under TimeDay.
        Play.Run("click Shop", "click RewardedCoin", "wait 3.5");
        Play.Start(keepPrefs: true);
        Play.Run("wait 1");
        Assert.Contains("LOADED", Play.Log);
        Assert.Contains("coins 1 |", Play.Screen());
        Assert.Contains("skin1:0|", PlayerPrefs.GetString("STO"));
        Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("TimeDay", 0));
    }

    [Fact]
    public void SettingsSwitchSoundAndHaptic()
    {
        Begin();
        Play.Run("click Settings", "wait 0.5", "click Sound", "click Haptic");
        string screen = Play.Screen();
        // One click each on Sound and Haptic switches both icons to their off sprites and stops
        // the music.
        Assert.Contains("image SoundIcon: SoundIconOff", screen);
        Assert.Contains("image HapticIcon: HapticIconOff", screen);
        Assert.Contains("music off", screen);
        // Clicking Sound again and starting play turns the music back on, and after the tap the
        // pop-up must not be deployed.
        Play.Run("click Sound", "click Play", "tap 540 960", "wait 0.5");
        Assert.Contains("music on", Play.Screen());
        Assert.False(Object.FindObjectOfType<UI_Element_PopUp>().isDeploy);
    }

    [Fact]
    public void BackKeyQuits()
    {
        Begin();
        // The first four commands have missing or unreadable arguments, so the host logs four
        // "can't read" lines and goes on; only Escape is acted on, and it requests quit.
        Play.Run("tap", "drag 1 2", "wait x", "key Foo", "key Escape");
        // Splitting on the message gives one more piece than there are occurrences, so 5 pieces
        // means 4 lines.
        Assert.Equal(4, Play.Log.Split("host: can't read: ").Length - 1);
        Assert.Contains("Application.Quit", Play.Log);
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void LevelEndAsksForInterstitial()
    {
        // Setting interstitialPeriod to 1 and delayBetweenInterstitial to 0 makes the first level
        // end count as an interstitial opportunity; the log must report none available and then
        // one shown.
        Begin(null, "ints bossMode 1", "ints interstitialPeriod 1", "floats delayBetweenInterstitial 0");
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 5");
        Assert.Contains("NotifyInterstitialOpportunity : opportunities = 1/1", Play.Log);
        Assert.Contains("no interstitial available", Play.Log);
        Assert.Contains("SDK : Inters : interstitial shown", Play.Log);
    }

    [Fact]
    public void ChestEndingConvertsBallsToCoins()
    {
        // With chestEnding on, a win shows the chest text, and 3 seconds later all 600 balls are
        // counted into the chest, which must show +10 coins and bring the total to 11.
        Begin(null, "ints bossMode 1", "bools chestEnding true");
        Play.Run("click Play", "tap 540 960", "wait 1.5", "tap 540 960", "wait 1.5");
        Assert.Contains("text ChestText", Play.Screen());
        Play.Run("wait 3");
        string screen = Play.Screen();
        Assert.Equal(600, GameScene.chestBallCounter.runtimeValue);
        Assert.Contains("text ChestCoins: +10 coins", screen);
        Assert.Contains("coins 11 |", screen);
    }
}
