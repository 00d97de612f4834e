/*
 * Covers the save manager and the cohort settings. MakeSave builds three variables inside a
 * manager named "PI" plus an empty manager "M". It keeps the variables in fields so that
 * assertions can read them after Load. As the first test asserts, Save writes one "STO" string:
 * managers joined by "[", each as name, ">" and "name:value" entries joined by "|", with bools
 * stored as t/f. The cohort tests check, in turn, typed ad settings and the listener, lookup
 * before and after Initialize, and the defaults with warnings for unknown names.
 */
using System;
using System.Reflection;
using DraneVan;
using Juicy;
using UnityEngine;
using Xunit;

public class SaveAndCohortTests
{
    Variable_Int coins;
    Variable_Bool sound;
    Variable_String nick;

    Manager_Savable MakeSave(int coinValue, bool soundValue, string nickValue)
    {
        // Each call makes new instances and overwrites the fields, so the assertions read the
        // variables of the latest call.
        coins = ScriptableObject.CreateInstance<Variable_Int>();
        coins.variableName = "coins";
        coins.runtimeValue = coinValue;
        sound = ScriptableObject.CreateInstance<Variable_Bool>();
        sound.variableName = "sound";
        sound.runtimeValue = soundValue;
        nick = ScriptableObject.CreateInstance<Variable_String>();
        nick.variableName = "nick";
        nick.runtimeValue = nickValue;
        Manager_PlayerInfo info = ScriptableObject.CreateInstance<Manager_PlayerInfo>();
        info.managerName = "PI";
        info.varToSave = new Variables_Behaviour[] { coins, sound, nick };
        Manager_Behaviour other = ScriptableObject.CreateInstance<Manager_Behaviour>();
        other.managerName = "M";
        Manager_Savable savable = ScriptableObject.CreateInstance<Manager_Savable>();
        savable.listOfSavedManagers = new[] { info, other };
        return savable;
    }

    [Fact]
    public void SaveWritesStoAndTheNextStartReadsItBack()
    {
        Play.Start("JalvaTixSample");
        MakeSave(12, true, "ann {at 12:30}").Save();
        // A nick containing spaces, braces and a colon is written as is and must survive the round
        // trip.
        Assert.Equal("PI>coins:12|sound:t|nick:ann {at 12:30}[M>", PlayerPrefs.GetString("STO"));

        // The second start keeps the prefs file. Load must therefore restore the values into fresh
        // variables and log LOADED.
        Play.Start("JalvaTixSample", keepPrefs: true);
        MakeSave(0, false, "").Load();
        Assert.Equal(12, coins.runtimeValue);
        Assert.True(sound.runtimeValue);
        Assert.Equal("ann {at 12:30}", nick.runtimeValue);
        Assert.Contains("LOADED", Play.Log);
    }

    /// <summary>
    /// With no saved string, nothing is restored and nothing is logged. Entries in another order
    /// and an unknown manager "Old" still load. An unknown "level" entry and an unreadable "abc"
    /// leave the values at their starting ones, yet LOADED is still logged.
    /// </summary>
    [Theory]
    [InlineData(null, 1, true, "x", false)]
    [InlineData("PI>nick:bo|coins:7|sound:f[Old>coins:5", 7, false, "bo", true)]
    [InlineData("PI>level:3|coins:abc", 1, true, "x", true)]
    public void LoadSkipsUnknownAndUnreadableEntries(string sto, int coinValue, bool soundValue, string nickValue, bool loaded)
    {
        Play.Start("JalvaTixSample");
        if (sto != null)
        {
            PlayerPrefs.SetString("STO", sto);
        }
        MakeSave(1, true, "x").Load();

        Assert.Equal(coinValue, coins.runtimeValue);
        Assert.Equal(soundValue, sound.runtimeValue);
        Assert.Equal(nickValue, nick.runtimeValue);
        Assert.Equal(loaded, Play.Log.Contains("LOADED"));
    }

    static readonly string[] FloatKeys = { "delayBetweenInterstitial", "launchInterstitialDelay", "interstitialAtLaunchTimeOut",
        "launchInterstitialMaxAdditionalDelayDueToRemoteSettingsFetch", "resumeInterstitialDelay", "interstitialOnResumeTimeOut", "resumeInterstitialMinDelay" };
    static readonly string[] BoolKeys = { "interstitialAtLaunch", "interstitialOnResume" };

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CohortSetsOnlyTheAdSettingsOfTheExpectedType(bool rightType)
    {
        // In the wrong-type row, every key is supplied with the other type. All ad settings must
        // then equal a new AdsAdvancedSettings.
        Play.Start("JalvaTixSample");
        Play.Run("wait 0.1");
        Cohort cohort = new Cohort();
        foreach (string key in FloatKeys)
        {
            if (rightType)
            {
                cohort.floats.Add(new CohortSetting_Float(key, 7.5f));
            }
            else
            {
                cohort.ints.Add(new CohortSetting_Int(key, 7));
            }
        }
        foreach (string key in BoolKeys)
        {
            if (rightType)
            {
                cohort.bools.Add(new CohortSetting_Bool(key, true));
            }
            else
            {
                cohort.ints.Add(new CohortSetting_Int(key, 1));
            }
        }
        if (rightType)
        {
            cohort.ints.Add(new CohortSetting_Int("interstitialPeriod", 7));
        }
        else
        {
            cohort.floats.Add(new CohortSetting_Float("interstitialPeriod", 7f));
        }
        cohort.Initialize();
        int periodSeenByListener = 0;
        // The listener records the period when the event fires. Matching it against the expected
        // value shows that the settings were applied before onCohortSet ran.
        JuicyABTestManager.onCohortSet += c => periodSeenByListener = JalvaTix.Settings.AdsAdvancedSettings.interstitialPeriod;
        JuicyABTestManager.Instance.SetCohort(cohort);

        AdsAdvancedSettings expected = new AdsAdvancedSettings();
        if (rightType)
        {
            expected.interstitialPeriod = 7;
            foreach (string key in FloatKeys)
            {
                typeof(AdsAdvancedSettings).GetField(key).SetValue(expected, 7.5f);
            }
            foreach (string key in BoolKeys)
            {
                typeof(AdsAdvancedSettings).GetField(key).SetValue(expected, true);
            }
        }
        // Compares every public field through reflection, so fields the cohort must not touch are
        // checked as well.
        foreach (FieldInfo field in typeof(AdsAdvancedSettings).GetFields())
        {
            Assert.Equal(field.GetValue(expected), field.GetValue(JalvaTix.Settings.AdsAdvancedSettings));
        }
        Assert.Equal(expected.interstitialPeriod, periodSeenByListener);
    }

    [Fact]
    public void CohortLooksUpByNameOnlyAfterInitialize()
    {
        Cohort cohort = new Cohort();
        cohort.strings.Add(new CohortSetting_String("x", "s"));
        cohort.ints.Add(new CohortSetting_Int("x", 4));
        cohort.floats.Add(new CohortSetting_Float("x", 2.5f));
        cohort.bools.Add(new CohortSetting_Bool("x", true));
        cohort.colors.Add(new CohortSetting_Color { name = "x", value = Color.red });
        // The lookup fails before Initialize even though "x" is present. After it, the same name
        // resolves separately for each kind. A second Initialize must throw ArgumentException.
        Assert.False(cohort.TryGetInt("x", out _));

        cohort.Initialize();
        Assert.Equal("s", cohort.GetString("x"));
        Assert.Equal(4, cohort.GetInt("x"));
        Assert.Equal(2.5f, cohort.GetFloat("x"));
        Assert.True(cohort.GetBool("x"));
        Assert.Equal(Color.red, cohort.GetColor("x"));
        Assert.Throws<ArgumentException>(() => cohort.Initialize());
    }

    [Fact]
    public void CohortGivesDefaultsAndWarnsForAMissingName()
    {
        Play.Start("JalvaTixSample");
        Cohort cohort = new Cohort();
        cohort.Initialize();

        // An unknown name yields "", 0, 0, false and white. Each of the five getters logs its own
        // warning.
        Assert.Equal("", cohort.GetString("y"));
        Assert.Equal(0, cohort.GetInt("y"));
        Assert.Equal(0f, cohort.GetFloat("y"));
        Assert.False(cohort.GetBool("y"));
        Assert.Equal(Color.white, cohort.GetColor("y"));
        foreach (string kind in new[] { "String", "Int", "Float", "Bool", "Color" })
        {
            Assert.Contains("Warning: Cohort : Get" + kind + " : name = y not found", Play.Log);
        }
    }
}
