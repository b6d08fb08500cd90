/*
 * Decides whether an interstitial ad may be shown by writing flags on DeadHunter, tracks whether
 * one is cached through ad-manager events, and counts games toward the show frequency. Start
 * evaluates the gate first, then keeps this object across scenes on the first session.
 */
using UnityEngine;

public class admobScript : MonoBehaviour {
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a disabled object keeps no
	/// subscriptions.
	/// </summary>
	void OnEnable()
	{
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
	}
	
	void OnDisable()
	{
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
	}
	
	void checkNetConfig()
	{
	}
	

	void Start () 
	{
		check_if_show_instertitial();
		
		if(!DeadHunter.admob_session_initiated)
		{
			DontDestroyOnLoad(this);
			if(Application.internetReachability!=NetworkReachability.NotReachable)
			{
				checkNetConfig();
				DeadHunter.admob_session_initiated=true;
			}
		}
	}
	/// <summary>
	/// Paid users and players whose saved day is at or below the mission threshold never get ads.
	/// Otherwise ads turn on once the counter reaches the frequency: with frequency 3, a counter of
	/// 2 stays off and a counter of 3 turns on.
	/// </summary>
	public void check_if_show_instertitial()
	{
		if(SaveLoadData.loadInt("usuarioPago")==1)
		{
			DeadHunter.admob_session_initiated=true;
			DeadHunter.show_admob=false;
			return;
		}
        int last_diary_day=SaveLoadData.loadInt("last_diary_day_unblocked_1",1);
        Debug.Log("last_diary_day_unblocked_1: "+last_diary_day);
        if(last_diary_day<=DeadHunter.mission_map_to_show_admob)
        {
			DeadHunter.show_admob=false;
            return;
        }
		Debug.Log("check counter banner: "+(DeadHunter.counter_show_admob)+" <= frecuencia:"+DeadHunter.frecuencia_show_admob);
		if(DeadHunter.counter_show_admob < DeadHunter.frecuencia_show_admob)
		{
			DeadHunter.show_admob=false;
		}
		else
		{
			DeadHunter.show_admob=true;
		}
	}
	
	void interstitialFailedToReceiveAdEvent( string error )
	{
		Debug.Log("ADCACHE failedToReceiveAdEvent: "+error);
		DeadHunter.cached_admob=false;
	}
	
	
	void interstitialReceivedAdEvent()
	{
		DeadHunter.cached_admob=true;
		
		Debug.Log("ADCACHE interstitialReceivedAdEvent");
	}
	public void request_instertitial(){
		if(!DeadHunter.show_admob)return;
		
		DeadHunter.cached_admob=false;
	}

	public void show_instertitial()
	{
		if(!DeadHunter.show_admob)return;
		// Resetting the counter restarts the count that AddInterstitialCounter builds back up
		// toward the frequency.
		DeadHunter.counter_show_admob=0;
	}
	
	public void AddInterstitialCounter()
	{
        Debug.Log("[ADMOB] AddInterstitialCounter");
		DeadHunter.counter_show_admob++;
	}
}
