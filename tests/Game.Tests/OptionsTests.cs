/*
 * The options panel of main and its Google Play Games panel are checked here. PlayMain boots
 * intro0 twice and runs an optional action between the boots, so the later run starts from values
 * that action saved, and it must end in main. OpenOptions then opens ui_options through
 * MenuControl. Each test sends handler names to ui_options or DHGamecenter and checks PlayerPrefs,
 * SaveLoadData, DeadHunter statics, the scene, and what PlayGameServices recorded as scores,
 * achievements and log lines.
 */
using System;
using UnityEngine;
using Xunit;

// The options panel (options on ui_options) and the Google Play Games panel (DHGamecenter) of main,
// from the saved data of a later run.
public class OptionsTests : PlayerTest
{
    /// <summary>A first run, then a later one that reaches main; before it, saved values as a device would have them.</summary>
    void PlayMain(Action before = null)
    {
        Play("intro0", 45);
        // The action runs between the two boots, so it writes what a device would hold before the
        // later run reads it.
        before?.Invoke();
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    static void Send(string target, string method)
    {
        GameObject.Find(target).SendMessage(method);
        Engine.Frames(1);
    }

    static Transform Options => GameObject.Find("ui_options").transform;
    static string Text(Transform parent, string name) => parent.Find(name).GetComponent<tk2dTextMesh>().text;

    void OpenOptions()
    {
        Send("MenuControl", "open_options");
        Assert.True(Options.gameObject.activeSelf);
    }

    [Fact]
    public void KeptServerSettingsApplyButCannotOpenTheDeveloperPanel()
    {
        // serverdata.txt sets two keys. heart_every_minutes=4 is applied, while
        // MODE_DEVELOPER=true must not bring up the developer panel.
        PlayMain(() => System.IO.File.WriteAllText(System.IO.Path.Combine(persistent, "serverdata.txt"), "MODE_DEVELOPER=true\nheart_every_minutes=4\n"));
        OpenOptions();
        Assert.Equal(4, DeadHunter.heart_every_minutes);
        Assert.Null(GameObject.Find("ui_developerUI(Clone)"));
    }

    [Fact]
    public void InvertingTheAxesIsSavedAndReadOnTheNextLoadOfMain()
    {
        PlayMain();
        OpenOptions();
        Assert.Equal("INVERT AXES", Text(Options, "invertirtext"));
        Send("ui_options", "invert_eje");
        // The axis is saved as -1 and the button's text switches to RESTORE AXES.
        Assert.Equal(-1, PlayerPrefs.GetInt("axis", 0));
        Assert.Equal("RESTORE AXES", Text(Options, "invertirtext"));
        // The static is reset to 1, so the next load of main can only get -1 back from the saved
        // axis pref.
        DeadHunter.ejes = 1;
        Play("intro0", 45);
        Assert.Equal(-1, DeadHunter.ejes);
    }

    [Fact]
    public void SensitivityIsSavedWithItsBarsAndStopsAtTheTopBar()
    {
        PlayMain();
        OpenOptions();
        Send("ui_options", "aumenta_sensibilidad");
        // One press saves 1.5 and lights bars up to child 5 but not child 6.
        Assert.Equal(1.5f, SaveLoadData.loadFloat("move_sensibilidad", 0f));
        Transform bars = Options.Find("sensibilidad_container");
        Assert.True(bars.GetChild(5).GetComponent<Renderer>().enabled);
        Assert.False(bars.GetChild(6).GetComponent<Renderer>().enabled);
        // Ten more presses stop at 2.5 with the last bar, child 9, lit, so extra presses past the
        // top change nothing.
        for (int i = 0; i < 10; i++) Send("ui_options", "aumenta_sensibilidad");
        Assert.Equal(2.5f, SaveLoadData.loadFloat("move_sensibilidad", 0f));
        Assert.True(bars.GetChild(9).GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void SpanishAppliedReloadsMainWithSpanishTexts()
    {
        PlayMain();
        OpenOptions();
        // From English, minus shows русский and two presses of plus show ESPAÑOL, so the list has
        // русский just before English and ESPAÑOL just after it.
        Send("ui_options", "select_language_minus");
        Assert.Equal("русский", Text(Options, "btn_language_text"));
        Send("ui_options", "select_language_plus");
        Send("ui_options", "select_language_plus");
        Assert.Equal("ESPAÑOL", Text(Options, "btn_language_text"));
        Assert.True(Options.Find("btn_apply_language").gameObject.activeSelf);
        // Applying saves "es" and reloads main. That is why main's texts come out in Spanish and
        // ui_options is gone.
        Send("ui_options", "change_language");
        Assert.Equal("main", Scene);
        Assert.Equal("es", PlayerPrefs.GetString("language"));
        Assert.Equal("CAPACIDAD", GameObject.Find("texto_to_change").GetComponent<tk2dTextMesh>().text);
        Assert.Null(GameObject.Find("ui_options"));
    }

    [Fact]
    public void ResetValuesEndsInAFirstRunAgain()
    {
        PlayMain();
        OpenOptions();
        Send("ui_options", "invert_eje");
        // reset_values deletes the saved prefs, such as axis, and boots intro0. 45 frames later
        // the first run's tutorial room starts with tutorial_status 1 and 500 money.
        Send("ui_options", "reset_values");
        Assert.Equal("intro0", Scene);
        Assert.False(PlayerPrefs.HasKey("axis"));
        Engine.Frames(45);
        Assert.Equal("room", Scene);
        Assert.Equal(1, SaveLoadData.loadInt("tutorial_status", 0));
        Assert.Equal(500, SaveLoadData.loadInt("money", 0));
    }

    [Fact]
    public void TheOtherOptionsSaveTheirValueOrReloadMain()
    {
        PlayMain();
        OpenOptions();
        Send("ui_options", "aditional_cam_mas");
        // The 3 compares the float to three decimal places.
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("cam_aditional", 0f), 3);
        // The first press of extreme mode saves 2 and removes tutorial_status. The second press
        // removes the mode_extreme key again.
        Send("ui_options", "activarModeExtreme");
        Assert.Equal(2, SaveLoadData.loadInt("mode_extreme", 0));
        Assert.False(SaveLoadData.exist("tutorial_status"));
        Send("ui_options", "activarModeExtreme");
        Assert.False(SaveLoadData.exist("mode_extreme"));
        bool effects = DeadHunter.show_SpecialEffectsFX;
        // effects_off flips the flag and reloads main, so the panel has to be opened again.
        Send("ui_options", "effects_off");
        Assert.NotEqual(effects, DeadHunter.show_SpecialEffectsFX);
        Assert.Null(GameObject.Find("ui_options"));
        OpenOptions();
        Send("ui_options", "show_credits");
        Assert.Equal("room", Scene);
        Assert.True(DeadHunter.MODE_TRAILER);
    }

    // A player who has declined the sign-in (goopleplay_NOconnect = 1) and has 512 kills.
    void PlayMainSignedOut() => PlayMain(() =>
    {
        // goopleplay_NOconnect set to 1 keeps main from signing in on its own, as the later test
        // without it shows.
        PlayerPrefs.SetInt("goopleplay_NOconnect", 1);
        SaveLoadData.saveInt("zombies_killed", 512);
    });

    [Fact]
    public void ConnectGooglePaysTheBonusOnceAndTheNextMainReportsTheKills()
    {
        PlayMainSignedOut();
        Engine.Frames(5);
        Assert.False(PlayGameServices.isSignedIn());
        Assert.NotNull(GameObject.Find("login_googleplay_obj"));
        int spankys = SaveLoadData.loadInt("spankys", 0);
        Send("DHGamecenter", "ConnectGoogle");
        // The first connect pays 3 spankys. The second press pays nothing more.
        Assert.Equal(spankys + 3, SaveLoadData.loadInt("spankys", 0));
        Assert.Equal("Player", GameObject.Find("name_text").GetComponent<tk2dTextMesh>().text);
        Assert.Null(GameObject.Find("login_googleplay_obj"));
        Send("DHGamecenter", "ConnectGoogle");
        Assert.Equal(spankys + 3, SaveLoadData.loadInt("spankys", 0));
        // No score is sent at connect. It goes out on the next load of main, here reached through
        // the shop and its back button.
        Assert.Empty(PlayGameServices.scores);
        Send("MenuControl", "load_shop_scene");
        Send("WeaponShopControl", "atras");
        Engine.Frames(5);
        Assert.Equal("main", Scene);
        Assert.Equal(512, PlayGameServices.scores["com.peltara.zhunter.leaderboard.totalzombies"]);
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_5" }, PlayGameServices.achievements);
    }

    [Fact]
    public void SignedInTheButtonsOpenTheScreensSignedOutTheySignIn()
    {
        PlayMainSignedOut();
        // Signed out, the first press only signs in and opens no leaderboard screen. Once signed
        // in, each button logs its screen.
        Send("DHGamecenter", "goLeaderboard");
        Assert.True(PlayGameServices.isSignedIn());
        Assert.DoesNotContain("leaderboards screen", log.ToString());
        Send("DHGamecenter", "goLeaderboard");
        Send("DHGamecenter", "goAchievement");
        Assert.Contains("[PlayGames] leaderboards screen", log.ToString());
        Assert.Contains("[PlayGames] achievements screen", log.ToString());
    }

    [Fact]
    public void ALaterRunSignsInSilentlyAndScoresAboveTheCapGoAsZero()
    {
        // Kills one above max_zombies_killed are reported to the leaderboard as 0. With no decline
        // saved, the run signs in on its own and saves goldforgg as 1.
        PlayMain(() => SaveLoadData.saveInt("zombies_killed", DeadHunter.max_zombies_killed + 1));
        Engine.Frames(5);
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal(1, PlayerPrefs.GetInt("goldforgg", 0));
        Send("MenuControl", "load_shop_scene");
        Send("WeaponShopControl", "atras");
        Engine.Frames(5);
        Assert.Equal(0, PlayGameServices.scores["com.peltara.zhunter.leaderboard.totalzombies"]);
    }
}
