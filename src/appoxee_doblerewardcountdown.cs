/*
 * Counts down to an end time stored in PlayerPrefs as seconds, read from a key chosen by
 * isfirestormgif. Start subtracts the current time converted by ConvertTime.convert_seconds, then
 * counterdown runs once a second, starting at once.
 */
using UnityEngine;
using System;

public class appoxee_doblerewardcountdown : MonoBehaviour {

	public tk2dTextMesh countertext;
	private int diference_inseconds;
    public bool isfirestormgif;

	// Use this for initialization
	void Start () {
        if(!isfirestormgif)
            diference_inseconds = PlayerPrefs.GetInt("appoxeedouble_datefin") - (int)ConvertTime.convert_seconds(DateTime.Now);
        else
            diference_inseconds = PlayerPrefs.GetInt("appoxeefirestorm_datefin") - (int)ConvertTime.convert_seconds(DateTime.Now);


        InvokeRepeating("counterdown", 0.0f, 1.0f);
    }

    // Update is called once per frame
    void Update () {
	
	}

	/// <summary>
	/// Decrements before formatting, so 3725 remaining shows 1:02:04. Hours are neither padded nor
	/// capped, and once the count reaches zero the last text stays on screen.
	/// </summary>
	void counterdown(){
		if(diference_inseconds<=0){
			return;
		}
		diference_inseconds--;

		int hours=diference_inseconds/3600;
		int minutes=(diference_inseconds%3600)/60 ;
		int seconds =(diference_inseconds%3600)%60;


		string seconds_s =seconds<=9? "0"+seconds:string.Empty+seconds;
		minutes=minutes<=0?0:minutes;
		string minutes_s= minutes<=9? "0"+minutes:string.Empty+minutes;
		countertext.text= hours+":"+minutes_s+":"+seconds_s;
		
		countertext.Commit();
		
	}

}
