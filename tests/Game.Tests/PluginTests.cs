/*
 * Checks the bundled water, shadow-light and alphabet code: a water demo's Escape key, the wave
 * solver and mesh on a small grid, a rain mission's light, and a tool that writes every character
 * in use. The water mesh test runs LinearWaveEqueationSolver and DynamicWaterMesh directly with no
 * scene; the others play a scene and inspect what it built.
 */
using IxdaRen.DynamicWaterSystem;
using UnityEngine;
using Xunit;

public class PluginTests : PlayerTest
{
    // DW_DemoGUI is abstract and the first commit holds none of its demos: a demo of the test's own.
    class BoatDemoGUI : DW_DemoGUI { }

    /// <summary>
    /// Normals are on and computed the fast way, with no tangents and no baked obstruction data.
    /// </summary>
    class WaterSettings : IDynamicWaterSettings
    {
        public bool CalculateNormals => true;
        public bool UseFastNormals => true;
        public bool SetTangents => false;
        public bool MeshBakeObstructionData => false;
    }

    [Fact]
    public void EscapeInAWaterDemoFadesOutToTheWaterMenu()
    {
        Play("DW_Menu", 1);
        var demo = new GameObject("demo", typeof(BoatDemoGUI));
        Engine.Frames(1);
        Input.PressKey(KeyCode.Escape);
        // The demo still exists 10 frames after Escape and is gone by 20, so its fade ends between
        // the two.
        Engine.Frames(10);
        Assert.True(demo != null);
        Engine.Frames(10);
        Assert.True(demo == null);
        Assert.Equal("DW_Menu", Scene);
        Assert.NotNull(Object.FindObjectOfType<DW_BoatController>());
    }

    [Fact]
    public void AWaterMeshDisturbedAtOnePointSpreadsItsWave()
    {
        var water = new DynamicWaterMesh(10, new Vector2(10f, 10f), new WaterSettings());
        var grid = new Vector2Int(11, 11);
        // An 11 × 11 vertex grid for the 10-cell mesh is indexed row × 11 + column, so 5 * 11 + 5
        // is the centre.
        float[] field = new float[121], next = new float[121], speed = new float[121];
        field[5 * 11 + 5] = 1f;
        Vector3[] Step()
        {
            // Each step writes into next and then swaps, leaving the newest heights in field for
            // the mesh and the next step.
            LinearWaveEqueationSolver.Solve(field, next, speed, null, grid, 1f, 1f, out _);
            (field, next) = (next, field);
            water.IsDirty = true;
            water.UpdateMesh(field, null);
            return water.Mesh.vertices;
        }
        Vector3[] v = Step();
        // One step lifts the neighbour to 0.25 and leaves the cell two away at 0; after three
        // steps the third cell moves but the fourth does not, so the wave spreads one cell per
        // step.
        Assert.Equal(0.25f, v[5 * 11 + 6].y);
        Assert.Equal(0f, v[5 * 11 + 7].y);
        Step();
        v = Step();
        Assert.NotEqual(0f, v[5 * 11 + 8].y);
        Assert.Equal(0f, v[5 * 11 + 9].y);
        Vector3 normal = water.Mesh.normals[5 * 11 + 7];
        // A central difference across columns 6 and 8, two units apart, so the expected normal is
        // (h6 - h8, 2, 0) normalised.
        Vector3 slope = new Vector3(v[5 * 11 + 6].y - v[5 * 11 + 8].y, 2f, 0f).normalized;
        Assert.Equal(slope.x, normal.x, 2);
        Assert.Equal(slope.y, normal.y, 2);
    }

    [Fact]
    public void ARainMissionPutsTheLightAtItsRainPlaceWithARainShadow()
    {
        Play("intro0", 45);   // a first run copies the missions out
        LoadMission.mission_map = 1;   // mission 1-3-1, a rain mission, as mission select starts it
        LoadMission.last_type_mission_selected = 3;
        LoadMission.last_mission_1_unblocked = LoadMission.last_mission_2_unblocked = 1;
        Play("room", 30);
        Assert.Equal("rain", LoadMission.weather);
        GameObject light = GameObject.Find("light");
        Assert.Equal(GameObject.Find("lights/light_rain").transform.position, light.transform.position);
        Assert.Equal(new Color(0f, 0f, 0f, 0.2f), light.GetComponent<ShadowVolumeSource>().ShadowColor);
    }

    [Fact]
    public void TheAlphabetToolWritesEveryCharacterOfTheLanguageAndNoteTexts()
    {
        Play("DW_Menu", 1);
        new GameObject("alfabeto", typeof(CreateAlfabeto2TXT));
        Engine.Frames(1);
        string alphabet = System.IO.File.ReadAllText(System.IO.Path.Combine(persistent, "alfabeto.txt"));
        foreach (string code in new[] { "es", "en", "fr", "it", "de" })
            foreach (char c in Resources.Load<TextAsset>("language_" + code).text + Resources.Load<TextAsset>("notes/note12_" + code).text)
                Assert.Contains(c, alphabet);
        // The file's length equals the number of distinct characters in it, so each character
        // appears once.
        Assert.Equal(alphabet.Length, new System.Collections.Generic.HashSet<char>(alphabet).Count);
    }
}
