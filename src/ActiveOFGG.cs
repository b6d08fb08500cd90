/*
 * Each frame, shows this object while AdsManager.ggType is 1, 2 or 3 and hides it otherwise; once
 * hidden, its own Update no longer runs.
 */
using UnityEngine;

public class ActiveOFGG : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
	    if (AdsManager.ggType == 1 || AdsManager.ggType == 2 || AdsManager.ggType == 3)
	    {
            this.gameObject.SetActive(true);
	    }
	    else
	    {
            this.gameObject.SetActive(false);
	    }
	}
}
