// Content updates at boot through the content server stand-in (stubs/ContentServer), which each
// test starts on a free port of its own, with UNITY_HOST_MAP pointing the code's hosts at it.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ContentServerTests : PlayerTest, IDisposable
{
    /// <summary>
    /// Each instance gets its own temp folder named by a fresh GUID, so two tests never serve each
    /// other's files; Dispose deletes it with everything under it.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));
    readonly HttpListener server;
    readonly int port;
    /// <summary>
    /// Taken before any boot, so the first test can put the value back and show that the second
    /// boot's 4 comes from what the first boot kept, not from the server.
    /// </summary>
    readonly int hearts = DeadHunter.heart_every_minutes;

    public ContentServerTests()
    {
        // The built-in weapons table is the base of the served bundle, so the bundle differs from
        // it only in the price the tests check.
        string weapons = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/weapons.txt"));
        Put(typeof(ServerData), "SERVER_URL", "heart_every_minutes=4\n");
        Put(typeof(ServerWeaponsLoader), "VERSION_REMOTE_SERVER_URL", "2\n");
        // In multiline mode the pattern matches only a line starting "id;2;", and the lazy ".*?"
        // stops at the first "price;" on it, so only a 2000 directly after that field becomes
        // 1500. If id 2's built-in price is not 2000, nothing is replaced and the price test
        // fails.
        Put(typeof(ServerWeaponsLoader), "BUNDLE_REMOTE_SERVER_URL", Bundle(("weapons.txt", Regex.Replace(weapons, @"(?m)^(id;2;.*?price;)2000;", "${1}1500;"))));
        // Both loaders are served the version text "2"; the local-server test serves the same
        // version and checks that the loader reports 2.
        Put(typeof(ServerOffersLoader), "VERSION_SERVER_URL", "2\n");
        Put(typeof(ServerOffersLoader), "BUNDLE_NAME", Bundle(
            ("OneTimeOffers.txt", "offerID;41;title;M16 SALE;weapon;2;level;0;custom;0;price;0;coin;0;percentage;30;time;0;mission;0;mingold;0;maxgold;0;minmoney;0;maxmoney;0\n"),
            ("IAP_GENERA.txt", "name;Starter Pack;id;starter;1.99;500;pct;0;type;1;icon;0;deal;0;start;0;end;0\n")));
        server = ContentServer.Start(folder, 0, out port);
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "assets.example=127.0.0.1:" + port);
    }

    void Put(Type owner, string constant, object content)
    {
        // GetRawConstantValue only works on const fields, private ones included through NonPublic.
        // A renamed constant makes GetField return null, and the constructor then throws.
        string url = (string)owner.GetField(constant, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
        string file = folder + new Uri(url).AbsolutePath;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Strings are written as text. Any other content must be a byte[], as Bundle returns, or
        // the cast throws.
        if (content is string text) File.WriteAllText(file, text); else File.WriteAllBytes(file, (byte[])content);
    }

    static byte[] Bundle(params (string name, string text)[] assets)
    {
        MemoryStream data = new MemoryStream();
        // leaveOpen is true so that the MemoryStream outlives the archive. The zip's central
        // directory is written when the archive is disposed, so ToArray has to come after this
        // using block.
        using (ZipArchive zip = new ZipArchive(data, ZipArchiveMode.Create, true))
            foreach (var a in assets)
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(a.name).Open())) w.Write(a.text);
        return data.ToArray();
    }

    /// <summary>Boots from intro0 as a new start of the program would: nothing downloaded is in memory.</summary>
    void Boot()
    {
        // Unloading both bundles and clearing weapons_loaded keeps the next boot from reusing what
        // an earlier boot of this test left in memory.
        AssetBundleLoaderManager.Unload(ServerOffersLoader.BUNDLE_NAME, true);
        AssetBundleLoaderManager.Unload(ServerWeaponsLoader.BUNDLE_NAME, true);
        WeaponsManager.weapons_loaded = false;
        Play("intro0", 45);
    }

    [Fact]
    public void ABootAppliesTheServerSettingsAndKeepsThemForABootWithoutTheServer()
    {
        Boot();
        Assert.Equal(4, DeadHunter.heart_every_minutes);
        server.Stop();
        DeadHunter.heart_every_minutes = hearts;
        Boot();
        Assert.Equal("main", Scene);
        Assert.Equal(4, DeadHunter.heart_every_minutes);
    }

    [Fact]
    public void TheWeaponsUpdateIsDownloadedAndTheNextBootUsesTheChangedPrice()
    {
        Boot();
        Assert.Contains("[ServerWeaponsLoader] New version from server", log.ToString());
        // The first boot downloads the bundle, and this second one is the boot expected to use it.
        Boot();
        Assert.Equal("main", Scene);
        DeadHunter.shop_show_id_weapon = 2;   // the shop opened on the M16
        UnityEngine.SceneManagement.SceneManager.LoadScene("tienda");
        Engine.Frames(3);
        // the price field, or beside it when the bundle's 30% offer on it is running
        var shop = UnityEngine.Object.FindObjectOfType<WeaponShopControl>();
        // The 1500 can be in either field, depending on whether the bundle's offer on weapon 2 is
        // shown as running.
        Assert.Contains("1500", new[] { shop.weapon_money.text, shop.weapon_money_before_sale.text });
    }

    [Fact]
    public void TheLocalServerOptionAsksThisMachineInTheSystemLanguagesFolder()
    {
        Play("main", 1);
        // This reuses the bundle Put wrote for BUNDLE_REMOTE_SERVER_URL, laid out under
        // android/weapons/en, where the local-server option asks.
        File.Copy(folder + "/zhunter/AssetBundles/weapons/android/WeaponsBundle.unity3d", Path.Combine(Directory.CreateDirectory(folder + "/android/weapons/en").FullName, "WeaponsBundle.unity3d"));
        File.WriteAllText(folder + "/android/weapons/en/version.txt", "2\n");
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "127.0.0.1=127.0.0.1:" + port);
        ServerWeaponsLoader loader = new GameObject("local").AddComponent<ServerWeaponsLoader>();   // useLocalServer as the script sets it
        loader.StartCoroutine(loader.DownloadWeaponsFromServer());
        Engine.Frames(5);
        Assert.NotNull(AssetBundleLoaderManager.getAssetBundle(ServerWeaponsLoader.BUNDLE_NAME));
        Assert.Equal(2, loader.GetCurrentLocalVersion());
    }

    [Fact]
    public void TheOffersOfTheBundleReplaceTheBuiltInOnes()
    {
        Boot();
        // The first boot fetches the offers bundle and the second loads it, before the managers
        // read their tables.
        Boot();
        OffersManager.Load_Offers();
        IAPManager.Load_IAPs();
        Assert.Equal(1, OffersManager.NumOffers);
        Assert.Equal("M16 SALE", OffersManager.GetOffer(0).Title);
        Assert.Equal("Starter Pack", IAPManager.GetTitle(0));
    }

    [Fact]
    public void WithTheServerStoppedTheBootGoesOnWithWhatItHas()
    {
        Boot();
        server.Stop();
        Boot();
        Assert.Equal("main", Scene);
        // With the server stopped, the second boot shows the built-in 2000 rather than the
        // bundle's 1500.
        Assert.Equal(2000, WeaponsManager.price[2]);
        Assert.Contains("[ServerOffersLoader] No server", log.ToString());
    }

    public new void Dispose()
    {
        // Close also works after a test has already called server.Stop.
        server.Close();
        // Clearing the map lets later tests resolve hosts as usual.
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
        Directory.Delete(folder, true);
        base.Dispose();
    }
}
