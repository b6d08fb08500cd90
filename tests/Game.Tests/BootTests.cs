/*
 * Runs the game twice from intro0 and checks what the first run writes: starting money and gold,
 * weapons 0 and 1 unlocked, the tutorial status, an install date, the mission file copied under
 * persistent, and the tutorial mission's loaded settings, ending in room. The second run must end
 * on main with a saved session count of 2.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : PlayerTest
{
    [Fact]
    public void FirstRunGoesToTheTutorialMissionAndLaterRunsToTheMainMenu()
    {
        Play("intro0", 45);
        Assert.Equal("room", Scene);
        Assert.Equal(INITIAL_CONTENT.MONEY, SaveLoadData.loadInt("money"));
        Assert.Equal(INITIAL_CONTENT.GOLD, SaveLoadData.loadInt("gold"));
        Assert.Equal(1, SaveLoadData.loadInt("weapon_0_unlocked"));
        Assert.Equal(1, SaveLoadData.loadInt("weapon_1_unlocked"));
        Assert.Equal(INITIAL_CONTENT.TUTORIAL_STATUS, SaveLoadData.loadInt("tutorial_status"));
        Assert.True(EncryptedPlayerPrefs.GetInt("install_date") > 0);
        Assert.True(File.Exists(Path.Combine(persistent, "scenes/1/1/mission_1_1_1.txt")));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, LoadMission.ids_type_mission_1);
        Assert.Equal(2, LoadMission.mission_zombies_objetive);
        Assert.Equal("room", LoadMission.scenename);

        Play("intro0", 45);
        Assert.Equal("main", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("sesiones"));
    }
}
