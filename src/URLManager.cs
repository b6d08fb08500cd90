using UnityEngine;

public class URLManager : MonoBehaviour {

	bool isloadingScene =false;

	// Use this for initialization
	void Start () {
		// Survives scene loads so link callbacks keep a receiver.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void reset(){
		isloadingScene = false;
	}

	void OnEnable(){
		CheckForRelaunchFromLink();
		Debug.Log("ONENABLE OnCustomURL");

	}

	public void OnCustomURL(string url){
		// Links are ignored while a load is flagged.
		if(isloadingScene)
			return;
		Debug.Log("OnCustomURL = " + url);
	}

	void CheckForRelaunchFromLink(){
		
	}

}
