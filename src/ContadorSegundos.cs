/*
 * Counts seconds of play in the static DeadHunter.contadorsegundosjugados and, when the app
 * pauses, adds them to the saved "timeplayed" total. Start keeps the object across scene loads and
 * schedules contador every second; pausing stops that schedule and resuming restarts it. While
 * DeadHunter.nopausestatus is true, pause and resume are ignored.
 */
using UnityEngine;

public class ContadorSegundos : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);
        InvokeRepeating("contador", 1.0f, 1.0f);
    }	
	// Update is called once per frame
	void Update () {
	}

    void OnDisable()
    {
        Debug.Log("CONTADOR DE SEGUNDOS DISABLE");
        CancelInvoke("contador");
    }

    void OnEnable() {
        Debug.Log("CONTADOR DE SEGUNDOS ENABLE");
    }


    private void contador() {
        DeadHunter.contadorsegundosjugados++;

    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (DeadHunter.nopausestatus)
            return;

        if (pauseStatus)
        {
            // Example: a stored 100 plus 30 counted seconds saves 130 and resets the counter to 0,
            // so the same seconds are not added twice on a later pause.
            int inicial = PlayerPrefs.GetInt("timeplayed", 0);
            int final = inicial + DeadHunter.contadorsegundosjugados;
            DeadHunter.contadorsegundosjugados = 0;
            PlayerPrefs.SetInt("timeplayed", final);
            Debug.Log("tiempo de juego iniital:" + inicial + "       tiempo de juego final:" + final);
            CancelInvoke("contador");
        }
        else
        {
            Debug.Log("TIEMPO SE REANUDA");
            //Si se habia maximizado la ventana sigue contando
            CancelInvoke("contador");
            InvokeRepeating("contador", 1.0f, 1.0f);

        }
    }

}
