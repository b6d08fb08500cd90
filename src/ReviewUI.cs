using UnityEngine;

public class ReviewUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Stays set until RateNow or RemindLater clears it before the window is destroyed.
		DeadHunter.is_ui_window_opened = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void RateNow()
	{
		DeadHunter.is_ui_window_opened = false;
		// Records that the player chose to rate.
		PlayerPrefs.SetInt ( "ispressReview", 1 );
		EtceteraAndroid.openReviewPageInPlayStore ( false );
		Object.Destroy ( gameObject );
	}
	private void RemindLater( )
	{
		DeadHunter.is_ui_window_opened = false;
		Object.Destroy ( gameObject );
	}

}
