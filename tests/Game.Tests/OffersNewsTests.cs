// One-time weapon offers and the main menu's news carousel, as a later run reaches main.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OffersNewsTests : PlayerTest, IDisposable
{
    /// <summary>
    /// Null unless WithNoNewsTheCarouselShowsOnlyThePackOffer starts the content server; Dispose
    /// closes it.
    /// </summary>
    HttpListener server;

    /// <summary>A first run, the saved data changed as time and play would, then a later run.</summary>
    void PlayMain(Action change)
    {
        // The same scene is played twice so that CHANGE lands between a first run and a later one;
        // only the later run must end on main.
        Play("intro0", 45);
        change();
        Play("intro0", 45);
        Assert.Equal("main", Scene);
    }

    // The built-in Scout Rifle offer: more than an hour since install, money in (1200, 5000].
    void MeetTheScoutRifleOffer() => PlayMain(() =>
    {
        // 7200 seconds back is two hours, past the hour the offer needs, and 3000 lies inside its
        // money range.
        EncryptedPlayerPrefs.SetInt("install_date", (int)ConvertTime.convert_seconds(DateTime.Now) - 7200);
        SaveLoadData.saveInt("money", 3000);
    });

    static string Text(string path) => GameObject.Find(path).GetComponent<tk2dTextMesh>().text;

    static void Send(string target, string method)
    {
        GameObject.Find(target).SendMessage(method);
        Engine.Frames(1);
    }

    const string Popup = "ui_ontimeoffer(Clone)";

    [Fact]
    public void AnOfferMetByTheSaveOpensAndViewSaleSellsItsWeaponAtTheOfferPrice()
    {
        MeetTheScoutRifleOffer();
        Assert.Equal("Scout Rifle", Text(Popup + "/offer_obj/textoarma"));
        Assert.Equal("20%", Text(Popup + "/offer_obj/circuloDescuento/textoporcentaje"));
        Send(Popup, "press_viewsale");
        Engine.Frames(15);
        Assert.Equal("tienda", Scene);
        Assert.Equal(3, UnityEngine.Object.FindObjectOfType<WeaponShopControl>().ID_WEAPON);
        // The price shown is 1200, and buying takes the money from 3000 to 1800, that is 3000 -
        // 1200.
        Assert.Equal("1200", Text("weapon_money"));
        Send("WeaponShopControl", "purchase_weapon");
        // purchase_weapon and then purchase_weapon_2 are both sent before the money is read.
        Send("WeaponShopControl", "purchase_weapon_2");
        Assert.Equal(1800, SaveLoadData.loadInt("money", 0));
        Assert.Equal(1, SaveLoadData.loadInt("weapon_3_unlocked", 0));
    }

    [Fact]
    public void AnOfferGivenUpClosesAndDoesNotComeBackOnTheNextStart()
    {
        MeetTheScoutRifleOffer();
        Send(Popup, "press_nothanks");
        // No thanks first asks a last question; only press_expire_offer closes the popup.
        Assert.NotNull(GameObject.Find(Popup + "/offer_lastquestion"));
        Send(Popup, "press_expire_offer");
        Assert.Null(GameObject.Find(Popup));
        // Clears OffersManager's private static offersLoaded through reflection, so the next Play
        // loads offers again as a new app start would.
        ForgetTheLoadedOffers();
        Play("intro0", 45);
        Assert.Equal("main", Scene);
        Assert.Null(GameObject.Find(Popup));
    }

    [Fact]
    public void LeavingTheShopWithoutBuyingAsksOnceMoreAndGivingUpEndsTheOffer()
    {
        MeetTheScoutRifleOffer();
        Send(Popup, "press_viewsale");
        Engine.Frames(15);
        Send("WeaponShopControl", "atras");
        Send("ui_ontimeoffer_lastquestion(Clone)", "press_expireoffer");
        Assert.NotNull(GameObject.Find("ui_select_category"));
        // Giving up from the shop goes to the category menu and saves offer2 as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("offer2"));
    }

    [Fact]
    public void TheNewsKeptShowInTheCarouselMoveNextAndAPrizeIsGivenOnce()
    {
        // Two news lines with semicolon-separated fields, each ending with a prize: 5 gold and 2
        // spankys.
        PlayMain(() => File.WriteAllText(Path.Combine(persistent, "news_en.txt"),
            "n1;Welcome back;Get 5 gold;;1;0;gold=+5\nn2;New rifles;Get 2 spankys;;0;0;spankys=+2\n"));
        Assert.Equal("Welcome back", Text("news1/title"));
        Assert.Equal("New rifles", Text("news2/title"));
        Assert.Null(GameObject.Find("news3"));
        int gold = SaveLoadData.loadInt("gold", 0), spankys = SaveLoadData.loadInt("spankys", 0);
        Send("UINews", "MoveNext");   // past the carousel's first card, the catalogue's pack
        Engine.Frames(10);
        // NavigateToNews is sent twice on the gold card, and gold still rises by 5 and not 10, so
        // its prize is given only once.
        Send("UINews", "NavigateToNews");
        Send("UINews", "NavigateToNews");
        Send("UINews", "MoveNext");
        Engine.Frames(10);
        Send("UINews", "NavigateToNews");
        Assert.Equal(spankys + 2, SaveLoadData.loadInt("spankys", 0));
        Engine.Frames(70);   // the gold comes after its delay
        Assert.Equal(gold + 5, SaveLoadData.loadInt("gold", 0));
    }

    [Fact]
    public void WithNoNewsTheCarouselShowsOnlyThePackOffer()
    {
        // the catalogue comes in the offers bundle of the content server: a region 2 pack whose
        // carousel card is ui_news_pack
        string folder = Path.Combine(persistent, "server"), offers = Path.Combine(folder, "AssetBundles/offers/android");
        Directory.CreateDirectory(offers);
        // version.txt gives the bundle's version; OffersBundle.unity3d here is a zip archive
        // holding IAP_GENERA.txt.
        File.WriteAllText(Path.Combine(offers, "version.txt"), "2\n");
        using (ZipArchive zip = ZipFile.Open(Path.Combine(offers, "OffersBundle.unity3d"), ZipArchiveMode.Create))
        using (StreamWriter w = new StreamWriter(zip.CreateEntry("IAP_GENERA.txt").Open()))
            w.Write("name;STARTER PACK;id;starter;1.99;500;pct;0;type;1;icon;0;deal;0;start;0;end;0\n" +
                "name;REGION 2 PACK;id;region2;4.99;1000;pct;50;type;10;icon;0;deal;1;start;0;end;0;region;2;ui_news_prefab;ui_news_pack\n");
        // Started with 0 as its port argument, the server hands back the port to use through port.
        server = ContentServer.Start(folder, 0, out int port);
        // UNITY_HOST_MAP sends requests for assets.example to the local server.
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "assets.example=127.0.0.1:" + port);
        // region_unlocked_2 is set between the runs so the region 2 pack applies.
        PlayMain(() => SaveLoadData.saveInt("region_unlocked_2", 1));
        Assert.NotNull(GameObject.Find("UINews/Contents/offers/ui_news_pack(Clone)"));
        // There is no news card and no empty-news panel: only the pack card fills the carousel.
        Assert.Null(GameObject.Find("news1"));
        Assert.Null(GameObject.Find("NoNewsPanel"));
    }

    static void ForgetTheLoadedOffers() =>
        typeof(OffersManager).GetField("offersLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

    /// <summary>
    /// OffersNewsTests lists IDisposable again, so the interface call reaches this new Dispose. It
    /// closes the server and clears the host map before the base cleanup.
    /// </summary>
    public new void Dispose()
    {
        if (server != null) server.Close();
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
        base.Dispose();
    }
}
