/*
 * Plays region-1 missions through the briefing and checks kills, failure, pause, damage by body
 * part and ammunition, reading DeadHunter's static state, AutoFireCS fields and the scene.
 * PlayMission starts a mission as mission select would. AimAt turns the view onto a world point
 * with one computed finger drag, and Shoot builds on it to fire through the scope; other test
 * classes use both. The captured log also carries text the game prints, such as the briefing's.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionPlayTests : PlayerTest
{
    static AutoFireCS Fire => UnityEngine.Object.FindObjectOfType<AutoFireCS>();
    static PersonControl2 Person(int id) => GameObject.Find("person" + id).GetComponent<PersonControl2>();

    // A mission as mission select starts it (MissionControl.play): the room, with LoadMission on the
    // region, type and number chosen; then the briefing's start button.
    void PlayMission(int type, int number = 1)
    {
        SaveMissions.checkpath();
        SaveMissions.copyResourcesToDocuments();
        LoadMission.mission_map = 1;
        LoadMission.last_type_mission_selected = type;
        // Only the first counter gets NUMBER; the second is held at 1.
        LoadMission.last_mission_1_unblocked = number;
        LoadMission.last_mission_2_unblocked = 1;
        Play("room", 30);
        GameObject.Find("CameraGUIinicial(Clone)").SendMessage("startGame");
        // Only mission 1-1 starts after 20 frames; every other choice gets 150.
        Engine.Frames(type == 1 && number == 1 ? 20 : 150);
        Assert.Equal(DeadHunter.STATUS_GAME_PLAYING, DeadHunter.status_game);
    }

    // A finger drag that turns the view onto a point, at the speed AutoFireCS turns it.
    internal static void AimAt(Vector3 point)
    {
        Transform view = Fire.transform;
        Vector3 d = point - view.position;
        // Yaw is measured from +z toward +x; pitch is the elevation negated, because a positive x
        // rotation in Unity looks down.
        double yaw = Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        float k = Fire.rotateSpeed * Fire.move_sensibilidad * 0.01f;
        // Each axis divides the angle it needs by the degrees one pixel turns: k × 1024 /
        // Screen.width across, and k × 0.5 × 768 / Screen.height vertically with the sign flipped.
        // At a width of 1024 a 30° yaw needs 30 / k pixels.
        float dx = (float)Delta(view.eulerAngles.y, yaw) / (k * 1024f / Screen.width);
        float dy = -(float)Delta(view.eulerAngles.x, pitch) / (k * 0.5f * 768f / Screen.height);
        FingerGestures.Drag(new Vector2(640, 360), new Vector2(dx, dy));
        Engine.Frames(1);
    }

    /// <summary>
    /// Gives the shortest signed turn in [-180, 180); adding 540 keeps C#'s % non-negative. From
    /// 350 to 10: (-340 + 540) % 360 - 180 = 20.
    /// </summary>
    static double Delta(double from, double to) => ((to - from) % 360 + 540) % 360 - 180;

    // Aims through the scope at a part of a person and fires one shot, as the buttons do.
    internal static void Shoot(int person, string part)
    {
        // The part is found by the hierarchy path personN/part.
        AimAt(GameObject.Find("person" + person + "/" + part).transform.position);
        // cambiazoom is sent before and after the shot, with 10 frames each for the zoom, and 40
        // frames follow the shot for its effects.
        Fire.SendMessage("cambiazoom");
        Engine.Frames(10);
        Fire.SendMessage("start_dispara");
        Fire.SendMessage("stop_dispara");
        Engine.Frames(40);
        Fire.SendMessage("cambiazoom");
        Engine.Frames(10);
    }

    [Fact]
    public void TheFirstRunsTutorialMissionPlaysItsCutsceneThenItsTutorialSteps()
    {
        Play("intro0", 45);
        Assert.Equal("room", Scene);
        Engine.Frames(60);
        Assert.NotNull(GameObject.Find("boton_continua"));
        // The player camera stays off while the cutscene's continue button waits, and is on 180
        // frames after Comienza.
        Assert.False(Fire.camaraplayer.enabled);
        GameObject.Find("MODEINTRO(Clone)").SendMessage("Comienza");
        Engine.Frames(180);
        Assert.True(Fire.camaraplayer.enabled);
        Assert.NotNull(GameObject.Find("MODE_TUTORIAL/game1/1"));
        Assert.Equal(DeadHunter.STATUS_GAME_PLAYING, DeadHunter.status_game);
        DeadHunter.MODE_CUTSCENE = false;
        DeadHunter.tutorial_status = 99;
    }

    [Fact]
    public void Mission112ShowsItsOwnTutorialStep()
    {
        DeadHunter.tutorial_status = 1;   // as the first run saves it
        PlayMission(1, 2);
        Assert.NotNull(GameObject.Find("MODE_TUTORIAL/game22/1"));
    }

    [Fact]
    public void TheBriefingShowsTheMissionAndStartGameStartsIt()
    {
        PlayMission(1);
        // The briefing text is read from the captured log, so the game must keep printing it.
        Assert.Contains("[description_mission_text2] KILL 2 ZOMBIES", log.ToString());
        Assert.Null(GameObject.Find("CameraGUIinicial(Clone)"));
        Assert.True(Fire.camaraUI.gameObject.activeSelf);
    }

    [Fact]
    public void AHeadshotKillsAndKillingEveryObjectiveZombieCompletesTheMission()
    {
        PlayMission(1);
        Shoot(1, "cabeza");
        Assert.True(Person(1).isdead);
        Assert.Equal(1, DeadHunter.headshots);
        // There is no results screen after only one of the two objective zombies.
        Assert.Null(GameObject.Find("UIFinalGame"));
        Shoot(0, "cabeza");
        Engine.Frames(60);
        Assert.True(DeadHunter.iscompleted);
        Assert.Equal(2, DeadHunter.headshots);
        Assert.NotNull(GameObject.Find("UIFinalGame"));
    }

    [Fact]
    public void ShootingAHumanFailsTheMission()
    {
        PlayMission(2);
        Assert.True(Person(4).ishuman);
        Shoot(4, "pecho");
        Engine.Frames(40);
        Assert.True(DeadHunter.has_disparado_humano);
        Assert.False(DeadHunter.iscompleted);
        Assert.NotNull(GameObject.Find("UIFinalGame"));
    }

    [Fact]
    public void PauseStopsGameTimeUntilReanudarAndMenuprincipalGoesToMain()
    {
        PlayMission(1);
        Fire.SendMessage("pause");
        Engine.Frames(10);
        // Time.time is sampled 10 frames into the pause and must not move over the next 30.
        float time = Time.time;
        Engine.Frames(30);
        Assert.Equal(time, Time.time);
        GameObject.Find("pause").SendMessage("reanudar");
        Engine.Frames(1);
        Assert.True(Time.time > time);
        Assert.Equal(DeadHunter.STATUS_GAME_PLAYING, DeadHunter.status_game);
        Fire.SendMessage("pause");
        GameObject.Find("pause").SendMessage("menuprincipal");
        Engine.Frames(1);
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void TheTrunkTakesThreeQuartersOfTheWeaponsPowerAndLimbsLess()
    {
        PlayMission(1);
        Shoot(1, "pecho");
        // A chest shot leaves 7.5 damage (three quarters of 10) and a leg shot leaves 3; a second
        // chest shot on person 1 kills.
        Assert.Equal(7.5f, Person(1).damage, 3);
        Assert.False(Person(1).isdead);
        Shoot(0, "pierna1");
        Assert.Equal(3f, Person(0).damage, 3);
        Shoot(1, "pecho");
        Assert.True(Person(1).isdead);
        Assert.Equal(0, DeadHunter.headshots);
    }

    [Fact]
    public void EachShotSpendsARoundAndTheReloadFillsTheMagazine()
    {
        PlayMission(1);
        AimAt(new Vector3(0, 50, -1));
        // Two shots 40 frames apart take the magazine from 5 to 3.
        for (int i = 0; i < 2; i++)
        {
            Fire.SendMessage("start_dispara");
            Fire.SendMessage("stop_dispara");
            Engine.Frames(40);
        }
        Assert.Equal(3, Fire.bullets_remain);
        Fire.SendMessage("recarga_manual");
        // A shot sent right after recarga_manual finds the reload running and spends no round.
        Fire.SendMessage("start_dispara");
        Fire.SendMessage("stop_dispara");
        Assert.True(Fire.is_reloading);
        Assert.Equal(3, Fire.bullets_remain);
        Engine.Frames(60);
        Assert.False(Fire.is_reloading);
        Assert.Equal(5, Fire.bullets_remain);
    }
}
