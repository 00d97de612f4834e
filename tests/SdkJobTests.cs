/*
 * Tests drive sample and game scenes through scripted input with Play.Start, Play.Run and
 * Play.Screen, then check the rendered screen text, the Play.Log output and static SDK state. Each
 * test starts a fresh session. Passing keepPrefs: true to a later Play.Start keeps stored
 * preferences, so those tests check what survives a restart. Each Run step takes effect before the
 * next one, so a test's order of clicks is part of the scenario.
 */
using DraneVan;
using Juicy;
using UnityEngine;
using Xunit;

public class SdkJobTests
{
    [Fact]
    public void PrivacyPopUpStoresConsentAcrossStarts()
    {
        // A fresh start without kept preferences is expected to show the welcome pop-up after a
        // short wait.
        Play.Start("JalvaTixSample");
        Play.Run("wait 0.1");
        Assert.Contains("text WelcomeText:", Play.Screen());

        // The ads toggle is flipped but the test leaves through Back, not OK, and the partner link
        // is expected to log an OpenURL call.
        Play.Run("click ManageDataSettings", "toggle AdsToggle", "click PartnerLink", "click BackDataSettings");
        Assert.Contains("Application.OpenURL: https://policies.google.com/privacy", Play.Log);
        Assert.Contains("text WelcomeText:", Play.Screen());

        // Reopening the settings shows the ads toggle still on, so leaving through Back is
        // expected to discard the earlier toggle.
        Play.Run("click ManageDataSettings");
        string settings = Play.Screen();
        Assert.Contains("toggle AdsToggle: on", settings);
        Assert.Contains("text PartnerLink/Text: https://policies.google.com/privacy", settings);

        // Only OK stores the choice. Afterwards no data settings text should remain on screen.
        Play.Run("toggle AdsToggle", "click OKDataSettings");
        Assert.DoesNotContain("DataSettingsText", Play.Screen());

        // The restart keeps preferences, so the stored consent should suppress the welcome pop-up
        // and leave ads off and analytics on.
        Play.Start("JalvaTixSample", keepPrefs: true);
        Play.Run("wait 0.1");
        Assert.DoesNotContain("WelcomeText", Play.Screen());
        Assert.False(JuicyPrivacyManager.AdsEnabled);
        Assert.True(JuicyPrivacyManager.AnalyticsEnabled);
    }

    [Fact]
    public void SampleButtonsReachTheSdk()
    {
        Play.Start("JalvaTixSample");
        // The rewarded opportunity is notified last, so the screen and log checks below reflect
        // the state after every button press.
        Play.Run("wait 0.1", "click OKWelcome", "click ShowBanner", "click HideBanner", "click NotifyInterstitialOpportunity", "click RestorePurchases", "click NotifyRewardedOpportunity");
        Assert.Contains("image ShowRewarded: ShowRewarded (1, 1, 1, 1) (not interactable)", Play.Screen());

        string log = Play.Log;
        Assert.Contains("AdsManagerBase : ShowBanner", log);
        Assert.Contains("AdsManagerBase : HideBanner", log);
        // One notification moves the interstitial counter to 1 of a period of 3.
        Assert.Contains("NotifyInterstitialOpportunity : opportunities = 1/3", log);
        Assert.Contains("OnRewardedCanBeCalled : canBeCalled = False", log);
        Assert.Contains("OnPurchasesRestored : products = 0", log);

        string screen = Play.Screen();
        Assert.DoesNotContain("WelcomeText", screen);
        Assert.Contains("image RestorePurchases:", screen);
        Assert.DoesNotContain("ShowMediationTestSuite", screen);
        Assert.Contains("text BestScore: Best Score = 0", screen);
        Assert.Contains("text VariantIDLabel: AB Test Variant ID = none", screen);
        Assert.Contains("gui: JalvaTix v0.1.7b4 debug / (use Ad Mob Test Placements = test placement)", screen);
        // Any rotation of the Cube shows that frames ran and the scene's own behaviours updated
        // during the run.
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Cube").transform.rotation);
    }

    [Fact]
    public void GameStartAndEndReachAnalytics()
    {
        // With no scene named, the default start scene runs, and the five-second wait comes before
        // the welcome pop-up is dismissed.
        Play.Start();
        // The first tap starts a level and the second, about three seconds later, ends it.
        Play.Run("wait 5", "click OKWelcome", "click Play", "tap 540 960", "wait 3", "tap 540 960", "wait 2");

        string log = Play.Log;
        Assert.Contains("SendEvent : eventName = privacy_show_welcome", log);
        Assert.Contains("GameStart : level = 1", log);
        // The duration is matched as 3 followed by either a dot or a comma, so the assertion holds
        // under any decimal separator culture.
        Assert.Matches(@"GameEnd : score = 600 \| success = True \| level = 1 \| gameDurationInSeconds 3[.,]\d+ \| gamesCount = 1", log);
    }

    [Fact]
    public void CohortFileSetsAdsAndGame()
    {
        string cohort = Play.CohortFile("""
            {"variantID":7,"strings":[{"name":"diffstring","value":"nbball:5|x|y|z"},{"name":"ABTestVariantName","value":"game"}],
             "ints":[{"name":"bossMode","value":2},{"name":"interstitialPeriod","value":1},{"name":"meshList","value":4}],
             "floats":[{"name":"delayBetweenInterstitial","value":0}],"bools":[{"name":"chestEnding","value":true}]}
            """);
        // The cohort file feeds strings, ints, floats and bools into the game scene and the ad
        // settings before play starts.
        Play.Start("Game", cohort);
        Play.Run("wait 5", "click OKWelcome", "click Play");

        Assert.Equal("Game", PlayerLoop.ActiveScene);
        // The "nbball:5" entry of diffstring is expected to show up on screen as the ball count.
        Assert.Contains("balls 5 |", Play.Screen());
        Assert.Equal(2, GameScene.bossMode.runtimeValue);
        Assert.True(GameScene.isChestEnding.runtimeValue);
        Assert.Equal(1, JalvaTix.Settings.AdsAdvancedSettings.interstitialPeriod);
        Assert.Equal(0f, JalvaTix.Settings.AdsAdvancedSettings.delayBetweenInterstitial);
        Assert.Contains("Number Of Vertex: 580", Play.Log);
    }
}
