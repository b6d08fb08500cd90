// The level editor menu (ServerMaps) and level sharing through the level server stand-in
// (stubs/LevelServer), which each test starts on a free port of its own, with UNITY_HOST_MAP
// pointing the code's host (DeadHunter.ZHunterEditorURL) at it.
using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelMenuTests : PlayerTest, IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "levels-" + Guid.NewGuid().ToString("N"));
    readonly HttpListener server;

    public LevelMenuTests()
    {
        server = LevelServer.Start(folder, 0, out int port);
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", new Uri(DeadHunter.ZHunterEditorURL).Host + "=127.0.0.1:" + port);
    }

    /// <summary>
    /// The player's saved levels live as &lt;level&gt;.txt files under myLocalScenes in the
    /// persistent folder.
    /// </summary>
    string Local(string level) => Path.Combine(persistent, "myLocalScenes", level + ".txt");
    string Held(string code) => Path.Combine(folder, "levels", code + ".txt");
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// This throws if no object has that name or it has no tk2dTextMesh.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().text;

    static void Send(string target, string method, object arg = null)
    {
        // After the message, one frame passes so that objects the handler creates or destroys are
        // in place before the test looks for them.
        Find(target).SendMessage(method, arg);
        Engine.Frames(1);
    }

    /// <summary>A level as shared: made by another player (its own name inside), region 1, zombies of the given body.</summary>
    void Hold(string code, int body = 3)
    {
        // The level has three lines: a header, a second line, and one zombie line whose body field
        // is the parameter. The superzombie test passes 21 there.
        File.WriteAllText(Held(code), "file;007fghij;id_user;fghij;desc;Shared swamp;region;1;diff;100;zomb;1;hum;1;wea;rain;fbid;0;cv;1\n"
            + "Offset;0;rot;25;0;0;pid;0;hel;0;heltime;0\n"
            + "from;95;to;0;ips;0;0;0;rot;135;type;0;isobj;0;ani;0;body;" + body + ";speed;0;Up;0;walk;0;wait;0;0;0");
    }

    void Download(string code)
    {
        Play("ServerMaps", 3);
        // The download window is opened, the code is typed, and download is pressed; the five
        // frames that follow let the request finish.
        Send("ServerMapsRequest", "open_download_ui");
        Send("code_input", "Type", code);
        Send("ui_download_level(Clone)", "press_download");
        Engine.Frames(5);
    }

    [Fact]
    public void TheMenuListsTheThreeTemplates()
    {
        Play("ServerMaps", 3);
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(File.Exists(Local("ztemplate" + i)));
            // The templates are named in reverse: ztemplate1 shows "Example 3" and ztemplate3
            // shows "Example 1", from 4 - i.
            Assert.Equal("Example " + (4 - i), Text("content_list/ztemplate" + i + "/name_text"));
        }
        // content_list has one child besides the three template rows, hence the minus one.
        Assert.Equal(3, Find("content_list").transform.childCount - 1);
    }

    [Fact]
    public void ANamedLevelIsCreatedInTheEditorAndItsSavedFileIsListedAsThePlayers()
    {
        // The boot comes first, so the menu opens on a save made by a normal start.
        Play("intro0", 45);
        SceneManager.LoadScene("ServerMaps");
        Engine.Frames(3);
        Send("ServerMapsRequest", "open_create_ui");
        Send("name_input", "Type", "Swamp");
        Send("map_toggle", "Toggle", 0);
        Find("ui_create_level(Clone)").SendMessage("create_level");
        // The expected code is "001" followed by the first five characters of the device
        // identifier; Substring throws if the identifier is shorter.
        string code = "001" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
        // The tuple checks the name, the file, map 1 and the recommended power 50 in one assert.
        Assert.Equal(("Swamp", code, 1, 50f), (LoadMission.mission_description, LoadMission.localfilename, LoadMission.mission_map, LoadMission.mission_recomended_power));
        Engine.Frames(2);
        Assert.Equal("room", Scene);

        // What the editor's create_mission_file writes, then its back.
        ServerMaps.reset_local_lines();
        // These calls write the same lines the editor writes for a level with one zombie, under
        // the code above.
        ServerMaps.local_add_line_1(code, LoadMission.localuserid, "Swamp", 1, 50, 1, 1, "sunny", "0", 1);
        ServerMaps.local_add_line_2(0, Vector3.zero, 0, 0, 0);
        ServerMaps.local_add_line_zombie(95, 0, 0, 0, 0, 135, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0);
        ServerMaps.save_local_mission(code);
        SceneManager.LoadScene("ServerMaps");
        Engine.Frames(3);
        // The level's row is named by its code.
        Send(code, "select_map");
        Assert.Equal("Swamp", Text(code + "/name_text"));
        Assert.NotNull(Find("description_mission/btns_local"));
    }

    [Fact]
    public void PlayingALevelLoadsItsRoomWithItsPeople()
    {
        Play("ServerMaps", 3);
        Send("ztemplate2", "select_map");
        Find("ServerMapsRequest").SendMessage("play_local_mission");
        // ztemplate2 loads seven person starting positions.
        Assert.Equal(("ztemplate2", 7), (LoadMission.localfilename, LoadMission.person_initial_position.Count));
        Engine.Frames(2);
        Assert.Equal("room", Scene);
    }

    [Fact]
    public void DeletingALevelRemovesItsRowAndItsFile()
    {
        Play("ServerMaps", 3);
        Send("ztemplate3", "delete_map");
        Assert.False(File.Exists(Local("ztemplate3")));
        Assert.Null(Find("ztemplate3"));
        Assert.NotNull(Find("ztemplate1"));
    }

    [Fact]
    public void ALevelIsUploadedOnceTestedAndTheServerHoldsItUnderTheCodeShown()
    {
        Play("ServerMaps", 3);
        Send("ztemplate2", "select_map");
        Send("ServerMapsRequest", "share_local_mission");
        // Until the level has been played and won, the upload button's collider is off.
        Assert.False(Find("btn_upload_level").GetComponent<Collider>().enabled);
        Send("ui_share_level(Clone)", "cancel");

        // The tested flag is stored under the level's name followed by "_tested".
        PlayerPrefs.SetInt("ztemplate2_tested", 1);   // as ui_resultado saves it when the test play is won
        Send("ServerMapsRequest", "share_local_mission");
        Send("ui_share_level(Clone)", "action_upload_level");
        // The frames give the upload time to return its code.
        Engine.Frames(70);
        // The code the server assigned is stored in PlayerPrefs under the level's name.
        string code = PlayerPrefs.GetString("ztemplate2");
        Assert.Equal(4, code.Length);
        Assert.Equal(code, Text("code_uploaded_level_text"));
        // The server must hold the local file's text unchanged.
        Assert.Equal(File.ReadAllText(Local("ztemplate2")), File.ReadAllText(Held(code)));
        Send("ui_share_level(Clone)", "share_via_mail");
        Assert.Contains("zhunter://" + code, log.ToString());
    }

    [Fact]
    public void ADownloadedCodeIsSavedInAFreshSaveAndPlayed()
    {
        Hold("k3x9");
        Download("k3x9");
        Assert.Equal(File.ReadAllText(Held("k3x9")), File.ReadAllText(Local("k3x9")));
        Assert.Equal("room", Scene);
        Assert.Equal(("k3x9", 9), (LoadMission.localfilename, EncryptedPlayerPrefs.GetInt("actual_hearts")));
        Assert.True(ServerMaps.local_map_selected.isdownloaded);
    }

    [Fact]
    public void ACodeFromALinkIsSavedAsItsLevelWhileTheTopListComesDown()
    {
        Hold("k3x9");
        DeadHunter.downloadFromURL = true;   // as the link that opens the game sets them
        DeadHunter.URLLevel = "k3x9";
        Play("ServerMaps", 8);
        Assert.Equal(File.ReadAllText(Held("k3x9")), File.ReadAllText(Local("k3x9")));
        Assert.Equal("room", Scene);
    }

    [Fact]
    public void ACodeAlreadyHeldWithNoHeartsLeftClosesTheWindow()
    {
        EncryptedPlayerPrefs.SetInt("actual_hearts", 0);
        // ztemplate2 is already a local level, so the server is never asked and the zero hearts
        // decide the outcome.
        Download("ztemplate2");
        Assert.Equal("ServerMaps", Scene);
        Assert.Null(Find("ui_download_level(Clone)"));
        Assert.NotNull(Find("btn_more_energy"));
    }

    [Fact]
    public void ACodeTheServerDoesNotHoldSaysSo()
    {
        Download("zzzz");
        Assert.Equal(LoadLanguage.gettext("EL CODIGO NO EXISTE"), Text("ui_downloading_text"));
        Assert.False(File.Exists(Local("zzzz")));
        Assert.Equal("ServerMaps", Scene);
    }

    [Fact]
    public void WithTheServerStoppedADeviceWithoutNetworkSaysThereIsNoConnection()
    {
        server.Stop();
        // This marks the device as offline; it is the case that selects the no-connection message.
        Application.internetReachability = NetworkReachability.NotReachable;
        Download("k3x9");
        Assert.Equal(LoadLanguage.gettext("NO SE PUEDE CONECTAR EN ESTE MOMENTO"), Text("ui_downloading_text"));
        Assert.Equal("ServerMaps", Scene);
    }

    [Fact]
    public void ALevelWithALockedSuperzombieNamesItAndIsNotPlayedUntilTheEditorPack()
    {
        Hold("b8ch", 21);
        Download("b8ch");
        Assert.Equal("ServerMaps", Scene);
        // The message is the translated text, a colon, and the zombie's name with a trailing
        // space.
        Assert.Equal(LoadLanguage.gettext("CONTAINS A SUPERZOMBIE LOCKED") + ":The Butcher ", Text("ui_downloading_text"));
        Send("ui_download_level(Clone)", "cancel");
        Engine.Frames(2);
        Send("b8ch", "select_map");
        Assert.Equal(LoadLanguage.gettext("CONTAINS A SUPERZOMBIE LOCKED") + ":The Butcher ", Text("lockedzombies_text"));
        // While the zombie is locked, the external level's play buttons are not shown.
        Assert.Null(Find("btns_external"));

        PlayerPrefs.SetString("editorplus", "Z");
        // The menu is reopened so that it reads the editorplus key set just before.
        Play("ServerMaps", 3);
        Send("b8ch", "select_map");
        Assert.NotNull(Find("btns_external"));
        Assert.Null(Find("EditorPack"));
    }

    [Fact]
    public void TheEditorPackIsNotBoughtThroughTheBillingThatNeverPays()
    {
        Play("ServerMaps", 3);
        Send("EditorPack", "open_purchasepack");
        Send("EditorPack", "purchase_pack");
        // The purchase fails through the billing event, and the pack's key is never written.
        Assert.Contains("purchaseFailedEvent", log.ToString());
        Assert.False(PlayerPrefs.HasKey("editorplus"));
    }

    [Fact]
    public void ARandomCodeComesFromTheServersTopListAndIsNotALocalOne()
    {
        Hold("aaaa");
        Hold("bbbb");
        Play("ServerMaps", 3);
        Send("ServerMapsRequest", "open_download_ui");
        Send("ui_download_level(Clone)", "getRandomCode");
        Assert.Contains(Find("code_input").GetComponent<tk2dUITextInput>().Text, new[] { "aaaa", "bbbb" });
        // The top list comes down into topbest.txt, where the held code "aaaa" shows as "aaaa;0".
        Assert.Contains("aaaa;0", File.ReadAllText(Path.Combine(persistent, "topbest.txt")));
    }

    public new void Dispose()
    {
        server.Close();
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
        Directory.Delete(folder, true);
        base.Dispose();
    }
}
