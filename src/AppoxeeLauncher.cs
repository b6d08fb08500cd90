/*
 * Holds a private lookup that turns a purchase identifier into an integer rank. It sits next to
 * public methods that receive purchase, weapon, mission and social-profile details from callers.
 */
using UnityEngine;


public class AppoxeeLauncher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Each value is shared by a pair of identifiers: a store id and a test id. Values repeat
	/// across pairs, and 6 comes from four different pairs. For example, "20000Coin" and
	/// "test.deadhunter.coins.pack01" both give 4.
	/// </summary>
	private int ordennumericopago(string idpago){


		// Stays 0 for any identifier not listed below, so an unknown or empty id returns 0.
		int ordennumerico = 0;

		// A null idpago matches no case either and also yields 0.
		switch (idpago)
		{
		case "com.peltara.zhunter.starterpack01":
		case "test.deadhunter.packs.pack01":
			ordennumerico = 3;
			break;
		case "com.peltara.zhunter.doublepack01":
		case "test.deadhunter.packs.pack02":
			ordennumerico = 6;
			break;
		case "com.peltara.zhunter.extremepack01":
		case "test.deadhunter.packs.pack03":
			ordennumerico = 9;
			break;
		case "com.peltara.zhunter.survivalpack":
            case "test.deadhunter.packs.pack05":
                ordennumerico = 1;
			break;
		case "com.peltara.zhunter.powerpack":
            case "test.deadhunter.packs.pack06":
                ordennumerico = 2;
			break;

		case "60Gold":
		case "test.deadhunter.gold.pack01":
			ordennumerico = 5;
			break;
		case "150Gold":
		case "test.deadhunter.gold.pack02":
			ordennumerico = 6;
			break;
		case "520Gold":
		case "test.deadhunter.gold.pack03":
			ordennumerico = 7;
			break;
		case "1120Gold":
		case "test.deadhunter.gold.pack04":
			ordennumerico = 8;
			break;
		case "2400Gold":
		case "test.deadhunter.gold.pack05":
			ordennumerico = 10;
			break;
		case "20000Coin":
		case "test.deadhunter.coins.pack01":
			ordennumerico = 4;
			break;
		case "55000Coin":
		case "test.deadhunter.coins.pack02":
			ordennumerico = 6;
			break;
		case "120000Coin":
		case "test.deadhunter.coins.pack03":
			ordennumerico = 7;
			break;
		case "500000Coin":
		case "test.deadhunter.coins.pack04":
			ordennumerico = 8;
			break;
		case "com.peltara.zhunter.editorpack":
		case "test.deadhunter.packs.pack04":
                ordennumerico = 6;
                break;
		}
		
		return ordennumerico;
	}
	
	/// <summary>
	/// Receives a purchase identifier together with a separate tag string.
	/// </summary>
	public void iDMayorPagoIAP(string idpago, string iaptag){


	}

	public void checkWeapons(){


	}
	
	public void appoxee_purchaseweapon(int idweapon){


	}
	
	/// <summary>
	/// All four mission details arrive as strings, including the last unlocked map.
	/// </summary>
	public void lastmissionplayed(string mission, string type, string map, string lastmap_unlocked){


	}
	
	public void appoxee_facebook(string id, string namefb){


	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable(){

	}
	
	void OnDisable(){
	}
}
