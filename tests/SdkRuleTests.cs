/*
 * Theory-driven tests pin down SDK rules by changing JalvaTix settings or cohort data after
 * Play.Start and then reading Play.Log, Play.Screen and the active scene. The rules covered are
 * ad-network ID selection, interstitial pacing, stored score and game count, analytics consent,
 * and cohort-driven scene choice. Settings are written right after Play.Start and before the first
 * wait, so they are in place before the sample reacts to later clicks.
 */
using System.Collections.Generic;
using DraneVan;
using Juicy;
using UnityEngine;
using Xunit;

public class SdkRuleTests
{
    const string TestAppID = "ca-app-pub-3940256099942544~3347511713";

    /// <summary>
    /// Test placements are used only when enabled and the named placement exists. An unknown name
    /// falls back to the main app ID and logs a warning, and disabling test placements ignores the
    /// name.
    /// </summary>
    [Theory]
    [InlineData(true, "test placement", TestAppID, false)]
    [InlineData(true, "other placement", "android-app", true)]
    [InlineData(false, "test placement", "android-app", false)]
    public void AdMobIDsComeFromTheNamedTestPlacementOrTheMainOne(bool useTest, string placement, string appID, bool warned)
    {
        Play.Start("JalvaTixSample");
        // Enabling the mediation test suite makes its button appear, which the default sample
        // screen lacks.
        JalvaTix.Settings.useAdMobTestPlacements = useTest;
        JalvaTix.Settings.nameOfTestPlacementToUse = placement;
        JalvaTix.Settings.useMediationTestSuite = true;
        Play.Run("wait 0.1", "click OKWelcome", "click ShowMediationTestSuite");

        Assert.Contains("AdMobManager : Initialize : adMobAppId = " + appID, Play.Log);
        Assert.Contains("AdMobManager : ShowMediationTestSuite : adMobAppId = " + appID, Play.Log);
        Assert.Equal(warned, Play.Log.Contains("no test placement named " + placement));
    }

    /// <summary>
    /// Row 1 makes 2 notifications against a period of 3 and stays short. Row 2 reaches 3 of 3. Row
    /// 3 reaches 1 of 1 but waits 0 seconds against a 30-second delay, so no interstitial attempt
    /// is expected. Row 4 waits 31 seconds and is expected to get one.
    /// </summary>
    [Theory]
    [InlineData(3, 0f, 0, 2, false)]
    [InlineData(3, 0f, 0, 3, true)]
    [InlineData(1, 30f, 0, 1, false)]
    [InlineData(1, 30f, 31, 1, true)]
    public void InterstitialWaitsForPeriodAndDelay(int period, float delay, int waitSeconds, int opportunities, bool reached)
    {
        Play.Start("JalvaTixSample");
        JalvaTix.Settings.AdsAdvancedSettings.interstitialPeriod = period;
        JalvaTix.Settings.AdsAdvancedSettings.delayBetweenInterstitial = delay;
        Play.Run("wait 0.1", "click OKWelcome", "wait " + waitSeconds);
        for (int i = 0; i < opportunities; i++)
        {
            Play.Run("click NotifyInterstitialOpportunity");
        }

        Assert.Contains("opportunities = " + opportunities + "/" + period, Play.Log);
        // The "no interstitial available" line serves as the sign that an interstitial was
        // attempted.
        Assert.Equal(reached, Play.Log.Contains("NotifyInterstitialOpportunity : no interstitial available"));
    }

    [Fact]
    public void BestScoreAndGameCountLastAcrossStarts()
    {
        Play.Start("JalvaTixSample");
        Play.Run("wait 0.1", "click OKWelcome");
        // Scores 50 then 20 leave 50 as the best and 2 as the game count.
        JalvaTix.NotifyGameEnd(50, true, 1);
        JalvaTix.NotifyGameEnd(20, false, 2);

        Play.Start("JalvaTixSample", keepPrefs: true);
        Play.Run("wait 0.1");
        Assert.Contains("text BestScore: Best Score = 50", Play.Screen());
        // After the restart a third game logs gamesCount = 3 and a lower score keeps the best at
        // 50, so both values were restored from stored preferences.
        JalvaTix.NotifyGameEnd(10, true, 3);
        Assert.Contains("gamesCount = 3", Play.Log);
        Assert.Equal(50, JalvaTix.BestScore);
    }

    [Theory]
    [InlineData("AdsToggle", true)]
    [InlineData("AnalyticsToggle", false)]
    public void AnalyticsReachTheManagerOnlyWithAnalyticsConsent(string toggle, bool reached)
    {
        Play.Start("JalvaTixSample");
        Play.Run("wait 0.1", "click ManageDataSettings", "toggle " + toggle, "click OKDataSettings");
        JalvaTix.TrackEvent("level_up");
        JalvaTix.NotifyGameStart(2);
        JalvaTix.NotifyGameEnd(40, true, 2);

        Assert.Equal(reached, Play.Log.Contains("SendEvent : eventName = level_up"));
        Assert.Equal(reached, Play.Log.Contains("GameStart : level = 2"));
        Assert.Equal(reached, Play.Log.Contains("GameEnd : score = 40"));
        // The best score is expected to update from NotifyGameEnd whichever consent was withdrawn.
        Assert.Equal(40, JalvaTix.BestScore);
    }

    [Fact]
    public void CohortSetBeforeASceneWokeReachesItsBehaviours()
    {
        string cohort = Play.CohortFile("""
            {"variantID":9,"strings":[{"name":"ABTestVariantName","value":"sample"}],
             "colors":[{"name":"Background","value":{"r":0.2,"g":0.4,"b":0.8,"a":1}}]}
            """);
        // The game scene is requested, but the cohort's variant name is expected to redirect the
        // run to the sample scene.
        Play.Start("Game", cohort);
        Play.Run("wait 0.1");

        Assert.Equal("JalvaTixSample", PlayerLoop.ActiveScene);
        Assert.Contains("text VariantIDLabel: AB Test Variant ID = 9", Play.Screen());
        // The variant ID and background colour reach behaviours in the scene that loads after the
        // cohort was set.
        Assert.Contains("camera background: (0.2, 0.4, 0.8, 1)", Play.Screen());
    }

    [Theory]
    [InlineData(false, "a", "Game")]
    [InlineData(false, "c", "JalvaTixSample")]
    [InlineData(true, "a", "JalvaTixSample")]
    [InlineData(true, "c", "Game")]
    [InlineData(false, null, "Game")]
    public void CohortLoadSceneByStringIncludesOrExcludesTheVariant(bool exclude, string variant, string scene)
    {
        Play.Start("JalvaTixSample");
        Play.Run("wait 0.1", "click OKWelcome");
        // The loader is configured after the sample scene has started and before a cohort exists,
        // so only the later SetCohort call can trigger it.
        CohortLoadScene_ByString loader = new GameObject("Loader").AddComponent<CohortLoadScene_ByString>();
        loader.sceneName = "Game";
        loader.parameterValues = new List<string> { "a", "b", "" };
        loader.exclude = exclude;

        Cohort cohort = new Cohort();
        if (variant != null)
        {
            cohort.strings.Add(new CohortSetting_String("ABTestVariantName", variant));
        }
        // The cohort is initialised before it is handed to the manager, and the wait that follows
        // gives the loader a frame to switch scenes.
        cohort.Initialize();
        JuicyABTestManager.Instance.SetCohort(cohort);
        Play.Run("wait 0.1");

        Assert.Equal(scene, PlayerLoop.ActiveScene);
    }
}
