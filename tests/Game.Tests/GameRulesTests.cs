/*
 * Checks individual game rules after a short boot: text lookup fallbacks, how saved floats and
 * ints read back, extreme mode applied to the tutorial mission, the range of a weapon upgrade,
 * server settings kept in persistent and applied at boot, and the reset of a too-low move
 * sensitivity on a later run.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameRulesTests : PlayerTest
{
    [Fact]
    public void LanguageFallsBackToTheKeyAndToEnglish()
    {
        Play("intro0", 1);
        // An unknown key comes back as itself, and an unknown language falls back to en.
        Assert.Equal("NO SUCH TEXT", LoadLanguage.gettext("NO SUCH TEXT"));
        LoadLanguage.change_language_to("xx");
        Assert.Equal("en", LoadLanguage.language);
        Assert.Equal("LOADING", LoadLanguage.gettext("LOADING"));
    }

    [Fact]
    public void SavedValuesRoundFloatsAndReadABadIntAsZero()
    {
        Play("intro0", 1);
        SaveLoadData.saveFloat("rank", 1.23456f);
        // Saved floats read back rounded to three decimals: 1.23456 gives 1.235.
        Assert.Equal(1.235f, SaveLoadData.loadFloat("rank", 0f));
        SaveLoadData.saveString("money", "lots");
        // A string stored under an int key reads as 0, not the default 500, and logs the read
        // error; a key never saved still gives its default.
        Assert.Equal(0, SaveLoadData.loadInt("money", 500));
        Assert.Contains("ERROR AL LEER VARIABLE INT: money", log.ToString());
        Assert.Equal(7, SaveLoadData.loadInt("missing", 7));
    }

    [Fact]
    public void ExtremeModeHardensTheTutorialMission()
    {
        Play("intro0", 1);
        SaveMissions.checkpath();
        SaveMissions.copyResourcesToDocuments();
        DeadHunter.MODE_EXTREME = true;
        // The static flag is reset in finally, so a failing load cannot leave later tests in
        // extreme mode.
        try { LoadMission.carga_mision("", 1, 1, 1); }
        finally { DeadHunter.MODE_EXTREME = false; }
        Assert.Equal(110f, LoadMission.mission_recomended_power);
        Assert.Equal(50, LoadMission.mission_reward);
        Assert.Equal(new[] { 34, 26, 2 }, LoadMission.person_cuerpo);
        Assert.Equal(new[] { 0.7f, 0.7f, 0.75f }, LoadMission.initial_speed);
    }

    [Fact]
    public void WeaponUpgradesMoveAStatFromItsBaseToItsMax()
    {
        Play("intro0", 1);
        WeaponsManager.Load_armas();
        WeaponsManager.id_arma_selected = 0;
        WeaponsManager.update_parameters_selected();
        Assert.Equal(10f, WeaponsManager.selected_actual_power);
        // Setting the upgrade status to num_max_status moves power from its base of 10 to its
        // maximum of 20.
        SaveLoadData.saveInt("status_weapon_0_power", DeadHunter.num_max_status);
        WeaponsManager.update_parameters_selected();
        Assert.Equal(20f, WeaponsManager.selected_actual_power);
        Assert.False(WeaponsManager.IsWeaponAvailable(7));
    }

    [Fact]
    public void TheKeptServerSettingsApplyAtBoot()
    {
        // Written before the run so the boot finds it; the unknown setting next to it does not
        // stop the known one from applying.
        File.WriteAllText(Path.Combine(persistent, "serverdata.txt"), "frecuencia_show_admob=7\nno_such_setting=1\n");
        int before = DeadHunter.frecuencia_show_admob;
        try
        {
            Play("intro0", 2);
            Assert.Equal(7, DeadHunter.frecuencia_show_admob);
        }
        finally { DeadHunter.frecuencia_show_admob = before; }
    }

    [Fact]
    public void ALaterRunResetsATooLowSensitivity()
    {
        Play("intro0", 45);
        SaveLoadData.saveFloat("move_sensibilidad", 0.1f);
        Play("intro0", 10);
        Assert.Equal(DeadHunter.move_sensibilidad_default, SaveLoadData.loadFloat("move_sensibilidad", 0f));
    }
}
