// The in-app store (Prefabs/uiIAPurchases, DHStorekit) and the starter pack, from the main menu of a
// later run. A purchase goes to the Android host, which is absent: only a test's own call pays.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays scenes through Play, then reads the game's saved values, PlayerPrefs and the
/// captured log to see what the store did or left undone.
/// </summary>
public class StoreTests : PlayerTest
{
    // A first run, the saved values that playing would leave, then a later run to the main menu.
    void PlayMain(params (string key, int value)[] saved)
    {
        // The first Play makes the first run, so the values saved next are read by the second run
        // when it starts.
        Play("intro0", 45);
        foreach (var (key, value) in saved) SaveLoadData.saveInt(key, value);
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    /// <summary>
    /// SendMessage runs the handler at once, and the one frame after it lets what the handler
    /// started run before the caller looks.
    /// </summary>
    static void Send(string target, string method)
    {
        GameObject.Find(target).SendMessage(method);
        Engine.Frames(1);
    }

    /// <summary>
    /// The extra frame lets uiIAPurchases exist before a tab message is sent to it. A null tab
    /// leaves the store on the tab it opens with, the special packs.
    /// </summary>
    static void OpenStore(string tab = null)
    {
        Send("MenuControl", "go_packs");
        Engine.Frames(1);
        if (tab != null) Send("uiIAPurchases", tab);
    }

    /// <summary>
    /// Unity returns null here when no DHStorekit is loaded, as after the store closes.
    /// </summary>
    static DHStorekit Store => UnityEngine.Object.FindObjectOfType<DHStorekit>();

    // The title and price of each tile the store shows, in order.
    static string[] Tiles() => Store.content_list.Cast<Transform>().Select(t => t.GetComponent<DHStoreKit_Item>())
        .Where(i => i).Select(i => i.pack_text.text + " " + i.button_text.text).ToArray();

    static int Gold => SaveLoadData.loadInt("gold", 0);

    [Fact]
    public void ThePacksButtonOpensTheStoreOnTheSpecialPacksOfTheCatalogue()
    {
        PlayMain();
        IAPManager.IAPlist_PRE_loaded = false;   // the store is the first to read the catalogue
        OpenStore();
        Assert.Equal(new[] { "EXTREME PACK ¥90", "DOUBLE PACK ¥6" }, Tiles());
        Assert.True(DeadHunter.is_ui_window_opened);
    }

    [Fact]
    public void TheGoldAndMoneyTabsShowTheirPacks()
    {
        PlayMain();
        OpenStore("show_gold");
        Assert.Equal(new[] { "60 GOLD ¥3", "150 GOLD ¥6", "520 GOLD ¥25", "1120 GOLD ¥49", "2400 GOLD ¥99" }, Tiles());
        Send("uiIAPurchases", "show_money");
        Assert.Equal(new[] { "20000 COINS ¥6", "55000 COINS ¥15", "120000 COINS ¥30", "500000 COINS ¥99" }, Tiles());
        // This reads the discount label of the child at index 4 of the content list. Tiles skips
        // children without an item, so this index need not be a tile's position.
        Assert.Equal("30%", Store.content_list.GetChild(4).GetComponent<DHStoreKit_Item>().porcentaje_value.text);
    }

    [Fact]
    public void BuyingAPackAsksTheHostAndGrantsNothing()
    {
        PlayMain();
        OpenStore("show_gold");
        int gold = Gold;
        // Find returns the first clone it meets. The 60 gold checked in the next test shows that
        // this is the 60 GOLD tile.
        Send("item_template(Clone)", "press_button");
        Engine.Frames(30);
        Assert.Contains("[Android] buyGemsOfMoney(4, 3, ", log.ToString());
        // Without a success call from the host, gold stays the same and the purchase counter stays
        // unset.
        Assert.Equal(gold, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("comprasIAP", 0));
    }

    [Fact]
    public void TheHostsSuccessCallForAGoldPackAddsItsGoldOnceAndCountsThePurchase()
    {
        PlayMain();
        OpenStore("show_gold");
        int gold = Gold;
        Send("item_template(Clone)", "press_button");
        // Id "4" is the same id that buyGemsOfMoney logs in the test above.
        AdsManager.instance.payHandlerSuccess("4");   // the host's call once the player has paid
        Engine.Frames(30);
        Assert.Equal(gold + 60, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("comprasIAP", 0));
        Assert.Equal(1, SaveLoadData.loadInt("usuarioPago", 0));
        Assert.Equal("PURCHASE SUCCESSFUL", Store.ui_purchasing_mensaje_title.text);
        Send("uiIAPurchases", "close_ui_purchasing_info");
        Assert.Null(GameObject.Find("uiIAPurchases"));
        // Closing the message and the store adds nothing more, so the gold is still the one pack's
        // 60.
        Assert.Equal(gold + 60, Gold);
    }

    [Fact]
    public void ThePlayersSendCannotPayAPack()
    {
        Play("intro0", 45);   // a first run; the player's run below is a later one
        int gold = Gold;
        // The script runs 45 frames, sends both pay handlers with id 4, then quits. The Player
        // entry point reads it from standard input.
        Console.SetIn(new System.IO.StringReader("frames 45\nsend AdsManager payHandlerSuccess 4\nsend AdsManager payOrderHandlerSuccess 4\nquit\n"));
        // The entry point is static, so it is invoked with a null target and one empty argument
        // array.
        System.Reflection.Assembly.Load("Player").EntryPoint.Invoke(null, new object[] { new string[0] });
        Assert.Equal(gold, Gold);
        Assert.Contains("payOrderHandlerSuccess refused: payments come only from the billing host", log.ToString());
    }

    [Fact]
    public void CloseStoreClosesTheStore()
    {
        PlayMain();
        OpenStore();
        Send("uiIAPurchases", "close_store");
        Assert.Null(GameObject.Find("uiIAPurchases"));
        // Closing clears the window-open flag that opening the store set.
        Assert.False(DeadHunter.is_ui_window_opened);
    }

    [Fact]
    public void TheEditorPackOfMissionSelectIsNotBoughtThroughGooglePlay()
    {
        Play("intro0", 45);
        Play("missions", 3);
        Send("MissionControl", "open_purchaseEditor");
        Send("ui_banner_editorPack(Clone)", "open_purchasepack");
        Send("ui_banner_editorPack(Clone)", "purchase_pack");
        Assert.Contains("purchaseFailedEvent", log.ToString());
        // "A" is only the default, so getting it back means editorplus was never written.
        Assert.Equal("A", PlayerPrefs.GetString("editorplus", "A"));
        Assert.Equal(0, PlayerPrefs.GetInt("comprasIAP", 0));
    }

    [Fact]
    public void TheStarterPackBannerCountsDownAndOpensItsPopupsWhenDue()
    {
        Play("intro0", 45);
        SaveLoadData.saveInt("last_mission_number_unblocked", 8);   // DeadHunter.missiontoshowstarterpack
        // Play time is set 320 seconds short of the limit, which is 5:20 to go. The counter reset
        // makes the next run start from the saved time.
        PlayerPrefs.SetInt("timeplayed", DeadHunter.starterpackSecondsAvailable - 320);
        DeadHunter.contadorsegundosjugados = 0;
        Play("intro0", 45);
        var counter = GameObject.Find("StarterPack/countertext").GetComponent<tk2dTextMesh>();
        string before = counter.text;
        Assert.NotNull(GameObject.Find("ui_starterpack_middle(Clone)"));
        Assert.Null(GameObject.Find("ui_starterpack_last(Clone)"));
        Engine.Frames(30 * 25);
        Assert.NotEqual(before, counter.text);
        // A counter that started near 0:05:20 shows 0:04: once more than 20 seconds have counted
        // down.
        Assert.StartsWith("0:04:", counter.text);
        Send("ui_starterpack_last(Clone)", "show_starter_pack");
        Engine.Frames(1);
        Assert.Equal("STARTER PACK ¥15", Tiles()[0]);
    }

    [Fact]
    public void TheStarterPackBoughtEndsTheOfferAndItsBanner()
    {
        // Mission 7 saved as the last unlocked one brings up the StarterPack banner on the menu.
        PlayMain(("last_mission_number_unblocked", 7));
        Assert.NotNull(GameObject.Find("StarterPack"));
        OpenStore();
        // Id 11 is the starter pack. Paying it unlocks weapon 6, marks the last offer and removes
        // the banner in the same frame.
        AdsManager.instance.payHandlerSuccess("11");
        Engine.Frames(1);
        Assert.Equal(1, SaveLoadData.loadInt("weapon_6_unlocked", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("starterlastoffer", 0));
        Assert.Null(GameObject.Find("StarterPack"));
    }

    [Fact]
    public void ARegionPackShowsInItsRegionAndGrantsItsWeapons()
    {
        // With region 2 unlocked, the special tab adds a third tile. Paying its id, 12, unlocks
        // weapons 8 and 15.
        PlayMain(("region_unlocked_2", 1));
        OpenStore();
        Assert.Equal(new[] { "EXTREME PACK ¥90", "DOUBLE PACK ¥6", "REGION 2 PACK ¥30" }, Tiles());
        AdsManager.instance.payHandlerSuccess("12");
        Assert.Equal(1, SaveLoadData.loadInt("weapon_8_unlocked", 0));
        Assert.Equal(1, SaveLoadData.loadInt("weapon_15_unlocked", 0));
    }

}
