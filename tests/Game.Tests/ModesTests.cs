/*
 * These tests cover the side modes started from main's banners, the options credits and mission
 * select's buttons. Each mode is driven through SendMessage and runs of frames. Most modes load
 * the room scene with LoadMission.mission_type 99 and, when they end, return to main or missions
 * with their DeadHunter mode flag cleared. The tests check the scene, those flags and the prizes
 * saved through SaveLoadData. PlayMain and PlayMissions build the save by booting intro0 and
 * setting prefs or save values between boots.
 */
using System;
using UnityEngine;
using Xunit;

// The modes that main's banners, options' credits and mission select's buttons start: playing as a zombie,
// the bonus round, the credits trailer, the region preview and the zombie gallery.
public class ModesTests : PlayerTest
{

    // main on a later run, after a mission past the tutorial's (1-1-5) was played in this run.
    void PlayMain(params (string key, int value)[] prefs)
    {
        Play("intro0", 45);
        // Prefs are set after the first boot and before the second, so the second boot reads them.
        // The LoadMission statics stand for the mission just played, and the second boot must then
        // reach main.
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        LoadMission.last_map_played = LoadMission.last_type_mission_played = 1;
        LoadMission.last_number_mission_played = 5;
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static void Send(string name, string method) { Find(name).SendMessage(method); Engine.Frames(1); }

    [Fact]
    public void PlayEventPlaysAsAZombieWhoseBiteAddsTimeAndTheEndPays50CoinsAHuman()
    {
        // A last event time of 0 makes the zombie event available, so its banner's master object
        // is shown.
        PlayMain(("lasteventoBeZombie", 0));
        int money = SaveLoadData.loadInt("money");
        Assert.NotNull(Find("eventoBeZombieUI/master"));
        Send("eventoBeZombieUI", "PlayEvent");
        Engine.Frames(60);
        Assert.Equal("room", Scene);
        var zombie = UnityEngine.Object.FindObjectOfType<ZombieMultiplayerControl>();
        Send("beZombie(Clone)", "Comenzar");
        // Holding the joystick forward for 45 frames walks the zombie into one human. The test
        // expects exactly one bite.
        UltimateJoystick.held = new Vector2(0, 1);
        Engine.Frames(45);
        Assert.Equal(1, zombie.humanos_mordidos);
        // The bite adds 10 to a countdown that starts at 95. For example, with TimeSurvive at 20
        // the timer must read 95 - 20 + 10 = 85.
        Assert.Equal(95 - zombie.TimeSurvive + 10, zombie.TimerCounterDown);
        UltimateJoystick.held = Vector2.zero;
        // The loop waits for the end screen for at most 4000 frames, so a run that never ends
        // fails at the next assertion instead of hanging.
        for (int i = 0; i < 4000 && Find("UIFinalGameBeZombie(Clone)") == null; i++) Engine.Frames(1);
        Engine.Frames(60);
        // One human bitten pays 50 coins into the saved money.
        Assert.Equal(money + 50, SaveLoadData.loadInt("money"));
        Send("UIFinalGameBeZombie(Clone)", "salir");
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void WithinSixMinutesOfTheLastZombieEventTheBannerShowsTheTimeLeftAndPlayEventStaysInMain()
    {
        // The last event was 150 seconds ago. Six minutes minus 2.5 leaves 3.5 minutes, which the
        // banner shows as "( 3' ", and PlayEvent must then stay in main.
        PlayMain(("lasteventoBeZombie", (int)ConvertTime.convert_seconds(DateTime.Now.AddSeconds(-150))));
        Assert.Null(Find("eventoBeZombieUI/master"));
        Assert.Contains("( 3' ", Find("eventoBeZombieUI/masterRem/remembertext").GetComponent<tk2dTextMesh>().text);
        Send("eventoBeZombieUI", "PlayEvent");
        Engine.Frames(60);
        Assert.Equal("main", Scene);
        Assert.False(DeadHunter.MODE_MULTIPLAYER);
    }

    static readonly string[] prizes = { "money", "gold", "spankys", "bullets_hollow", "radarcells", "dogs_received" };
    /// <summary>
    /// Saved adds up all the prize keys, so a single number tells whether any prize was written.
    /// </summary>
    static int Saved() { int sum = 0; foreach (string k in prizes) sum += SaveLoadData.loadInt(k, 0); return sum; }

    [Fact]
    public void GetCoinsPlaysTheBonusRoundWhosePrizesAreSavedAtItsEndAndNotAgainWithinSixHours()
    {
        PlayMain(("newnewRewards", 1), ("lastgencoins", 0));
        int saved = Saved();
        Assert.NotNull(Find("generatorCoins/master"));
        Send("generatorCoins", "GetCoins");
        Engine.Frames(60);
        Assert.Equal("room", Scene);
        Assert.Equal(99, LoadMission.mission_type);
        Send("MODEBONUS(Clone)", "startbonus");
        Engine.Frames(30);
        var fire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
        // The secret box is moved 15 units straight in front of the gun, so the one shot fired
        // hits it.
        Find("secretbox(Clone)").transform.position = fire.transform.position + fire.transform.forward * 15;
        fire.SendMessage("start_dispara");
        fire.SendMessage("stop_dispara");
        Engine.Frames(40);
        int won = 0;
        // The screen's text names differ from the save keys, for example hollow for
        // bullets_hollow. The sum of the shown prizes is compared with the saved sum later.
        foreach (string t in new[] { "money", "gold", "spankys", "hollow", "radar", "dogs" }) won += int.Parse(Find("MODEBONUS(Clone)/" + t + "_text").GetComponent<tk2dTextMesh>().text);
        Assert.True(won > 0);
        // The prizes won are only shown so far; the save is unchanged until the round ends.
        Assert.Equal(saved, Saved());
        Engine.Frames(900);
        Assert.True(Find("MODEBONUS(Clone)/obj_finish").activeSelf);
        Send("MODEBONUS(Clone)", "salir");
        Engine.Frames(60);
        Assert.Equal("main", Scene);
        Assert.Equal(saved + won, Saved());
        // After a bonus round the banner is hidden and GetCoins stays in main.
        Assert.Null(Find("generatorCoins/master"));
        Send("generatorCoins", "GetCoins");
        Engine.Frames(60);
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void TheCreditsPlayTheTrailerWhichFadesToItsEndScreenAndGoesBackToMain()
    {
        PlayMain();
        // The object is kept inactive, so adding options does not run its Awake; only show_credits
        // runs.
        var options = new GameObject("ui_options");
        options.SetActive(false);
        options.AddComponent<options>().SendMessage("show_credits");
        Engine.Frames(5);
        Assert.Equal("room", Scene);
        Assert.True(Find("MODETRAILER(Clone)/mymusic").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(99, LoadMission.mission_type);
        // Frame counts are written as seconds times 30. The end screen must be absent at 87
        // seconds, present by 89, and main reached by 98.
        Engine.Frames(87 * 30);
        Assert.Null(Find("MODETRAILER(Clone)/finalscreen"));
        Engine.Frames(2 * 30);
        Assert.NotNull(Find("MODETRAILER(Clone)/finalscreen"));
        Engine.Frames(9 * 30);
        Assert.Equal("main", Scene);
        Assert.False(DeadHunter.MODE_TRAILER);
    }

    // mission select of a later run, with the save's zombie days of region 1 at day 1
    void PlayMissions()
    {
        Play("intro0", 45);
        SaveLoadData.saveInt("last_zombie_day_unblocked_1", 1);
        Play("missions", 3);
    }

    [Fact]
    public void ThePreviewOfRegionOneFliesItsCameraAroundAZombieThenGoesBackToMissions()
    {
        PlayMissions();
        Send("MissionControl", "load_scenepreview");
        Engine.Frames(30);
        Assert.Equal("room", Scene);
        Assert.Equal(99, LoadMission.mission_type);
        // The preview's camera path targets one of the room's people, named person plus an index.
        Assert.StartsWith("person", Find("SCENEPREVIEW1(Clone)/path").GetComponent<CameraPathBezier>().target.name);
        Transform camera = Find("SCENEPREVIEW1(Clone)/camera").transform;
        Vector3 at = camera.position;
        Engine.Frames(30);
        Assert.NotEqual(at, camera.position);
        Engine.Frames(300);
        Assert.Equal("missions", Scene);
        Assert.False(DeadHunter.MODE_SCENEPREVIEW);
    }

    [Fact]
    public void TheGalleryShowsZombie21sNameThenTheNextOneLockedAndGoesBack()
    {
        PlayMissions();
        Send("MissionControl", "load_zombies_room");
        Engine.Frames(2);
        Assert.Equal("zombies", Scene);
        Assert.Equal("The Butcher", Find("zombiename").GetComponent<tk2dTextMesh>().text);
        Assert.NotNull(Find("zombie21"));
        Assert.Null(Find("ui_blocked"));
        Send("ZombieScene", "button_nextzombie");
        Assert.Equal("Big Mama", Find("zombiename").GetComponent<tk2dTextMesh>().text);
        // A locked zombie is shown with BlackMaterial on its body renderer and with the ui_blocked
        // overlay.
        Assert.Equal("BlackMaterial", Find("zombie22").GetComponent<PersonControl2>().bodyrenderer.sharedMaterial.name);
        Assert.NotNull(Find("ui_blocked"));
        Send("ZombieScene", "button_back");
        Assert.Equal("missions", Scene);
    }

    [Fact]
    public void TheGallerysFifthGroupOpensWithItsSavedDay()
    {
        PlayMissions();
        SaveLoadData.saveInt("last_zombie_day_unblocked_5", 99);   // region 5's zombie days all won: its group, 27 and 34
        Send("MissionControl", "load_zombies_room");
        Engine.Frames(2);
        // Six presses step the gallery from zombie 21 to zombie 27.
        for (int id = 22; id <= 27; id++) Send("ZombieScene", "button_nextzombie");
        Assert.NotNull(Find("zombie27"));
        Assert.Null(Find("ui_blocked"));
    }
}
