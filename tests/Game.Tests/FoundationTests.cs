/*
 * Builds single game components on bare GameObjects after a first run and checks three rules.
 * Hearts refill with elapsed time up to a maximum. Money counters save at once while the shown
 * number counts toward the saved value. Tutorial steps are shown by the number asked for, or in a
 * mission by DeadHunter.tutorial_status.
 */
using UnityEngine;
using Xunit;

public class FoundationTests : PlayerTest
{
    /// <summary>
    /// Gives the current time in the seconds scale that the game stores dates in.
    /// </summary>
    static int Now => (int)ConvertTime.convert_seconds(System.DateTime.Now);

    [Fact]
    public void HeartsComeBackOneEveryPeriodUpToTheMaxAndASpentFullOneStartsTheClock()
    {
        Play("intro0", 45);
        EncryptedPlayerPrefs.SetInt("actual_hearts", 7);
        // Worked example: 25 minutes at 10 minutes a heart returns two hearts (7 to 9). The date
        // moves forward by only the 20 minutes used, so the 5 left minutes count toward the next
        // heart.
        int since = Now - 25 * 60;
        EncryptedPlayerPrefs.SetInt("hearts_date", since);
        HeartsControl hearts = new GameObject("hearts").AddComponent<HeartsControl>();
        hearts.btn_more_energy = new GameObject("btn_more_energy");
        Engine.Frames(1);
        Assert.Equal(10, DeadHunter.heart_every_minutes);
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        Assert.Equal(since + 20 * 60, EncryptedPlayerPrefs.GetInt("hearts_date"));

        // An hour back would return six hearts, more than there is room for, so hearts stop at the
        // maximum (10, since spending one leaves 9).
        EncryptedPlayerPrefs.SetInt("hearts_date", Now - 60 * 60);
        Engine.Frames(1);
        Assert.Equal(hearts.maxHearts, hearts.actual_hearts);
        hearts.delete_heart();
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts"));
        // Spending a heart from full starts the clock at now; the range allows two seconds of
        // drift.
        Assert.InRange(EncryptedPlayerPrefs.GetInt("hearts_date"), Now - 2, Now);
    }

    [Fact]
    public void CountersSaveAtOnceAndCountTheShownNumberToIt()
    {
        Play("intro0", 45);
        SaveLoadData.saveInt("money", 500);
        GameObject counter = new GameObject("money");
        tk2dTextMesh text = counter.AddComponent<tk2dTextMesh>();
        moneycontrol money = counter.AddComponent<moneycontrol>();
        Engine.Frames(1);
        Assert.Equal("500", text.text);
        // The total is saved at once as 800, while the text climbs from 500 and shows 650, that is
        // 150 of the 300, after 15 frames.
        money.sumacoins(300);
        Assert.Equal(800, SaveLoadData.loadInt("money"));
        Engine.Frames(15);
        Assert.Equal("650", text.text);
        // Spending works the same way: the save drops to 100 at once, and the text reaches it
        // after 31 frames.
        money.restacoins(700);
        Assert.Equal(100, SaveLoadData.loadInt("money"));
        Engine.Frames(31);
        Assert.Equal("100", text.text);
    }

    [Fact]
    public void TheTutorialShowsTheAskedStepAloneAndInAMissionFollowsTheTutorialStatus()
    {
        Play("intro0", 45);
        ModeTutorial tutorial = new GameObject("MODE_TUTORIAL").AddComponent<ModeTutorial>();
        // Builds the children that ModeTutorial looks up: menu1, menu2 and game1, with steps 1 and
        // 6 under game1. A slash in a step names its parent.
        foreach (string step in new[] { "menu1", "menu2", "game1", "game1/1", "game1/6" })
        {
            int slash = step.IndexOf('/');
            Transform parent = slash < 0 ? tutorial.transform : tutorial.transform.Find(step.Substring(0, slash));
            new GameObject(step.Substring(slash + 1)).transform.parent = parent;
        }
        tutorial.ActivarTutorialMenu(2);
        Assert.False(tutorial.transform.Find("menu1").gameObject.activeSelf);
        Assert.True(tutorial.transform.Find("menu2").gameObject.activeSelf);

        // In a game step, the shown child follows DeadHunter.tutorial_status on each frame: 1
        // first, then 6, hiding the earlier step and the menu step.
        DeadHunter.tutorial_status = 1;
        tutorial.ActivarTutorialGame(1);
        Engine.Frames(1);
        Transform game = tutorial.transform.Find("game1");
        Assert.False(tutorial.transform.Find("menu2").gameObject.activeSelf);
        Assert.True(game.Find("1").gameObject.activeSelf);
        DeadHunter.tutorial_status = 6;
        Engine.Frames(1);
        Assert.False(game.Find("1").gameObject.activeSelf);
        Assert.True(game.Find("6").gameObject.activeSelf);
        DeadHunter.tutorial_status = 99;
    }
}
