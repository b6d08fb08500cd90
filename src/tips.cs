using UnityEngine;

public class tips : MonoBehaviour 
{
	public GameObject tips_obj;
	public tk2dTextMesh consejo;
	// Use this for initialization
	void Start () 
	{
		// Hides the tips object unless tutorial_status is 99 or while local mission test mode is
		// on; a tip text is still chosen either way.
		if (DeadHunter.tutorial_status != 99 || DeadHunter.MODE_TEST_LOCALMISSION)
		{
			tips_obj.SetActive(false);

		}

		// The upper bound is excluded, so keys tip0 up to tipN-1 are used.
		int tipnumber = Random.Range(0,DeadHunter.lastTipNumber);
		 consejo.text=LoadLanguage.gettext("tip"+tipnumber);
		consejo.Commit();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
