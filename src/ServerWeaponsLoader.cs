/*
 * Keeps a downloadable weapons asset bundle in step with a server by fetching a version number
 * from a text URL and saving it, keyed by that URL, once the bundle download reports success.
 * useLocalServer picks between a localhost server with a path segment taken from the device
 * language and a fixed remote host. Awake resets old saved state, sets the static BUNDLE_NAME and
 * reloads weapons if an earlier update raised the static sync flag. Start runs a check at most
 * once per day, using a saved timestamp. A bundle fetched by that check is applied on a later
 * Awake, not in the same one.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class ServerWeaponsLoader : MonoBehaviour
{
    [SerializeField]
    private bool useLocalServer = true;

    [SerializeField]
    private bool checkForUpdatesAutomatically = true;

    /// <summary>
    /// Version assumed for the bundle shipped with the game; it is the default when no version has
    /// been saved yet.
    /// </summary>
    private const int BUILT_IN_VERSION = 1;

    /// <summary>
    /// Saved-data key for the tick count of the last update check.
    /// </summary>
    private const string VERSION_LASTCHECK = "weapons_last_sync";

    private const bool FIXED_URL = true;

    /// <summary>
    /// 864000000000 ticks at 10,000,000 ticks per second is 86,400 seconds, so checks are at most
    /// one day apart.
    /// </summary>
    public const long TICKS_PER_CHECK = 864000000000;

    private const string VERSION_REMOTE_SERVER_URL = "http://assets.example/zhunter/AssetBundles/weapons/android/version.txt";

    private const string VERSION_LOCAL_SERVER_URL = "http://127.0.0.1/android/weapons/{0}/version.txt";

    private const string BUNDLE_REMOTE_SERVER_URL = "http://assets.example/zhunter/AssetBundles/weapons/android/WeaponsBundle.unity3d";

    private const string BUNDLE_LOCAL_SERVER_URL = "http://127.0.0.1/android/weapons/{0}/WeaponsBundle.unity3d";

    /// <summary>
    /// Bundle URL chosen in Awake; it stays empty until an instance has woken.
    /// </summary>
    private static string bundle_name = string.Empty;

    public static string BUNDLE_NAME
    {
        get
        {
            return bundle_name;
        }
    }

    /// <summary>
    /// Static so it outlives this component: updateWeaponsFromServer sets it and the next Awake in
    /// the same process consumes it.
    /// </summary>
    private static bool sync = false;

    /// <summary>
    /// Saved versions are keyed by the version URL, so each language path on the local server keeps
    /// its own number.
    /// </summary>
    private int GetCurrentLocalVersion(string url)
    {
        return SaveLoadData.loadInt(url, BUILT_IN_VERSION);
    }

    private static string getCountry()
    {
        var lang = langToCode();
        return lang;
    }

    /// <summary>
    /// Any language not listed, and Unknown, falls back to "en".
    /// </summary>
    private static string langToCode()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans:
                return "aa";
            case SystemLanguage.Arabic:
                return "ar";
            case SystemLanguage.Basque:
                return "eu";
            case SystemLanguage.Belarusian:
                return "be";
            case SystemLanguage.Bulgarian:
                return "bg";
            case SystemLanguage.Catalan:
                return "ca";
            case SystemLanguage.Chinese:
                return "zh";
            case SystemLanguage.Czech:
                return "cs";
            case SystemLanguage.Danish:
                return "da";
            case SystemLanguage.Dutch:
                return "nl";
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Estonian:
                return "et";
            case SystemLanguage.Faroese:
                return "fo";
            case SystemLanguage.Finnish:
                return "fi";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Greek:
                return "el";
            case SystemLanguage.Hebrew:
                return "he";
            case SystemLanguage.Hungarian:
                return "hu";
            case SystemLanguage.Icelandic:
                return "is";
            case SystemLanguage.Indonesian:
                return "id";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.Latvian:
                return "lv";
            case SystemLanguage.Lithuanian:
                return "lt";
            case SystemLanguage.Norwegian:
                return "no";
            case SystemLanguage.Polish:
                return "pl";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Romanian:
                return "ro";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.SerboCroatian:
                return "sr";
            case SystemLanguage.Slovak:
                return "sk";
            case SystemLanguage.Slovenian:
                return "sl";
            case SystemLanguage.Spanish:
                return "es";
            case SystemLanguage.Swedish:
                return "sv";
            case SystemLanguage.Thai:
                return "th";
            case SystemLanguage.Turkish:
                return "tr";
            case SystemLanguage.Ukrainian:
                return "uk";
            case SystemLanguage.Vietnamese:
                return "vi";
            case SystemLanguage.Unknown:
                return "en";
        }
        return "en";
    }

    void Awake()
    {
        // Saved versions start at BUILT_IN_VERSION, so this branch runs only if a value below it
        // was stored.
        if (GetCurrentLocalVersion() < BUILT_IN_VERSION)
        {
            ResetToBuiltIn();
        }

        if (useLocalServer)
        {
            // With the local server the URL gets a language segment, e.g. German gives
            // ".../weapons/de/WeaponsBundle.unity3d".
            bundle_name = string.Format(BUNDLE_LOCAL_SERVER_URL, getCountry());
        }
        else
        {
            bundle_name = BUNDLE_REMOTE_SERVER_URL;
        }

        // Clearing the flag first means the weapons reload once per successful download, not on
        // every Awake.
        if (sync)
        {
            sync = false;
            Debug.Log("[ServerWeaponsLoader] Synchronizing weapons");
            WeaponsManager.Load_armas();
        }
    }

    void Start()
    {
        if (checkForUpdatesAutomatically)
        {
            StartCoroutine(CheckForUpdatesCoroutine());
        }
    }

    public bool ExistsBundle()
    {
        // True while the saved version is still the built-in 1 or lower, or when the bundle
        // manager already holds a bundle under bundle_name.
        return GetCurrentLocalVersion() <= 1 || AssetBundleLoaderManager.getAssetBundle(bundle_name) != null;
    }

    public bool IsTimeToCheck()
    {
        // With no saved timestamp the default is now, so the difference is about zero and no check
        // happens until one has been saved.
        var last_check = SaveLoadData.LoadLong(VERSION_LASTCHECK, System.DateTime.Now.Ticks);
        return System.DateTime.Now.Ticks - last_check >= TICKS_PER_CHECK;
    }
    /// <summary>
    /// Voluntary check for updates. Normally, it is checked only if it is Time to Check
    /// </summary>
    public void CheckForUpdates()
    {
        {
            Debug.Log("[ServerWeaponsLoader] Time to look for an update?");
            if (IsTimeToCheck())
            {
                Debug.Log("[ServerWeaponsLoader] Looking for updates");
                // The timestamp is saved before the request, so a failed download still waits a
                // full day before the next attempt.
                SaveLoadData.SaveLong(VERSION_LASTCHECK, System.DateTime.Now.Ticks);
                StartCoroutine(updateWeaponsFromServer());
            }
            else
            {
                Debug.Log("[ServerWeaponsLoader] Not yet!");
            }
        }
    }

    public IEnumerator CheckForUpdatesCoroutine()
    {
        if (IsTimeToCheck())
        {
            // Keeps the component across scene loads while the download runs; once the update
            // finishes the component is removed.
            DontDestroyOnLoad(this);
            Debug.Log("[ServerWeaponsLoader] Looking for updates");
            SaveLoadData.SaveLong(VERSION_LASTCHECK, System.DateTime.Now.Ticks);
            yield return StartCoroutine(updateWeaponsFromServer());
            Destroy(this);
        }
    }

    public void ResetToBuiltIn()
    {
        string url = useLocalServer ? string.Format(VERSION_LOCAL_SERVER_URL, getCountry()) : VERSION_REMOTE_SERVER_URL;
        AssetBundleLoaderManager.Unload(url, true);
        SaveLoadData.saveInt(url, BUILT_IN_VERSION, false);
        // A timestamp of 0 makes IsTimeToCheck true on the next call, forcing an early check.
        SaveLoadData.SaveLong(VERSION_LASTCHECK, 0);
    }

    /// <summary>
    /// Does the same fetch as updateWeaponsFromServer but does not set sync, so a new bundle does
    /// not trigger a weapons reload in Awake.
    /// </summary>
    public IEnumerator DownloadWeaponsFromServer()
    {
        SaveLoadData.SaveLong(VERSION_LASTCHECK, System.DateTime.Now.Ticks);
        string url = useLocalServer ? string.Format(VERSION_LOCAL_SERVER_URL, getCountry()) : VERSION_REMOTE_SERVER_URL;
        WWW request = new WWW(url);
        yield return request;
        if (string.IsNullOrEmpty(request.error))
        {
            // Text that is not an integer makes int.Parse throw, which ends the coroutine before
            // any version is saved.
            int serverVersion = int.Parse(request.text);
            // Only server versions above the built-in 1 start a download; the number is passed on
            // to the bundle download.
            if (serverVersion > 1)
            {
                Debug.Log("[ServerWeaponsLoader] Server version: " + serverVersion);
                string bundle_url = useLocalServer ? string.Format(BUNDLE_LOCAL_SERVER_URL, getCountry()) : BUNDLE_REMOTE_SERVER_URL;
                CoroutineWrapper cw = new CoroutineWrapper(this, AssetBundleLoaderManager.downloadAssetBundle(bundle_url, serverVersion));
                yield return cw.coroutine;
                // The wrapper's result is compared with 1; only then is the server version saved
                // as the local one.
                if ((int)cw.result == 1)
                {
                    Debug.Log("[ServerWeaponsLoader] New version from server");
                    SaveLoadData.saveInt(url, serverVersion, false);
                }
            }
        }
    }

    /// <summary>
    /// Runs from both CheckForUpdates and CheckForUpdatesCoroutine after they have saved the check
    /// timestamp.
    /// </summary>
    private IEnumerator updateWeaponsFromServer()
    {

        string url = useLocalServer ? string.Format(VERSION_LOCAL_SERVER_URL, getCountry()) : VERSION_REMOTE_SERVER_URL;
        int version = GetCurrentLocalVersion(url);
        WWW request = new WWW(url);
        yield return request;
        if (string.IsNullOrEmpty(request.error))
        {
            int serverVersion = int.Parse(request.text);
            if (serverVersion > 1)
            {
                Debug.Log("[ServerWeaponsLoader] Server version: " + serverVersion);
                string bundle_url = useLocalServer ? string.Format(BUNDLE_LOCAL_SERVER_URL, getCountry()) : BUNDLE_REMOTE_SERVER_URL;

                CoroutineWrapper cw = new CoroutineWrapper(this, AssetBundleLoaderManager.downloadAssetBundle(bundle_url, serverVersion));
                yield return cw.coroutine;
                if ((int)cw.result == 1)
                {
                    Debug.Log("[ServerWeaponsLoader] New version from server. Sync next time");
                    SaveLoadData.saveInt(url, serverVersion, false);
                    // Signals the next Awake to reload weapons from the newly saved bundle.
                    sync = true;
                }
            }
        }
    }

    /// <summary>
    /// Same lookup as the private overload, building the version URL from the current
    /// useLocalServer setting and language.
    /// </summary>
    public int GetCurrentLocalVersion()
    {
        string url = useLocalServer ? string.Format(VERSION_LOCAL_SERVER_URL, getCountry()) : VERSION_REMOTE_SERVER_URL;
        return SaveLoadData.loadInt(url, BUILT_IN_VERSION);
    }
}
