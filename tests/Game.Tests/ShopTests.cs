// The weapon shop (tienda) and the weapon upgrades (improveweapon), played after a first run.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test plays a first run, writes the saved values that earlier play would have left, loads
/// the shop or upgrade scene, then sends UI messages to named objects and checks both the saved
/// values and the on-screen components. Open, Send and Buy wrap that sequence, and every Send
/// advances one frame so a message's effects are visible before an assertion. Saved reads with a
/// default of -1, so -1 means the key was never written. The upgrade tests compare saved timestamps
/// with the live clock through Now, so they depend on real time passing.
/// </summary>
public class ShopTests : PlayerTest
{
    /// <summary>A first run, then the scene, with the saved values given set as earlier play would.</summary>
    void Open(string scene, params (string key, int value)[] saved)
    {
        // Values are saved after the run so the run cannot replace them, and before the load so
        // the scene reads them when it starts.
        Play("intro0", 45);
        foreach (var (key, value) in saved) SaveLoadData.saveInt(key, value);
        SceneManager.LoadScene(scene);
        // Three frames let the loaded scene's objects start before the test reads or messages
        // them.
        Engine.Frames(3);
    }

    static void Send(string target, string method)
    {
        // GameObject.Find returns null when no active object has that name, so a missing target
        // fails here with a NullReferenceException rather than at an assertion.
        GameObject.Find(target).SendMessage(method);
        Engine.Frames(1);
    }

    static WeaponShopControl Shop => UnityEngine.Object.FindObjectOfType<WeaponShopControl>();
    static MejoraArmaMenuControl Upgrades => UnityEngine.Object.FindObjectOfType<MejoraArmaMenuControl>();
    /// <summary>
    /// The -1 default lets tests tell a key that was never saved apart from one saved as 0.
    /// </summary>
    static int Saved(string key) => SaveLoadData.loadInt(key, -1);
    /// <summary>
    /// Saved timestamps are compared against this value, so both must be on the scale that
    /// ConvertTime.convert_seconds produces.
    /// </summary>
    static long Now => ConvertTime.convert_seconds(DateTime.Now);

    void Buy()
    {
        // A purchase is always sent as this pair, in this order; no test sends either message
        // alone.
        Send("WeaponShopControl", "purchase_weapon");
        Send("WeaponShopControl", "purchase_weapon_2");
    }

    [Fact]
    public void TheShopShowsTheFirstWeaponWithItsPriceAndTheCarouselTheOthers()
    {
        Open("tienda");
        Send("WeaponShopControl", "select_primary");
        Assert.Equal("Hunting Rifle", Shop.weapon_name.text);
        Assert.Equal("0", Shop.weapon_money.text);
        // A left swipe moves the carousel forward, just as show_next_weapon does, so the next call
        // lands on Dragunov.
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Left);
        Assert.Equal("Scout Rifle", Shop.weapon_name.text);
        Assert.Equal("1500", Shop.weapon_money.text);
        Send("WeaponShopControl", "show_next_weapon");
        Assert.Equal("Dragunov", Shop.weapon_name.text);
        Send("WeaponShopControl", "show_previous_weapon");
        Assert.Equal("Scout Rifle", Shop.weapon_name.text);
    }

    [Fact]
    public void ABoughtWeaponIsPaidUnlockedEquippedAndCarriedInTheNextMission()
    {
        Open("tienda", ("money", 2000));
        Send("WeaponShopControl", "select_primary");
        Send("WeaponShopControl", "show_next_weapon");
        Buy();
        // The money left is 2000 minus the Scout Rifle's price of 1500 shown in the first test.
        Assert.Equal(500, Saved("money"));
        Assert.Equal(1, Saved("weapon_3_unlocked"));
        Assert.Equal(3, Saved("id_arma_primaria"));
        Assert.True(Shop.estuseleccion.activeSelf);

        // A new start of the program: the mission reads the weapons as saved
        WeaponsManager.id_arma_selected = -1;
        WeaponsManager.id_arma_primaria = 0;
        SceneManager.LoadScene("room");
        Engine.Frames(3);
        // Both fields read 3 even though id_arma_selected was reset to -1, so the room scene sets
        // the selected weapon as well as the primary from the saved id.
        Assert.Equal(3, WeaponsManager.id_arma_primaria);
        Assert.Equal(3, WeaponsManager.id_arma_selected);
    }

    [Fact]
    public void WithTooLittleMoneyNothingIsTakenAndTheStoreIsAskedFor()
    {
        Open("tienda");
        Send("WeaponShopControl", "select_primary");
        Send("WeaponShopControl", "show_next_weapon");
        Buy();
        // The money is unchanged, and the unlock key was never written, so it reads -1.
        Assert.Equal(INITIAL_CONTENT.MONEY, Saved("money"));
        Assert.Equal(-1, Saved("weapon_3_unlocked"));
        Assert.Equal(0, Saved("id_arma_primaria"));
        // The "(Clone)" suffix is the name Unity gives an instantiated prefab, so this finds the
        // store window that the failed purchase opened.
        Assert.NotNull(GameObject.Find("uiIAPurchases(Clone)"));
        Send("uiIAPurchases(Clone)", "close_store");
        // Closing the store must also clear the shared window flag, or other UI would still act as
        // if a window were open.
        Assert.False(DeadHunter.is_ui_window_opened);
    }

    [Fact]
    public void EquippingAnOwnedWeaponIsSaved()
    {
        Open("tienda", ("weapon_3_unlocked", 1));
        Send("WeaponShopControl", "select_primary");
        Send("WeaponShopControl", "show_next_weapon");
        // An unlocked weapon shows the select button, so select_weapon equips it without any
        // payment.
        Assert.True(Shop.btn_seleccionar.activeSelf);
        Send("WeaponShopControl", "select_weapon");
        Assert.Equal(3, Saved("id_arma_primaria"));
        Assert.Equal(3, Saved("id_arma_selected"));
        Assert.True(Shop.estuseleccion.activeSelf);
    }

    [Fact]
    public void AConsumableBoughtAddsAPackToItsSavedCount()
    {
        Open("tienda");
        Send("WeaponShopControl", "select_consumibles");
        Assert.Equal("Spanky Bars", Shop.weapon_description2.text);
        Buy();
        // One purchase adds a single pack of shop_pack_consumibles_count to the starting count and
        // costs 5 gold.
        Assert.Equal(DeadHunter.initial_spankys + DeadHunter.shop_pack_consumibles_count, Saved("spankys"));
        Assert.Equal(INITIAL_CONTENT.GOLD - 5, Saved("gold"));
        Assert.Equal((DeadHunter.initial_spankys + DeadHunter.shop_pack_consumibles_count) + "", Shop.consumibles_actual_value.text);
    }

    [Fact]
    public void TheNewsletterSignUpFailsHereAndTheShopLoadsWithTheUnlockedM16()
    {
        Open("tienda");
        GameObject signup = Shop.transform.Find("newsletterUI").gameObject;
        signup.SetActive(true);
        signup.GetComponent<tk2dUITextInput>().Text = "player@example.com";
        Engine.Frames(1);
        signup.SendMessage("aceptar");
        const string failed = "Error attempting to load email server txt";
        // The loop polls the base class's log for up to 300 frames and stops as soon as the
        // failure message appears.
        for (int i = 0; i < 300 && !log.ToString().Contains(failed); i++) Engine.Frames(1);
        Engine.Frames(3);
        Assert.Contains(failed, log.ToString());
        // After the failed sign-up, weapon 2 is still saved as unlocked and as the secondary, and
        // the shop shows it selected.
        Assert.Equal(1, Saved("weapon_2_unlocked"));
        Assert.Equal(2, Saved("id_arma_secundaria"));
        Assert.Equal("M16", Shop.weapon_name.text);
        Assert.True(Shop.estuseleccion.activeSelf);
    }

    [Fact]
    public void TheUpgradeScreenShowsTheTutorialStepOnceAndSwipesBetweenTheTwoWeapons()
    {
        Open("improveweapon");
        Assert.NotNull(GameObject.Find("MODE_TUTORIAL/improve"));
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Left);
        Assert.Equal("Pistol", Upgrades.ui_weapon_name.text);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Right);
        Assert.Equal("Hunting Rifle", Upgrades.ui_weapon_name.text);
        SceneManager.LoadScene("improveweapon");
        Engine.Frames(3);
        // On the second load the tutorial root is absent, so the tutorial step is shown only once.
        Assert.Null(GameObject.Find("MODE_TUTORIAL"));
    }

    [Fact]
    public void AnUpgradeWithMoneyStartsItsTimer()
    {
        Open("improveweapon");
        Send("MejoraArmaMenuControl", "upgrade_power");
        Assert.Equal(INITIAL_CONTENT.MONEY - 100, Saved("money"));
        Assert.Equal(1, Saved("future_weapon_0_power_futurestatus"));
        // The timer ends about 60 seconds from now; the 58 to 60 range allows for rounding and the
        // frames that pass.
        Assert.InRange(Saved("future_weapon_0_power_timestamp") - Now, 58, 60);
        // The stat keeps its unset value until the timer ends or is paid off.
        Assert.Equal(-1, Saved("status_weapon_0_power"));
        Assert.True(Upgrades.ui_wait_power.activeSelf);
        Assert.False(Upgrades.ui_power.activeSelf);
    }

    [Fact]
    public void FinishingAnUpgradeWithGoldRaisesTheStatAtOnce()
    {
        Open("improveweapon");
        Send("MejoraArmaMenuControl", "upgrade_power");
        Send("MejoraArmaMenuControl", "upgrade_power_now");
        // Paying 2 gold moves the future status into the stat and clears the pending entry to -1.
        Assert.Equal(1, Saved("status_weapon_0_power"));
        Assert.Equal(INITIAL_CONTENT.GOLD - 2, Saved("gold"));
        Assert.Equal(-1, Saved("future_weapon_0_power_futurestatus"));
        Send("CheckUpgradeWeapons", "aceptar_mejora");
        // At power level 1 the screen shows 12.5, and only after the popup is accepted.
        Assert.Equal("12.5", Upgrades.ui_power_value.text);
        Assert.Equal(1, Upgrades.ui_bar_power.valor);
        Assert.True(Upgrades.ui_power.activeSelf);
    }

    [Fact]
    public void ATimedUpgradeWhoseTimeHasPassedIsCompletedWithItsPopup()
    {
        Play("intro0", 45);
        // A timestamp 5 seconds in the past makes the upgrade already due when the scene loads.
        SaveLoadData.saveInt("future_weapon_0_zoom_timestamp", (int)Now - 5);
        SaveLoadData.saveInt("future_weapon_0_zoom_futurestatus", 2);
        SceneManager.LoadScene("improveweapon");
        Engine.Frames(3);
        Assert.Equal(2, Saved("status_weapon_0_zoom"));
        Assert.Equal(-1, Saved("future_weapon_0_zoom_timestamp"));
        CheckUpgradeWeapons check = UnityEngine.Object.FindObjectOfType<CheckUpgradeWeapons>();
        Assert.True(check.uibtn.activeSelf);
        Assert.Equal("Hunting Rifle", check.ui_line1_text.text);
        // The saved status 2 is shown as "LEVEL 3", one above the stored value.
        Assert.Equal("LEVEL 3", check.ui_line3_text.text);
        Assert.True(check.btn_ok.activeSelf);
        Send("CheckUpgradeWeapons", "aceptar_mejora");
        Assert.False(check.uibtn.activeSelf);
        Assert.Equal(2, Upgrades.ui_bar_zoom.valor);
    }

    [Fact]
    public void TwoDueUpgradesShowTheirPopupsOneAfterTheOther()
    {
        Play("intro0", 45);
        foreach (string stat in new[] { "zoom", "power" })
        {
            SaveLoadData.saveInt("future_weapon_0_" + stat + "_timestamp", (int)Now - 5);
            SaveLoadData.saveInt("future_weapon_0_" + stat + "_futurestatus", 1);
        }
        SceneManager.LoadScene("improveweapon");
        Engine.Frames(40);   // the check runs every second
        // A sum of 1 holds whichever of the two stats was completed first, so the test does not
        // depend on that order.
        Assert.Equal(1, Saved("status_weapon_0_zoom") + Saved("status_weapon_0_power"));   // one done (1), one waiting (0)
        Send("CheckUpgradeWeapons", "aceptar_mejora");
        Engine.Frames(40);
        // Once the first popup is accepted, the next check completes the other stat, leaving both
        // at 1.
        Assert.Equal(1, Saved("status_weapon_0_power"));
        Assert.Equal(1, Saved("status_weapon_0_zoom"));
    }
}
