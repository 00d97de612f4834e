// The start's build of the SDK objects both scenes hold: the A/B test manager with its remote-config
// stand-in, the ads and analytics managers, the privacy manager with its pop-up, the debug label and
// the channel SDK stand-in. Built in the first scene load only; they survive later loads.
using System.Collections.Generic;
using DraneVan;
using Juicy;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class SdkObjects
{
    public static bool built;

    public static void BuildOnce()
    {
        if (built)
        {
            return;
        }
        built = true;

        JalvaTixSettings settings = Asset<JalvaTixSettings>("JalvaTixSettings");
        settings.adMobPlacementSettings = new AdMobPlacementSettings(
            new AdMobIDs("ios-app", "ios-banner", "ios-interstitial", "ios-rewarded"),
            new AdMobIDs("android-app", "android-banner", "android-interstitial", "android-rewarded"));
        AdMobIDs testIDs = new AdMobIDs("ca-app-pub-3940256099942544~3347511713", "ca-app-pub-3940256099942544/6300978111", "ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/5224354917");
        settings.adMobTestPlacements = new List<AdMobTestPlacement> { new AdMobTestPlacement("test placement", new AdMobPlacementSettings(testIDs, testIDs)) };
        settings.useAdMobTestPlacements = true;
        settings.nameOfTestPlacementToUse = "test placement";
        settings.adsAdvancedSettings = new AdsAdvancedSettings();
        JalvaTix.Settings = settings;

        GameObject jalvaTix = Make("JalvaTix");
        JuicyABTestManager abTestManager = Add<JuicyABTestManager>(jalvaTix);
        SetField(abTestManager, "subManager", Add<FileABTestManager>(jalvaTix));
        Add<AdMobManager>(jalvaTix);
        Add<ConsoleAnalyticsManager>(jalvaTix);
        Add<JalvaTixDebug>(jalvaTix);
        Object.DontDestroyOnLoad(jalvaTix);

        GameObject sdk = Make("SDK");
        Add<SDK>(sdk);
        Object.DontDestroyOnLoad(sdk);

        GameObject privacy = Make("JuicyPrivacyManager");
        JuicyPrivacyManager privacyManager = Add<JuicyPrivacyManager>(privacy);
        PrivacySettingsPopUp popUp = Add<PrivacySettingsPopUp>(MakeCanvas("PrivacySettingsPopUp", privacy.transform).gameObject);
        PrivacySettingsPopUp_ScreenController screens = Add<PrivacySettingsPopUp_ScreenController>(Make("ScreenController", popUp.transform));
        SetField(popUp, "screenController", screens);

        RectTransform welcome = MakeUI("WelcomeScreen", popUp.transform, 0, 0, 900, 1200);
        MakeLegacyText("WelcomeText", welcome, "We use your data to show ads and improve the game.", 0, 300, 800, 200);
        Add<Button_OK_WelcomeScreen>(MakeLegacyButton("OKWelcome", welcome, "OK", 0, -200).gameObject);
        Add<Button_ManageDataSettings_WelcomeScreen>(MakeLegacyButton("ManageDataSettings", welcome, "Manage data settings", 0, -400).gameObject);

        RectTransform dataSettings = MakeUI("DataSettingsScreen", popUp.transform, 0, 0, 900, 1200);
        MakeLegacyText("DataSettingsText", dataSettings, "Data settings", 0, 450);
        Toggle_Ads adsToggle = Add<Toggle_Ads>(MakeToggle("AdsToggle", dataSettings, "Personalised ads", 0, 250));
        Toggle_Analytics analyticsToggle = Add<Toggle_Analytics>(MakeToggle("AnalyticsToggle", dataSettings, "Analytics", 0, 100));
        Button partnerLink = MakeLegacyButton("PartnerLink", dataSettings, "", 0, -100);
        Button_PartnerPrivacyPolicyLink link = Add<Button_PartnerPrivacyPolicyLink>(partnerLink.gameObject);
        link.url = "https://policies.google.com/privacy";
        link.textComponent = partnerLink.GetComponentInChildren<Text>();
        Add<Button_OK_DataSettingsScreen>(MakeLegacyButton("OKDataSettings", dataSettings, "OK", 0, -300).gameObject);
        Add<Button_Back_DataSettingsScreen>(MakeLegacyButton("BackDataSettings", dataSettings, "Back", 0, -450).gameObject);
        dataSettings.gameObject.SetActive(false);

        SetField(screens, "welcomeScreen", welcome.gameObject);
        SetField(screens, "dataSettingsScreen", dataSettings.gameObject);
        SetField(privacyManager, "popUp", popUp);
        SetField(privacyManager, "adsToggle", adsToggle);
        SetField(privacyManager, "analyticsToggle", analyticsToggle);
        Object.DontDestroyOnLoad(privacy);
    }

    static GameObject MakeToggle(string name, Transform parent, string label, float x, float y)
    {
        Image box = MakeImage(name, parent, new Sprite("Checkbox"), x, y, 600, 100);
        Add<Toggle>(box.gameObject);
        MakeLegacyText("Label", box.transform, label, 0, 0, 600, 100);
        return box.gameObject;
    }
}
