/*
 * Checks the language, shows the localized LOADING text with an ellipsis, then loads the "intro"
 * scene.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	public tk2dTextMesh loading_text;
	// Use this for initialization
	void Start () 
	{
		LoadLanguage.check_language();
		
		loading_text.text = LoadLanguage.gettext("LOADING")+"...";
		loading_text.Commit();
			  
		UnityEngine.SceneManagement.SceneManager.LoadScene("intro");
	}
}
