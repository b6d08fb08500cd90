/*
 * Routes game UI moments to ads. Other code invokes the static delegates, and while an AdEvent
 * component is enabled each one runs the matching handler. The handler reads AdsManager.ggType and
 * AdsManager counters to decide whether to ask AdsManager.instance for an interstitial or a video.
 * Handlers are attached in OnEnable and removed in OnDisable, so a delegate stays null while no
 * instance is enabled and callers must null-check before invoking it. With two enabled instances,
 * each handler runs twice per invoke.
 */
using UnityEngine;
using System;
public class AdEvent : MonoBehaviour
{

    /// <summary>
    /// Static, so one subscriber list is shared by every instance and every scene.
    /// </summary>
    public static System.Action MainMenuOpenEvent;

    public static System.Action ShopOpenEvent;

    public static System.Action SignOpenEvent;

    public static System.Action LevelOpenEvent;

    public static System.Action ExitEvent;

    public static System.Action PauesEvent;

    public static System.Action MissionEvent;
    /// <summary>
    /// Takes an int outcome code; the GameEnd handler reacts only to 1 and 2.
    /// </summary>
    public static System.Action<int> GameEndEvent;

    public static System.Action SettingOpenEven;

    public static System.Action EquipOpenEvent;

    /// <summary>
    /// Each += here is matched by a -= in OnDisable, so toggling the object does not stack
    /// handlers. Without the removals, a destroyed component would stay subscribed to the static
    /// delegates.
    /// </summary>
    void OnEnable()
    {
        MainMenuOpenEvent += MenuOpen;
        ShopOpenEvent += ShopOpen;
        SignOpenEvent += SignOpen;
        LevelOpenEvent += LevelOpen;
        ExitEvent += exit;
        PauesEvent += Pause;
        MissionEvent += Mission;
        GameEndEvent += GameEnd;

        SettingOpenEven += settingOpen;
        EquipOpenEvent += EquipOpen;
    }

    void OnDisable()
    {
        MainMenuOpenEvent -= MenuOpen;
        ShopOpenEvent -= ShopOpen;
        SignOpenEvent -= SignOpen;
        LevelOpenEvent -= LevelOpen;
        ExitEvent -= exit;
        PauesEvent -= Pause;
        MissionEvent -= Mission;
        GameEndEvent -= GameEnd;
        SettingOpenEven -= settingOpen;
        EquipOpenEvent -= EquipOpen;
    }

    /// <summary>
    /// Any ggType other than 1, 2 or 3 shows nothing here.
    /// </summary>
    public void EquipOpen()
    {
        if (AdsManager.ggType == 1
                    || AdsManager.ggType == 2
                    || AdsManager.ggType == 3)
            AdsManager.instance.InterstitialPlay();
    }

    public void settingOpen()
    {
        // For ggType 1 to 3 the count goes up and straight back to 0, so the printed value stays
        // above zero only for other ad types.
        AdsManager.SettingOpeningCount++;
        if (AdsManager.ggType == 1
                    || AdsManager.ggType == 2
                    || AdsManager.ggType == 3)
        {
            AdsManager.SettingOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }

        print("------settingOpen----------" + AdsManager.SettingOpeningCount);

    }

    public void GameEnd(int isSuccess)
    {
        print("------------GameEnd-----------" + isSuccess);
        // For ggType 1 and 2, an outcome of 1 shows a video only on every second call. The shared
        // counter goes to 1, then to 2, which plays the video and resets it to 0.
        if (AdsManager.ggType == 1)//广告一
        {
            if (isSuccess==1)
            {
                AdsManager.GameEndOpeningCount++;
                if (AdsManager.GameEndOpeningCount >= 2)
                {
                    AdsManager.GameEndOpeningCount = 0;
                    AdsManager.instance.VideoAd();
                }
            }
            else if(isSuccess==2)
            {
                // ggType 1 passes 0 to VideoAd on outcome 2, while ggType 2 calls it with no
                // argument; the effect of the argument is decided in AdsManager.
                AdsManager.instance.VideoAd(0);
            }
        }

        if (AdsManager.ggType == 2)//广告二
        {
            if (isSuccess == 1)
            {
                AdsManager.GameEndOpeningCount++;
                if (AdsManager.GameEndOpeningCount >= 2)
                {
                    AdsManager.GameEndOpeningCount = 0;
                    AdsManager.instance.VideoAd();
                }
            }
            else if (isSuccess == 2)
            {
                AdsManager.instance.VideoAd();
            }
        }

        // ggType 3 ignores outcome 1 and shows an interstitial only for outcome 2.
        if (AdsManager.ggType == 3)
        {
            if (isSuccess == 2)
            {
                AdsManager.instance.InterstitialPlay();
            }
        }
    }

    public void Mission()
    {
        // The count rises by 5 but is reset on every call for ggType 1 to 3, because those types
        // always play the interstitial.
        AdsManager.MissionOpeningCount += 5;
        if (AdsManager.ggType == 1
                   || AdsManager.ggType == 2
                   || AdsManager.ggType == 3)
        {
            AdsManager.MissionOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }
    }

    public void Pause()
    {
        print("------Pause--------");
        AdsManager.PasuedOpeningCount++;
        if (AdsManager.ggType == 1
                    || AdsManager.ggType == 2
                    || AdsManager.ggType == 3)
        {
            AdsManager.PasuedOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }
    }

    public void exit()
    {
        // exitgame runs for every ad type, before and independent of the optional interstitial.
        AdsManager.instance.exitgame();

        if (AdsManager.ggType == 1
                       || AdsManager.ggType == 2
                       || AdsManager.ggType == 3)
        {
            AdsManager.instance.InterstitialPlay();
            print("------exit--------");
        }
    }

    void showGG()
    {
    }

    public void LevelOpen()
    {
        AdsManager.LevelPanelOpeningCount += 5;
        if (AdsManager.ggType == 1
                    || AdsManager.ggType == 2
                    || AdsManager.ggType == 3)
        {
            AdsManager.LevelPanelOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }
    }

    public void SignOpen()
    {
        // Starting from 0, adding 5 always meets the >= 5 test, so ggType 1 shows an ad on each
        // call. ggType 2 never shows one here, and its counter keeps growing.
        AdsManager.SignOpeningCount += 5;
        if (AdsManager.ggType == 1)
        {
            if (AdsManager.SignOpeningCount >= 5)
            {
                AdsManager.SignOpeningCount = 0;
                AdsManager.instance.InterstitialPlay();
            }
        }
        if (AdsManager.ggType == 3)
        {
            AdsManager.SignOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }
    }

    public void ShopOpen()
    {
        AdsManager.ShopOpeningCount += 5;
        if (AdsManager.ggType == 1
                   || AdsManager.ggType == 2
                   || AdsManager.ggType == 3)
        {
            AdsManager.ShopOpeningCount = 0;
            AdsManager.instance.InterstitialPlay();
        }
    }

    public void MenuOpen()
    {
        // From a counter at 0 or more, the += 5 step meets both thresholds (5 for ggType 1, 2 for
        // ggType 3), so each call shows an interstitial for those types. ggType 2 gets none.
        AdsManager.MenuOpeningCount += 5;
        if (AdsManager.ggType == 1)
        {
            if (AdsManager.MenuOpeningCount >= 5)
            {
                AdsManager.MenuOpeningCount = 0;
                AdsManager.instance.InterstitialPlay();
            }
        }
        if (AdsManager.ggType == 3)
        {
            if (AdsManager.MenuOpeningCount >= 2)
            {
                AdsManager.MenuOpeningCount = 0;
                AdsManager.instance.InterstitialPlay();
            }
        }
    }
}
