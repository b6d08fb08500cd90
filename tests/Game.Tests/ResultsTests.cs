using System;
using UnityEngine;
using Xunit;

// The results screen (Prefabs/UIFinalGame, ui_resultado) after the first run's tutorial mission 1-1-1.
public class ResultsTests : PlayerTest
{
    static AutoFireCS Fire => UnityEngine.Object.FindObjectOfType<AutoFireCS>();
    static GameObject Results => GameObject.Find("UIFinalGame");
    static string Text(string name) => GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
    static int Money => SaveLoadData.loadInt("money", 0);

    // A first run to the tutorial's cutscene (intro0 starts the ads layer), then play.
    void PlayTutorial()
    {
        Play("intro0", 105);
        GameObject.Find("MODEINTRO(Clone)").SendMessage("Comienza");
        Engine.Frames(180);
    }

    static void Shoot(int person, string part) => MissionPlayTests.Shoot(person, part);

    // Both zombies of the tutorial shot in the head; the results count to the end.
    void WinTutorial()
    {
        PlayTutorial();
        Shoot(1, "cabeza");
        Shoot(0, "cabeza");
        Engine.Frames(150);
    }

    // The tutorial's human shot: the mission fails.
    void FailTutorial()
    {
        PlayTutorial();
        Shoot(2, "pecho");
        Engine.Frames(90);
    }

    [Fact]
    public void WinningTheTutorialPaysKillsHeadshotsAndRewardRaisesTheRankAndUnlocksMission112()
    {
        WinTutorial();
        Assert.Equal("MISSION COMPLETE", Text("UIFinalGame/final_text"));
        Assert.Equal("100", Text("UIFinalGame/objetivo_text"));
        Assert.Equal("10", Text("UIFinalGame/zombiesdied_text"));   // 2 zombies × 5
        Assert.Equal("20", Text("UIFinalGame/headshots_text"));     // 2 headshots × money_for_headshot 10
        Assert.Equal("156", Text("UIFinalGame/total_text"));        // (100 + 10 + 20) × 1.2: 2 shots for 2 zombies is perfect
        Assert.Equal(656, Money);   // the first run's 500 and 156
        Assert.Equal("656", Text("UIUpperMenu(Clone)/money"));
        Assert.Equal(1f, SaveLoadData.loadFloat("rank", 0));   // the first run's 0 and the mission's 1
        Assert.Equal("+10", Text("ui_box_nextrankscript(Clone)/nextranktext"));
        Assert.Equal(2, SaveLoadData.loadInt("last_mission_number_unblocked", 0));
        Assert.Equal(2, SaveLoadData.loadInt("last_diary_day_unblocked_1", 0));
    }

    [Fact]
    public void TheResultsShowTheMissionsDescriptionInThePlayersLanguage()
    {
        Application.systemLanguage = SystemLanguage.Spanish;   // the first run takes the system's
        FailTutorial();
        Assert.Equal("Mata a los zombis antes de que muerdan a alguien", Text("UIFinalGame/description_mission_text"));
    }

    [Fact]
    public void GoToMainMenuShowsMainWithTheNewMoney()
    {
        WinTutorial();
        Results.SendMessage("go_to_main_menu");
        Engine.Frames(15);
        Assert.Equal("main", Scene);
        Engine.Frames(5);
        Assert.Equal("656", Text("money"));
    }

    [Fact]
    public void AFailedMissionPaysNothingAndReiniciarReplaysItForAHeart()
    {
        FailTutorial();
        Assert.Equal("YOU SHOT A HUMAN", Text("UIFinalGame/final_text"));
        Assert.Equal("0", Text("UIFinalGame/total_text"));
        Assert.Equal(500, Money);
        // a third retry offers power-ups, but not to a player still in the tutorial (before mission 1-1-6)
        DeadHunter.counter_show_offer_powerups = 2;
        Results.SendMessage("reiniciar");
        AssertReplayedForAHeart();
    }

    // The mission's room again (the tutorial from its cutscene), one heart of ten spent.
    void AssertReplayedForAHeart()
    {
        Engine.Frames(40);
        Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts", 0));
        Assert.Equal(2, log.ToString().Split("Loaded scene room").Length - 1);
        Assert.Null(Results);
    }

    // A third retry after a failed mission, past the tutorial: a power-up's offer.
    GameObject FailAndRetryToTheOffer()
    {
        FailTutorial();
        SaveLoadData.saveInt("last_mission_number_unblocked", 6);
        DeadHunter.counter_show_offer_powerups = 2;
        Results.SendMessage("reiniciar");
        Engine.Frames(1);
        Assert.Equal(10, EncryptedPlayerPrefs.GetInt("actual_hearts", 10));
        return UnityEngine.Object.FindObjectOfType<ui_offer_powerups>().gameObject;
    }

    [Fact]
    public void AThirdRetryOffersAPowerUpAndRefusingItRetries()
    {
        GameObject offer = FailAndRetryToTheOffer();
        Assert.True(DeadHunter.is_ui_window_opened);
        offer.SendMessage("rechazar_oferta");
        AssertReplayedForAHeart();
    }

    [Theory, InlineData("show_shop"), InlineData("show_iap")]
    public void TheOffersShowShopGoesToTheWeaponShopAndShowIapOpensTheStore(string button)
    {
        FailAndRetryToTheOffer().SendMessage(button);
        Engine.Frames(5);
        if (button == "show_shop") Assert.Equal("tienda", Scene);
        else Assert.NotNull(GameObject.Find("uiIAPurchases"));
    }

    [Theory, InlineData("go_to_weapon_shop", "tienda"), InlineData("go_to_improve_weapon", "improveweapon")]
    public void TheResultsGoToTheWeaponShopAndTheUpgrades(string button, string scene)
    {
        FailTutorial();
        Results.SendMessage(button);
        Engine.Frames(15);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void WithAVideoNetworkGoVideoRewardPaysTheTotalOnceMore()
    {
        PlayTutorial();
        GameObject.Find("AdsManager").SendMessage("setGGType", "3");   // as the Android host names its network
        Shoot(1, "cabeza");
        Shoot(0, "cabeza");
        Engine.Frames(150);
        Assert.Equal("+156", Text("UIFinalGame/extra_premio_text"));
        int money = Money;
        Results.SendMessage("go_video_reward");
        Engine.Frames(5);
        Assert.Equal(money + 156, Money);
        Assert.Null(GameObject.Find("extra_premio_obj"));
        Results.SendMessage("OnMBEResultReceived", "CLOSE_FINISHED");   // a late answer of the video service
        Assert.Equal(money + 156, Money);
    }
}
