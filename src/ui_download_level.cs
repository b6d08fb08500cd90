/*
 * Runs the window that downloads a shared level by code, stores it under myLocalScenes and starts
 * it. Start makes sure a ui_loading_scene exists, then either consumes a one-shot code from
 * DeadHunter or focuses the input, and refreshes the topbest code list in the background.
 * DownloadLevel reuses a local file or fetches one under a 10-second timeout. play_downloadedlevel
 * then checks region unlock, blocked superzombies and hearts before play_downloadedlevel_2 loads
 * the mission scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ui_download_level : MonoBehaviour {

	AsyncOperation async;

	private bool isdownloading;
	/// <summary>
	/// Prevents a second start: once this is set, later calls with hearts available spend no
	/// further heart.
	/// </summary>
	private bool pressplay;
	
	private bool existerandomlist;
	

	private ui_loading_scene myloader;

	private string filepath;

	private string codename;

	public tk2dUITextInput textinput;

	public GameObject btn_download;
	public tk2dTextMesh ui_downloading_text;
	
	
	public tk2dTextMesh inputtextmesh;

	private	List<string> toprandomcodes;
	private ServerMapsRequest myservermaps;
	
	
	
	// Use this for initialization
	void Start () {
	
	ui_downloading_text.gameObject.SetActive(false);
	
	
	myloader = FindObjectOfType(typeof(ui_loading_scene)) as ui_loading_scene;
			
			if(!myloader){
			
				GameObject createdLoading = Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE")) as GameObject;
				
				
						
						
				myloader = createdLoading.GetComponent<ui_loading_scene>();
			
			}
	
	
		DeadHunter.is_ui_window_opened = true;
		
		
		// The URL code is cleared as soon as it is read, so reopening the window does not download
		// it again.
		if(DeadHunter.downloadFromURL && DeadHunter.URLLevel.Length > 0){
			codename = 	DeadHunter.URLLevel;
			textinput.Text = codename;
			
			DeadHunter.downloadFromURL = false;
			DeadHunter.URLLevel = string.Empty;
			
			press_download();
		}else{
		
			textinput.SetFocus();
		}
		
		
		StartCoroutine(DownloadTopLevelsFirst());
		
		
		
		myservermaps = FindObjectOfType(typeof(ServerMapsRequest)) as ServerMapsRequest;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void update_codename(){
	
		codename = textinput.Text;
		
		
		
		if(!btn_download.activeSelf){
		
			btn_download.SetActive(true);
			ui_downloading_text.gameObject.SetActive(false);
		
		}
	}
	
	void press_download(){
	
	
		btn_download.SetActive(false);
		ui_downloading_text.gameObject.SetActive(true);
		ui_downloading_text.text = LoadLanguage.gettext("DOWNLOADING") + "...";
		ui_downloading_text.Commit();
		
		StartCoroutine(DownloadLevel(codename));
		
	
		
	
		
	}
	
	
	public void play_downloadedlevel(){
	
		bool editorplus = false;
		string editorplustext = PlayerPrefs.GetString("editorplus","A");
		
		if(editorplustext == "Z"){
			editorplus = true;
		}
		
		
		// The level file is on disk by this point, and its info supplies the region and
		// superzombie lists checked below.
		ServerMaps.local_map_selected = ServerMaps.get_local_mission_info(codename);
		
		ServerMaps.carga_local_mision_inLoadMission(codename,1);
		
		
		DeadHunter.is_ui_window_opened = false;
		
		
		// Region 1 is always playable; any other region needs its saved unlock flag unless
		// editorplus is "Z". A blocked level sets reload_mainscene, so the next cancel returns to
		// the ServerMaps scene.
		if(SaveLoadData.loadInt("region_unlocked_" + ServerMaps.local_map_selected.region,0) == 0 && ServerMaps.local_map_selected.region != 1 && !editorplus){
		
		
			ui_downloading_text.text = LoadLanguage.gettext("UNLOCK REGION") + " " + ServerMaps.local_map_selected.region + " " +LoadLanguage.gettext("TO PLAY THIS LEVEL");
			ui_downloading_text.Commit();
			
			
			isdownloading = false;
			reload_mainscene = true;
			return;
		}
		
		
		
		
		if(ServerMaps.local_map_selected.hasZombiesBlocked && !editorplus){
		
			string sz_blocked = string.Empty;
			
			// Collects a space-separated list of names of included superzombies that are not in
			// superzombies_permitted, for the message below.
			foreach(int elemen in ServerMaps.local_map_selected.superzombies_included){
			
				if(!ServerMaps.superzombies_permitted.Contains(elemen)){
				
					// A zombie missing from the list (-1) has no name to show.
					int indexcheck = ServerMaps.list_zombies_id.IndexOf(elemen);
					
					if(indexcheck != -1){
					
						string nombre = ServerMaps.list_zombies_names[indexcheck];
					
						sz_blocked += nombre + " ";
						
						Debug.Log("zombies bloqueados:" + nombre);
					}
				
				}
			
			}
			
			reload_mainscene = true;
			
			
			
			
			ui_downloading_text.text = LoadLanguage.gettext("CONTAINS A SUPERZOMBIE LOCKED") + ":" + sz_blocked;
			ui_downloading_text.Commit();
			isdownloading = false;
			return;
			
		}
		
		
		
		
		
		HeartsControl heartscontrol;
		
		
		
		heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();
		
		
		
		
		// Nothing happens while HeartsControl already has a play pending. Otherwise one heart is
		// spent and the scene load is deferred 0.1 seconds; with no hearts, the energy prompt
		// opens and the window is cancelled.
		if(!heartscontrol.presstoplay){
		
		
			if(heartscontrol.actual_hearts > 0){
			
				
				
				if(!pressplay){
					
					pressplay = true;
				
					heartscontrol.presstoplay = true;
					
					heartscontrol.delete_heart();
					Invoke("play_downloadedlevel_2",0.1f);
				
					DeadHunter.is_ui_window_opened = false;
				}
			
			
			}else{
			
				string[] botones = { "Close" };
				
				string mensaje = LoadLanguage.gettext("You need more hearts to play");
				
				heartscontrol.show_more_energy ();
				
				cancel();
			
			
			}
		
		
		}
		
	
	
	
	}
	
	void play_downloadedlevel_2(){
	
	
				ui_downloading_text.text = LoadLanguage.gettext("LOADING") + "...";
		ui_downloading_text.Commit();
		
				ServerMaps.local_map_selected = ServerMaps.get_local_mission_info(codename);
		
				ServerMaps.carga_local_mision_inLoadMission(codename,1);
				
				DeadHunter.MODE_TEST_LOCALMISSION = true;
				DeadHunter.MODE_LEVEL_LOCAL_EDITOR = false;
				
				async = Application.LoadLevelAsync(LoadMission.scenename);
				Load();
	
	}
	
	IEnumerator Load()
	{
		yield return async;
	}
	
	bool reload_mainscene;
	
	void cancel(){
	
		// After a blocked level, the ServerMaps scene is reloaded. The window itself is destroyed,
		// and its coroutines stopped, only when no download is running.
		if(reload_mainscene){
			SceneManager.LoadScene("ServerMaps");
		}
	
		if(!isdownloading){
		
			DeadHunter.is_ui_window_opened = false;
			StopAllCoroutines();
		
			Destroy(gameObject);
		}
	}
	
	
	
	
	void CodigoNoExiste(){
	
		isdownloading = false;
		ui_downloading_text.text = LoadLanguage.gettext("EL CODIGO NO EXISTE");
		ui_downloading_text.Commit();
		
		Invoke("CodigoNoExiste2",2f);
		
	
	}
	
	void CodigoNoExiste2(){
	
	
			isdownloading = false;
			btn_download.SetActive(true);
				ui_downloading_text.gameObject.SetActive(false);
	
	}
	
	void Nointernet(){
		// The pending timeout is cancelled so it cannot report the failure a second time.
		CancelInvoke("TimeOutDownload");
		
		isdownloading = false;
		ui_downloading_text.text = LoadLanguage.gettext("NO SE PUEDE CONECTAR EN ESTE MOMENTO");
		ui_downloading_text.Commit();
		
		Invoke("CodigoNoExiste2",2f);
	}
	
	void TimeOutDownload(){

		// Acts only while a request is still running; after success, or after either error handler
		// clears isdownloading, this does nothing.
		if(isdownloading){
			if (w != null) {
				Debug.Log("Dispose www!");
				w.Dispose();
				w = null;
			}
			Nointernet();
		}
		
	}
	
	WWW w;
	
	
	public IEnumerator DownloadLevel(string filename)
	
	{
	isdownloading = true;
		
	checkLocalPath();
		
	// The typed code becomes the file name; for example, code "AB12" gives myLocalScenes/AB12.txt
	// under filepath.
	string nameFile = filepath + "myLocalScenes/" + filename + ".txt";
	
	// A code that resolves outside myLocalScenes, such as "../topbest", is reported as an unknown
	// code before any file or network access.
	if (!IsInsideFolder(filepath + "myLocalScenes/", nameFile)){
		CodigoNoExiste();
		yield break;
	}
	
	
	if (System.IO.File.Exists(nameFile)){
	Debug.Log("El archivo que quiere descargar ya existe en local");
	
		ui_downloading_text.text = LoadLanguage.gettext("ARCHIVO YA DESCARGADO ANTERIORMENTE"); 
		ui_downloading_text.Commit();
		
		isdownloading = false;
		play_downloadedlevel();
	
		yield break;
	}
	
	// Starts the 10-second timer that disposes the request and reports no connection if the
	// request is still running.
	Invoke("TimeOutDownload",10f);
	
	 
	 
	 string myurl = DeadHunter.ZHunterEditorURL + "levels/" + filename + ".txt";
	 
	 
	 Debug.Log("Downloading Web Map: " + myurl);
	  w = new WWW(myurl);
	  
	 
	  yield return w;
	
	
		if (w.error != null) 
		{
			// A failed request is reported as a missing code when the device has a network, and as
			// no connection otherwise.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				Debug.Log("Error attempting to load scene server txt: " + w.error);
			    CodigoNoExiste();
			} else {
			    Nointernet();
			}
		}
		else
		{
		  // The bytes are written unchanged before the level starts, so the next request for the
		  // same code finds the file on disk.
		  System.IO.File.WriteAllBytes(nameFile, w.bytes);
		  Debug.Log("Downloaded Succesfully: " + nameFile);	
		  isdownloading = false;
		  
		  
			CancelInvoke("TimeOutDownload");
		  
		  //LoadLevel
		  
		  play_downloadedlevel();
		  
		  
		  int levelsdown = PlayerPrefs.GetInt("mapdescargados",0);
		  
		  
		  PlayerPrefs.SetInt("mapdescargados",levelsdown + 1);
		  
		  
		  
		  
		  // flurry
		  	Metricas.flurry_logDownloadLevelEditor(filename);
			
		if(DeadHunter.sendGA){
		}
		  
		  
		  	
		  
		}

	 
	}
	
	private bool IsInsideFolder(string folder, string path){
	
		// Both paths are made absolute so that "..", "." and mixed separators are resolved before
		// the comparison.
		string basePath = System.IO.Path.GetFullPath(folder);
		// The trailing separator stops a sibling folder such as myLocalScenesX from matching the
		// myLocalScenes prefix.
		if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())){
			basePath += System.IO.Path.DirectorySeparatorChar;
		}
		string fullPath = System.IO.Path.GetFullPath(path);
		return fullPath.StartsWith(basePath, System.StringComparison.Ordinal);
	}
	
	public void linktoGenera(){
	
	}
	
	public tk2dTextMesh codignotxt;
	
	void getRandomCode(){
	
		
		btn_download.SetActive(true);
				ui_downloading_text.gameObject.SetActive(false);
		
		
		Load_TOPFILE_content();
		
		
		bool encontrado = false;
		

		
		// The search is capped at 30 random picks. If the list has one entry or none, or every
		// pick is rejected, the method returns without choosing a code.
		int intentos = 0;
		
		while(!encontrado){
		
		intentos++;
		if(intentos > 30){
		Debug.Log("has BUSCADO DEMASIADO!");
		
		return;
		
		}
		
		
		
			if(toprandomcodes != null && toprandomcodes.Count > 1){
			
					int rand = Random.Range(0,toprandomcodes.Count);
				
					string randomCode = toprandomcodes[rand];
			
					Debug.Log("radn code:" + randomCode);
			
					// Only four-character codes are considered, and only when a ServerMapsRequest
					// was found, since the code is compared with its local_mapainfos paths.
					if(randomCode.Length == 4 && myservermaps){
					
						bool CODEestaenlocal = false;
						// primero comprovar que NO esta en locales
					
						foreach(ServerMaps.mapainfo listlocals in myservermaps.local_mapainfos){
						
							if(listlocals.path == randomCode ){
							
								if(!CODEestaenlocal){
								CODEestaenlocal = true;
								}
							
							}
						
						
						}
			
			if(!CODEestaenlocal){
						encontrado = true;
						codename 		 = randomCode;
						textinput.inputLabel.text = randomCode;
						textinput.Text = randomCode;
						
						inputtextmesh.text = randomCode;
						
						
						update_codename();
						
						update_codename();
						}
			
			
			
			}
			
			}
		}
	}
	
	
	
	
	public void checkLocalPath(){
	
	
	
		 // Mobile players use persistentDataPath and Windows players use dataPath. Every other
		 // platform, the editor included, uses dataPath/Resources. Each result ends with a slash
		 // so file names can be appended.
		 if(  Application.platform == RuntimePlatform.IPhonePlayer ||
	
             Application.platform == RuntimePlatform.Android    )
	
       filepath = Application.persistentDataPath + "/";
	
     
	
	
	
		else if(  Application.platform == RuntimePlatform.WindowsPlayer )
	
       filepath = Application.dataPath + "/";
	
		else
	
       filepath = Application.dataPath + "/Resources/";
	
	
	
	}
	
	
	
	public IEnumerator DownloadTopLevelsFirst()
	
	{

	

		string filename = "topbest";
	
	checkLocalPath();
	
	string nameFile = filepath + "" + filename + ".txt";
	
	Debug.Log("DownloadTopLevels topbest:" + nameFile);
	 
	 // The refresh always runs; an existing local topbest file only sets existerandomlist to true
	 // at once while the refresh is in flight.
	 StartCoroutine(DownloadTopLevels());
	

	if (System.IO.File.Exists(nameFile)){
		Debug.Log("El archivo topbest que quiere descargar ya existe en local");

		existerandomlist = true;
	
		yield break;
	}
	
	
	
	
	yield break;
	}
	

	public IEnumerator DownloadTopLevels()
	
	{

		string filename = "topbest";
	
	checkLocalPath();
	
	string nameFile = filepath + "" + filename + ".txt";
	
	Debug.Log("DownloadTopLevels topbest:" + nameFile);
	 
	 
	 string myurl = DeadHunter.ZHunterEditorURL + "levels/" + filename + ".txt";
	 
	 
	 Debug.Log("Downloading Top Levels: " + myurl);
	  WWW w = new WWW(myurl);
	  
	  yield return w;
	
	
		// existerandomlist is cleared only on a server error while the network is reachable.
		// Offline it keeps its earlier value, and any older topbest file stays on disk.
		if (w.error != null) 
		{
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				Debug.Log("Error attempting to load topbest server txt: " + w.error);
				
				existerandomlist = false;
			} 
		}
		else
		{
		  System.IO.File.WriteAllBytes(nameFile, w.bytes);
		  Debug.Log("Downloaded Succesfully topbest: " + nameFile);	
		  
		  existerandomlist = true;
		  
		}

	 
	}
	
	
	
	void Load_TOPFILE_content(){
	
	
	string filename = "topbest";
		
	Debug.Log("LOAD topbest content");
	checkLocalPath();
	
	string nameFile = filepath + "" + filename + ".txt";
	
	// With no file, toprandomcodes keeps its previous contents, which are null until a first
	// successful read.
	if (!System.IO.File.Exists(nameFile)) {
		
		return;
		
	}
	
	
	System.IO.StreamReader stf = new System.IO.StreamReader(nameFile);
	
	
		 
		 
		 
		
		 
		toprandomcodes 					= new List<string>();
		
		
		
	using(System.IO.StreamReader file = new System.IO.StreamReader( nameFile))
		 {
		 
		 
		 int lineNum = 0;
		 
		 
		        string line = string.Empty;
		        
		        while((line = file.ReadLine()) != null){
		        
		        
		        lineNum++;
		        
		        
		        // Only the first ';'-separated field of each line is kept; for example, "AB12;xyz"
		        // adds "AB12", and an empty line adds an empty string.
		        string[] param = line.Split(';');
				
				toprandomcodes.Add(param[0]);

				Debug.Log("code añadido:" + param[0]);
					
		        
		          
		        }
		 
		   
		    }


	stf.Close();
	
	Debug.Log("hay " + toprandomcodes.Count + " random missions in the top file");
	
	
	}
	

	
	public IEnumerator UploadLevelTop()
	
	{
	string filename = "topbest";
	
	
	checkLocalPath();
	
	// The upload reads topbest_upload.txt but sends it to the server under the name topbest.txt.
	string nameFile = filepath + "" + filename + "_upload.txt";
	
	
	Debug.Log("local upload topbest:" + nameFile);
	
	
	
	var stu = new System.IO.StreamReader (nameFile);
	byte[] levelData = System.Text.Encoding.UTF8.GetBytes (stu.ReadToEnd ());

	WWWForm form = new WWWForm ();
	print("form created ");
	form.AddField ("action", "level upload");
	form.AddField ("MAX_FILE_SIZE","5000000" );
	form.AddField ("file", "file");
	form.AddField ("overwrite", "yes");
	form.AddBinaryData("file", levelData , filename + ".txt", "text/txt");
	print("binary data added ");
	WWW w = new WWW (DeadHunter.ZHunterEditorURL + "uploader_simple.php", form);
	print(w.url);
	print("www created");
	
	
	
	yield return w;
	
	
	Debug.Log("Resultado subir top best:" + w.text);
	
	
	
		if (w.error != null) {
			
			print("error");
			print(w.error);
		}
		else 
		{
			if (w.uploadProgress == 1 || w.isDone) {
				
				print("Subido el top best");

			}
		}
	
	
	}
}
