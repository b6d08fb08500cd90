/*
 * Upload-and-share panel for an editor level. Start reads the selected local map from
 * ServerMapsRequest, enables uploading only when a "_tested" key exists, and shows the server code
 * if PlayerPrefs already maps the local path to one. An upload reads the local text file, looks
 * for a random four-character server name not yet taken, posts the file, and fetches it back to
 * confirm. Only after that check does it store the mapping and show the code. A ten-second timeout
 * and ErrorAlSubir show the same error text, and the stored code can then be shared by email.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ui_share_level : MonoBehaviour {

	private string filepath;
	
	/// <summary>
	/// The local level path. It doubles as the PlayerPrefs key for the server name, and with
	/// "_tested" appended it is the key for the tested flag.
	/// </summary>
	public string localfilename;
	public string finalfileName;
	
	private ServerMapsRequest myservermaprequest;
	
	public GameObject btn_check_level;
	public GameObject icon_level_checked_ok;
	public GameObject icon_level_checked_nook;
	public GameObject btn_upload_level;
	private tk2dBaseSprite btn_upload_level_sprite;
	public GameObject ui_share;
	
	public tk2dTextMesh mission_description_text;
	
	public tk2dTextMesh code_uploaded_level_text;
	
	public GameObject uploading_obj;
	public tk2dTextMesh uploading_text;
	
	public bool result_exist_file = false;
	
	// Use this for initialization
	void Start () 
	{
		// Cleared when the panel opens; test_level sets it again before playing.
		DeadHunter.TestScene = string.Empty;
		
		DeadHunter.is_ui_window_opened=true;
		
		myservermaprequest = FindObjectOfType(typeof(ServerMapsRequest)) as ServerMapsRequest;
		
		if(myservermaprequest)
		{
			mission_description_text.text = string.Empty+myservermaprequest.local_mapainfo_selected.description;
			mission_description_text.Commit();
			
			localfilename = myservermaprequest.local_mapainfo_selected.path;
		}
		
		btn_upload_level_sprite = btn_upload_level.GetComponent<tk2dBaseSprite>();
		check_iftested();
		
		// An existing mapping means the level was uploaded before, so the code is shown and the
		// upload button hidden straight away.
		if(PlayerPrefs.HasKey(localfilename))
		{
			finalfileName = PlayerPrefs.GetString(localfilename);
			show_inscreen_codelevelname();
		}else
		{
			ui_share.SetActive(false);
		}
	}
	
	void action_upload_level()
	{
		if(myservermaprequest)
		{
			string myfilename = myservermaprequest.local_mapainfo_selected.path;
			// Started by string name so that StopCoroutine("UploadLevel") in UploadTimeOut can
			// stop it; Unity can stop a coroutine by name only if it was started by name.
			StartCoroutine("UploadLevel", myfilename);
		}
	}
	
	void test_level()
	{
		if(myservermaprequest)
		{
			DeadHunter.TestScene = myservermaprequest.local_mapainfo_selected.path;
			
			myservermaprequest.play_external_mission();
		}
	}


	void share_via_mail()
	{
		bool has_email=true;

		if(has_email)
		{
			
			// The link embeds finalfileName, so the body is meaningful only once an upload or
			// stored mapping has set it.
			string mailbody = "<h1>"+LoadLanguage.gettext("I just created great level in Z Hunter")+":"+myservermaprequest.local_mapainfo_selected.description+", <a href=\"zhunter://"+finalfileName+"\">" +finalfileName+" </a></h1>";
			mailbody +="<p>"+LoadLanguage.gettext("You need to have Z Hunter installed on your device")+".</p><p>"+LoadLanguage.gettext("Don't have Z Hunter")+"? <a href=\"https://itunes.apple.com/app/z-hunter-war-of-the-dead/id853087449?mt=8\">"+LoadLanguage.gettext("Download it free on the AppStore")+"</a></p>";
			

			EtceteraAndroid.showEmailComposer("",LoadLanguage.gettext("Can you beat my level in Z Hunter")+"?",mailbody,true);

		}else
		{

			Debug.Log("no tienes email configurado");
			EtceteraAndroid.showAlert(LoadLanguage.gettext("no tienes email configurado"),LoadLanguage.gettext("no tienes email configurado"),"OK");
		}

	}

	void share_via_facebook()
	{
	}
	
	void cancel()
	{
		DeadHunter.is_ui_window_opened=false;
		Destroy(this.gameObject);
	}
	
	
	/// <summary>
	/// An untested level dims the upload button to alpha 0.25 and turns off its collider; a tested
	/// one restores full alpha and the collider.
	/// </summary>
	void check_iftested()
	{
		if(PlayerPrefs.HasKey(localfilename+"_tested"))
		{
			icon_level_checked_ok.SetActive(true);
			icon_level_checked_nook.SetActive(false);
			btn_check_level.SetActive(false);
			
			if(btn_upload_level_sprite)
			{
				btn_upload_level_sprite.color = new Color(btn_upload_level_sprite.color.r,btn_upload_level_sprite.color.g,btn_upload_level_sprite.color.b,1);
				
				btn_upload_level.GetComponent<Collider>().enabled = true;
				
			}
			
		}else
		{
			icon_level_checked_ok.SetActive(false);
			icon_level_checked_nook.SetActive(true);
			btn_check_level.SetActive(true);
			
			if(btn_upload_level_sprite)
			{
				btn_upload_level_sprite.color = new Color(btn_upload_level_sprite.color.r,btn_upload_level_sprite.color.g,btn_upload_level_sprite.color.b,0.25f);
				btn_upload_level.GetComponent<Collider>().enabled = false;
			}
		}
	}
	
	
	void show_inscreen_codelevelname()
	{
		uploading_obj.SetActive(false);
		
		code_uploaded_level_text.text = finalfileName;
		code_uploaded_level_text.Commit();
		
		ui_share.SetActive(true);
		
		btn_upload_level.SetActive(false);
	}
	
	
	
	
	public void checkLocalPath() 
	{
		// iPhone and Android builds use persistentDataPath, the Windows editor uses dataPath (the
		// Assets folder), and any other platform uses its Resources subfolder.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			filepath = Application.persistentDataPath + "/";
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			filepath = Application.dataPath + "/";
		}
		else
		{
			filepath = Application.dataPath + "/Resources/";
		}
	}

	WWW w;
	/// <summary>
	/// Set when an upload starts and cleared once the post completes; UploadTimeOut acts only while
	/// it is true.
	/// </summary>
	private bool isuploading=false;
	
	
	
	
	void ErrorAlSubir()
	{
		// Cancels the pending timeout so the error is not shown a second time.
		CancelInvoke ("UploadTimeOut");

		uploading_obj.SetActive(true);

		uploading_text.text = LoadLanguage.gettext("NO SE PUEDE SUBIR EN ESTE MOMENTO");
		uploading_text.Commit();
	}
	
	void UploadTimeOut()
	{
		// A completed post has already cleared isuploading, so a timeout firing later changes
		// nothing.
		if (isuploading)
		{
			Debug.Log ("Cancelación por Timeout de la subida!");
			isuploading = false;
			StopCoroutine ("UploadLevel");
			
			if (w != null)
			{
				Debug.Log ("Dispose www!");
				// Disposing the request aborts the transfer still in flight.
				w.Dispose ();
				w = null;
			}

			uploading_obj.SetActive(true);
			uploading_text.text = LoadLanguage.gettext("NO SE PUEDE SUBIR EN ESTE MOMENTO");
			uploading_text.Commit();
		}
	}
	
	public IEnumerator UploadLevel(string filename){
		
			isuploading = true;
			//AMARRADO A UN TIMEOUT DE 10 SEGUNDOS
			Invoke ("UploadTimeOut", 10.0f);
			uploading_obj.SetActive(true);
			uploading_text.text = LoadLanguage.gettext("UPLOADING")+"...";
			uploading_text.Commit();
			// Hiding the button prevents a second upload while this one runs; it stays hidden
			// after an error.
			btn_upload_level.SetActive(false);
			
			
			checkLocalPath ();
			string fullnameeditor = filepath + "myLocalScenes/"+filename+".txt";
			
			
			// If the file is missing, this throws and ends the coroutine; the still-pending
			// timeout then shows the error after ten seconds.
			StreamReader st = new StreamReader (fullnameeditor);
			byte[] levelData = System.Text.Encoding.UTF8.GetBytes(st.ReadToEnd());
			
			bool isok = false;
			
			
			
			
			// A stored mapping for this path reuses that server name instead of generating one,
			// and the file is posted again under it.
			if(PlayerPrefs.HasKey(filename))
			{
				finalfileName = PlayerPrefs.GetString(filename);
				
				Debug.Log("Ya existe la asociacion, asi que el nombre del server es:"+finalfileName);
				show_inscreen_codelevelname();
				
			}else
			
			{
			
			
			// The loop always runs five times, but once isok is true no more names are drawn or
			// checked, so the first free name is kept. Each check waits for ExistURL and reads its
			// answer from result_exist_file.
			for(int k=0;k<5;k++)
			{
			
				if(!isok)
				{
					finalfileName = GenerateRandomName();
					yield return StartCoroutine(ExistURL(finalfileName));
					// A request error leaves result_exist_file false, so a failed check is treated
					// as a free name.
					isok = !result_exist_file;
					
					if(isok)
					{
						Debug.Log("Ya tengo el nombre final del fichero en server en intento:"+k+"   -->  "+finalfileName);
						
					}
				}
			}
				// Five taken names in a row abort the upload with the error message.
				if(!isok)
				{
					Debug.Log("UploadLevel: No se ha podido subir el fichero por el nombre");
					ErrorAlSubir();
					yield break;
				}
			}
			
			
			Debug.Log("Random Filename FINAL:"+finalfileName);
			
			WWWForm form = new WWWForm ();
			print("form created ");
			form.AddField( "action", "level upload" );
			form.AddField( "MAX_FILE_SIZE", "5000000" );
			form.AddField( "file", "file" );
			// The file bytes go under field "file", named after the server name plus .txt.
			form.AddBinaryData("file", levelData, finalfileName+".txt","text/txt");
			print("binary data added ");
			
			w = new WWW (DeadHunter.ZHunterEditorURL + "uploader_simple.php", form);
			print("" + w.url);
			print("www created");
			yield return w;
			print("after yield w");
			if (w.error != null)
			{
				print("error");
				print(w.error);
				ErrorAlSubir();
			}else if (w.uploadProgress == 1 || w.isDone)
			{
				// Clearing the flag here stops the timeout from acting, so the verification below
				// is not bound by the ten seconds.
				isuploading = false;
				// After a two-second wait the file is fetched back, and only non-empty content
				// confirms the upload.
				yield return new WaitForSeconds(2);
				//aqui debembos ahcer comprobacion de si existe el fichero
				
				WWW w2 = new WWW (DeadHunter.ZHunterEditorURL + "levels/"+finalfileName+".txt");
				yield return w2;
				
				if (w2.error != null)
				{
					print("error 2");
					print(w2.error);
					ErrorAlSubir();
				}else if(w2.text != null && w2.text != string.Empty)
				{
					print("Level File " +finalfileName+ " exist");
					
					
					// The path-to-name mapping is saved only after confirmation, which lets Start
					// show the code directly next time.
					PlayerPrefs.SetString(filename,finalfileName);
					
					show_inscreen_codelevelname();

					Metricas.flurry_logShareLevelEditor(finalfileName);
					
				}else
				{
					ErrorAlSubir();
					print("Level File " +finalfileName+ " is Empty");
				}
			}
				
		yield break;
	}
	
	
	public string GenerateRandomName()
	{
		// 35 characters with no zero, four picks with repetition, giving 35^4 = 1,500,625 possible
		// names.
		string chars = "abcdefghijklmnopqrstuvwxyz123456789";
		string result = string.Empty;
		for(int i = 0; i < 4; i++)
		{
			string character = chars.Substring(UnityEngine.Random.Range(0,chars.Length), 1);
			result = result+string.Empty+character;
		}
		
		return result;
	}
	
	/// <summary>
	/// Reports through result_exist_file because a coroutine cannot return a value; the caller must
	/// read the field right after yielding on this.
	/// </summary>
	public IEnumerator ExistURL(string filename)
	{
		// Reset first so a true left over from an earlier check cannot carry over.
		result_exist_file = false;
		
		WWW w2 = new WWW (DeadHunter.ZHunterEditorURL + "levels/"+filename+".txt");
		yield return w2;
	
		if (w2.error != null)
		{
			print("error 2");
			print(w2.error);
			result_exist_file = false;
			
		}else if(w2.text != null && w2.text != string.Empty)
		{

			result_exist_file = true;
			
		}else
		{
		
			result_exist_file = false;
		
		}
		yield break;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
