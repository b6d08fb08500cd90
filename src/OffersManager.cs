/*
 * Loads one-time offers from a text asset, turns each line into a ZHunterOffer gated by
 * predicates, and picks which offer to show. Load_Offers must run first. It prefers the asset
 * bundle copy, falls back to the built-in Resources copy, and fills the static list through
 * LoadOffers, which sorts it by priority. checkifShowOffers then stores the index of the first
 * offer whose CheckCondition passes in offerToShow, and GetOfferToShow, cancelLastOffer and
 * flurryCancelLastOffer all act on that index. Finished offers are remembered in PlayerPrefs under
 * "offer" plus the offer ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;


public class OffersManager : MonoBehaviour
{
    /// <summary>
    /// Index into the sorted CURRENT_OFFERS list, or -1 when no offer is selected.
    /// </summary>
    private static int offerToShow=-1;
    private static bool offersLoaded = false;
    private static int numOffers=0;
    private static List<IOffer> CURRENT_OFFERS = new List<IOffer>();

    public static int OfferToShow
    {
        get
        {
            return offerToShow;
        }
    }

    public static bool OffersLoaded
    {
        get
        {
            return offersLoaded;
        }
    }

    public static int NumOffers
    {
        get
        {
            return numOffers;
        }
        set
        {
            numOffers = value;
        }
    }
    /// <summary>
    /// Expects checkifShowOffers to have chosen an offer. It saves the done flag so the offer stays
    /// excluded after the next load, marks the in-memory offer as done, and clears the selection.
    /// </summary>
    public static void cancelLastOffer()
    {
        Debug.Log("cancelada la oferta:" + offerToShow);
        IOffer offer = GetOfferToShow();
        PlayerPrefs.SetInt("offer" + offer.ID,1);
        offer.OfferDone = true;
        offerToShow = -1;
    }

    /// <summary>
    /// Only logs the rejection metric. Unlike cancelLastOffer, it neither saves a flag nor clears
    /// the selection.
    /// </summary>
    public static void flurryCancelLastOffer()
    {
        if (offerToShow != -1)
        {
            IOffer offer = GetOfferToShow();
            Metricas.flurry_logOfertaOneTime(WeaponsManager.arma_name[offer.WeaponID], offer.PercentageOffered + "", "RechazadaDespuesVerOferta", "");
        }
    }

    /// <summary>
    /// Removes the saved done flags of every loaded offer. The in-memory OfferDone values were read
    /// at parse time and keep their value until offers are loaded again.
    /// </summary>
    public static void ResetOffers()
    {
        for (int i = 0; i < numOffers; i++)
        {
            IOffer offer = GetOffer(i);
            string offerId = "offer" + offer.ID;
            if (PlayerPrefs.HasKey(offerId))
                PlayerPrefs.DeleteKey(offerId);
        }
    }

    public static void Load_Offers()
    {
        Debug.Log("LOAD One Time Offers ");
        string path = "OneTimeOffers";
        AssetBundle assetBundle = AssetBundleLoaderManager.getAssetBundle(global::ServerOffersLoader.BUNDLE_NAME);
        var data = new TextAsset();
        bool loadFromResources = true;
        // The bundle copy is used only if it is non-empty and starts with "offerID", the first
        // field name of each line. Anything else falls through to Resources.
        if (assetBundle)
        {
            TextAsset text = assetBundle.LoadAsset(path, typeof(TextAsset)) as TextAsset;
            if (text && text.text.Length > 0 && text.text.StartsWith("offerID"))
            {
                Debug.Log("LOAD Offers, CACHE ASSET BUNDLE:" + path);
                data = text;
                loadFromResources = false;
            }
        }
        else
        {
            Debug.Log("[Load_Offers] No bundle available");
        }
        if (loadFromResources)
        {
            data = (TextAsset)Resources.Load(path, typeof(TextAsset));
        }
        try
        {
            LoadOffers(data);
        }
        catch (ParsingOfferException e)
        {
            // On a parse failure the built-in copy is parsed instead and the bundle is unloaded. A
            // failure in the built-in copy is not caught here.
            Debug.LogError(e.Message + "Rolling back to built in version");
            data = (TextAsset)Resources.Load(path, typeof(TextAsset));
            LoadOffers(data);
            AssetBundleLoaderManager.Unload(ServerOffersLoader.BUNDLE_NAME,true);
        }
        offersLoaded = true;
    }

    public static void LoadOffers(TextAsset data)
    {
        // A fresh list is made on each call, so a retry after a failed parse drops the offers read
        // before the error.
        CURRENT_OFFERS = new List<IOffer>();
        parseZHunterOffers(data);
        CURRENT_OFFERS.Sort(OffersComparer);
        numOffers = CURRENT_OFFERS.Count;
    }

    /// <summary>
    /// Orders by priority, highest first, then by ascending ID. Priorities 5 and 0 put the
    /// priority-5 offer first, and equal priorities with IDs 3 and 7 put ID 3 first.
    /// </summary>
    private static int OffersComparer(IOffer o1, IOffer o2)
    {
        if (o1.Priority > o2.Priority)
            return -1;
        if (o1.Priority < o2.Priority)
            return 1;
        return o1.ID >= o2.ID ? 1 : -1;
    }

    private static void parseZHunterOffers(TextAsset data)
    {
        Stream sm=new MemoryStream(data.bytes);
        StreamReader strRdr = new StreamReader(sm);
        try
        {
            using (StreamReader reader = new StreamReader(sm))
            {
                string line;
                // Each line is split on ';' into name;value pairs, so values sit at odd indexes 1
                // to 27 and a line needs at least 28 fields. A short line or a non-numeric value
                // throws.
                while ((line = reader.ReadLine()) != null)
                {
                    ZHunterOffer offer = new ZHunterOffer();
                    string[] ps = line.Split(';');
                    int id = int.Parse(ps[1]);
                    offer.ID = id;
                    // The done flag is read only here, which is why ResetOffers takes effect on
                    // the next load.
                    offer.OfferDone = PlayerPrefs.GetInt("offer" + id, 0) == 1;
                    offer.Title = ps[3];
                    offer.WeaponID = int.Parse(ps[5]);
                    offer.WeaponUpgradeLevel = int.Parse(ps[7]);
                    offer.CustomCoin = int.Parse(ps[9]) == 1;
                    offer.CustomCoinPrice = int.Parse(ps[11]);
                    offer.MoneyOrGold = int.Parse(ps[13]);
                    offer.PercentageOffered = int.Parse(ps[15]);
                    // These locals are declared inside the loop, so each lambda captures its own
                    // offer's thresholds.
                    int timePlayed = int.Parse(ps[17]);
                    // A value of 0 or less keeps the always-true default. Otherwise the elapsed
                    // time must exceed this value.
                    if (timePlayed > 0)
                    {
                        offer.TimeCond = (int time) => time > timePlayed;
                    }
                    string lastMissionToClear = ps[19];
                    // "0" means no mission condition. Any other value must exactly equal the last
                    // map, mission type and mission number joined together.
                    if (lastMissionToClear != "0")
                    {
                        offer.MissionCond = (string mission) => mission == lastMissionToClear;
                    }
                    int minGold = int.Parse(ps[21]);
                    int maxGold = int.Parse(ps[23]);
                    // The lower bound is exclusive and the upper inclusive, so with 100 and 500,
                    // gold 100 fails and 500 passes. Both zero means no gold check.
                    if (minGold != 0 || maxGold != 0)
                    {
                        offer.GoldCond = (int gold) => gold > minGold && gold <= maxGold;
                    }
                    int minMoney = int.Parse(ps[25]);
                    int maxMoney = int.Parse(ps[27]);
                    // Same rule as for gold, applied to the saved money value.
                    if (minMoney != 0 || maxMoney != 0)
                    {
                        offer.MoneyCond = (int money) => money > minMoney && money <= maxMoney;
                    }
                    parseOptionalFields(offer, ps);
                    CURRENT_OFFERS.Add(offer);
                }
            }
        }
        catch (Exception)
        {
            // Any error, including index and format errors, becomes a ParsingOfferException so
            // Load_Offers can fall back to the built-in copy. The original exception is dropped.
            throw new ParsingOfferException("Error while parsing offers");
        }
        finally
        {
            strRdr.Close();
            sm.Close();
        }
    }

    private static void parseOptionalFields(ZHunterOffer offer, string[] ps)
    {
        // Fields from index 28 on are optional name/value pairs. Only PRIORITY, matched
        // case-insensitively, is used, and a trailing name with no value makes ps[i + 1] throw.
        for (int i = 28; i < ps.Length; i += 2)
        {
            if (ps[i].ToUpper() == "PRIORITY")
            {
                offer.Priority = int.Parse(ps[i + 1]);
            }
        }
    }

    public static int checkifShowOffers()
    {
        return checkOffers();
    }
    /// <summary>
    /// Clears the previous selection, then returns the first passing offer. Since the list is
    /// sorted, that is the highest-priority one, or -1 when none passes.
    /// </summary>
    private static int checkOffers()
    {
        offerToShow = -1;
        for (int i = 0; i < CURRENT_OFFERS.Count; i++)
        {
            if (CURRENT_OFFERS[i].CheckCondition())
            {
                offerToShow = i;
                return i;
            }
        }
        return -1;
    }

    public static IOffer GetOfferToShow()
    {
        if (offerToShow != -1)
        {
            return GetOffer(offerToShow);
        }
        return null;
    }

    /// <summary>
    /// i must be below NumOffers.
    /// </summary>
    public static IOffer GetOffer(int i)
    {
        return CURRENT_OFFERS[i];
    }

}

/// <summary>
/// Load_Offers catches this type to trigger its fallback to the built-in offers.
/// </summary>
public class ParsingOfferException : Exception
{
    private string p;

    public ParsingOfferException(string p) : base(p)
    {
        this.p = p;
    }
}

public class ZHunterOffer : IOffer
{

    /// <summary>
    /// Every condition starts as always-true, so conditions the parser leaves unset don't block the
    /// offer.
    /// </summary>
    public ZHunterOffer()
    {
        Priority = 0;
        MissionCond = DefaultCond;
        TimeCond = DefaultCond;
        MoneyCond = DefaultCond;
        GoldCond = DefaultCond;
    }

    /// <summary>
    /// One generic method serves both Predicate&lt;string&gt; and Predicate&lt;int&gt; through
    /// method group conversion.
    /// </summary>
    private static bool DefaultCond<T>(T a)
    {
        return true;
    }

    #region IOffer Members

    public int ID
    {
        get;
        set;
    }

    public int Priority
    {
        get;
        set;
    }

    public bool OfferDone
    {
        get;
        set;
    }

    public string Title
    {
        get;
        set;
    }

    public int WeaponID
    {
        get;
        set;
    }

    public int WeaponUpgradeLevel
    {
        get;
        set;
    }

    public bool CustomCoin
    {
        get;
        set;
    }

    public int CustomCoinPrice
    {
        get;
        set;
    }

    public int MoneyOrGold
    {
        get;
        set;
    }

    public int PercentageOffered
    {
        get;
        set;
    }

    public Predicate<string> MissionCond
    {
        get;
        set;
    }

    /// <summary>
    /// The CondParam properties hold the values that CheckCondition last passed to each predicate.
    /// </summary>
    public string MissionCondParam
    {
        get;
        set;
    }

    public Predicate<int> TimeCond
    {
        get;
        set;
    }

    public int TimeCondParam
    {
        get;
        set;
    }

    public Predicate<int> GoldCond
    {
        get;
        set;
    }

    public int GoldCondParam
    {
        get;
        set;
    }

    public Predicate<int> MoneyCond
    {
        get;
        set;
    }

    public int MoneyCondParam
    {
        get;
        set;
    }

    /// <summary>
    /// Recomputes every input from saved data on each call. It requires the offer not done, its
    /// weapon not unlocked but available, and all four predicates true, and &amp;&amp; stops at the
    /// first false test.
    /// </summary>
    public bool CheckCondition()
    {
        bool weaponUnlocked = (SaveLoadData.loadInt(string.Format("weapon_{0}_unlocked", WeaponID), 0) == 1);
        bool weaponAvailable = WeaponsManager.IsWeaponAvailable(WeaponID);
        // For map 2, mission type 1 and mission number 5 this gives "215", which the parsed
        // mission string is compared with.
        MissionCondParam = string.Format("{0}{1}{2}", LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);
        GoldCondParam = SaveLoadData.loadInt("gold", 0);
        MoneyCondParam = SaveLoadData.loadInt("money", 0);
        int install_date = EncryptedPlayerPrefs.GetInt("install_date");
        long now = ConvertTime.convert_seconds(DateTime.Now);
        // Elapsed value since the stored install_date as converted by ConvertTime. TimeCond
        // compares it with the line's time field.
        TimeCondParam = (int)(now - install_date);
        return !OfferDone && !weaponUnlocked && weaponAvailable && MissionCond(MissionCondParam) && TimeCond(TimeCondParam) && GoldCond(GoldCondParam) && MoneyCond(MoneyCondParam);
    }

    #endregion
}
