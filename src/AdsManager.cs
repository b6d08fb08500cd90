/*
 * Connects the game to the Android activity for ads, toasts and in-app purchases, and keeps the
 * on-screen reward buttons up to date. A click calls VideoAd with a reward id, which shows a hint
 * toast and asks the activity to play a video. Public handler methods with matching ids grant the
 * reward, and setToast reports a failed view by that same id. Every frame, Update sets the coin
 * and equipment buttons from the static ggType, per-day PlayerPrefs counters and 60-second
 * cooldowns. ggType stays 0 until getgg, run two seconds after Start, is answered through
 * setGGType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. The object persists across scene loads, so this points at the last AdsManager
	/// to wake.
	/// </summary>
	public static AdsManager instance;

	public GameObject[] addMoneyGG1;

	public GameObject[] addEquipGG2;

	public Text energyTimes;

	public float energyTime;

	/// <summary>
	/// Parsed from the activity's reply in setGGType. Only values 1 to 3 show the reward buttons,
	/// and each picks a different interstitial cooldown in isggShow60.
	/// </summary>
	public static int ggType = 0;

	public static int moreType = 0;

	public static int MenuOpeningCount = 0;

	public static int SignOpeningCount = 0;

	public static int ShopOpeningCount = -1;

	public static int ShopCloseCount = -1;

	public static int ModeOpeningCount = 0;

	public static int LevelPanelOpeningCount = 0;

	public static int MissionOpeningCount = 0;

	public static int PasuedOpeningCount = 0;

	public static int GameEndOpeningCount = 0;

	public static int SettingOpeningCount = 0;

	/// <summary>
	/// Cleared when an interstitial is shown and set again when the isggShow60 cooldown ends.
	/// VideoAd(0) is skipped while it is false.
	/// </summary>
	public static bool isGGShow = true;

	public static bool isQuaryFlag = true;

	/// <summary>
	/// The key includes the date part of the current time, taken once at type initialisation, so
	/// the daily limit of 5 starts from 0 under a new key each day. The date text follows the
	/// device culture.
	/// </summary>
	public static string addMoneyByGG = "addMoneyByGG" + System.DateTime.Now.ToString().Split(' ')[0];

	public static string addEquipByGG = "addEquipByGG" + System.DateTime.Now.ToString().Split(' ')[0];

	public static string modeUnlockString1 = "modeUnlockString1";

	public static string modeUnlockString2 = "modeUnlockString2";

	/// <summary>
	/// Seconds left before the matching free-reward button can be clicked again. The reward
	/// handlers set it to 60 and Update counts it down.
	/// </summary>
	public static float freeCoinsTimes = 0;

	public static float freeEquipTimes = 0;

	/// <summary>
	/// Parallel to shopNames and moneyID: all three hold 15 entries, and the same shop index
	/// selects the price, display name and product id.
	/// </summary>
	private string[] shopMoneys = new string[] { "6", "15", "30", "99", "3", "6", "25", "49", "99", "6", "6", "15", "30", "45", "90" };

	private string[] shopNames = new string[] { "20000钞票", "55000钞票", "120000钞票", "500000钞票", "60黄金", "160黄金", "520黄金", "1120黄金", "2400黄金", "生存礼包", "双倍礼包", "新手礼包", "关卡礼包", "关卡礼包", "极限礼包" };

	private string[] moneyID = new string[] { "20000Coin", "55000Coin", "120000Coin",
		"500000Coin", "60Gold", "150Gold", "520Gold", "1120Gold",
		"2400Gold", "com.peltara.zhunter.powerpack", "com.peltara.zhunter.doublepack01",
		"com.peltara.zhunter.starterpack01", "com.peltara.zhunter.regionpack0201", "com.peltara.zhunter.regionpack0301",
		"com.peltara.zhunter.extremepack01"
	};



	public AdsManager()
	{
	}

	private void Awake()
	{
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		// The dictionaries are static and outlive this object. Clearing them stops Add from
		// throwing on duplicate keys when a second AdsManager wakes.
		moneyDic.Clear();
		moneyDicHandler.Clear();
		for (int num = 0; num < moneyID.Length; num++)
		{
			moneyDic.Add(moneyID[num], num);
			moneyDicHandler.Add(num, moneyID[num]);
		}
		// Seeds each counter at 0 so later reads and increments start from a stored value.
		if (!PlayerPrefs.HasKey(addMoneyByGG))
		{
			PlayerPrefs.SetInt(addMoneyByGG, 0);
		}
		if (!PlayerPrefs.HasKey(addEquipByGG))
		{
			PlayerPrefs.SetInt(addEquipByGG, 0);
		}
		// Only the first key is checked, but both mode flags are created together.
		if (!PlayerPrefs.HasKey(modeUnlockString1))
		{
			PlayerPrefs.SetInt(modeUnlockString1, 0);
			PlayerPrefs.SetInt(modeUnlockString2, 0);
		}
	}

	private void Start()
	{
		// Delayed so the activity can be ready before it is asked for the ad type.
		Invoke("getgg", 2.0f);
	}
	private void addListenerMoney(Button b)
	{
		// Called every frame from Update, so the old listeners are cleared first. This leaves
		// exactly one click handler instead of adding a new one each frame.
		b.onClick.RemoveAllListeners();
		b.onClick.AddListener(addMoneyByClick);
	}

	private void addListenerEquip(Button b)
	{
		b.onClick.RemoveAllListeners();
		b.onClick.AddListener(addEquipByClick);
	}

	private void addEquipByClick()
	{
		VideoAd(8);
		clickGGByToast(8);
		// Pauses the game while the video plays. freeEquipHandler or setToast("8") sets the time
		// scale back to 1.
		Time.timeScale = 0;
	}

	private void Update()
	{
		updateAddMoneyButton(addMoneyGG1);
		updateAddCoinsButton(addEquipGG2);
		updateEneryTimes();
	}

	private void updateEneryTimes()
	{
		if(energyTimes)
		{
			if(energyTime >= 0)
			{
				// Uses unscaled time so the countdown keeps running while the game is paused with
				// a time scale of 0.
				energyTime -= Time.unscaledDeltaTime;
				// Minutes are always shown as 00. For example, 42.7 seconds left displays "00:42".
				energyTimes.text = string.Format("{0:00}:{1:00}", 0, (int)energyTime);
			}else
			{
				energyTimes.text = string.Empty;
			}
		}
	}

	void updateAddCoinsButton(GameObject[] addMoneyGG2)
	{
		if (freeEquipTimes <= 0) {
		} else {
			freeEquipTimes -= Time.unscaledDeltaTime;
		}

		for (int num2 = 0; num2 < addMoneyGG2.Length; num2++)
		{
			if ((bool)addMoneyGG2[num2])
			{
				addListenerEquip(addMoneyGG2[num2].GetComponent<Button>());
				// Each button is hidden unless ggType is 1 to 3 and fewer than 5 equipment rewards
				// were claimed today.
				if (ggType == 1 || ggType == 2 || ggType == 3)
				{
					if (PlayerPrefs.GetInt(addEquipByGG) < 5)
					{
						addMoneyGG2[num2].SetActive(true);
						// At or below zero the button is clickable with no text. Otherwise it is
						// disabled and shows the seconds left.
						if ((double)freeEquipTimes <= 0.0)
						{
							addMoneyGG2[num2].GetComponent<Button>().interactable = true;
							addMoneyGG2[num2].transform.GetChild(0).GetComponent<Text>().text = "";
						}
						else
						{
							addMoneyGG2[num2].transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", 0, (int)freeEquipTimes);
							addMoneyGG2[num2].GetComponent<Button>().interactable = false;
						}
					}
					else
					{
						addMoneyGG2[num2].SetActive(false);
					}
				}
				else
				{
					addMoneyGG2[num2].SetActive(false);
				}
			}
		}
	}
	void updateAddMoneyButton(GameObject[] addMoneyGG1)
	{
		if (freeCoinsTimes < 0) {
		} else {
			freeCoinsTimes -= Time.unscaledDeltaTime;
		}

		for (int num = 0; num < addMoneyGG1.Length; num++)
		{
			if ((bool)addMoneyGG1[num])
			{
				addListenerMoney(addMoneyGG1[num].transform.GetComponent<Button>());
				if (ggType == 1 || ggType == 2 || ggType == 3)
				{
					if (PlayerPrefs.GetInt(addMoneyByGG) < 5)
					{
						addMoneyGG1[num].SetActive(true);
						// Unlike the equipment button, this test is strictly below zero, and the
						// countdown above only stops once the value is negative.
						if ((double)freeCoinsTimes < 0.0)
						{
							addMoneyGG1[num].transform.GetComponent<Button>().interactable = true;
							addMoneyGG1[num].transform.GetChild(0).GetComponent<Text>().text = "";
						}
						else
						{
							addMoneyGG1[num].transform.GetComponent<Button>().interactable = false;
							addMoneyGG1[num].transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", 0, freeCoinsTimes);
						}
					}
					else
					{
						addMoneyGG1[num].SetActive(false);
					}
				}
				else
				{
					addMoneyGG1[num].SetActive(false);
				}
			}
		}
	}
	public void addMoneyByClick()
	{
		print("------1----" + PlayerPrefs.GetString("money"));
		VideoAd(1);
		clickGGByToast(1);
	}

	public void setToast(string id)
	{
		print("------------setToast----------------" + id);
		switch (id)
		{
		case "1":
			Toast("未成功完整看完视频广告无法获得奖励!");
			break;
		case "2":
			Toast("未成功完整看完视频广告无法获得奖励!");
			break;
		case "3":
			Toast("未成功完整看完视频广告无法获得奖励!");
			break;
		case "4":
			Toast("未成功完整看完视频广告无法获得奖励!");
			break;
		case "5":
			Toast("未成功完整看完视频广告无法获得奖励");
			break;
		case "6":
			Toast("未成功完整看完视频广告无法获得奖励");
			break;
		case "7":
			Toast("未成功完整看完视频广告无法获得奖励");
			break;
		case "8":
			Toast("未成功完整看完视频广告无法获得奖励");
			// Undoes the pause set in addEquipByClick when the equipment video was not fully
			// watched.
			Time.timeScale = 1;
			break;
		case "9":
			Toast("未成功完整看完视频广告无法获得奖励");
			break;
		case "10":
			Toast("未成功完整看完视频广告无法获得奖励");
			break;
		}

	}

	private void clickGGByToast(int id)
	{
		switch (id)
		{
		case 1:
			Toast("完整观看视频广告可获得免费奖励");
			break;
		case 2:
			Toast("完整观看视频广告可获得免费奖励");
			break;
		case 3:
			Toast("完整观看视频广告可获得免费奖励");
			break;
		case 4:
			Toast("完整观看视频广告可获得双倍奖励");
			break;
		case 5:
			Toast("完整观看视频广告免费复活");
			break;
		case 6:
			Toast("完整观看视频广告即可获得加时30秒");
			break;
		case 7:
			Toast("完整观看视频广告即可获得奖励");
			break;
		case 8:
			Toast("完整观看视频广告免费获得道具奖励");
			break;
		case 9:
			Toast("完整观看视频广告获得可解锁该模式");
			break;
		case 10:
			Toast("完整观看视频广告获得可解锁该模式");
			break;
		default:
			break;
		}
	}

	public void addMoney(int money)
	{

		PlayerPrefs.Save ();

	}

	public void addTimeHandler()
	{
		Toast("已成功获得加时30秒");
		Time.timeScale = 1;
	}

	public void setTimeOne()
	{
		Time.timeScale = 1;
	}

	public void addEnergyClick()
	{
		VideoAd(2);
	}

	public void addCoinsUnLimitedHandler()
	{
		moneycontrol component = UnityEngine.Object.FindObjectOfType<moneycontrol>();
		// Grants 400 coins through the moneycontrol in the scene. It then raises today's counter
		// and starts a 60-second cooldown.
		component.sumacoins(400, true);
		print("------------addCoins---------400金币----");
		PlayerPrefs.SetInt(addMoneyByGG, PlayerPrefs.GetInt(addMoneyByGG) + 1);
		freeCoinsTimes = 60;
		Toast("成功领取400钞票!");
	}

	public void gg2ButtonClick()
	{
		print("--------gg2ButtonClick--------------");
		VideoAd(2);
		clickGGByToast(2);
	}

	public void ggC(int i)
	{
		// Shifts the button index into the video id range. For example, i = 1 gives id 3, which
		// ggCHandler maps to upgrade1Handler, and i = 4 gives id 6, which maps to upgrade4Handler.
		int num = i + 2;
		VideoAd(num);
		clickGGByToast(num);
	}

	public void ggCHandler(string ID)
	{
		if (ID.Equals("3"))
		{
			MejoraArmaMenuControl.instence.upgrade1Handler();
		}
		else if (ID.Equals("4"))
		{
			MejoraArmaMenuControl.instence.upgrade2Handler();
		}
		else if (ID.Equals("5"))
		{
			MejoraArmaMenuControl.instence.upgrade3Handler();
		}
		else if (ID.Equals("6"))
		{
			MejoraArmaMenuControl.instence.upgrade4Handler();
		}
	}

	public void doubleButtonClick()
	{
		VideoAd(7);
		clickGGByToast(7);
	}

	public void mode1ButtonClick()
	{
		print("------------222222---------");
		VideoAd(9);
		clickGGByToast(9);
	}

	public void mode2ButtonClick()
	{
		VideoAd(10);
		clickGGByToast(10);
	}

	public void mode1LockHandler()
	{
		PlayerPrefs.SetInt(modeUnlockString1, 1);
		Toast("已成功获得解锁模式");
	}

	public void mode2LockHandler()
	{
		PlayerPrefs.SetInt(modeUnlockString2, 1);
		Toast("已成功获得解锁模式");
	}

	public System.Action gg2HandlerEvent;
	public System.Action doubleHandlerEvent;

	public void gg2Handler()
	{
		gg2HandlerEvent.Invoke();
		// Starts the 60-second energy countdown that updateEneryTimes shows.
		energyTime = 60;
		Toast("已成功获得2点能量!");
	}

	public void doubleHandler()
	{
		print("------------doubleHandler-----------");
		doubleHandlerEvent.Invoke();
		GameEndOpeningCount--;
		Toast("已成功获得双倍奖励");
	}

	public void freeEquipHandler()
	{
		Time.timeScale = 1;
		print("------------freeEquipHandler-------------");
		// Adds one to the saved counts stored under weapon prefab names 12 and 16.
		SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[12], 1 + SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[12], 0), true);
		SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[16], 1 + SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[16], 0), true);
		PlayerPrefs.SetInt(addEquipByGG, PlayerPrefs.GetInt(addEquipByGG) + 1);
		Toast("已成功获得道具！");
		freeEquipTimes = 60;
	}

	public void gg5Handler()
	{
		Toast("已成功获得奖励");
	}

	public void addCoinsHandler()
	{
		print("----------广告激励策略1---------");
		Toast("已成功获得奖励");
	}

	public  void gg4actionHandler(Action<string, int> callbackAction)
	{
	}

	public void getgg() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("getGGType");
	}

	public void setGGType(string id)
	{
		// int.Parse throws if the reply is not a whole number, and ggType then keeps its previous
		// value.
		ggType = int.Parse(id);
		print("----setGGType--------" + id);
	}

	public void setMoreType(string id)
	{
		print("-------moreType-------" + id);
		moreType = int.Parse(id);
	}

	public void payOrderHandlerSuccess(string ID)
	{
		HeartsControl.instence.show_coins_shop();
		int i = int.Parse(ID);
		// ID must be an index from 0 to 14 in moneyDicHandler. Any other number makes the lookup
		// throw, and a non-number makes int.Parse throw.
		DHStorekit.instence.payHandler(AdsManager.moneyDicHandler[i]);
	}

	public void payHandlerFail()
	{
		Toast("购买失败!");
	}

	public void payHandlerSuccess(string ID)
	{
		int i = int.Parse(ID);
		DHStorekit.instence.payHandler(AdsManager.moneyDicHandler[i]);
	}

	public static void Toast(string props)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext");
		// Android widgets must be created on the UI thread, so the toast is posted there instead
		// of being built on Unity's thread.
		jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			toast.CallStatic<AndroidJavaObject>("makeText", context, props, toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
		}));
	}

	public void InterstitialPlaySkin(int id)
	{
		print("skin===" + id);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.SetStatic<int>("skinID", id);
		jo.Call("showadOfSkin");
	}

	/// <summary>
	/// The cooldown lasts 75, 30 or 20 seconds for ggType 1, 2 or 3. For any other type it waits 0
	/// seconds, so isGGShow comes back almost at once.
	/// </summary>
	IEnumerator isggShow60()
	{
		int scened = 0;
		if (ggType == 1)
		{
			scened = 75;
		}
		else if (ggType == 2)
		{
			scened = 30;
		}
		else if (ggType == 3)
		{
			scened = 20;
		}
		yield return new WaitForSeconds(scened);
		isGGShow = true;
	}

	public void InterstitialPlay(int ggTP = 0)
	{
		nonRewardGG();
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.SetStatic<int>("ggtp", ggTP);
		jo.Call("showad");
	}

	public void nonRewardGG()
	{
		isGGShow = false;
		// Started by name so that showADHandlerSuccess can stop it by the same name.
		StartCoroutine("isggShow60");
	}

	public void showADHandlerSuccess()
	{
		isGGShow = false;
		// Stops any running cooldown before starting a new one, so the wait begins again from this
		// moment.
		StopCoroutine("isggShow60");
		StartCoroutine("isggShow60");
	}

	public void VideoAd(int id = 0)
	{
		// Id 0 is dropped for ggType 1, and for types 2 and 3 while the cooldown is active. Id -1
		// is dropped only for ggType 1. Every other id always goes through.
		if (id == 0) {
			if (ggType == 1) {
				return;
			} else if (ggType == 1 || ggType == 2 || ggType == 3) {
				if (!isGGShow) {
					return;
				}
			}
		} else if (id == -1) {
			if (ggType == 1) {
				return;
			}
		}

		clickGGByToast(id);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.SetStatic<int>("ggtp", id);
		jo.Call("showVideo");
	}

	public void exitgame()
	{
		print("exitgame");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("exitGame");
	}

	public void Banner()
	{
			print("Banner" + 120);
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showBanner1");
    }

	public void MoreGame()
	{
		print("MoreGame2222222");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("MoreGame");
	}

	public static Dictionary<string, int> moneyDic = new Dictionary<string, int>();

	public static Dictionary<int, string> moneyDicHandler = new Dictionary<int, string>();

	public void pay(int id)
	{
		string roleid = id.ToString();
		string proportion = string.Empty;
		string shopName = string.Empty;
		// id must be from 0 to 14, or the array reads throw. The index is passed on as text
		// together with the matching price and name.
		proportion = shopMoneys [id];
		shopName = shopNames[id];
		// The using blocks dispose of the Java references as soon as the call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("buyGemsOfMoney", roleid, proportion, shopName);
			}
		}
	}

	public void orderQuery()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("Query");
	}
}
