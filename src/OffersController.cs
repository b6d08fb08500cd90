/*
 * Decides whether to show a timed offer: it makes sure offers are loaded, asks OffersManager for
 * an offer index, and when that index is above -1 it instantiates the offer prefab and records
 * this in OfferShown. The coroutine entry point first downloads the offer bundle through a
 * ServerOffersLoader in the scene when no bundle exists yet.
 */
using UnityEngine;
using System.Collections;

public class OffersController
{
    private bool offerShown = false;

    public OffersController()
    {

    }
	
	//Version "old" de OffersController
	public void DoOffersLogic()
	{
        offerShown = false;
        if (!OffersManager.OffersLoaded)
        {
            OffersManager.Load_Offers();
        }

		if (OffersManager.OffersLoaded)
		{
            int ioffer = OffersManager.checkifShowOffers();
			if (ioffer>-1) 
			{
                GameObject ui_appoxee_reward = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ui_ontimeoffer"));
                offerShown = true;
			}
		}
	}

    public bool OfferShown
    {
        get
        {
            return offerShown;
        }
    }

	/// <summary>
	/// As an iterator it runs only when a MonoBehaviour starts it; the nested yield waits for the
	/// download before Load_Offers.
	/// </summary>
	public IEnumerator DoOffersLogicCoroutine()
	{
        offerShown = false;
        if (!OffersManager.OffersLoaded )
        {
            ServerOffersLoader offersLoader = Object.FindObjectOfType<ServerOffersLoader>();
            if (offersLoader && !offersLoader.ExistsBundle())
            {
                yield return offersLoader.StartCoroutine(offersLoader.DownloadOffersFromServer());
            }
            OffersManager.Load_Offers();
        }

		if (OffersManager.OffersLoaded)
		{
			Debug.Log (LoadMission.last_map_played);
			int ioffer = OffersManager.checkifShowOffers();
			if (ioffer>-1) 
			{
				GameObject ui_appoxee_reward = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ui_ontimeoffer"));
                offerShown = true;
			}
		}
	}
}
