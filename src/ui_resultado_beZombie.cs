/*
 * Results screen for the zombie multiplayer mode. Start hides the zombie HUD and titles the screen
 * by how the round ended. It computes 50 coins per bitten human plus 100 for biting all of them,
 * and cobrar credits that one second later. A positive payout then offers half as much again for
 * watching a rewarded video, driven by the video plugin's callbacks: a response starts the video,
 * and the result callback pays the extra once. The four callbacks are attached in Start and
 * detached in OnDisable.
 */
using UnityEngine;

using SponsorPay;
using System;

public class ui_resultado_beZombie : MonoBehaviour
{
    

	private ZombieMultiplayerControl myzombieControl;

	public tk2dTextMesh title_text;
	public moneycontrol mymoneycontrol;
	
	public tk2dTextMesh humans_text;
	public tk2dTextMesh time_text;
	public tk2dTextMesh total_text;
	private int dinerototal=0;

	public GameObject perfect_obj;
	
	public GameObject extra_premio_obj;
	public tk2dTextMesh extra_premio_text;
	public tk2dTextMesh extra_premio_title_text;

	/// <summary>
	/// Set in cobrar to half the payout, rounded down, and credited by OnMBEResultReceived.
	/// </summary>
	public int extra_coins = 0;


	SponsorPay.SponsorPayPlugin sponsorPayPlugin;


	private string fyber_credentialsToken = string.Empty;


	/// <summary>
	/// True only from the moment a video is started in OnSPBrandEngageResponseReceived until its
	/// result arrives. It stops a second response from starting another video, and results arriving
	/// while it is false are ignored.
	/// </summary>
	private bool requestingvideo = false;

	/// <summary>
	/// Ensures the extra reward is credited at most once per screen, even if several results
	/// arrive.
	/// </summary>
	private bool extra_premio_unavez =false;

	/// <summary>
	/// Starts the plugin and requests offers; the answer arrives later through
	/// OnSPBrandEngageResponseReceived.
	/// </summary>
	void go_video_reward()
	{
		startFYBERSDK();
		show_video();
	}



	void startFYBERSDK()
	{

		// Uses the app id and secret held in DeadHunter plus this device's identifier.
		String creds = sponsorPayPlugin.Start (DeadHunter.fyber_appId, SystemInfo.deviceUniqueIdentifier, DeadHunter.fyber_secret);
        
        fyber_credentialsToken = (!string.IsNullOrEmpty(creds)) ? fyber_credentialsToken : string.Empty;
	}

	void show_video()
	{
		// requestingvideo is set only when a video actually starts, so each call before the
		// response sends a new request.
		if(!requestingvideo)
		{
		sponsorPayPlugin.RequestBrandEngageOffers("extra reward",true);
		
		extra_premio_title_text.text = LoadLanguage.gettext("LOADING VIDEO...");
		extra_premio_title_text.Commit();

            if (DeadHunter.ALLOW_LOGGER)
                ScreenCapture.logger_add_line("QUIERES VER UN VIDEO POR DINERO EXTRA");
		}
	}

	public void OnNativeExceptionReceivedFromSDK(String message){
        Debug.Log("ERROR EN FYBER:"+message);
        extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
        extra_premio_title_text.Commit();
        
        // Turning off the collider stops the reward object from reacting to presses after the
        // failure.
        if(extra_premio_obj.GetComponent<Collider>()) extra_premio_obj.GetComponent<Collider>().enabled = false;
	}

	public void OnMBEResultReceived(String message){
		if(requestingvideo)
		{
			
			requestingvideo=false;
		
			Debug.Log("OFERTA VISTA!:"+message);
			
			// Any result other than CLOSE_ABORTED counts as watched. An aborted video pays nothing
			// but still clears requestingvideo, so another attempt can start.
			if(message != "CLOSE_ABORTED" && !extra_premio_unavez)
			{
				extra_premio_unavez = true;
				
				if(mymoneycontrol)
				{
					mymoneycontrol.sumacoins(extra_coins,false);
				}
				
				extra_premio_title_text.text = LoadLanguage.gettext("EXTRA REWARD!");
				extra_premio_title_text.Commit();
				
				// Hides the reward offer once it has been paid.
				extra_premio_obj.SetActive(false);
			}
		}
	}

	//HANDLERS PARA RESULTADO SDK SPONSORPAY

	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		if(offersAvailable)
		{
			if(!requestingvideo)
			{
				Debug.Log("VER VIDEO OFERTA");
				sponsorPayPlugin.StartBrandEngage();

				requestingvideo= true;
			}

		}else
		{
			Debug.Log("OFERTA NO VISTA!");
			
			extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
			extra_premio_title_text.Commit();
			
			if(extra_premio_obj.GetComponent<Collider>()) extra_premio_obj.GetComponent<Collider>().enabled = false;
		}
	}

	
	public void OnSPBrandEngageErrorReceived(String message){
		DeadHunter.allow_temp_notifications = true;
		
		Debug.Log("Error Al recibir el video de fyber : "+message);
		
		extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
		extra_premio_title_text.Commit();
		
		if(extra_premio_obj.GetComponent<Collider>()) extra_premio_obj.GetComponent<Collider>().enabled = false;
	}

	void OnDisable()
	{
		// Mirrors the four subscriptions made in Start; sponsorPayPlugin is assigned only there,
		// so Start must have run first.
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnNativeExceptionReceived -= OnNativeExceptionReceivedFromSDK;
		sponsorPayPlugin.OnBrandEngageResultReceived -= OnMBEResultReceived;
	}

	// Use this for initialization
	void Start () 
	{
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
        sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
        sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
        sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
        sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;

        myzombieControl = FindObjectOfType(typeof(ZombieMultiplayerControl)) as ZombieMultiplayerControl;
		
		if(myzombieControl)
		{
			myzombieControl.beZombieUI.SetActive(false);
		}
		
		if(!mymoneycontrol)
		{
			mymoneycontrol = FindObjectOfType(typeof(moneycontrol)) as moneycontrol;
		}
		
		//MIRAMOS SI HAS CONSEGUIDO LA MISION O NO
		//ganando por tiempo agotado, misión realizada, o se acabó la vida...
		if(myzombieControl)
		{
		// The checks run in order, so dying outranks timing out, which outranks completion. If
		// none holds, the title keeps its existing text.
		if(myzombieControl.life <= 0)
		{
			title_text.text = LoadLanguage.gettext("YOU DIED");
		}else if(myzombieControl.TimerCounterDown <= 0)
		{
			title_text.text = LoadLanguage.gettext("TIME OUT");
		}else if(myzombieControl.humanos_maximo <= myzombieControl.humanos_mordidos)
		{				
			title_text.text = LoadLanguage.gettext("COMPLETED");
		}
		title_text.Commit();
		
		
		//Humanos contados
		humans_text.text =  myzombieControl.humanos_mordidos +" x 50";
		humans_text.Commit();
		// For example, 7 bitten humans give 350 coins; if 7 also reaches humanos_maximo, the bonus
		// makes it 450.
		dinerototal = myzombieControl.humanos_mordidos*50;
		
		if(myzombieControl.humanos_mordidos >= myzombieControl.humanos_maximo)
		{
			dinerototal+=100;
			perfect_obj.SetActive(true);
		}
		
		
		}
		
		// The play counter grows only while sendGA is on.
		if(DeadHunter.sendGA) DeadHunter.counter_playbeZombie++;
	
		total_text.text = dinerototal+"";
		total_text.Commit();
		
		
		// cobrar is called by name through Invoke one second later.
		Invoke("cobrar",1.0f);
		
	}
	
	void cobrar()
	{
		if(mymoneycontrol)
		{
			mymoneycontrol.sumacoins(dinerototal,false);
		}
		
		// A payout of 0, either from biting no humans or from finding no zombie control, does not
		// activate the video offer.
		if(dinerototal>0)
		{
			extra_premio_obj.SetActive(true);
			extra_premio_title_text.text = LoadLanguage.gettext("SEE VIDEO AND GET");
			extra_premio_title_text.Commit();
			
			// Half the payout, floored: 450 gives 225 and 175 gives 87.
			extra_coins = Mathf.FloorToInt(dinerototal*0.5f);
			extra_premio_text.text = "+"+extra_coins+"";
			extra_premio_text.Commit();
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Clears both multiplayer mode flags before loading the main scene.
	/// </summary>
	void salir()
	{
			DeadHunter.MODE_MULTIPLAYER = false;
			DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = false;
			
			UnityEngine.SceneManagement.SceneManager.LoadScene("main");

	}
}
