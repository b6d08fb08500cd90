// The in-level editors: the player's level editor (ModeEditorLocal, the scene editorLocal added to a
// level's room) with its tutorial, and the designers' mission editor (ModeEditor, the scene editor).
// Each test begins with the editor pack set in the save, as after its purchase.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : PlayerTest
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so this runs before each test. LevelMenuTests
    /// sets the same key mid-test to make a level with a locked superzombie playable.
    /// </summary>
    public EditorTests() => PlayerPrefs.SetString("editorplus", "Z");

    /// <summary>
    /// For example, "lv1" maps to persistent/myLocalScenes/lv1.txt, the folder the player's levels
    /// are saved in.
    /// </summary>
    string Local(string level) => Path.Combine(persistent, "myLocalScenes", level + ".txt");
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// The slash path finds child i of the spawns object, so i is a spawn's name, not a list index.
    /// </summary>
    static Vector3 Spawn(int i) => Find("spawns/" + i).transform.position;

    static void Send(string target, string method, object arg = null)
    {
        // SendMessage calls the handler at once on every component of the object. The frame after
        // lets Update and started coroutines act before the next step.
        Find(target).SendMessage(method, arg);
        Engine.Frames(1);
    }

    // The player's touch on a spawn's box, as the editor camera sees it.
    static void Touch(int spawn)
    {
        // The touch lands where the main camera shows the spawn. The four frames after let it be
        // handled before the next touch.
        FingerGestures.Touch(Camera.main.WorldToScreenPoint(Spawn(spawn)));
        Engine.Frames(4);
    }

    // A touch where the screen shows the spawn: a drag first brings the camera over it when it is off screen.
    static void TouchOnScreen(int spawn)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(Spawn(spawn));
        if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
        {
            // The drag must move the camera by its horizontal offset to the spawn, so only x and z
            // are used, divided by pan_speed. For example, an offset of (6, 20, -4) with pan_speed
            // 2 gives a drag of (3, -2).
            Vector3 d = (Camera.main.transform.position - Spawn(spawn)) / Object.FindObjectOfType<CameraTouchActions>().pan_speed;
            FingerGestures.Drag(new Vector2(640, 360), new Vector2(d.x, d.z));
            p = Camera.main.WorldToScreenPoint(Spawn(spawn));
        }
        // If the drag did not bring the spawn onto the screen, the test fails here instead of
        // touching empty space.
        Assert.InRange(p.x, 0, Screen.width);
        Assert.InRange(p.y, 0, Screen.height);
        FingerGestures.Touch(p);
        Engine.Frames(4);
    }

    /// <summary>
    /// The spawns touched, in order, make one character line. The first is its start, the last its
    /// target and any between are its path, as the saved line from;3;to;15;ips;9 shows for the
    /// points 3, 9 and 15.
    /// </summary>
    static void Place(string line, params int[] points)
    {
        Send("MODE_EDITOR", line);
        foreach (int p in points) Touch(p);
        Send("MODE_EDITOR", "save_character_line");
    }

    // ServerMaps' create window, then the editor in the level's room.
    static void CreateLevel()
    {
        Engine.Boot("intro0");   // a first run
        Engine.Frames(45);
        Engine.Boot("ServerMaps");
        Engine.Frames(3);
        Send("ServerMapsRequest", "open_create_ui");
        Send("name_input", "Type", "Swamp");
        // Toggle 0 picks map 1; the saved header's region;1 and LoadMission.mission_map both show
        // it.
        Send("map_toggle", "Toggle", 0);
        // create_level is called without a frame after it, because the 40 frames that follow cover
        // the room's load.
        Find("ui_create_level(Clone)").SendMessage("create_level");
        Engine.Frames(40);
    }

    [Fact]
    public void ALevelCreatedInServerMapsOpensInItsRoomInTheEditorWithTheTutorialsFirstStep()
    {
        CreateLevel();
        Assert.Equal("room", Scene);
        // The editor found every spawn of the room, which the tutorial's later touches need.
        Assert.Equal(262, Object.FindObjectOfType<ModeEditorLocal>().spawn_container.childCount);
        Assert.NotNull(Find("TUTORIAL_EDITOR(Clone)/step0a"));
        Assert.Null(Find("btn_newhuman"));
        Send("btn_next", "SimulateClick");
        Assert.NotNull(Find("TUTORIAL_EDITOR(Clone)/step1"));
        Assert.NotNull(Find("btn_newhuman"));
        // The flag is saved as soon as the first step is left, not only at the tutorial's end.
        Assert.Equal(1, PlayerPrefs.GetInt("hidetutEditor"));
    }

    [Fact]
    public void TheTutorialGoesThroughEveryStepWithTouchesOnScreenToItsEnd()
    {
        CreateLevel();
        Send("btn_next", "SimulateClick");
        Send("btn_newhuman", "SimulateClick");
        TouchOnScreen(106);
        Send("btn_savezombie", "SimulateClick");
        Send("btn_newzombie", "SimulateClick");
        Engine.Frames(90);   // the camera flies to where step 5 points
        foreach (int spawn in new[] { 219, 26, 106 }) TouchOnScreen(spawn);
        Send("btn_savezombie", "SimulateClick");
        Send("btn_tutorial_10", "SimulateClick");
        Send("btn_tutorial_11", "SimulateClick");
        // log holds everything logged during the test, so any exception logged by a tutorial step
        // fails it.
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Null(Find("TUTORIAL_EDITOR(Clone)/step10"));
        // After the tutorial ends, every spawn's collider must be enabled, so any spawn can be
        // touched again.
        Assert.All(Object.FindObjectOfType<ModeEditorLocal>().spawn_container.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
        Assert.Equal(1, PlayerPrefs.GetInt("hidetutEditor"));
    }

    [Fact]
    public void AZombieWithAPathAndAHumanAreSavedInTheLevelFileAndServerMapsPlaysItWithThem()
    {
        CreateLevel();
        // The positions are read now because the scene goes to ServerMaps and back. They are
        // compared later with where the played level puts its people.
        Vector3 zombie = Spawn(3), human = Spawn(8);
        Place("new_zombie_line", 3, 9, 15);
        Place("new_human_line", 8);
        Send("MODE_EDITOR", "change_zombiesobjetive_down");
        Send("MODE_EDITOR", "create_mission_file");
        Engine.Frames(2);
        Assert.Equal("ServerMaps", Scene);
        string code = LoadMission.localfilename;
        string[] lines = File.ReadAllLines(Local(code));
        // id_user is the code without its first three characters. LevelMenuTests builds the code
        // as "001" plus five characters of the device id.
        Assert.Equal("file;" + code + ";id_user;" + code.Substring(3) + ";desc;Swamp;region;1;diff;50;zomb;1;hum;1;wea;sunny;fbid;0;cv;1", lines[0]);
        // The file has four lines: the header, the Offset line, then one line per character in the
        // order they were placed.
        Assert.Equal(4, lines.Length);
        // the bodies are drawn at random
        Assert.Matches("^from;3;to;15;ips;9;0;0;rot;180;type;2;isobj;1;ani;0;body;[2-8];speed;0.5;Up;0;walk;0.1;wait;0;0;0$", lines[2]);
        Assert.Matches("^from;8;to;0;ips;0;0;0;rot;180;type;0;isobj;0;ani;0;body;[2-8];speed;0;Up;0;walk;0;wait;0;0;0$", lines[3]);

        Send(code, "select_map");
        Find("ServerMapsRequest").SendMessage("play_local_mission");
        Engine.Frames(30);
        Assert.Equal("room", Scene);
        // Characters are spawned in file order. person0 is the zombie with type 2 and person1 the
        // human with type 0, each on the spawn it started from.
        Assert.Equal((zombie, 2), (Find("person0").transform.position, Find("person0").GetComponent<PersonControl2>().person_actual_type));
        Assert.Equal((human, 0), (Find("person1").transform.position, Find("person1").GetComponent<PersonControl2>().person_actual_type));
    }

    [Fact]
    public void EditingALevelShowsItsPeopleAndBackReturnsToServerMapsWithoutSaving()
    {
        // The folder is created first because a fresh persistent folder may not have it yet.
        Directory.CreateDirectory(Path.GetDirectoryName(Local("lv1")));
        string level = "file;lv1;id_user;abcde;desc;Pier;region;1;diff;50;zomb;1;hum;1;wea;rain;fbid;0;cv;1\n"
            + "Offset;0;rot;25;0;0;pid;0;hel;0;heltime;0\n"
            + "from;3;to;15;ips;0;0;0;rot;180;type;2;isobj;1;ani;0;body;7;speed;0.5;Up;0;walk;0.1;wait;0;0;0\n"
            + "from;8;to;0;ips;0;0;0;rot;180;type;0;isobj;0;ani;0;body;5;speed;0;Up;0;walk;0;wait;0;0;0";
        File.WriteAllText(Local("lv1"), level);
        Engine.Boot("ServerMaps");
        Engine.Frames(3);
        Send("lv1", "select_map");
        Find("ServerMapsRequest").SendMessage("edit_local_mission");
        Engine.Frames(40);
        Assert.Equal("room", Scene);
        // The two characters of the file get unique IDs 1 and 2, whatever order FindObjectsOfType
        // returns them in.
        Assert.Equal(new[] { 1, 2 }, Object.FindObjectsOfType<EditorCharacter>().Select(c => c.uniqueID).OrderBy(i => i));
        Assert.Null(Find("TUTORIAL_EDITOR(Clone)"));
        Send("MODE_EDITOR", "back");
        Engine.Frames(2);
        Assert.Equal("ServerMaps", Scene);
        // The file must match the text written above exactly, so back writes nothing.
        Assert.Equal(level, File.ReadAllText(Local("lv1")));
    }

    [Fact]
    public void ALevelWithoutAHumanIsNotSavedAndTheEditorSaysSo()
    {
        CreateLevel();
        Place("new_zombie_line", 3);
        Send("MODE_EDITOR", "create_mission_file");
        Assert.Equal("room", Scene);
        // The message is compared in the current language through gettext. The scene stays the
        // room and no level file is written under the code.
        Assert.Contains(LoadLanguage.gettext("CREA AL MENOS UN HUMANO"), log.ToString());
        Assert.True(EtceteraAndroidManager.Answer("OK"));
        Assert.False(File.Exists(Local(LoadMission.localfilename)));
    }

    // The designers' editor, from mission select, with mission 1-1-1 open.
    static void OpenMission111()
    {
        Engine.Boot("missions");
        Engine.Frames(3);
        Send("MissionControl", "mode_editor");
        Engine.Frames(10);
        Send("mission_1_1_1.txt", "select_mission_file");
        Send("MODE_EDITOR", "open_mission_selected");
    }

    [Fact]
    public void TheDesignersEditorAddsAZombieLineToMission111ThroughSaveMissionsAndTestPlaysIt()
    {
        OpenMission111();
        Place("new_zombie_line", 9, 15);
        Send("MODE_EDITOR", "create_mission_file");
        // The designers' editor saves under persistent/scenes/1/1 and uses the long field names,
        // such as initialpositionid and objetiveposition, where the player's files use from and
        // to.
        string[] lines = File.ReadAllLines(Path.Combine(persistent, "scenes", "1", "1", "mission_1_1_1.txt"));
        Assert.Equal(7, lines.Length);
        Assert.Matches("^initialpositionid;9;objetiveposition;15;intermedio_points;0;0;0;initial_rotation;180;typehuman;2;isobjetive;1;initial_animation;0;body;[2-8];initial_speed;0.5;startUp;0;starttowalk;0.1;waittimes;0;0;0$", lines[6]);

        Vector3 added = Spawn(9);
        Send("MODE_EDITOR", "test_mission_file");
        Engine.Frames(30);
        Assert.Equal("room", Scene);
        // The added zombie comes fourth when the mission is played, so it is person3, standing on
        // spawn 9.
        Assert.Equal(added, Find("person3").transform.position);
    }

    // Back while a saved character is selected discards only the edit: the character stays placed.
    [Fact]
    public void TheDesignersEditorKeepsACharacterWhoseEditBackDiscards()
    {
        OpenMission111();
        ModeEditor editor = Object.FindObjectOfType<ModeEditor>();
        Send("ui_character_created_template(Clone)", "SimulateClick");
        Send("MODE_EDITOR", "back");
        // A character stays saved after back; only its edit is discarded.
        Assert.All(editor.character_saved, c => Assert.True(c));
        // Unity's bool conversion is false for destroyed objects, so every final line renderer
        // must still exist.
        Assert.All(editor.lineRenderersFinal, l => Assert.True(l));
    }

}
