/*
 * Switches one day cell between showing its day label and showing the marked object, depending on
 * whether that day is completed.
 */
using UnityEngine;

public class diasmarcados : MonoBehaviour {

	public tk2dTextMesh 	diatext;
	public GameObject	marcado;

	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void marcar(string dia, bool diacumplido){
	
		if(diacumplido){
			diatext.gameObject.SetActive(false);
			marcado.SetActive(true);
		}else{
			marcado.SetActive(false);
			diatext.text = dia;
			diatext.Commit();
		}
	}
}
