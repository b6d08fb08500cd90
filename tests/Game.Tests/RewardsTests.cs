using System.IO;
using UnityEngine;
using Xunit;

// Daily rewards and streaks, the explorer, push gifts and the developer panel, in main after a
// first run (day 0): days pass as the install date moves back, the explorer's time as his saved times do.
public class RewardsTests : PlayerTest
{
    void FirstRunThenDaysPass(int days)
    {
        Play("intro0", 45);
        EncryptedPlayerPrefs.SetInt("install_date", EncryptedPlayerPrefs.GetInt("install_date") - days * 86400);
    }

    void Visit()
    {
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    // A save from before the explorer's streak: the first run's reward system gives way to another.
    static void UseRewardSystem(string key)
    {
        PlayerPrefs.DeleteKey("newRewardExplorer");
        if (key != null) PlayerPrefs.SetInt(key, 1);
    }

    // The game closes (the explorer notes when he was last seen) and some seconds pass before the next visit.
    void Later(int seconds)
    {
        Object.DestroyImmediate(GameObject.Find("ui_explorer"));
        foreach (string key in new[] { "boy_starttime1", "boy_returntime1", "boy_lastlogintime1" })
            if (PlayerPrefs.GetInt(key, 0) > 0) PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) - seconds);
        Visit();
    }

    static int Saved(string key) => SaveLoadData.loadInt(key, 0);
    static string Text(string name) => GameObject.Find(name).GetComponent<tk2dTextMesh>().text;

    static void Send(string name, string method)
    {
        GameObject.Find(name).SendMessage(method);
        Engine.Frames(1);
    }

    [Fact]
    public void ANewDayOpensTheDailyRewardWhichPaysTheDaysPrizeAndTheSameDayOpensNothing()
    {
        FirstRunThenDaysPass(2);   // day 1 missed: the prize is day 2's, 750 coins
        UseRewardSystem(null);
        Visit();
        int money = Saved("money");
        Assert.Equal("750", Text("value0"));
        Send("btn_getreward", "SimulateClick");
        Engine.Frames(40);
        Assert.Equal(money + 750, Saved("money"));
        Assert.Equal(money + 750 + "", Text("money"));
        Visit();
        Assert.Null(GameObject.Find("DAILY REWARD"));
        Assert.Equal(money + 750, Saved("money"));
    }

    // The explorer's streak (day 5, first day of the streak 2): the next day extends it and opens its
    // panel, the same day leaves it, a missed day starts it again from today.
    [Theory]
    [InlineData(0, false, 3)]
    [InlineData(1, true, 3)]
    [InlineData(2, false, 0)]
    public void TheStreakGrowsOnlyOnTheNextDay(int daysSinceLastVisit, bool panel, int streak)
    {
        FirstRunThenDaysPass(5);
        PlayerPrefs.SetInt("firstdayloggedv2", 2);
        PlayerPrefs.SetInt("nlastdayloggedv2", 5 - daysSinceLastVisit);
        Visit();
        Assert.Equal(panel, GameObject.Find("ui_ticketsdailyExplorer(Clone)") != null);
        Assert.Equal(streak, DeadHunter.dayslogged);
        Assert.Equal(5, PlayerPrefs.GetInt("nlastdayloggedv2"));
    }

    // The bonus round's streak (newnewRewards): a missed day starts it again from today, and the next
    // day extends it.
    [Fact]
    public void TheBonusRoundsStreakRestartsAfterAMissedDayThenGrows()
    {
        FirstRunThenDaysPass(5);
        UseRewardSystem("newnewRewards");
        PlayerPrefs.SetInt("firstdaylogged", 1);
        PlayerPrefs.SetInt("nlastdaylogged", 2);
        Visit();
        Assert.Equal(0, DeadHunter.dayslogged);
        EncryptedPlayerPrefs.SetInt("install_date", EncryptedPlayerPrefs.GetInt("install_date") - 86400);
        Visit();
        Assert.Equal(1, DeadHunter.dayslogged);
    }

    [Fact]
    public void TheFiveDayStreakPaysItsDayOnClosing()
    {
        FirstRunThenDaysPass(1);
        UseRewardSystem("nuevoRewards");
        Visit();
        int money = Saved("money"), spankys = Saved("spankys");
        Assert.Equal("3", Text("daysleft_text"));
        Send("btn_cerrar", "SimulateClick");
        Assert.Equal(money + 750, Saved("money"));
        Assert.Equal(spankys + 3, Saved("spankys"));
        Assert.Null(GameObject.Find("DAILY REWARD"));
    }

    [Fact]
    public void TheFiveDayStreakCountsADayOnceHoweverOftenItOpens()
    {
        FirstRunThenDaysPass(5);
        UseRewardSystem("nuevoRewards");
        Visit();
        Assert.Equal("3", Text("daysleft_text"));
        Send("btn_cerrar", "SimulateClick");
        Object.Instantiate(Resources.Load("Prefabs/ui_ticketsdaily5days"));   // opened again the same day, as Rewards does
        Engine.Frames(1);
        Assert.Equal("3", Text("daysleft_text"));
    }

    [Theory]
    [InlineData("nuevoRewards", "DAILY REWARD")]
    [InlineData("newRewardExplorer", "ui_ticketsdailyExplorer(Clone)")]
    public void DayFourOfAStreakUnlocksWeapon5(string rewardSystem, string panel)
    {
        FirstRunThenDaysPass(4);
        UseRewardSystem(rewardSystem);
        PlayerPrefs.SetInt("dayslogged", 3);
        PlayerPrefs.SetInt("nlastdayloggedv2", 3);
        Visit();
        GameObject.Find(panel).SendMessage("cerrar");
        Engine.Frames(3);
        Assert.Equal(1, Saved("weapon_5_unlocked"));
        Assert.Equal(5, Saved("id_arma_secundaria"));
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void TheExplorerSetsOutHisTripFollowsTheClockAndHisLootIsPaidOnce()
    {
        FirstRunThenDaysPass(0);
        Visit();
        Send("ui_explorer", "OpenMainWindow");
        Send("ui_explorer", "empezar_a_explorar");
        Assert.NotNull(GameObject.Find("btn_regresar"));
        Later(600);
        Send("ui_explorer", "OpenMainWindow");
        Assert.Contains("0:10:", Text("maintitle_text"));
        Assert.True(File.ReadAllLines(Path.Combine(persistent, "explorer1.txt")).Length >= 60);
        Send("ui_explorer", "regresar");
        Later(100);   // home takes an eighth of the time out
        Send("ui_explorer", "OpenMainWindow");
        Assert.NotNull(GameObject.Find("btn_recoger"));
        int money = Saved("money"), coins = PlayerPrefs.GetInt("boy_coins1");
        Assert.True(coins > 0);
        Send("ui_explorer", "recoger_recompensas");
        Send("ui_explorer", "recoger_recompensas");
        Assert.Equal(money + coins, Saved("money"));
        Assert.Equal(0, PlayerPrefs.GetInt("boy_coins1"));
    }

    [Fact]
    public void AFirstRunsNextDayOpensTheExplorersStreakWhoseSecondDayUnlocksExplorer2()
    {
        FirstRunThenDaysPass(1);
        Visit();
        int spankys = Saved("spankys");
        Send("ui_ticketsdailyExplorer(Clone)", "cerrar");
        Assert.Equal(spankys + 3, Saved("spankys"));
        EncryptedPlayerPrefs.SetInt("install_date", EncryptedPlayerPrefs.GetInt("install_date") - 86400);
        Visit();
        Assert.Equal(2, DeadHunter.dayslogged);
        Send("ui_ticketsdailyExplorer(Clone)", "cerrar");
        Assert.Equal(1, PlayerPrefs.GetInt("ExplorerAvailable2"));
    }

    [Fact]
    public void ClosingTheExplorersWindowLeavesNoneOfItsPartsShown()
    {
        FirstRunThenDaysPass(0);
        Visit();
        Send("ui_explorer", "OpenMainWindow");
        Assert.NotNull(GameObject.Find("btn_explorar"));
        Send("ui_explorer", "close");
        foreach (string part in new[] { "maintitle_text", "descriptionexploration_text", "btn_close", "btn_explorar", "btn_right", "barralife_text" })
            Assert.Null(GameObject.Find(part));
        Assert.NotNull(GameObject.Find("obj_banner"));
    }

    [Fact]
    public void APendingPushGiftIsPaidOnce()
    {
        FirstRunThenDaysPass(0);
        DeadHunter.PUSH_GIFT = "10gold";   // as a push brings it
        DeadHunter.PUSH_active = true;
        Visit();
        Assert.NotNull(GameObject.Find("gold_icon"));
        Assert.Null(GameObject.Find("premio_type3"));   // the M16's and the Firestorm's panels
        Assert.Null(GameObject.Find("premio_type4"));
        int gold = Saved("gold");
        Send("ui_appoxee_reward(Clone)", "close");
        Assert.Equal(gold + 10, Saved("gold"));
        Visit();
        Assert.Null(GameObject.Find("ui_appoxee_reward(Clone)"));
        Assert.Equal(gold + 10, Saved("gold"));
    }

    // The panel as options opens it in a developer build (DeadHunter.MODE_DEVELOPER, a constant off here).
    void OpenDeveloperPanel()
    {
        Object.Instantiate(Resources.Load("Prefabs/ui_developerUI"));
        Engine.Frames(1);
    }

    [Fact]
    public void TheDeveloperPanelsMoneyHandlerAddsToTheSavedMoney()
    {
        FirstRunThenDaysPass(0);
        Visit();
        OpenDeveloperPanel();
        int money = Saved("money");
        Send("ui_developerUI(Clone)", "sumadinero");
        Assert.Equal(money + 1000, Saved("money"));
    }

    [Fact]
    public void TheDeveloperPanelsTenMinutesMoveTheExplorersTrip()
    {
        FirstRunThenDaysPass(0);
        Visit();
        Send("ui_explorer", "empezar_a_explorar");
        Later(0);   // he has been seen since he set out
        OpenDeveloperPanel();
        Send("ui_developerUI(Clone)", "add10minutes_explorer");
        Engine.Frames(15);
        Send("ui_explorer", "OpenMainWindow");
        Assert.Contains("0:10:", Text("maintitle_text"));
    }
}
