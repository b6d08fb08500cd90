using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The Facebook panel of main (DHFacebook) through the sign-in stand-in, and the in-mission prompt.
public class FacebookTests : PlayerTest
{
    /// <summary>
    /// One frame runs after the message, so the scene reflects what the handler did before the test
    /// looks.
    /// </summary>
    static void Send(string target, string method)
    {
        GameObject.Find(target).SendMessage(method);
        Engine.Frames(1);
    }

    /// <summary>
    /// If the path finds no object, this throws, so a missing row fails the test at that point.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<tk2dTextMesh>().text;

    // A first run, then main with 200 kills, Ann (350) and Ben (120) on the leaderboard, Carla without a score.
    void PlayMainWithFriends(Action before = null)
    {
        Play("intro0", 45);
        SaveLoadData.saveInt("zombies_killed", 200);
        // Runs after the first run and before the second, so values saved here are in place when
        // main starts.
        before?.Invoke();
        FB.Friends["200001"] = "Ann";
        FB.Friends["200002"] = "Ben";
        FB.Friends["200003"] = "Carla";
        FB.Scores["200001"] = 350;
        FB.Scores["200002"] = 120;
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    // Signed in, with the new friends' reward taken, so the list shows.
    void SignIn()
    {
        Send("DHFacebook", "Facebook_initiallogging");
        Send("DHFacebook", "aceptar_reward_newfriends");
    }

    [Fact]
    public void SigningInPaysTheBonusOnceAndFillsTheName()
    {
        PlayMainWithFriends();
        Assert.True(GameObject.Find("ui_container_login").activeSelf);
        int gold = SaveLoadData.loadInt("gold", 0);
        Send("DHFacebook", "Facebook_initiallogging");
        // The sign-in bonus is 10 gold, and the received-dog count becomes 3.
        Assert.Equal(gold + 10, SaveLoadData.loadInt("gold", 0));
        Assert.Equal(3, SaveLoadData.loadInt("dogs_received", 0));
        Assert.Equal("Player", FBParameters.userName);
        Assert.Null(GameObject.Find("ui_container_login"));
        Play("intro0", 45);   // a later run signs in by itself
        Assert.True(FB.IsLoggedIn);
        // Both values are unchanged after the automatic sign-in, so the bonus is paid only once.
        Assert.Equal(gold + 10, SaveLoadData.loadInt("gold", 0));
        Assert.Equal(3, SaveLoadData.loadInt("dogs_received", 0));
    }

    [Fact]
    public void TheListShowsThePostedKillsAmongTheFriendsScoresInOrder()
    {
        PlayMainWithFriends();
        int money = SaveLoadData.loadInt("money", 0);
        SignIn();
        // Signing in posts the saved 200 kills as the player's own score.
        Assert.Equal(200, FB.Scores[FB.LocalId]);
        Assert.Equal(money + 2 * 100, SaveLoadData.loadInt("money", 0));   // two friends new to the list
        string row = "DHFacebook/ui_container_players/content_list/player";
        // Rows player0 to player2 are sorted by score from high to low, with the player's 200
        // between Ann's 350 and Ben's 120. Carla has no score and gets no row, so player3 does not
        // exist.
        Assert.Equal(new[] { "Ann 350", "Player 200", "Ben 120" },
            Enumerable.Range(0, 3).Select(i => Text(row + i + "/row_name") + " " + Text(row + i + "/row_score")));
        Assert.Null(GameObject.Find(row + "3"));
    }

    [Fact]
    public void AFriendsDogIsReceivedOnceAndItsRequestDeleted()
    {
        PlayMainWithFriends(() => SaveLoadData.saveInt("maxfbfriends", 3));
        // Both are gift requests to the local player, one from Ben and one from Carla.
        FB.Requests.Add(new FB.Request("200002", FB.LocalId, FBParameters.gift_keyword, "Ben sent you a dog"));
        FB.Requests.Add(new FB.Request("200003", FB.LocalId, FBParameters.gift_keyword, "Carla sent you a dog"));
        Send("DHFacebook", "Facebook_initiallogging");
        Assert.NotNull(GameObject.Find("player1/gift_obj"));
        // Selecting player1 shows Ben's request title, so player1 is Ben's row in this list.
        Send("player1", "select_player");
        Assert.Equal("Ben sent you a dog!Get it now!", Text("ui_received_title"));
        Send("DHFacebook", "getDogsFromRequests");
        // The dogs are fetched twice, yet the count rises only by one over the sign-in's 3,
        // because Ben's request is used and deleted.
        Send("DHFacebook", "getDogsFromRequests");
        Assert.Equal(3 + 1, SaveLoadData.loadInt("dogs_received", 0));
        Assert.Equal("200003", FB.Requests.Single().from);   // Carla isn't on the leaderboard: left alone
        Assert.Null(GameObject.Find("player1/gift_obj"));
    }

    [Fact]
    public void RequestingADogKeepsOneRequestAFriendUntilTheWaitEnds()
    {
        PlayMainWithFriends(() => SaveLoadData.saveInt("maxfbfriends", 3));
        Send("DHFacebook", "Facebook_initiallogging");
        Send("player0", "select_player");
        Send("DHFacebook", "requestdog");
        Send("player0", "select_player");
        // Asking Ann's row (player0) twice still leaves a single request, and the counter starts
        // just under 24 hours, so its text begins 23:59.
        Send("DHFacebook", "requestdog");
        FB.Request sent = FB.Requests.Single();
        Assert.Equal(("200001", FBParameters.requestgift_keyword, "Player wants a dog"), (sent.to, sent.data, sent.message));
        Assert.StartsWith("wait 23:59:", Text("countertext_request"));
    }

    [Fact]
    public void LoggingOutShowsThePanelSignedOut()
    {
        PlayMainWithFriends();
        SignIn();
        Send("DHFacebook", "facebook_logout");
        Engine.Frames(5);
        Assert.Equal("main", Scene);
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("", FBParameters.userName);
        // The login panel comes back, and the friends list is gone.
        Assert.True(GameObject.Find("ui_container_login").activeSelf);
        Assert.Null(GameObject.Find("ui_container_login_gold"));   // the bonus is paid
        Assert.Null(GameObject.Find("ui_container_players"));
    }

    [Fact]
    public void InAMissionWithoutDogsThePromptPausesPlayAndCloseResumesIt()
    {
        // Prepares the mission files and selects map 1, mission 1, so room can be played without
        // the boot runs.
        SaveMissions.checkpath();
        SaveMissions.copyResourcesToDocuments();
        LoadMission.mission_map = LoadMission.last_type_mission_selected = 1;
        LoadMission.last_mission_1_unblocked = 1;
        Play("room", 30);
        Send("CameraGUIinicial(Clone)", "startGame");
        Engine.Frames(20);
        // With no dogs, the helper opens the sign-in prompt and stops time.
        Send("CameraPlayer", "activate_dog_helper");
        Assert.Equal(0f, Time.timeScale);
        Send("CameraPlayer", "pause");
        // Pause has no effect while the prompt is open.
        Assert.Null(GameObject.Find("pause"));
        Send("ui_question_login_fb(Clone)", "close");
        // Closing the prompt restores time scale 1 and removes it, after which pause opens its
        // panel.
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ui_question_login_fb(Clone)"));
        Send("CameraPlayer", "pause");
        Assert.NotNull(GameObject.Find("pause"));
    }
}
