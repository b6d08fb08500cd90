/*
 * Connects the game to Google Play Games Services and reflects the sign-in state in the menu UI.
 * Start shows the saved kill total. Starting then runs a short time later and either tries a
 * silent sign-in, or, if already signed in, submits the score and unlocks achievements. GPGManager
 * events, subscribed only while enabled, report sign-in results back. They update the static
 * DeadHunter.googleplay_try_connection flag and the "goopleplay_NOconnect" preference, and then
 * refresh the UI. Both values are shared across scenes and launches, and decide whether Starting
 * attempts sign-in again.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;



public class DHGamecenter : MonoBehaviour {

    public tk2dTextMesh score_text_android;
    public tk2dTextMesh score_text_ios;
    public tk2dTextMesh name_text;

    public int score;
    private bool isreportscore;
	public GameObject icon_gamecenter;
	public GameObject icon_googleplay;
    public GameObject login_googleplay_obj;
    public tk2dSprite login_googleplay_sprite;

    public GameObject achievement_button;
    public GameObject leaderboard_button;
    public GameObject googleplayservices_obj;


    string leaderboard_id = "com.peltara.zhunter.leaderboard.totalzombies";


	string nameplayer = string.Empty;

	/// <summary>
	/// Handlers run only between OnEnable and OnDisable. They receive the outcome of sign-ins
	/// started by Starting, ConnectGoogle, goLeaderboard or goAchievement.
	/// </summary>
	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
	
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
	
    }


	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
		
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
	
    }


	/// <summary>
	/// Success clears "goopleplay_NOconnect" so Starting keeps trying on later loads, then fills
	/// the player name and switches the UI to the signed-in layout.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );
        DeadHunter.googleplay_try_connection = true;
        PlayerPrefs.SetInt("goopleplay_NOconnect", 0);
        getPlayerInfo();
        ui_check_google_connection();

        // One-time reward per device, guarded by the "goldforgg" key. For example, a saved
        // "spankys" of 5 becomes 8. Every ui_consumibles in the scene then reloads its values so
        // the displays match.
        if (!PlayerPrefs.HasKey("goldforgg"))
        {
            PlayerPrefs.SetInt("goldforgg", 1);
            int spankys_temp = SaveLoadData.loadInt("spankys", 0);
            int spankys_temp2 = spankys_temp + 3;
            SaveLoadData.saveInt("spankys", spankys_temp2, false);
            ui_consumibles[] ingame_consumibles = FindObjectsOfType<ui_consumibles>();
            foreach (ui_consumibles temp_consumibles in ingame_consumibles)
            {
                temp_consumibles.update_values();
            }
        }
	}
    
    void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
        // Setting "goopleplay_NOconnect" to 1 makes Starting skip all sign-in work on later loads
        // until a successful sign-in resets it to 0.
        DeadHunter.googleplay_try_connection = true;
        PlayerPrefs.SetInt("goopleplay_NOconnect", 1);
        ui_check_google_connection();
	}

    void licenseCheckFailedEvent()
	{
		Debug.Log( "licenseCheckFailedEvent" );
	}

    void unlockAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}

	void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
    }




    void Start()
    {
        icon_gamecenter.SetActive(false);

        // The displayed total is the saved "zombies_killed" count. The same field is later
        // submitted by reportScore.
        score = SaveLoadData.loadInt("zombies_killed", 0);


        score_text_ios.gameObject.SetActive(false);
        score_text_android.gameObject.SetActive(true);

        score_text_android.text = score + string.Empty;
        score_text_android.Commit();




        Invoke("Starting",0.1f);

       
    }



    /// <summary>
    /// Runs once per scene load. The static flag limits silent sign-in to one attempt until
    /// something resets it. Score submission and achievement checks happen only when already signed
    /// in. A player who is not signed in after an attempt, and has no preference yet, gets
    /// "goopleplay_NOconnect" set to 1.
    /// </summary>
    void Starting()
    {
        if (PlayerPrefs.GetInt("goopleplay_NOconnect",0) == 0)
        {
            
            if (!DeadHunter.googleplay_try_connection)
            {
              
                Debug.Log("PlayGameServices.authenticate");
                DeadHunter.googleplay_try_connection = true;
                PlayGameServices.attemptSilentAuthentication();
            }
            else if (PlayGameServices.isSignedIn())
            {

                getPlayerInfo();
            

                reportScore();
                check_logros();
           
            }
            else if (!PlayerPrefs.HasKey("goopleplay_NOconnect"))
            {
                PlayerPrefs.SetInt("goopleplay_NOconnect", 1);
            }
        }
        ui_check_google_connection();
    }




    /// <summary>
    /// Toggles the signed-in controls against the sign-in button. The button sprite is chosen by
    /// name as the prefix plus the current LoadLanguage.language value.
    /// </summary>
    void ui_check_google_connection()
    {


        if (PlayGameServices.isSignedIn())
        {
            getPlayerInfo();
            login_googleplay_obj.SetActive(false);
            achievement_button.SetActive(true);
            leaderboard_button.SetActive(true);
            googleplayservices_obj.SetActive(true);
			icon_gamecenter.SetActive(false);

        }
        else {
            login_googleplay_obj.SetActive(true);
            achievement_button.SetActive(false);
            leaderboard_button.SetActive(false);
            googleplayservices_obj.SetActive(false);
            int idsprite = login_googleplay_sprite.GetSpriteIdByName("gsignin_" + LoadLanguage.language);
            login_googleplay_sprite.spriteId = idsprite;
        }
        
        

    }






    public void ConnectGoogle()
    { 
        PlayGameServices.authenticate();
    }



   

    /// <summary>
    /// If not signed in, the button starts an interactive sign-in instead. Its result arrives
    /// through the authentication handlers above.
    /// </summary>
    public void goLeaderboard() {

        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
        else {
            PlayGameServices.authenticate();
        }
    }

    public void goAchievement() {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else {
            PlayGameServices.authenticate();
        }
    }



    /// <summary>
    /// A score above DeadHunter.max_zombies_killed is replaced by 0 both in the submission and in
    /// the field. For example, with a maximum of 10000, a score of 12000 submits 0, and
    /// check_logros then sees 0.
    /// </summary>
    public void reportScore() {

        if (score > DeadHunter.max_zombies_killed) {
            score = 0;
        }

        PlayGameServices.submitScore(leaderboard_id, score);
        
        Debug.Log("report Score: " + score + " to GOOGLE PLAY");
        
    }

    /// <summary>
    /// Each achievement has a local "logro_N" flag, set before the unlock call. Each is therefore
    /// sent at most once per device, and the failure handler only logs, so nothing retries it.
    /// </summary>
    void check_logros() {

        if (SaveLoadData.loadInt("region_unlocked_2", 0) == 1 && PlayerPrefs.GetInt("logro_1", 0) != 1)
        {
            PlayerPrefs.SetInt("logro_1", 1);
            PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
        }
        if (SaveLoadData.loadInt("region_unlocked_3", 0) == 1 && PlayerPrefs.GetInt("logro_2", 0) != 1)
        {
            PlayerPrefs.SetInt("logro_2", 1);
            PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
        }
        if (SaveLoadData.loadInt("region_unlocked_4", 0) == 1 && PlayerPrefs.GetInt("logro_3", 0) != 1)
        {
            PlayerPrefs.SetInt("logro_3", 1);
            PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
        }
        if (SaveLoadData.loadInt("mode_extreme", 0) != 0 && PlayerPrefs.GetInt("logro_4", 0) != 1)
        {
            PlayerPrefs.SetInt("logro_4", 1);
            PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
        }
        if (score >= 500 && PlayerPrefs.GetInt("logro_5", 0) != 1)
        {
            PlayerPrefs.SetInt("logro_5", 1);
            PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
        }


    }




    void logOut() {
        
        PlayGameServices.signOut();

        // Reloading the "main" scene runs Start and Starting again, so the UI shows the signed-out
        // state.
        Application.LoadLevel("main"); 
    }


    /// <summary>
    /// Used by several paths to refresh the name label from the locally signed-in player.
    /// </summary>
    void getPlayerInfo()
    {
        GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
        name_text.text = playerInfo.name;
        name_text.Commit();
    }

}
