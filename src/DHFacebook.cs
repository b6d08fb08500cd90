/*
 * Runs the game's Facebook leaderboard and dog-gifting screen on top of the Facebook SDK.
 * FacebookInit initialises the SDK and logs in, then a chain of callbacks runs: OnLoggedIn,
 * GetMeCallBack, UpdateScore and ScoresCallback, each starting the next request. ScoresCallback
 * fills the static lists in FBParameters, and create_ui_list_players turns them into one
 * instantiated row per entry. GetAppRequest then fetches pending app requests so
 * update_notifications_ui can mark rows that received or asked for a dog. Selecting a row opens
 * ui_panel, whose send, request and get actions go through FB.AppRequest and dialogCompletedEvent.
 * Cooldowns are stored as second timestamps in PlayerPrefs or EncryptedPlayerPrefs and shown by
 * countdowns that reschedule themselves each second with Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class DHFacebook : MonoBehaviour {
	public bool initOnStart;
	public bool sample_friends;
	public bool sample_notifications;
	private string _userId;
	private bool _canUserUseFacebookComposer;
	private bool _hasPublishPermission;
	private bool _hasPublishActions;
	/// <summary>
	/// Records which app-request dialog is outstanding. dialogCompletedEvent reads it to decide
	/// whether a successful dialog starts the send flow or the request cooldown. It resets it to
	/// NONE on failure or after handling SENDLIFE or REQUESTLIFE.
	/// </summary>
	private FACEBOOK_STATE myfbstate = FACEBOOK_STATE.NONE;
	/// <summary>
	/// Set to true at the end of OnEventFacebookReauthorizationSucceeded and back to false by
	/// facebook_logout and Facebook_initiallogging.
	/// </summary>
	private bool onepersession=false;

	public enum FACEBOOK_STATE{
		NONE,
		DISABLE,
		LOGIN,
		GETME,
		GETFRIENDS,
		GETSCORES,
		GETPICTURES,
		SENDLIFE,
		REQUESTLIFE,
		INVITEFRIENDS,
		LIFERECEIVED,
	}

	private int _bestScore = -1;
	private string _currentId;

	//SCORELIST
	public enum PLAYER_LIST{
		HORIZONTAL,
		VERTICAL
	};
	/// <summary>
	/// VERTICAL places each row 9 units below the template and sizes the scroll area at 11 per row
	/// plus 25. HORIZONTAL places each row 50 units to the right and sizes the scroll area at 55
	/// per row.
	/// </summary>
	public PLAYER_LIST ScoreListType = PLAYER_LIST.VERTICAL;
	/// <summary>
	/// Raised with true from OnLoggedIn as soon as the profile request is sent, before its response
	/// arrives.
	/// </summary>
	public event Action<bool> OnLogin;

	/// <summary>
	/// Raised with true from OnEnable and with false from OnDisable.
	/// </summary>
	public event Action<bool> OnEnabled;
	public delegate void DHFacebookDelegate();
	/// <summary>
	/// Raised by aceptar_reward_newfriends after the new-friend coins have been added.
	/// </summary>
	public event DHFacebookDelegate OnRewardClaimed;
	/// <summary>
	/// Raised by ScoresCallback when the leaderboard holds more entries than the stored
	/// maxfbfriends count.
	/// </summary>
	public event DHFacebookDelegate OnNewReward;

	public GameObject ui_container_login;
	public tk2dTextMesh ui_login_gold_value;
	public tk2dTextMesh ui_login_dogs_value;
	public GameObject ui_container_login_gold;
	public GameObject ui_container_login_noconection;

	public GameObject ui_container_players;
	public tk2dUIScrollableArea scrollableArea;
	public Transform content_list;
	public GameObject player_template;
	public GameObject more_friends_template;
	/// <summary>
	/// These parallel lists are rebuilt together by create_ui_list_players, so index i in each one
	/// describes the same row. id_selected_pos indexes into all of them.
	/// </summary>
	public List<GameObject> players_obj;
	public List<string> players_ids;
	public List<int> players_pos;
	public List<string> players_names;
	public List<double> players_scores;
	public List<fb_player_info> players_info_scripts;

	/// <summary>
	/// Set by selected_player. Its value is appended to the PlayerPrefs keys, so every send and
	/// request cooldown is tracked per friend.
	/// </summary>
	public string id_selected = string.Empty;
	public int id_selected_pos =0;
	public GameObject ui_panel;

	public GameObject fb_bg;
	public GameObject ui_gamecenter;
	public Transform ui_gamecenterposition1;
	public Transform ui_gamecenterposition2;

	public GameObject ui_panel_standard;
	public GameObject ui_panel_received_dog;
	public GameObject ui_panel_requested_dog;
	public tk2dTextMesh ui_requested_title;
	public tk2dTextMesh ui_received_title;
	public tk2dTextMesh ui_btn_getnewfriends_reward;
	public GameObject ui_btn_getdog;

	public GameObject ui_panel_newfriends;
	public tk2dTextMesh ui_panel_newfriends_reward;
	private int newfriends = 0;

	public tk2dTextMesh countertext;
	public tk2dTextMesh countertext2;
	public tk2dTextMesh countertext_request;
	public tk2dSlicedSprite btn_send_dog1;
	public tk2dSlicedSprite btn_send_dog2;
	public tk2dSlicedSprite btn_request_dog1;
	//Facebook time
	public long diference_inseconds;
	private int lastdog_sent_date;
	public bool can_send_dogs = true;
	/// <summary>
	/// Stays false until counterdown_getdogs or check_can_get_dog finds that the receive cooldown
	/// has passed. getDogsFromRequests does nothing while it is false.
	/// </summary>
	public bool can_get_dogs = false;

	/// <summary>
	/// Seconds left before the selected friend can be asked for a dog again. counterdown_request
	/// lowers it by one on each tick instead of rereading the clock.
	/// </summary>
	public long diference_inseconds_request;
	private int lastdog_request_date;
	public bool can_request_dogs = true;
	private string btn_senddog_text = "";
	private string btn_requestdog_text = "";
	/// <summary>
	/// selected_player ignores clicks until onFBAppRequestComplete has parsed a request list
	/// without error, so row situations are filled before the panel opens.
	/// </summary>
	private bool isApprequestCompleted = false;

	public GameObject  loading_player_obj;
	private bool getting_leaderboard_once =false;

	/// <summary>
	/// Parallel lists filled by update_notifications_ui: one holds the id of each gift request
	/// addressed to this player, the other holds the sender's display name.
	/// </summary>
	public List<string> dog_received_requestids;
	public List<string> dog_received_friendsnames;
	bool intentado_segunda_conexion_facebook=false;
	/// <summary>
	/// Looked up in onFBAppRequestComplete when the active scene is "main". selected_player refills
	/// its namesfromdogs list when several gifts are pending.
	/// </summary>
	private AppExit appexit;

	public GameObject everyplayOBJ;

	/// <summary>
	/// OnLoggedIn and OpenUIFB move masterA to pointB and bannerA to pointA.
	/// </summary>
	public GameObject masterA;
	public GameObject bannerA;
	public Transform pointA;
	public Transform pointB;

	//Getting data from facebook
	static Dictionary<string, string> profile;
	/// <summary>
	/// Filled by GetMeCallBack from the /me response: profile supplies first_name and email
	/// supplies the email field.
	/// </summary>
	static Dictionary<string, string> email;
	/// <summary>
	/// Rebuilt on each successful ScoresCallback with the raw score entries in response order.
	/// </summary>
	static List<object> scores = null;
	private bool admitounfallo=false;
	static List<object> appRequests;
	public int bestScore
	{
		get { return _bestScore; }
	}

	public string currentId
	{
		get{ return _currentId;}
	}

	/// <summary>
	/// Logs the error when there is one, and otherwise dumps the result through
	/// Prime31.Utils.logObject.
	/// </summary>
	void completionHandler(string error, object result)
	{
		if(error != null)
			Debug.LogError(error);
		else
			Prime31.Utils.logObject(result);
	}
	
	// Use this for initialization
	void Start () {
		// Hides every Facebook panel first, so only the path chosen below decides what is shown.
		ui_container_login_noconection.SetActive(false);
		loading_player_obj.SetActive(false);
		ui_container_players.SetActive(false);
		ui_panel_newfriends.SetActive(false);
		ui_panel.SetActive(false);
		// Auto-login needs initOnStart, a reachable network and fb_publish equal to 1, which
		// GetMeCallBack stores after a successful login. PlayerPrefs.GetInt returns 0 for a
		// missing key, so a first launch goes to NoConnection and shows the login UI.
		if(initOnStart){
				if(Application.internetReachability != NetworkReachability.NotReachable){
					if(PlayerPrefs.GetInt("fb_publish")==1){
						FacebookInit();
					}else{
						NoConnection();
					}
				}else{
					NoConnection();
				}
		}
		check_everyplay();
	}

	void OnEnable(){
		if(OnEnabled != null){
			OnEnabled.Invoke(true);
		}
	}

	void OnDisable(){
		if(OnEnabled != null){
			OnEnabled.Invoke(false);
		}
		// Cancels every pending Invoke on this component, which stops the self-rescheduling
		// countdowns. They start again only when their methods are called.
		this.CancelInvoke();
	}
	void check_everyplay()
	{
	}

	void open_everyplay()
	{
	}

	/// <summary>
	/// Clears the login flags and FBParameters before calling FacebookInit, so the login flow
	/// starts from scratch.
	/// </summary>
	void Facebook_initiallogging(){
		PlayerPrefs.SetInt("fblogged",0);
		PlayerPrefs.SetInt("fb_publish",0);
		FBParameters.reset_values();
		Debug.Log("Facebook reset logout");
		onepersession = false;
		FacebookInit();
	}

	void OpenUIFB(){
		masterA.transform.position = pointB.position;
		bannerA.transform.position = pointA.position;
		if(fb_bg){
			fb_bg.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing without a network. Otherwise it shows the loading state and takes one of three
	/// paths. If the SDK is not initialised, it calls FB.Init, which continues in FacebookSetInit.
	/// If the SDK is initialised and logged in, it goes straight to OnLoggedIn. If it is
	/// initialised but not logged in, it calls FacebookSetInit, which opens FB.Login.
	/// </summary>
	void FacebookInit()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if(ui_container_login)
				ui_container_login.SetActive (false);

			if(ui_gamecenter && ui_gamecenterposition2){
				ui_gamecenter.transform.position = ui_gamecenterposition2.position;
			}
			if(loading_player_obj){
				loading_player_obj.SetActive(true);
			}
			if(fb_bg){
				fb_bg.SetActive(true);
			}

			if (!FB.IsInitialized) {
				FB.Init(FacebookSetInit, OnHideUnity);
			} else {
				if (FB.IsLoggedIn) {
					OnLoggedIn ();
				} else {
					FacebookSetInit ();
				}
			}
		}
	}

	void OnHideUnity(bool isGameShown){
	}
	/// <summary>
	/// FB.Init calls this when it finishes, and FacebookInit calls it directly. Both routes reach
	/// OnLoggedIn, either at once or after LoginCallback.
	/// </summary>
	void FacebookSetInit(){
		Debug.Log ("FacebookSetInit isloggedIn: "+FB.IsLoggedIn);
		if (!FB.IsLoggedIn) {
			// Asks for the email, publish_actions and user_games_activity permissions.
			// LoginCallback checks FB.IsLoggedIn instead of parsing the result text.
			FB.Login ("email,publish_actions,user_games_activity", this.LoginCallback);
		} else {
			OnLoggedIn ();
		}
	}

	void LoginCallback(FBResult result){
		Debug.Log("LoginCallback isloggedIn: "+FB.IsLoggedIn);
		Debug.Log("LoginCallback isloggedIn Result: "+result.Text);
		if (FB.IsLoggedIn) {
			OnLoggedIn ();
		} else {
			// NoConnection runs first because it reads fb_publish. facebook_logout then resets
			// fb_publish to 0 and reloads the "main" scene.
			NoConnection();
			this.facebook_logout ();
		}
	}


	/// <summary>
	/// First link of the data chain: the /me request continues in GetMeCallBack.
	/// </summary>
	void OnLoggedIn()
	{
		Debug.Log("MI UserId DE FACEBOOK ES: "+FB.UserId);
		FB.API("/me?fields=id,first_name,email", Facebook.HttpMethod.GET, GetMeCallBack);

		masterA.transform.position = pointB.position;
		bannerA.transform.position = pointA.position;
		// Listeners are told about the login here, without waiting for the profile or the scores.
		if(OnLogin != null){
			OnLogin.Invoke(true);
		}
	}

	/// <summary>
	/// An error stops the chain here: no score is posted and the leaderboard is not fetched.
	/// </summary>
	void GetMeCallBack(FBResult result)
	{
		Debug.Log("APICallback");
		if (result.Error != null){
			Debug.LogError(result.Error);
			return;
		}

		// The user id comes from the SDK session, not from the /me response, so it is set even
		// when the profile fields are missing.
		FBParameters.userId = FB.UserId;
		profile = DataUtil.DeserializeJSONProfile(result.Text);
		email = DataUtil.DeserializeJSONEmail(result.Text);
		if (profile.ContainsKey("first_name")){
			Debug.Log("MI NOMBRE DE FACEBOOK ES: "+profile["first_name"]);
			FBParameters.userName = profile["first_name"];
		}else{
			Debug.Log("NO FIRST NAME?? WTF?");
		}
		if (email.ContainsKey("email")){
			Debug.Log("MI EMAIL DE FACEBOOK ES: "+email["email"]);
			FBParameters.email = email["email"];
		}else{
			Debug.Log("NO EMAIL PROVIDED");
		}
		// Setting this lets Start auto-initialise on later launches and makes NoConnection show
		// the no-connection panel instead of the login offer.
		PlayerPrefs.SetInt("fb_publish",1);
		//Loggeedd!!
		check_premio_primerlogin();
		// Posts the saved zombies_killed count (0 when missing) as this player's score.
		// UpdateScore continues the chain.
		int zombies_killed = SaveLoadData.loadInt("zombies_killed",0);
		Debug.Log("UpdateScore Send "+zombies_killed);
		Dictionary<string, string> param;
		param = new Dictionary<string, string>(){{"score", zombies_killed.ToString()}};
		FB.API("/me/scores", Facebook.HttpMethod.POST, UpdateScore, param);
	}

	public bool HasConnection(){
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	/// <summary>
	/// fbinitialgold is set to 1 once the first-login reward has been granted, so it marks that a
	/// login has succeeded before.
	/// </summary>
	public bool HasEverLoggedInFB(){
		int fb_rewards = SaveLoadData.loadInt("fbinitialgold",0);
		return fb_rewards == 1;
	}
	/// <summary>
	/// Compares the current leaderboard size with the stored friend count, which defaults to 1.
	/// Example: 5 entries against a stored 3 gives true.
	/// </summary>
	public bool HasRewards(){
		int maxfriend =  SaveLoadData.loadInt("maxfbfriends",1);
		return FBParameters.leaderboardTotal > maxfriend ;
	}

	/// <summary>
	/// The fbinitialgold flag makes the gold and dog reward a one-time grant. A goldcontrol must
	/// exist in the scene, and every ui_consumibles is refreshed so the new totals show.
	/// </summary>
	void check_premio_primerlogin(){
		if (FB.IsLoggedIn) {
			PlayerPrefs.SetInt("fblogged",1);
			// Example: with dogs_received at 2, the saved value becomes 2 plus
			// dogs_for_login_facebook, and fbinitialgold becomes 1, so this block cannot run
			// again.
			if(SaveLoadData.loadInt("fbinitialgold",0) == 0){
				SaveLoadData.saveInt("fbinitialgold",1,false);
				goldcontrol gold = FindObjectOfType<goldcontrol>();
				gold.sumacoins(DeadHunter.gold_for_login_facebook,false);

				int zombius_prisioners = SaveLoadData.loadInt("dogs_received",0);
				zombius_prisioners = zombius_prisioners + DeadHunter.dogs_for_login_facebook;
				SaveLoadData.saveInt("dogs_received",zombius_prisioners,false);

				can_send_dogs = true;
				can_request_dogs = true;
				ui_consumibles[] ui_consumibleslist = FindObjectsOfType<ui_consumibles>() as ui_consumibles[];
				foreach (ui_consumibles ui_consumible in ui_consumibleslist) {
					ui_consumible.update_values();
				}
			}
		}
	}
	/// <summary>
	/// A failed score post is only logged. The leaderboard is still fetched whenever the session is
	/// valid.
	/// </summary>
	void UpdateScore(FBResult result)
	{
		Debug.Log("UpdateScore Result"+result.Text);
		if (result.Error != null){
			Debug.LogWarning("UpdateScore ERROR:"+result.Error );
		}
		// The request asks for the score and user fields with a limit of 20, and ScoresCallback
		// handles the response.
		if (FB.IsInitialized && FB.IsLoggedIn) {
			// fetch the players friend list together with their scores
			FB.API("/app/scores?fields=score,user.limit(20)", Facebook.HttpMethod.GET, ScoresCallback);
		}else{
			NoConnection();
		}
	}

	void ScoresCallback(FBResult result)
	{
		int zombies_killed = SaveLoadData.loadInt("zombies_killed",0);
		Debug.Log("ScoresCallback");
		Debug.Log(result.Text);
		if (result.Error != null)
		{
			Debug.LogError("ScoresCallback ERROR:"+result.Error );
			return;
		}
		// scores is reset before the empty check, so an empty response clears it but leaves the
		// FBParameters lists from the previous fetch.
		scores = new List<object>();
		List<object> scorelist = DataUtil.DeserializeScores(result.Text);
		Debug.Log ("ScoresCallback scorelist count:"+scorelist.Count);
		// With no entries it only hides the loading indicator. No rows are built and no new-friend
		// check is made.
		if (scorelist.Count == 0){
			if(loading_player_obj){
				loading_player_obj.SetActive(false);
			}
			return;
		}
		FBParameters.userListNames = new List<string>();
		FBParameters.userListScores = new List<double>();
		FBParameters.userListIDs = new List<string>();
		// leaderboardTotal is what HasRewards compares with the stored maxfbfriends.
		FBParameters.leaderboardTotal = scorelist.Count;
		FBParameters.leaderboardCount = 0;
		foreach (object score in scorelist)
		{
			// Each entry must have a user dictionary with string id and name fields and a score
			// field; a missing key or wrong type throws here. The three FBParameters lists are
			// appended together so their indexes stay aligned.
			var entry = (Dictionary<string, object>) score;
			var user = (Dictionary<string, object>) entry["user"];
			string userId = (string) user["id"];
			string userName = (string) user["name"];
			int scoreEntry = getScoreFromEntry(entry);
			Debug.Log("Facebook Friend:"+userName+"  score:"+scoreEntry);
			FBParameters.userListNames.Add(userName);
			FBParameters.userListScores.Add(scoreEntry);
			FBParameters.userListIDs.Add(userId);
			scores.Add(score);
		}
		if(ui_container_login && (ui_container_login != null)){
			ui_container_login.SetActive (false);
		}
		if(ui_container_login_noconection && (ui_container_login_noconection != null)){
			ui_container_login_noconection.SetActive (false);
		}
		// The UI is built only in the "main" scene; elsewhere the data is stored without touching
		// the panels.
		if (SceneManager.GetActiveScene().name == "main"){
			int maxfriend =  SaveLoadData.loadInt("maxfbfriends",1);
			// Example: with the default stored count of 1 and 4 entries, newfriends becomes 3 and
			// the panel shows "+" plus 3 times money_for_each_fb_friend. The row list waits until
			// aceptar_reward_newfriends is called.
			if(FBParameters.userListScores.Count > maxfriend){
				newfriends = FBParameters.userListScores.Count - maxfriend;
				if(fb_bg){
					fb_bg.SetActive(false);
				}
				ui_panel_newfriends.SetActive(true);
				ui_panel_newfriends_reward.text = "+"+(DeadHunter.money_for_each_fb_friend*newfriends);
				ui_panel_newfriends_reward.Commit();
				
				if(ui_gamecenter && ui_gamecenterposition1){
					ui_gamecenter.transform.position = ui_gamecenterposition1.position;
				}
				if(OnNewReward != null){
					OnNewReward.Invoke();
				}
			}else{
				// With no new friends the reward button shows the single-friend amount and the row
				// list is built at once.
				ui_btn_getnewfriends_reward.text = "+"+DeadHunter.money_for_each_fb_friend;
				ui_btn_getnewfriends_reward.Commit();
				ui_panel_newfriends.SetActive(false);
				ui_container_players.SetActive(true);
				if(ui_gamecenter && ui_gamecenterposition2){
					ui_gamecenter.transform.position = ui_gamecenterposition2.position;
				}
				create_ui_list_players();
			}

			if(loading_player_obj){
				loading_player_obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Convert.ToInt32 accepts whatever numeric type the JSON parser produced for score. A missing
	/// score key throws.
	/// </summary>
	int getScoreFromEntry(object obj)
	{
		var entry = (Dictionary<string, object>) obj;
		return Convert.ToInt32(entry["score"]);
	}

	void Update () {
	}
	/// <summary>
	/// Handles both failed logins and offline starts.
	/// </summary>
	void NoConnection(){
		// A player who has logged in before (fb_publish equals 1) sees only the no-connection
		// panel. The method returns early, leaving the loading indicator and background as they
		// were.
		if(PlayerPrefs.GetInt("fb_publish")==1){
			if(ui_container_login_noconection){
				ui_container_login_noconection.SetActive (true);
			}
			return;
		}else{
			if(ui_container_login){
				ui_container_login.SetActive (true);
			}
			if(ui_gamecenter && ui_gamecenterposition1){
				ui_gamecenter.transform.position = ui_gamecenterposition1.position;
			}
		}
		if(loading_player_obj){
			loading_player_obj.SetActive(false);
		}
		if(fb_bg){
			fb_bg.SetActive(false);
		}
		// The first-login reward amounts are shown only while fbinitialgold is still 0; after that
		// the gold container is hidden.
		int fbinitialgold = SaveLoadData.loadInt("fbinitialgold",0);
		if(fbinitialgold == 1){
			if(ui_container_login_gold){
				ui_container_login_gold.SetActive(false);
			}
		}else{
			ui_login_gold_value.text = "+"+DeadHunter.gold_for_login_facebook;
			ui_login_gold_value.Commit();
			ui_login_dogs_value.text = "+"+DeadHunter.dogs_for_login_facebook;
			ui_login_dogs_value.Commit();
			ui_container_login_gold.SetActive(true);
		}

		//for test UI
		if(sample_friends){
			// sample_friends fills FBParameters with sample entries so the row list can be built
			// without a login.
			FBParameters.sample_friends();
			ui_container_login.SetActive (false);
			create_ui_list_players();
			ui_container_players.SetActive (true);
		}

	}

	/// <summary>
	/// Both permission flags are set to true just before they are tested, so the method always
	/// continues into OnEventFacebookReauthorizationSucceeded.
	/// </summary>
	void sessionOpenedEvent()
	{
		onepersession=false;
		if(onepersession)return;
		if(ui_container_login)
			ui_container_login.SetActive (false);
		_hasPublishPermission = true;
		_hasPublishActions = true;
		Debug.Log("OnEventFacebookLogin  _hasPublishPermission: "+_hasPublishPermission+"     _hasPublishActions: "+_hasPublishActions);

        if( !_hasPublishActions){
			string[] accessPermissions = new string[] { "publish_actions", "publish_stream"};
		}else{
			OnEventFacebookReauthorizationSucceeded();
		}
	}

	/// <summary>
	/// Stores fb_publish, and on the first login grants the same one-time gold and dog reward as
	/// check_premio_primerlogin, guarded by the same fbinitialgold flag. It then hides the login
	/// container and sets onepersession.
	/// </summary>
	void OnEventFacebookReauthorizationSucceeded()
	{
		onepersession=false;
		if(onepersession)return;
		_hasPublishPermission = true;
		_hasPublishActions = true;
		bool _hasUserGamesActivity = true;
		Debug.Log("OnEventFacebookReauthorizationSucceeded  _hasUserGamesActivity: "+_hasUserGamesActivity+"     _hasPublishActions: "+_hasPublishActions);

		if(_hasPublishActions)
			PlayerPrefs.SetInt("fb_publish",1);
		if(_hasUserGamesActivity)
			PlayerPrefs.SetInt("fb_publish",1);

		int fblogin = PlayerPrefs.GetInt("fblogged");
		if(fblogin == 0 && _hasUserGamesActivity){
			PlayerPrefs.SetInt("fblogged",1);
			fblogin = 1;
			if(SaveLoadData.loadInt("fbinitialgold",0) == 0){
				SaveLoadData.saveInt("fbinitialgold",1,false);
				goldcontrol gold = FindObjectOfType<goldcontrol>();
				gold.sumacoins(DeadHunter.gold_for_login_facebook,false);
				
				int zombius_prisioners = SaveLoadData.loadInt("dogs_received",0);
				zombius_prisioners = zombius_prisioners + DeadHunter.dogs_for_login_facebook;
				
				SaveLoadData.saveInt("dogs_received",zombius_prisioners,false);
				
				can_send_dogs = true;
				can_request_dogs = true;
				ui_consumibles[] ui_consumibleslist = FindObjectsOfType<ui_consumibles>() as ui_consumibles[];
				foreach (ui_consumibles ui_consumible in ui_consumibleslist) {
					ui_consumible.update_values();
				}
			}
		}

		
		Debug.Log("OnEventFacebookReauthorizationSucceeded: fblogin:"+fblogin+"    _hasPublishActions:"+_hasPublishActions);
		if(fblogin == 0 || !_hasUserGamesActivity){
			NoConnection();
			return;
		}
		Debug.Log("OnEventFacebookReauthorizationSucceeded: Facebook reautorizacion con exito");
		if(ui_container_login)
			ui_container_login.SetActive (false);
		
		if(!onepersession){
			onepersession=true;
		}
	}

    /// <summary>
    /// Stores fb_publish as 1, and sets fblogged to 1 when it was 0, because both permission flags
    /// are assigned true first.
    /// </summary>
    void OnEventFacebookReauthorizationFailed()
    {
        _hasPublishPermission = true;
        _hasPublishActions = true;
        Debug.Log("OnEventFacebookReauthorizationFailed  _hasPublishPermission: " + _hasPublishPermission + "     _hasPublishActions: " + _hasPublishActions);
        if (_hasPublishActions)
            PlayerPrefs.SetInt("fb_publish", 1);
        if (PlayerPrefs.GetInt("fblogged") == 0 && _hasPublishActions)
        {
            PlayerPrefs.SetInt("fblogged", 1);
        }


        if (!_hasPublishPermission && !_hasPublishActions && !intentado_segunda_conexion_facebook){
            Debug.Log("Facebook SEGUNDO INTENTO!!");
        }
        
    }

    void OnEventFacebookGraphRequestSucceeded(object obj)
    {
        Debug.Log("OnEventFacebookGraphRequestSucceeded");
    }
    /// <summary>
    /// A null result, an error, empty text, or text containing "cancelled" counts as not sent: the
    /// state is cleared and no cooldown starts. A cooldown therefore begins only after a dialog
    /// reports success.
    /// </summary>
    void dialogCompletedEvent(FBResult result){
		if(result == null || result.Error != null || string.IsNullOrEmpty(result.Text) || result.Text.Contains("cancelled")){
			myfbstate = FACEBOOK_STATE.NONE;
			return;
		}
		// SENDLIFE records the per-friend send time and consumes any matching notification.
		// REQUESTLIFE starts the request cooldown for the selected friend.
		if(myfbstate == FACEBOOK_STATE.SENDLIFE){
			myfbstate = FACEBOOK_STATE.NONE;
			sendDogFromRequests();
		}
		if(myfbstate == FACEBOOK_STATE.REQUESTLIFE){
			myfbstate = FACEBOOK_STATE.NONE;
			reset_request_dogs();
		}
	}

	void alertButtonClicked(string text){
		Debug.Log("alert button clicked: "+text);
	}
	
	/// <summary>
	/// Does nothing unless a moneycontrol exists in the scene.
	/// </summary>
	void aceptar_reward_newfriends(){
		moneycontrol money = FindObjectOfType<moneycontrol>();
		if(money){
			int maxfriend =  SaveLoadData.loadInt("maxfbfriends",1);
			// Raising maxfbfriends to the current count means the same friends are not paid for
			// again on the next fetch.
			int newmaxfriend = Mathf.Max(maxfriend,FBParameters.userListScores.Count);
			SaveLoadData.saveInt("maxfbfriends",newmaxfriend,false);
			// Example: newfriends 7 with max_friends_rewards 5 pays 5 times
			// money_for_each_fb_friend. With newfriends 2 it pays for 2.
			int newcoinsearned = Mathf.Min(DeadHunter.max_friends_rewards,newfriends);
			money.sumacoins((newcoinsearned*DeadHunter.money_for_each_fb_friend),false);
			newfriends = 0;
			ui_panel_newfriends.SetActive(false);
			ui_btn_getnewfriends_reward.text = "+"+DeadHunter.money_for_each_fb_friend;
			ui_btn_getnewfriends_reward.Commit();
			ui_container_players.SetActive (true);
			fb_bg.SetActive(true);
			if(ui_gamecenter && ui_gamecenterposition2){
				ui_gamecenter.transform.position = ui_gamecenterposition2.position;
			}
			create_ui_list_players();
			if(OnRewardClaimed != null){
				OnRewardClaimed.Invoke();
			}
		}
		Debug.Log ("aceptar reward new friends final");
	}

	/// <summary>
	/// Called by a row when it is clicked. idselected must be in players_ids, because an IndexOf
	/// result of -1 would make the list indexing below throw.
	/// </summary>
	public void selected_player(string idselected){
		if(isApprequestCompleted == false){
			return;
		}
		id_selected = idselected;
		id_selected_pos = players_ids.IndexOf(idselected);
		// Restarts the request countdown for the newly selected friend before the panel is shown.
		check_player_request_dogs();
		// Clears the selection flag on every other row and redraws all of them, so only the
		// clicked row looks selected.
		foreach (fb_player_info fb_player in players_info_scripts) {
			if(fb_player.ui_id_string != id_selected){
				fb_player.isselected = false;
			}
			fb_player.update_info();
		}
		// The player's own row opens the panel only when it holds received gifts (situation 2).
		// Any other own-row click closes it.
		if(id_selected == FBParameters.userId && players_info_scripts[id_selected_pos].situation != 2){
			ui_panel.SetActive(false);
			return;
		}else{
			ui_panel.SetActive (true);
		}
		// The panel keeps its own z while taking the row's x and y, and is parented to the row so
		// it moves with the scrolling list.
		float newz = ui_panel.transform.position.z;
		ui_panel.transform.parent = players_obj [id_selected_pos].transform;
		ui_panel.transform.position = players_obj [id_selected_pos].transform.position;
		ui_panel.transform.position = new Vector3 (players_obj [id_selected_pos].transform.position.x, players_obj [id_selected_pos].transform.position.y, newz);

		// Situation 0 shows the send panel and its countdown. Situation 1 means this friend asked
		// for a dog. Situation 2 means gifts were received, and it is set only on the player's own
		// row.
		switch (players_info_scripts [id_selected_pos].situation) {
		case 0:
			ui_panel_standard.SetActive(true);
			ui_panel_received_dog.SetActive(false);
			ui_panel_requested_dog.SetActive(false);
			counterdown();
			break;
		case 1:
			ui_panel_standard.SetActive(false);
			ui_panel_received_dog.SetActive(false);
			ui_panel_requested_dog.SetActive(true);
			ui_requested_title.text = players_names[id_selected_pos]+" "+LoadLanguage.gettext("wants a dog");
			ui_requested_title.Commit();
			break;
		case 2:
			ui_panel_standard.SetActive(false);
			ui_panel_received_dog.SetActive(true);
			ui_panel_requested_dog.SetActive(false);
			//CAlcular las veces que me han enviado un perro;
			int dogsget = dog_received_requestids.Count;
			if(dogsget>=1){
				counterdown_getdogs();
				// With more than one pending gift, appexit.namesfromdogs is rebuilt with one
				// message per sender, in the order of dog_received_friendsnames.
				if(dogsget>1){//Generar las notificaciones para que se vea el boton rojo
					int dogcounter = 0;
					if(appexit){
						appexit.namesfromdogs = new List<string>();
					}
					foreach (string nombrefriend in dog_received_friendsnames) {
						dogcounter++;
						string trans = nombrefriend+" "+LoadLanguage.gettext("send you a dog")+"!";
						int timefordog = dogcounter*DeadHunter.GetOneDogEverySeconds;
						if(appexit){
							appexit.namesfromdogs.Add(trans);
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Cancels any pending call first, so only one countdown is ever scheduled.
	/// </summary>
	void counterdown_getdogs(){
		this.CancelInvoke("counterdown_getdogs");
		long currentdate = ConvertTime.convert_seconds(DateTime.Now);
		// The next receive time is last_dog_get plus GetOneDogEverySeconds; a missing key counts
		// as 0. Example: last 1000, interval 3600, now 2000 gives 2600 seconds, which displays as
		// 0:43:20.
		int lastdog_got_date = PlayerPrefs.GetInt("last_dog_get",0)+DeadHunter.GetOneDogEverySeconds;
		int timetonextget = (int)(lastdog_got_date - currentdate);
		
		int hours = (int)(timetonextget / 3600);
		int minutes = (int)(timetonextget % 3600) / 60;
		int seconds = (int)(timetonextget % 3600) % 60;
		string secstring;	
		if(seconds <= 9)
			secstring = "0"+seconds;
		else
			secstring = ""+seconds;
		// Negative minutes are clamped to 0; seconds and hours are not clamped.
		minutes = minutes <= 0 ? 0 : minutes;
		string minstring;
		if(minutes <= 9)
			minstring = "0"+minutes;
		else
			minstring = ""+minutes;
		// While time remains, the get button is hidden and the method calls itself again one
		// second later. At zero or below the button appears and the rescheduling stops.
		if(timetonextget > 0){
			can_get_dogs = false;
			ui_btn_getdog.SetActive(false);
			this.Invoke("counterdown_getdogs",1);
		}else{
			can_get_dogs = true;
			ui_btn_getdog.SetActive(true);
		}
		// When receiving is allowed but no sender names were collected, the title keeps whatever
		// text it had before.
		if(can_get_dogs){
			if(dog_received_friendsnames.Count>0){
				ui_received_title.text = dog_received_friendsnames[0]+" "+LoadLanguage.gettext("send you a dog")+"!"+LoadLanguage.gettext("Get Now!");
			}
		}else{
			ui_received_title.text =LoadLanguage.gettext("wait")+" "+hours+":"+minstring+":"+secstring+" "+LoadLanguage.gettext("to receive a dog");	
		}
		ui_received_title.Commit();
	}

	/// <summary>
	/// Uses the same formula as counterdown_getdogs without touching the UI. getDogsFromRequests
	/// calls it right after storing a new last_dog_get, so the result is false.
	/// </summary>
	void check_can_get_dog(){
		//Facebook time
		int lastdog_got_date = PlayerPrefs.GetInt("last_dog_get",0)+DeadHunter.GetOneDogEverySeconds;
		int timetonextget = (int)(lastdog_got_date - ConvertTime.convert_seconds(DateTime.Now));
		if(timetonextget > 0){
			can_get_dogs = false;
		}else{
			can_get_dogs = true;
		}
	}

	/// <summary>
	/// Resets the selection to an empty id at position 0 and redraws every row.
	/// </summary>
	public void de_selected_player(){
		id_selected = string.Empty;
		id_selected_pos = 0;
		foreach (fb_player_info fb_player in players_info_scripts) {
			fb_player.isselected = false;
			fb_player.update_info();
		}
		// Unparenting means a later Destroy of the row in create_ui_list_players does not take
		// ui_panel with it.
		ui_panel.transform.parent = null;
		ui_panel.SetActive (false);
	}

	/// <summary>
	/// Rebuilds the whole leaderboard UI from the FBParameters lists, then refreshes the send
	/// countdown and requests app notifications, so row situations are applied to the new rows.
	/// </summary>
	void create_ui_list_players(){
		//First! Delete all players
		if(players_obj.Count>0){
			// Old rows are destroyed before the lists are replaced, so repeated calls do not leave
			// duplicate rows behind.
			foreach (GameObject player_obj in players_obj){
				Destroy(player_obj);
			}
		}
		// The template stays inactive. Each clone is activated explicitly after being
		// instantiated.
		player_template.SetActive(false);

		players_obj = new List<GameObject> ();
		players_ids = new List<string>();
		players_names = new List<string>();
		players_pos = new List<int> ();
		players_scores = new List<double>();

		players_info_scripts = new List<fb_player_info> ();
		// Row i takes entry i from the FBParameters lists, so the on-screen order is the order of
		// the scores response.
		for (int i=0; i < FBParameters.userListScores.Count ; i++) {
			GameObject newplayer;
			// Example: row 3 in a vertical list sits 27 units below the template; in a horizontal
			// list it sits 150 units to the right.
			if(ScoreListType == PLAYER_LIST.VERTICAL){
				newplayer = (GameObject)Instantiate(player_template,player_template.transform.position-new Vector3(0,9*i,0),Quaternion.identity);
			}else{
				newplayer = (GameObject)Instantiate(player_template,player_template.transform.position+new Vector3(50*i,0),Quaternion.identity);
			}

			players_obj.Add(newplayer);
			newplayer.name = "player"+i;
			newplayer.SetActive(true);
			newplayer.transform.parent = content_list;
			fb_player_info player_info = newplayer.GetComponent<fb_player_info>();
			player_info.myfacebook = this;
			players_info_scripts.Add(player_info);

			players_pos.Add(i);
			player_info.ui_pos_string = (i+1)+"";

			players_names.Add((string)FBParameters.userListNames[i]);
			player_info.ui_name_string = (string)FBParameters.userListNames[i];
			
			players_ids.Add((string)FBParameters.userListIDs[i]);
			player_info.ui_id_string = (string)FBParameters.userListIDs[i];
			
			players_scores.Add((double)FBParameters.userListScores[i]);
			player_info.ui_score_string = FBParameters.userListScores[i]+"";
			// Every row starts with situation 0. update_notifications_ui raises it to 1 or 2 once
			// the app requests arrive.
			player_info.situation = 0;
			
			player_info.update_info();
			
			float player_y = newplayer.transform.position.y;
		}
		// Example: 4 vertical rows give a content length of 4*11+25 = 69; 4 horizontal rows give
		// 220.
		if(ScoreListType == PLAYER_LIST.VERTICAL){
			scrollableArea.ContentLength = players_ids.Count * 11 +25;
		}else{
			scrollableArea.ContentLength = players_ids.Count * 55;
		}
		counterdown();
		GetAppRequest();
	}

	/// <summary>
	/// Any exception is caught and logged, so a missing text mesh or sprite reference does not
	/// reach the caller.
	/// </summary>
	void counterdown(){
		try{
			this.CancelInvoke("counterdown");
			long currentdate = ConvertTime.convert_seconds(DateTime.Now);
			// Key is "last_dog_send_to" plus the selected id, so each friend has their own send
			// cooldown. A missing key reads as 0.
			int nexttimesenddog = PlayerPrefs.GetInt("last_dog_send_to"+id_selected,0)+DeadHunter.OneDogEverySeconds;
			int timetonextsend = (int)(nexttimesenddog - currentdate);
			Debug.Log("id_selected:"+id_selected+"    nexttimesenddog:"+nexttimesenddog+"    timetonextsend:"+timetonextsend);

			// Example: stored 5000, OneDogEverySeconds 86400, now 50000 leaves 41400 seconds. That
			// is 11 hours, 1800/60 = 30 minutes and 0 seconds, shown as 11:30:00.
			if(timetonextsend > 0){
				int hours = (int)(timetonextsend / 3600);
				int minutes = (int)(timetonextsend % 3600) / 60;
				int seconds = (int)(timetonextsend % 3600) % 60;
				string secstring;	
				if(seconds <= 9)
					secstring = "0"+seconds;
				else
					secstring = ""+seconds;
				minutes = minutes <= 0 ? 0 : minutes;
				string minstring;
				if(minutes <= 9)
					minstring = "0"+minutes;
				else
					minstring = ""+minutes;
				can_send_dogs = false;
				this.Invoke("counterdown",1);
				btn_senddog_text = LoadLanguage.gettext("wait")+" "+hours+":"+minstring+":"+secstring+" "+LoadLanguage.gettext("for send dog to friend");

				can_send_dogs = false;
				// Both send buttons are given the same sprite id for the waiting state and another
				// shared id when sending is allowed.
				btn_send_dog1.spriteId = 37;
				btn_send_dog2.spriteId = 37;
			}else{
				can_send_dogs = true;
				btn_senddog_text = LoadLanguage.gettext("send dog");
				btn_send_dog1.spriteId = 12;
				btn_send_dog2.spriteId = 12;
			}
			countertext.text = btn_senddog_text;
			countertext.Commit();
			countertext2.text = btn_senddog_text;
			countertext2.Commit();
		}catch(Exception){
			Debug.Log("Error en Counterdown");
		}
	}
	/// <summary>
	/// Computes the request cooldown for the selected friend from EncryptedPlayerPrefs and restarts
	/// counterdown_request.
	/// </summary>
	void check_player_request_dogs(){
		bool pref_exists = EncryptedPlayerPrefs.HasKey("last_dog_date_request"+id_selected);
		// A stored time means the next request is allowed at that time plus
		// RequestOneDogEverySeconds.
		if(pref_exists){
			lastdog_request_date = EncryptedPlayerPrefs.GetInt("last_dog_date_request"+id_selected)+DeadHunter.RequestOneDogEverySeconds;
		}else{
			long currentdate = ConvertTime.convert_seconds(DateTime.Now);
			currentdate = currentdate - DeadHunter.RequestOneDogEverySeconds;
			EncryptedPlayerPrefs.SetInt("last_dog_date_request"+id_selected,(int)(currentdate));
			lastdog_request_date = (int)currentdate;
			can_request_dogs = true;
		}
		// The difference is positive while waiting. Example: stored 9000 and interval 3600 give
		// 12600, so at now 10000 the wait is 2600 seconds.
		long reqcurdate = ConvertTime.convert_seconds(DateTime.Now);
		diference_inseconds_request = lastdog_request_date-reqcurdate;
		this.CancelInvoke("counterdown_request");
		counterdown_request();
	}

	/// <summary>
	/// Called after a request dialog succeeds. It stores the current time and starts a full-length
	/// countdown for the selected friend.
	/// </summary>
	void reset_request_dogs(){
		EncryptedPlayerPrefs.SetInt("last_dog_date_request"+id_selected,(int)(ConvertTime.convert_seconds(DateTime.Now)));
		can_request_dogs = false;
		diference_inseconds_request = DeadHunter.RequestOneDogEverySeconds;
		this.CancelInvoke("counterdown_request");
		counterdown_request();
	}

	/// <summary>
	/// Each call subtracts one second before formatting, so the value counts down in step with the
	/// one-second Invoke.
	/// </summary>
	void counterdown_request(){
		diference_inseconds_request--;
		int hours = (int)(diference_inseconds_request / 3600);
		int minutes = (int)(diference_inseconds_request % 3600) / 60;
		int seconds = (int)(diference_inseconds_request % 3600) % 60;
		string secstring;	
		if(seconds <= 9)
			secstring = "0"+seconds;
		else
			secstring = ""+seconds;
		minutes = minutes <= 0 ? 0 : minutes;
		string minstring;
		if(minutes <= 9)
			minstring = "0"+minutes;
		else
			minstring = ""+minutes;
		// The waiting text is built only while time remains. The ready text comes from
		// update_counterdown_ui_request.
		if(diference_inseconds_request>0){
			can_request_dogs = false;
			this.Invoke("counterdown_request",1);
			btn_requestdog_text = LoadLanguage.gettext("wait")+" "+hours+":"+minstring+":"+secstring+" "+LoadLanguage.gettext("for request dog to friend");
		}
		// Runs on every tick, including the last one, so the button switches to its ready state as
		// soon as the value reaches zero.
		update_counterdown_ui_request();
	}

	/// <summary>
	/// Sets the send button state from diference_inseconds and copies btn_senddog_text to both text
	/// meshes.
	/// </summary>
	void update_counterdown_ui(){
		//UI DOGS
		if(diference_inseconds <= 0){
			can_send_dogs = true;
			btn_senddog_text = LoadLanguage.gettext("send dog");
			btn_send_dog1.spriteId = 12;
			btn_send_dog2.spriteId = 12;
		}else{
			can_send_dogs = false;
			btn_send_dog1.spriteId = 37;
			btn_send_dog2.spriteId = 37;
		}
		countertext.text = btn_senddog_text;
		countertext.Commit();
		countertext2.text = btn_senddog_text;
		countertext2.Commit();
	}

	/// <summary>
	/// A value of zero or less allows requests and sets the ready text. Otherwise the waiting text
	/// built by counterdown_request is shown.
	/// </summary>
	void update_counterdown_ui_request(){
		if(diference_inseconds_request <= 0){
			can_request_dogs = true;
			btn_requestdog_text = LoadLanguage.gettext("REQUEST DOG");
			btn_request_dog1.spriteId = 12;
			btn_request_dog1.spriteId = 12;
		}else{
			can_request_dogs = false;
			btn_request_dog1.spriteId = 37;
			btn_request_dog1.spriteId = 37;
		}
		countertext_request.text = btn_requestdog_text;
		countertext_request.Commit();
	}
	
	/// <summary>
	/// Only runs when fblogged is 1. It opens the app-request dialog with up to 50 recipients,
	/// taking the message, data and title from the dictionary, and inviteFriendsCompletedEvent
	/// clears the state.
	/// </summary>
	void invitefriends(){
		bool _hasUserGamesActivity = true;
		if (PlayerPrefs.GetInt("fblogged") == 1 && _hasUserGamesActivity) {
			myfbstate = FACEBOOK_STATE.INVITEFRIENDS;
			Dictionary<string, string> dialogParams;
			dialogParams = new Dictionary<string, string>(){{"title",LoadLanguage.gettext("Play Z Hunter!")},{"data","install"},{"filters", "[\"all\",\"app_users\",\"app_non_users\"]"},{"message",LoadLanguage.gettext("Play Z Hunter!")}};
			// Message, data and title are read back from dialogParams so the dialog text and the
			// request data match.
			FB.AppRequest(dialogParams["message"],null,null,null,50,dialogParams["data"],dialogParams["title"],inviteFriendsCompletedEvent);
		}
	}

	void inviteFriendsCompletedEvent(FBResult result){
		Debug.Log("[FB] jarl!");
		Debug.Log(result.Error);
		Debug.Log(result.Text);
		myfbstate = FACEBOOK_STATE.NONE;
	}
	void inviteFriendsEvent(FBResult result){
		Debug.Log("[FB] jander!");
		Debug.Log(result.Error);
		Debug.Log(result.Text);
	}

	public void invitetoafriend(string idfriend){
		bool _hasUserGamesActivity = true;
		if (PlayerPrefs.GetInt("fblogged") == 1 && _hasUserGamesActivity) {
			myfbstate = FACEBOOK_STATE.INVITEFRIENDS;
			Dictionary<string, string> dialogParams = new Dictionary<string, string>(){{"app_id",FBParameters.fbAppID},{"title",LoadLanguage.gettext("Play Z Hunter!")},{"filters", "app_non_users"},{"data","install"},{"message",LoadLanguage.gettext("Play Z Hunter!")},{"to",idfriend}};
		}else{
			FacebookInit();
		}
	}

	/// <summary>
	/// Sends one app request to the selected friend with requestgift_keyword as data. On the
	/// friend's side, update_notifications_ui reads that keyword and marks this player's row as
	/// situation 1.
	/// </summary>
	public void requestdog(){
		if(can_request_dogs == false)return;
		ui_panel.SetActive(false);
		myfbstate = FACEBOOK_STATE.REQUESTLIFE;
		string result_title = LoadLanguage.gettext("Dog for Z Hunter");
		string result_message = FBParameters.userName+" "+LoadLanguage.gettext("wants a Dog");
		Dictionary<string, string> dialogParams;
		dialogParams = new Dictionary<string, string>(){{"title",result_title},{"message",result_message},{"data",FBParameters.requestgift_keyword},{"to",id_selected},{"description", LoadLanguage.gettext("Send Me a Dog!")},{"link","http://google.es"}};
		string[] to = {id_selected};
		// Recipients are limited to the one selected id. dialogCompletedEvent starts the cooldown
		// only if the dialog succeeds.
		FB.AppRequest(result_message,to,null,null,1,FBParameters.requestgift_keyword, result_title ,dialogCompletedEvent);
	}
	void onRequestDogCompleted(FBResult result){

	}

	/// <summary>
	/// Sends a gift request with gift_keyword as data. The recipient's update_notifications_ui
	/// turns it into a situation-2 mark on their own row.
	/// </summary>
	void senddog_toSelectedfriend(){
		if(can_send_dogs == false)return;
		myfbstate = FACEBOOK_STATE.SENDLIFE;
		string result_title = LoadLanguage.gettext("Send a dog!");
		string result_message = FBParameters.userName+LoadLanguage.gettext(" sent you a dog");
		Dictionary<string, string> dialogParams;
		dialogParams = new Dictionary<string, string>(){{"title",result_title},{"message",result_message},{"data",FBParameters.gift_keyword},{"to",id_selected},{"description", LoadLanguage.gettext("Play Z Hunter")},{"link","http://google.es"}};
		string[] to = {id_selected};
		// Only the selected friend is allowed as a recipient. dialogCompletedEvent calls
		// sendDogFromRequests on success.
		FB.AppRequest(result_message,to,null,null,1,FBParameters.gift_keyword, result_title ,dialogCompletedEvent);
	}

	/// <summary>
	/// Runs after a successful send dialog and relies on id_selected and id_selected_pos still
	/// pointing at the friend the gift went to.
	/// </summary>
	void sendDogFromRequests(){
		//si esta en la lista de notificaciones eliminar la suscripcion
		string notification_id = players_info_scripts[id_selected_pos].notification_id;
		Debug.Log("ENVIAR PERRO a:"+id_selected);
		long currentdate = ConvertTime.convert_seconds(DateTime.Now);
		// The send time is stored first, so the countdown restarted below shows the full wait for
		// this friend.
		PlayerPrefs.SetInt("last_dog_send_to"+id_selected,(int)currentdate);
		Debug.Log("NEXT DOG TO :"+id_selected+"   :"+(int)currentdate);

		// When the selected row carries a pending notification, that notification is consumed. If
		// it was a request for a dog, the send countdown is restarted.
		if(FBParameters.notification_id.Contains(notification_id)){
			int id_delete = FBParameters.notification_id.IndexOf(notification_id);
			if(FBParameters.notification_type[id_delete] == FBParameters.requestgift_keyword){//si es una peticion
				//Enviemos el perro y reseteamos time y boton
				this.CancelInvoke("counterdown");
				can_send_dogs = false;
				diference_inseconds = DeadHunter.OneDogEverySeconds;
				counterdown();
			}
			//Eliminar de la lista
			FBParameters.notification_id.RemoveAt(id_delete);
			FBParameters.notification_friendid.RemoveAt(id_delete);
			FBParameters.notification_fromid.RemoveAt(id_delete);
			FBParameters.notification_type.RemoveAt(id_delete);
			FBParameters.notifications_counter--;
			// The same index was removed from all four notification lists above, so they stay
			// aligned. The row then returns to situation 0.
			players_info_scripts[id_selected_pos].situation = 0;
			players_info_scripts[id_selected_pos].notification_id = string.Empty;
			players_info_scripts[id_selected_pos].update_info();
			ui_panel.SetActive(false);
			// The server-side request is deleted only in live mode; sample notifications exist
			// only locally.
			if(sample_notifications == false){
				deleteAppRequest(notification_id);
			}
		}else if(can_send_dogs == true){
			//Enviemos el perro y reseteamos time y boton
			this.CancelInvoke("counterdown");
			can_send_dogs = false;
			diference_inseconds = DeadHunter.OneDogEverySeconds;
			counterdown();
			ui_panel.SetActive(false);
		}
	}

	/// <summary>
	/// Consumes gift notifications, adds the capped number of dogs to dogs_received, and starts the
	/// receive cooldown.
	/// </summary>
	public void getDogsFromRequests(){
		if(can_get_dogs == false)return;
		//recibir perrosss
		int dogsreceived = 0;
		// Finds the first listed id that is still a gift in FBParameters and removes it from all
		// four notification lists.
		for (int i=0; i < dog_received_requestids.Count  ; i++) {
			string notification_id = dog_received_requestids[i];
			Debug.Log("RECIBIR PERRO:"+notification_id);
			if(FBParameters.notification_id.Contains(notification_id)){
				int id_delete = FBParameters.notification_id.IndexOf(notification_id);
				if(FBParameters.notification_type[id_delete] == FBParameters.gift_keyword){
					dogsreceived++;
					FBParameters.notification_id.RemoveAt(id_delete);
					FBParameters.notification_friendid.RemoveAt(id_delete);
					FBParameters.notification_fromid.RemoveAt(id_delete);
					FBParameters.notification_type.RemoveAt(id_delete);
					FBParameters.notifications_counter--;
					if(sample_notifications == false){
						deleteAppRequest(notification_id);
					}
					// The break ends the loop after one gift, so each call adds at most one dog.
					// dog_received_requestids itself is left unchanged.
					break;
				}
			}
		}
		
		// The count is also capped by max_dogs_received_facebook_each_time. Example: one gift
		// found and a cap of 3 adds 1.
		int zombius_prisioners = SaveLoadData.loadInt("dogs_received",0);
		zombius_prisioners = zombius_prisioners + Mathf.Min(dogsreceived,DeadHunter.max_dogs_received_facebook_each_time);
		SaveLoadData.saveInt("dogs_received",zombius_prisioners,false);
		long currentdate = ConvertTime.convert_seconds(DateTime.Now);
		// The receive time is stored even when no gift matched, so the cooldown restarts on every
		// call that passes the can_get_dogs check.
		PlayerPrefs.SetInt("last_dog_get",(int)currentdate);
		check_can_get_dog();
		ui_consumibles[] ui_consumibleslist = FindObjectsOfType<ui_consumibles>() as ui_consumibles[];
		foreach (ui_consumibles ui_consumible in ui_consumibleslist) {
			ui_consumible.update_values();
		}
		// The player's own id must be in players_ids, since gifts are shown on the player's own
		// row.
		int myposinui = players_ids.IndexOf(FBParameters.userId);
		players_info_scripts [myposinui].situation = 0;
		players_info_scripts [myposinui].notification_id = string.Empty;
		players_info_scripts [myposinui].update_info ();
		ui_panel.SetActive (false);
	}

	/// <summary>
	/// In live mode it queries me/apprequests. With sample_notifications it loads sample data and
	/// updates the rows directly. Exceptions are logged.
	/// </summary>
	public void GetAppRequest(){
		try{
			if(sample_notifications == false){
				Debug.Log("Facebook >> GetAppRequest");
				FB.API("me/apprequests", Facebook.HttpMethod.GET, onFBAppRequestComplete);
			}else{
				FBParameters.sample_notifications();
				update_notifications_ui();
			}
		}catch(Exception){
			Debug.Log("Error al get request");
		}
	}

	void onFBAppRequestComplete(FBResult result){
		Debug.Log("onFBAppRequestComplete");
		Debug.Log(result.Text);
		// An error returns before isApprequestCompleted is set, so rows stay unselectable.
		if (result.Error != null){
			Debug.LogError("onFBAppRequestComplete ERROR:"+result.Error);
			return;
		}
		// The flag is set before the empty check, so an empty request list still allows row
		// selection. The previous notification lists are kept in that case.
		isApprequestCompleted = true;
		appRequests = new List<object>();
		List<object> requestList = DataUtil.DeserializeAppRequest(result.Text);
		Debug.Log ("onFBAppRequestComplete requestList count:"+requestList.Count);
		Debug.Log ("onFBAppRequestComplete: "+result.Text);
		if(requestList.Count == 0){
			return;
		}
		// The four notification lists are replaced and appended together, so index i refers to the
		// same request in each one.
		FBParameters.notifications_counter = 0;
		FBParameters.notification_id = new List<string> ();
		FBParameters.notification_type = new List<string> ();
		FBParameters.notification_friendid = new List<string> ();
		FBParameters.notification_fromid = new List<string> ();

		foreach (object req in requestList)
		{
			var entry = (Dictionary<string, object>) req;

			var userfrom = (Dictionary<string, object>) entry["from"];
			var userto = (Dictionary<string, object>) entry["to"];
			// Only entries with a data field are recorded. The from and to casts run before this
			// check, so every entry needs both dictionaries.
			if(entry.ContainsKey("data")){
				string dataNotif = (string) entry["data"];
				string idNotif = (string) entry["id"];
				string userfromId = (string) userfrom["id"];
				string userto_id = (string) userto["id"];
				FBParameters.notifications_counter++;
				FBParameters.notification_id.Add(idNotif);
				FBParameters.notification_type.Add(dataNotif);
				FBParameters.notification_fromid.Add(userfromId);
				FBParameters.notification_friendid.Add(userto_id);
				Debug.Log("Facebook Request:"+dataNotif+"  userfromId:"+userfromId+ " userto:"+userto_id);
			}
		}
		// Rows are marked only in the "main" scene, where appexit is also looked up.
		if (SceneManager.GetActiveScene().name == "main"){
			appexit = FindObjectOfType<AppExit>();
			update_notifications_ui();
		}
	}

	/// <summary>
	/// Rebuilds the received-gift lists and marks rows from the notification lists. Notifications
	/// from people not on the leaderboard are skipped.
	/// </summary>
	void update_notifications_ui(){
		dog_received_requestids = new List<string> ();
		dog_received_friendsnames = new List<string> ();
		for (int i=0; i <FBParameters.notification_id.Count ; i++) {
			// A gift to this player marks the player's own row as situation 2 and records the
			// request id and the sender's row name.
			if(FBParameters.notification_type[i] == FBParameters.gift_keyword){
				if(FBParameters.notification_friendid[i] == FBParameters.userId){
					Debug.Log("te han enviado un dog regalo de :"+FBParameters.notification_fromid[i]);
					// The sender must have a row, because the sender's name is read from that row.
					if(players_ids.Contains(FBParameters.notification_fromid[i])){
						int upposition = players_ids.IndexOf(FBParameters.userId);
						players_info_scripts [upposition].situation = 2;
						players_info_scripts [upposition].notification_id = FBParameters.notification_id[i];
						//lo ultimo pintar la fila
						players_info_scripts [upposition].update_info();
						dog_received_requestids.Add(FBParameters.notification_id[i]);
						int posukuiste = players_ids.IndexOf(FBParameters.notification_fromid[i]);
						dog_received_friendsnames.Add(players_info_scripts[posukuiste].ui_name_string);
					}
				}
			}else if(FBParameters.notification_type[i] == FBParameters.requestgift_keyword){
				// A request for a dog addressed to this player marks the sender's row as situation
				// 1, so selecting that friend shows the requested panel.
				if(FBParameters.notification_friendid[i] == FBParameters.userId){
					Debug.Log(FBParameters.notification_fromid[i]+" te pide un perro");
					if(players_ids.Contains(FBParameters.notification_fromid[i])){
						int upposition = players_ids.IndexOf(FBParameters.notification_fromid[i]);
						players_info_scripts [upposition].situation = 1;
						players_info_scripts [upposition].notification_id = FBParameters.notification_id[i];
						//lo ultimo pintar la fila
						players_info_scripts [upposition].update_info();
					}
				}
			}
		}

	}
	void deleteAppRequest(string id){
		Debug.Log("Deleting AppRequests...");
		
		// Deletes the request by id with an HTTP DELETE, passing the session access token in the
		// query string. The result is only logged.
		string querystring = "/"+id+"?access_token="+ FB.AccessToken + "";
		FB.API (querystring, Facebook.HttpMethod.DELETE, deleteAppRequesDone);
		Debug.Log ("Facebook >> deleteAppRequest");
		var callid = "/"+id;
	}

	void deleteAppRequesDone(FBResult result){
		Debug.Log ("deleteAppRequesDone Result:"+result.Text);
	}

	//Not used
	void OnDeleteRequestComplete(string error, object result){
		// if we're responding to deleted requests
		if(error != null){
			Debug.Log("error apprequest");
			return;
		}
		Debug.Log("DELETE REQUEST COMPLETED");
		// if we're just processing an app request
		if(result != null){
			Debug.Log("DELETE REQUEST COMPLETED: " + result);
		}
	}

	public void facebook_logout(){
		FB.Logout();
		PlayerPrefs.SetInt("fblogged",0);
		PlayerPrefs.SetInt("fb_publish",0);
		intentado_segunda_conexion_facebook=false;
		FBParameters.reset_values();
		Debug.Log("Facebook logout");
		onepersession = false;
        // Reloading "main" follows the logout; fblogged and fb_publish are already 0 at this
        // point.
        SceneManager.LoadScene("main");
    }
}
