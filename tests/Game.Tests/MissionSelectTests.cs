/*
 * Mission select is checked from a save built in the test. Each test first plays intro0 for 45
 * frames as a first run, then saves the given values through SaveLoadData, then loads missions.
 * The test then calls MissionControl's handlers by SendMessage, giving each one frame. Assertions
 * read the tk2d texts on screen, the LoadMission statics and the heart count in
 * EncryptedPlayerPrefs. That count is 10 on this save, and a play that starts spends one heart at
 * once, before the loading screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MissionSelectTests : PlayerTest
{
    // A first run, the saved values that playing would leave, then mission select.
    void Missions(params (string key, int value)[] saved)
    {
        Play("intro0", 45);
        // The values go in between the first run and the load of missions, so the missions scene
        // reads them as it starts.
        foreach (var (key, value) in saved) SaveLoadData.saveInt(key, value);
        Play("missions", 3);
    }

    /// <summary>
    /// Every handler here lives on MissionControl. The frame after the call lets Update and any
    /// coroutine it started react before the next assertion.
    /// </summary>
    static void Send(string method) { GameObject.Find("MissionControl").SendMessage(method); Engine.Frames(1); }
    static string Text(string path) => GameObject.Find(path).GetComponent<tk2dTextMesh>().text;

    [Fact]
    public void RegionOneShowsItsNameAndItsMissions()
    {
        Missions();
        Assert.Equal("JACKSONVILLE", Text("title_region"));
        // Region one's first screen selects the diary type; "1/8" is its mission counter.
        Assert.Equal("1/8", Text("diary_btn/btn_actual_mission_number"));
        Assert.True(GameObject.Find("zombieday_btn/blocked_object").activeSelf);
        Assert.Equal("Kill 2 zombies", Text("description_mission_text").Trim());
        Assert.NotNull(GameObject.Find("MODE_TUTORIAL/missions2"));
    }

    [Fact]
    public void RegionTwoIsLockedUntilItsGoldIsPaid()
    {
        Missions();
        Send("next_region");
        Assert.Equal("RIVERSIDE", Text("title_region"));
        // The unlock costs 50 gold. This save holds 10, so the first press unlocks nothing, keeps
        // the 10 gold and opens the gold store, which must be closed before going on.
        Assert.Equal("50", Text("unlockpreciotext"));
        Assert.Null(GameObject.Find("btn_play"));
        Send("press_unlockMap");
        Assert.Equal(0, SaveLoadData.loadInt("region_unlocked_2", 0));
        Assert.Equal(10, SaveLoadData.loadInt("gold", 0));
        GameObject.Find("uiIAPurchases(Clone)").SendMessage("close_store");   // the store it opened for gold

        // With 60 gold the same press unlocks region 2 and leaves 60 - 50 = 10, the same amount as
        // the refused attempt left.
        SaveLoadData.saveInt("gold", 60);
        Send("press_unlockMap");
        Engine.Frames(2);
        Assert.Equal(1, SaveLoadData.loadInt("region_unlocked_2", 0));
        Assert.Equal(10, SaveLoadData.loadInt("gold", 0));
        Assert.Equal("RIVERSIDE", Text("title_region"));
        Assert.Equal("1/1", Text("diary_btn/btn_actual_mission_number"));
    }

    [Fact]
    public void TheFourTypesShowTheirMissions()
    {
        // Days of each of the other types are saved as reached in region 1, and the daily one as
        // playable, so each type's button shows a mission.
        Missions(("last_zombie_day_unblocked_1", 1), ("last_special_day_unblocked_1", 1), ("last_daily_day_unblocked_1", 1), ("couldplay_daily_1", 1));
        Send("press_zombies_days");
        // The mission types are 2 for zombie days, 3 for special days and 4 for daily days.
        Assert.Equal(2, LoadMission.mission_type);
        Assert.Equal("The Butcher", Text("zombienametext"));
        Send("press_special_days");
        Assert.Equal(3, LoadMission.mission_type);
        Assert.Equal("SPEEDY ZOMBIE", Text("specialday_btn/btn_description/text_description"));
        Send("press_daily_days");
        Assert.Equal(4, LoadMission.mission_type);
        Assert.Equal("1/2", Text("dailyday_btn/btn_actual_mission_number"));
        Assert.Equal("Available Now", Text("contador_tiempo"));
    }

    [Fact]
    public void ANoteOpensInThePlayersLanguage()
    {
        Missions();
        // The language is a static that outlives the test, so the finally block restores English
        // even when an assertion fails.
        LoadLanguage.change_language_to("es");
        try
        {
            Send("show_note_2");
            string note = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/notes/note2_es.txt")).Trim();
            Assert.Equal(note, Text("notes(Clone)/note_text"));
            GameObject.Find("notes(Clone)").SendMessage("close");
            Engine.Frames(1);
            Assert.False(DeadHunter.is_ui_window_opened);
        }
        finally { LoadLanguage.change_language_to("en"); }
    }

    [Fact]
    public void RegionFivesNoteButtonsOpenItsOwnNotes()
    {
        Missions(("last_map_selected", 5));
        Send("show_note_4");
        // On region 5 the fourth note button opens note16, not note4, so the note shown depends on
        // the region selected.
        string note = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/notes/note16_en.txt")).Trim();
        Assert.Equal(note, Text("notes(Clone)/note_text"));
    }

    [Fact]
    public void PlaySpendsAHeartAndLoadsTheMissionBehindTheLoadingScreen()
    {
        Missions();
        Send("play");
        // The heart is taken at the press, before the 22 frames of loading screen and the 2 more
        // that reach the room.
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        Engine.Frames(22);
        // At frame 22 the loading screen's tip shows the localized tip18 text.
        Assert.Equal(LoadLanguage.gettext("tip18"), Text("UI_LOADING_SCENE(Clone)/master/consejo"));
        Engine.Frames(2);
        Assert.Equal("room", Scene);
    }

    [Fact]
    public void WithNoHeartsLeftPlayDoesNothing()
    {
        // With zero hearts, 30 frames later the scene is still missions and no loading screen was
        // made.
        Missions(("actual_hearts", 0));
        Send("play");
        Engine.Frames(30);
        Assert.Equal("missions", Scene);
        Assert.Null(GameObject.Find("UI_LOADING_SCENE(Clone)/master"));
    }

    [Fact]
    public void AMissedRecommendationAsksFirstAndAcceptPlays()
    {
        // Diary day 3 saved as reached makes play open a confirmation box first; no heart is spent
        // until press_accept.
        Missions(("last_diary_day_unblocked_1", 3));
        Send("play");
        Assert.Equal(10, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        GameObject.Find("ui_box_aceptarmision(Clone)").SendMessage("press_accept");
        Engine.Frames(25);
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        Assert.Equal("room", Scene);
    }

    [Fact]
    public void ANewTypeIsAnnouncedAndTheScreenPlaysOnceTheBoxIsClosed()
    {
        // With a new type saved as unlocked, the announcement box opens on load. Play does nothing
        // while it is open and works after press_close.
        Missions(("new_type_unblocked", 2));
        Assert.Equal("NEW MODE UNLOCKED!", Text("ui_box_changetext(Clone)/texto2"));
        Send("play");
        Assert.Equal(10, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        GameObject.Find("ui_box_changetext(Clone)").SendMessage("press_close");
        Send("play");
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts"));
    }

    [Fact]
    public void AllDiaryDaysWonShowCompletedAndSelectTheNextType()
    {
        Missions(("last_diary_day_unblocked_1", DeadHunter.nivel_id_completado), ("last_zombie_day_unblocked_1", 1));
        Send("previous_region");   // the 25 diary days won note 1, which opened on region 2
        Assert.Equal("COMPLETED", Text("diary_btn/btn_actual_mission_number"));
        Assert.Equal(2, LoadMission.mission_type);
    }
}
