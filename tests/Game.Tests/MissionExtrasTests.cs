/*
 * Drives region-1 missions through the same SendMessage calls the game's buttons use, then checks
 * saved counts, DeadHunter's static state and objects in the scene. Each test starts a mission
 * with PlayMission, which copies the missions out, sets LoadMission's region, type and number, and
 * sends startGame to the briefing. Send delivers a message to AutoFireCS and runs one frame so its
 * effect can be seen. Seconds turns game seconds into frames at 30 a second, so timers are passed
 * by frame count. Shots reuse MissionPlayTests.AimAt and Shoot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// What a mission offers beside the shot: power-ups, buying one more, the dog, the secret box, strafing,
// the sensitivity of the pause panel, and the helicopter and car missions of region 1.
public class MissionExtrasTests : PlayerTest
{
    /// <summary>
    /// Looked up again on each use, so it finds the AutoFireCS of whichever mission is loaded;
    /// FindObjectOfType gives null before any mission has started.
    /// </summary>
    static AutoFireCS Fire => Object.FindObjectOfType<AutoFireCS>();
    static PersonControl2 Person(int id) => GameObject.Find("person" + id).GetComponent<PersonControl2>();
    static void Send(string method) { Fire.SendMessage(method); Engine.Frames(1); }
    /// <summary>
    /// Assumes 30 frames a second and rounds to whole frames, so Seconds(1.5f) runs 45 frames.
    /// </summary>
    static void Seconds(float s) => Engine.Frames(Mathf.RoundToInt(s * 30));

    // Mission region 1, TYPE, NUMBER, started as mission select and the briefing start it.
    void PlayMission(int type, int number = 1)
    {
        SaveMissions.checkpath();
        SaveMissions.copyResourcesToDocuments();
        LoadMission.mission_map = 1;
        LoadMission.last_type_mission_selected = type;
        // The chained assignment gives the same NUMBER to all three unblocked counters.
        LoadMission.last_mission_1_unblocked = LoadMission.last_mission_2_unblocked = LoadMission.last_mission_3_unblocked = number;
        Play("room", 30);
        GameObject.Find("CameraGUIinicial(Clone)").SendMessage("startGame");
        // Type 1 reaches play after 20 frames; other types get 150 before the status check below.
        Engine.Frames(type == 1 ? 20 : 150);
        Assert.Equal(DeadHunter.STATUS_GAME_PLAYING, DeadHunter.status_game);
    }

    [Fact]
    public void ASpankyBarSpendsOneSlowsThePeopleAndEndsOnItsTimer()
    {
        SaveLoadData.saveInt("spankys", 2);
        PlayMission(1);
        Send("activate_spanky");
        Send("activate_powerup");
        // Two were saved and one is left, so activation takes exactly one from the saved count.
        Assert.Equal(1, SaveLoadData.loadInt("spankys"));
        Assert.Equal(DeadHunter.SpeedSlowMotions, Person(1).GetComponent<Animator>().speed);
        Assert.True(Fire.fx_freeze.activeSelf);
        // One second past the consumables' timer, so the checks fall after it has run out.
        Seconds(DeadHunter.tiempo_para_consumibles + 1);
        Assert.Equal(1f, Person(1).GetComponent<Animator>().speed);
        Assert.False(Fire.fx_freeze.activeSelf);
    }

    [Fact]
    public void HollowBulletsKillWithALegShotUntilTheirTimerEnds()
    {
        SaveLoadData.saveInt("bullets_hollow", 1);
        PlayMission(1);
        Send("activate_bullet_hollow");
        Send("activate_powerup");
        Assert.Equal(0, SaveLoadData.loadInt("bullets_hollow"));
        MissionPlayTests.Shoot(1, "pierna1");
        Assert.True(Person(1).isdead);
        Seconds(DeadHunter.tiempo_para_consumibles);
        Assert.Equal(1f, DeadHunter.multiplier_bullet_hollow);
    }

    [Fact]
    public void ACriticalHitCutsOffTheBoneNearestIt()
    {
        PlayMission(2);
        DeadHunter.lastCriticalHit = 0;   // as after a run of shots without a critical
        MissionPlayTests.Shoot(1, "cabeza");
        Assert.Contains("[LimbHacker] person1: mixamorig:Neck severed", log.ToString());
        // Single fails unless exactly one root Transform is named mixamorig:Neck, so the cut neck
        // must have become its own top-level object that still carries the head.
        Transform neck = Object.FindObjectsOfType<Transform>().Single(t => t.name == "mixamorig:Neck" && t.parent == null);
        Assert.NotNull(neck.Find("mixamorig:Head"));
        Assert.NotNull(neck.GetComponent<Rigidbody>());   // a piece with no ragdoll bone falls whole
    }

    [Fact]
    public void TheRadarStopsThePeopleMarksTheZombiesAndEndsOnItsTimer()
    {
        SaveLoadData.saveInt("radarcells", 1);
        PlayMission(1);
        Send("activate_radar");
        Send("activate_powerup");
        Seconds(1);
        Assert.Equal(0, SaveLoadData.loadInt("radarcells"));
        // The position is captured one second in and compared two seconds later: unchanged means
        // the person stands still while the radar runs, and the changed position at the end means
        // it moves again.
        Vector3 at = Person(1).transform.position;
        Seconds(2);
        Assert.Equal(at, Person(1).transform.position);
        Assert.Equal("thinRadarRed", Person(1).bodyrenderer.sharedMaterials.Last().name);
        Assert.True(Fire.weapon_object_radar.GetComponentInChildren<tk2dRadar>().enabled);
        Seconds(DeadHunter.tiempo_para_radar);
        Assert.False(Fire.bool_radar);
        Assert.False(Fire.weapon_object_radar.activeSelf);
        Assert.NotEqual(at, Person(1).transform.position);
    }

    // The Bazooka as the secondary weapon, with MISSILES saved.
    void PlayWithBazooka(int missiles)
    {
        SaveLoadData.saveInt("id_arma_secundaria", 5);
        SaveLoadData.saveInt("missiles", missiles);
        PlayMission(2);
        Send("swap_weapon");
        Seconds(1);
    }

    [Fact]
    public void AMissileKillsTheZombiesAroundWhereItLands()
    {
        PlayWithBazooka(1);
        // A chest shot at person 0 uses the one missile (1 to 0); persons 0 and 3 die while person
        // 1 survives, so the blast reaches some people but not all.
        MissionPlayTests.Shoot(0, "pecho");
        Assert.Equal(0, SaveLoadData.loadInt("missiles"));
        Assert.True(Person(0).isdead);
        Assert.True(Person(3).isdead);
        Assert.False(Person(1).isdead);
        Assert.Equal(2, DeadHunter.zombies_objetivo);
    }

    [Fact]
    public void AMissileThatReachesAHumanFailsTheMission()
    {
        PlayWithBazooka(1);
        MissionPlayTests.Shoot(4, "pecho");
        Assert.True(DeadHunter.has_disparado_humano);
        Assert.Equal(DeadHunter.STATUS_GAME_FINAL, DeadHunter.status_game);
        Assert.False(DeadHunter.iscompleted);
    }

    [Fact]
    public void WithNoneLeftBuyingOneMoreTakesTheMoney()
    {
        SaveLoadData.saveInt("money", 2000);
        PlayWithBazooka(0);
        // Pressing fire with 0 missiles opens the buy panel, and time stops (timeScale 0) while it
        // is open.
        Send("start_dispara");
        Send("stop_dispara");
        Assert.True(Fire.ui_comprar_mas.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Send("comprar_una_mas");
        // Money goes from 2000 to 500, so one purchase costs 1500 here, and the saved missiles
        // become a whole shop pack.
        Assert.Equal(500, SaveLoadData.loadInt("money"));
        Assert.Equal(DeadHunter.shop_pack_consumibles_count, SaveLoadData.loadInt("missiles"));
        Assert.False(Fire.ui_comprar_mas.activeSelf);
        Assert.NotNull(GameObject.Find("MisilwithCam(Clone)"));
    }

    [Fact]
    public void TheDogHoldsDownTheZombieNearestAHuman()
    {
        SaveLoadData.saveInt("dogs_received", 1);
        PlayMission(2);
        Send("activate_dog_helper");
        Send("activate_powerup");
        Assert.Equal(0, SaveLoadData.loadInt("dogs_received"));
        dogControl dog = Object.FindObjectOfType<dogControl>();
        // The dog gets 1.5 seconds (45 frames) to reach and hold person 1.
        Seconds(1.5f);
        Assert.Equal(0.15f * Person(1).damage_objetive, Person(1).damage, 3);
        Assert.Equal(0f, Person(1).actualspeed);
        Seconds(DeadHunter.action_dog_time + 3);
        Assert.True(dog.irse);
        Assert.False(dog.gameObject.activeSelf);
    }

    [Fact]
    public void ShootingTheSecretBoxOpensItAndSavesItsPrize()
    {
        PlayMission(1);
        MissionPlayTests.AimAt(GameObject.Find("secretbox").transform.position);
        Send("start_dispara");
        Send("stop_dispara");
        GameObject popup = GameObject.Find("boxhelp_ui(Clone)");
        boxhelp_ui ui = popup.GetComponent<boxhelp_ui>();
        // The array must list the saves in the order of tipo_premio's values; a tipo_premio
        // outside 0 to 5 throws an index error here.
        string key = new[] { "money", "gold", "spankys", "bullets_hollow", "radarcells", "dogs_received" }[ui.tipo_premio];
        int before = SaveLoadData.loadInt(key);
        popup.SendMessage("open_box");
        Seconds(1.5f);
        Assert.Equal(before + ui.premio_valor, SaveLoadData.loadInt(key));
        popup.SendMessage("close_box");
        // One frame lets close_box take effect; after it play has resumed and the popup is gone.
        Engine.Frames(1);
        Assert.Equal(DeadHunter.STATUS_GAME_PLAYING, DeadHunter.status_game);
        Assert.Null(GameObject.Find("boxhelp_ui(Clone)"));
    }

    [Fact]
    public void StrafingMovesThePlayerWithinTheSpotsLimits()
    {
        PlayMission(1);
        Send("StartMoveRight");
        Seconds(1);
        Send("StopMove");
        // Both checks use exact equality: one second right must end at x -3 and half a second left
        // at x 3, so a change to strafe speed or to the spot's limits changes these numbers.
        Assert.Equal(-3f, Fire.player.position.x);
        Send("StartMoveLeft");
        Seconds(0.5f);
        Assert.Equal(3f, Fire.player.position.x);
    }

    [Fact]
    public void ThePausePanelsSensitivityIsSavedAndTurnsTheView()
    {
        PlayMission(1);
        Send("pause");
        // aumenta_sensibilidad goes to the pause panel's sensibilidad object, which both sets
        // AutoFireCS's value and saves it.
        GameObject.Find("sensibilidad").SendMessage("aumenta_sensibilidad");
        Assert.Equal(1.5f, Fire.move_sensibilidad);
        Assert.Equal(1.5f, SaveLoadData.loadFloat("move_sensibilidad", 0));
        GameObject.Find("pause").SendMessage("reanudar");
        Engine.Frames(1);
        float yaw = Fire.player.eulerAngles.y;
        FingerGestures.Drag(new Vector2(640, 360), new Vector2(100, 0));
        Engine.Frames(1);
        // Expected turn is drag pixels × rotateSpeed × sensitivity × 0.01, scaled by 1024 /
        // Screen.width; at a width of 1024 a 100-pixel drag turns 1.5 × rotateSpeed degrees.
        // Precision 0 compares whole degrees.
        Assert.Equal(100 * Fire.rotateSpeed * 1.5f * 0.01f * 1024f / Screen.width, Fire.player.eulerAngles.y - yaw, 0);
    }

    [Fact]
    public void TheHelicopterMissionCarriesThePlayerAlongItsRoute()
    {
        PlayMission(3, 2);
        HelicopterController helicopter = Object.FindObjectOfType<HelicopterController>();
        Vector3 from = Fire.player.position;
        Seconds(5);
        Assert.Equal(helicopter.helicopter_obj.transform.position, Fire.player.position);
        Assert.True(Vector3.Distance(from, Fire.player.position) > 5);
    }

    [Fact]
    public void TheCarMissionFailsWhenTheCarArrivesWithAZombieOnBoard()
    {
        PlayMission(3, 3);
        AICar car = Object.FindObjectOfType<AICar>();
        Assert.Contains(Person(0), car.zombies_subidos);
        Seconds(5);
        Assert.Equal(GameObject.Find("car_seat").transform.position, Person(0).transform.position);
        // Twenty more seconds lets the car reach its end, and the mission then ends as failed.
        Seconds(20);
        Assert.Equal(DeadHunter.STATUS_GAME_FINAL, DeadHunter.status_game);
        Assert.False(DeadHunter.iscompleted);
    }
}
