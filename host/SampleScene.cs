// The start's build of scene `JalvaTixSample`: the SDK sample's buttons and labels, a rotating object
// and the camera coloured by the cohort.
//
// Names a player types for `click`: ShowBanner, HideBanner, NotifyInterstitialOpportunity,
// NotifyRewardedOpportunity, ShowRewarded, RestorePurchases, ShowMediationTestSuite.
using JalvaTixSample;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class SampleScene
{
    public static void Build()
    {
        GameObject cameraObject = Make("Main Camera", null, new Vector3(0f, 0f, -10f));
        cameraObject.tag = "MainCamera";
        Add<Camera>(cameraObject);
        Add<CohortBackgroundColor>(cameraObject);

        Add<Rotate>(Make("Cube"));

        Transform canvas = MakeCanvas("Canvas", null).transform;
        Add<Button_ShowBanner>(MakeLegacyButton("ShowBanner", canvas, "Show banner", 0, 700).gameObject);
        Add<Button_HideBanner>(MakeLegacyButton("HideBanner", canvas, "Hide banner", 0, 550).gameObject);
        Add<Button_NotifyInterstitialOpportunity>(MakeLegacyButton("NotifyInterstitialOpportunity", canvas, "Interstitial opportunity", 0, 400).gameObject);
        Button showRewarded = MakeLegacyButton("ShowRewarded", canvas, "Show rewarded", 0, 100);
        Add<Button_ShowRewarded>(showRewarded.gameObject);
        Add<Button_NotifyRewardedOpportunity>(MakeLegacyButton("NotifyRewardedOpportunity", canvas, "Rewarded opportunity", 0, 250).gameObject).showRewardedButton = showRewarded;
        Add<Button_RestorePurchases>(MakeLegacyButton("RestorePurchases", canvas, "Restore purchases", 0, -50).gameObject);
        Add<Button_ShowMediationTestSuite>(MakeLegacyButton("ShowMediationTestSuite", canvas, "Mediation test suite", 0, -200).gameObject);

        Text bestScore = MakeLegacyText("BestScore", canvas, "", 0, -400);
        Add<Button_BestScore>(bestScore.gameObject).textComponent = bestScore;
        Add<VariantIDLabel>(MakeLegacyText("VariantIDLabel", canvas, "AB Test Variant ID = none", 0, -550).gameObject);
    }
}
