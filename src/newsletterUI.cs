/*
 * Email signup window that marks the UI as open and sends the typed address once to a newsletter
 * endpoint. It also unlocks secondary weapon 2 and then opens the shop scene on that weapon.
 */
using UnityEngine;
using System.Collections;
using System.Net.Mail;
public class newsletterUI : MonoBehaviour {

    public tk2dUITextInput textinput;
	private string emailtext;
	private bool sendOne;
	private WWW w;
	// Use this for initialization
	void Start () {
		DeadHunter.is_ui_window_opened = true;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void aceptar() {
		// add gun idx = 2
		StartCoroutine(SendEmail());
		PlayerPrefs.SetString("emailnews",emailtext);
		SaveLoadData.saveInt("id_arma_secundaria",  2);
		SaveLoadData.saveInt("weapon_2_unlocked",  1);
		WeaponsManager.id_arma_secundaria = 2;
		DeadHunter.is_ui_window_opened = false;
		
	}
	
	void rechazar(){
        DeadHunter.is_ui_window_opened = false;
		this.gameObject.SetActive(false);
	}
	
	void update_levelname(){
		Debug.Log("textinput:"+textinput.inputLabel.text + " is valid?"+IsEmail(emailtext));
		
	}
	
    bool IsEmail(string text)
    {
    	// MailAddress throws on a null, empty or badly formed address, and the catch turns any
    	// such exception into false.
    	try {
			MailAddress m = new MailAddress(text);
			
			return true;
		}
		catch {
			return false;
		}
	}
	
	
	public IEnumerator SendEmail() {
		// sendOne limits each component to one request, even if aceptar runs again.
		if(sendOne) yield break;
		sendOne = true;
		string myurl = "http://newsletter.example/saveEmail.php?e="+WWW.EscapeURL(textinput.Text);
		Debug.Log("email newsletter url:"+myurl);
		w = new WWW(myurl);
		yield return w;
		// The shop scene loads whether or not the request failed; any error only goes to the log.
		cargaescena();
		if (w.error != null)
		{
			Debug.Log("Error attempting to load email server txt: " + w.error);
		}
		else
		{
			Debug.Log("Hay respuesta! email server txt: " + w.text);
		}
	}
	
	private void cargaescena() {
		DeadHunter.shop_show_id_weapon = 2;
        UnityEngine.SceneManagement.SceneManager.LoadScene("tienda");
	}
}
