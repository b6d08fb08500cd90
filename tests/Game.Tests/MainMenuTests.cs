/*
 * Reaches main through two runs, then drives the menu by sending MenuControl methods, pressing
 * Escape, faking gestures and pausing the engine. It checks the shown texts, scene changes, the
 * options panel, the exit dialog, the avatar's turn, and what going to the background logs and
 * saves.
 */
using UnityEngine;
using Xunit;

// The main menu as a later run reaches it: a first run (the tutorial mission), then a second one.
public class MainMenuTests : PlayerTest
{
    /// <summary>
    /// The value is saved between the two runs. PlayMain(2) gives the state after the tutorial
    /// mission, in which main shows its tutorial.
    /// </summary>
    void PlayMain(int lastMissionUnlocked = 1)
    {
        Play("intro0", 45);
        SaveLoadData.saveInt("last_mission_number_unblocked", lastMissionUnlocked);
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<tk2dTextMesh>().text;

    static void Send(string method)
    {
        GameObject.Find("MenuControl").SendMessage(method);
        Engine.Frames(1);
    }

    /// <summary>
    /// Looks up the name of the weapon id saved in the slot; a missing slot reads as -1.
    /// </summary>
    static string WeaponName(string slot) => WeaponsManager.arma_name[SaveLoadData.loadInt(slot, -1)];

    [Fact]
    public void MainShowsTheSavedCountersAndThePrimaryWeapon()
    {
        PlayMain();
        Assert.Equal(SaveLoadData.loadInt("money", -1) + "", Text("money"));
        Assert.Equal(SaveLoadData.loadInt("gold", -1) + "", Text("gold"));
        // Each counter shows the saved value in its default string form.
        Assert.Equal(SaveLoadData.loadFloat("rank", -1f) + "", Text("rank"));
        Assert.Equal(WeaponName("id_arma_primaria"), Text("ui_weapon_name"));
        // While mission 1 is still the last one unlocked, main has no tutorial object.
        Assert.Null(GameObject.Find("MODE_TUTORIAL"));
    }

    [Fact]
    public void TheSecondWeaponButtonAndASwipeBackShowTheOtherWeapon()
    {
        PlayMain();
        Send("show_secondweapon");
        Assert.Equal(WeaponName("id_arma_secundaria"), Text("ui_weapon_name"));
        Assert.NotNull(GameObject.Find("btn_firstweapon"));
        // A right swipe goes back from the second weapon to the first, and each view shows the
        // button for the other weapon.
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Right);
        Engine.Frames(1);
        Assert.Equal(WeaponName("id_arma_primaria"), Text("ui_weapon_name"));
        Assert.NotNull(GameObject.Find("btn_secondweapon"));
    }

    [Theory]
    [InlineData("load_next_scene", "missions")]
    [InlineData("load_shop_scene", "tienda")]
    [InlineData("load_mejora_scene", "improveweapon")]
    public void TheButtonsChangeScene(string method, string scene)
    {
        PlayMain();
        Send(method);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void OptionsOpensItsPanelAndBackClosesIt()
    {
        PlayMain();
        Send("open_options");
        Assert.True(GameObject.Find("ui_options").activeSelf);
        Assert.True(DeadHunter.is_ui_window_opened);
        // Escape removes the options panel and clears the open-window flag.
        Input.PressKey(KeyCode.Escape);
        Engine.Frames(1);
        Assert.Null(GameObject.Find("ui_options"));
        Assert.False(DeadHunter.is_ui_window_opened);
    }

    [Fact]
    public void EmailUsOpensTheComposerToSupport()
    {
        PlayMain();
        Send("emailus");
        // The composer appears only as a log line, and that line names the support address.
        Assert.Contains("[EtceteraAndroid] e-mail to helpdesk@games-support.example", log.ToString());
    }

    [Fact]
    public void AfterTheTutorialMissionTheMenuShowsTutorialStepOne()
    {
        PlayMain(2);
        Transform tutorial = GameObject.Find("MODE_TUTORIAL").transform;
        Assert.True(tutorial.Find("menu1").gameObject.activeSelf);
        Assert.False(tutorial.Find("menu2").gameObject.activeSelf);
    }

    [Fact]
    public void BackAsksToExitNoKeepsTheMenuAndYesQuits()
    {
        PlayMain();
        Input.PressKey(KeyCode.Escape);
        Engine.Frames(1);
        Assert.Contains("Would you like to exit? [YES] [NO]", log.ToString());
        // Answering NO leaves the game running on main after 10 frames; a second Escape answered
        // YES quits.
        Assert.True(EtceteraAndroidManager.Answer("NO"));
        Engine.Frames(10);
        Assert.False(Engine.HasQuit);
        Assert.Equal("main", Scene);
        Input.PressKey(KeyCode.Escape);
        Engine.Frames(1);
        Assert.True(EtceteraAndroidManager.Answer("YES"));
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ADragOverTheGirlTurnsHer()
    {
        PlayMain();
        Transform girl = GameObject.Find("Avatar").transform;
        // A 30-pixel drag to the right from (640, 360) turns the avatar to 330 degrees, that is,
        // 30 degrees back, and also turns its Model child.
        FingerGestures.Drag(new Vector2(640, 360), new Vector2(30, 0));
        Engine.Frames(1);
        Assert.Equal(330f, girl.eulerAngles.y, 1);
        Assert.NotEqual(0f, girl.Find("Model").localEulerAngles.y);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesTheDailyReminderAndSavesThePlayTime()
    {
        PlayMain();
        // 100 frames at the fixed 1/30-second step are about 3.3 seconds, so the saved play time
        // is at least 3. Pausing also logs the daily reminder.
        Engine.Frames(100);
        Engine.Pause(true);
        Assert.Contains("NOTIFICATION DAILY:", log.ToString());
        Assert.True(PlayerPrefs.GetInt("timeplayed") >= 3);
    }
}
