/*
 * Shows an in-game panel that tells the player to ask Facebook friends for free dogs from the main
 * menu. It hides the login and "no" buttons, keeps only close, and stops game time while it is
 * open. close restores the saved time scale, clears the fire controller's login flag and destroys
 * the panel. The reauthorization handler grants a one-time gold and dog reward the first time the
 * player logs in, guarded by two saved flags. The other Facebook handlers only log.
 */
using UnityEngine;
using Prime31;


public class DHFacebookInGame : MonoBehaviour
{
    public enum FACEBOOK_STATE
    {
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
        LIFERECEIVED
    }

    /// <summary>
    /// Starts at -1 and is only read through the bestScore getter in this class.
    /// </summary>
    int _bestScore = -1;
    string _userId;
    string _currentId;
    bool _canUserUseFacebookComposer;
    bool _hasPublishPermission;
    bool _hasPublishActions;

    FACEBOOK_STATE myfbstate;
    public GameObject btn_login;
    public GameObject btn_no;
    public GameObject bnt_close;

    public tk2dTextMesh mensaje;
    float oldtimerscale;
    AutoFireCS myautofire;

    public int bestScore
    {
        get
        {
            return _bestScore;
        }
    }

    public string currentId
    {
        get
        {
            return _currentId;
        }
    }

    void completionHandler(string error, object result)
    {
        if (error != null)
        {
            Debug.LogError(error);
        }
        else
        {
            Prime31.Utils.logObject(result);
        }
    }



    //////// MONOBEHAVIOUR /////////
    void Start()
    {
        mensaje.text=LoadLanguage.gettext("REQUEST FREE DOGS TO YOUR FACEBOOK FRIENDS IN THE MAIN MENU");
        btn_login.SetActive(false);
        btn_no.SetActive(false);
        bnt_close.SetActive(true);
        mensaje.Commit();


        // The time scale is saved before it is zeroed so close can put back whatever scale the
        // game had, not a fixed value.
        oldtimerscale=Time.timeScale;
        Time.timeScale=0;

        // May find nothing outside a gameplay scene, which is why every use below checks
        // myautofire first.
        myautofire=FindObjectOfType<AutoFireCS>();
}


    /////// EVENTS ///////
    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Cancels any Invoke calls still pending on this behaviour when it is disabled.
        CancelInvoke();
    }


    void FacebookInit()
    {
        // With no network the panel closes itself at once, through close, so the time scale is
        // still restored.
        if(Application.internetReachability==NetworkReachability.NotReachable){
            close();
        }
    }

    void Update(){

    }


    void NoConnection()
    {
    }


    /// FACEBOOK ////
    void OnEventFacebookLogin()
    {
        Debug.Log("Successfully logged in to Facebook");
    }


    void OnEventFacebookLoginFailed(P31Error error)
    {
        Debug.Log("Facebook login failed: " + error);
    }

    void OnEventFacebookReauthorizationSucceeded()
    {
        _hasPublishPermission = true;
        _hasPublishActions = true;
        if (_hasPublishActions)
        {
            PlayerPrefs.SetInt("fb_publish",1);
        }

        // The reward path runs only while fblogged is 0 in PlayerPrefs and fbinitialgold is 0 in
        // SaveLoadData. Both flags are set before anything is added, so the grant happens once.
        // For example, 100 gold becomes 100 plus gold_for_login_facebook.
        if(PlayerPrefs.GetInt("fblogged")==0){
            PlayerPrefs.SetInt("fblogged",1);
            //facebook
            if(SaveLoadData.loadInt("fbinitialgold",0)==0){
                SaveLoadData.saveInt("fbinitialgold",1);

                int gold=SaveLoadData.loadInt("gold",0);
                gold+=DeadHunter.gold_for_login_facebook;
                SaveLoadData.saveInt("gold",gold);

                int dogs=SaveLoadData.loadInt("dogs_received",0);
                dogs+=DeadHunter.dogs_for_login_facebook;
                SaveLoadData.saveInt("dogs_received",dogs);

                if(myautofire){
                    myautofire.add_dogs_from_fb();
                }
            }

            //facebook conectado
            if(myautofire){
                myautofire.login_to_fb_opened=false;
            }
            // The panel closes only on this first-login path; on later reauthorizations it stays
            // open.
            close();
        }

        Debug.Log("Facebook reautorizacion con exito");
    }


    void OnEventFacebookGraphRequestSucceeded(object obj)
    {
        Debug.Log("OnEventFacebookGraphRequestSucceeded");
    }


    // Captured from the SDK specific hybrid dialog
    void dialogCompletedEvent(string url)
    {
        Debug.Log("dialogCompletedEvent" + url);

    }


    // Captured Prime31 Overlay, internally via hybrid dialogs
    void alertButtonClicked(string text)
    {
        Debug.Log("alert button clicked: " + text);
    }

    void close(){
        if(myautofire){
            myautofire.login_to_fb_opened=false;
        }
        Time.timeScale=oldtimerscale;
        Destroy(gameObject);
    }
}
