/*
 * Base panel for one news item, showing its title, text and image and granting its prizes once the
 * item is clicked. Awake and Start forward to the virtual OnAwake and OnStart hooks that
 * subclasses override. Populate subscribes OnClick to NewsUI.News_OnClick, and claim state,
 * session numbers and pending delayed rewards are kept in SaveLoadData.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class NewsPanelUI : MonoBehaviour {

    public delegate void PanelStateHandler();
    [SerializeField]
    tk2dTextMesh title;
    [SerializeField]
    tk2dSpriteFromTexture img;

    [SerializeField]
    tk2dTextMesh text;


    NewsUI newsUI;
	News theNews;
	public const int MAX_QUANTITY = 100;

	bool subscribed;
    
    public event PanelStateHandler OnStateChange;

    /// <summary>
    /// Indicador que nos avisa cada vez que tenemos una nueva noticia
    /// </summary>
    /// <value>The indicator.</value>
    public tk2dSprite Indicator { get; set; }

    /// <summary>
    /// Kept non-virtual so subclasses extend OnAwake instead of hiding this Unity message.
    /// </summary>
    public void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {

    }

    public void Start()
    {
        if (!newsUI)
        {
            newsUI = FindObjectOfType<NewsUI>();
        }

		string delayedReward = SaveLoadData.loadString(DELAYED_REWARD_KEY, string.Empty);
		// A delayed reward stored earlier but not yet granted is resumed here; clearing the key
		// first keeps it from being granted twice.
		if (!string.IsNullOrEmpty(delayedReward)) {
			SaveLoadData.saveString (DELAYED_REWARD_KEY, string.Empty);
			StartCoroutine (giveDelayedReward (1f, new Prize { Key = delayedReward, 
				Value = SaveLoadData.loadInt (DELAYED_REWARD_QUANTITY_KEY, 0), IsAccumulative = true }));
		}
		
        OnStart();
    }

    protected virtual void OnStart()
    {

    }

    public void Populate(News news)
    {
		string delayedRewardkey = SaveLoadData.loadString(DELAYED_REWARD_KEY, string.Empty);
		// A claimed item is hidden in any later session than the stored one. For example, one-time
		// news claimed in session 4 stores 4 and is hidden in session 5. A missing session key
		// defaults to the current session, so the item stays shown.
		if (SaveLoadData.loadInt(news.ID, 0) == 1 && 
			string.IsNullOrEmpty(delayedRewardkey)) {
			int currentSession = PlayerPrefs.GetInt ("sesiones");
			int session = SaveLoadData.loadInt(string.Format("{0}_session", news.ID), currentSession);

			if (currentSession > session) {
				gameObject.SetActive (false);
				notifyStateChange ();
				return;
			}
		}
			
        if (!newsUI)
        {
            newsUI = FindObjectOfType<NewsUI>();
        }

        print("------------news--------" + news.Title);
        title.text = news.Title;
        title.Commit();

        text.text = news.Text;
        text.Commit();

        img.texture = news.Img;
        img.Create(img.spriteCollectionSize, img.texture, img.anchor);
		theNews = news;
		// The old handler is removed first so repeated Populate calls leave exactly one
		// subscription.
		if(subscribed)
        {
            newsUI.News_OnClick -= OnClick;
        }
        newsUI.News_OnClick += OnClick;
		subscribed = true;
    }

    private void OnClick(NewsPanelUI selectedNews)
    {
        // Only the clicked panel reacts, and only while its ID flag is still 0, so prizes are
        // granted once.
        if(selectedNews == this && SaveLoadData.loadInt(theNews.ID, 0) == 0)
        {
            SaveLoadData.saveInt (theNews.ID, 1);
			SaveLoadData.saveInt (string.Format ("{0}_session", theNews.ID), PlayerPrefs.GetInt ("sesiones"));

			if (!theNews.OneTime) {
				// Storing 99999 keeps news that is not one-time visible in later sessions.
				SaveLoadData.saveInt (string.Format ("{0}_session", theNews.ID), 99999);
			}

			for (int i = 0; i < theNews.Prizes.Count; i++) {
				if (!DELAYED_REWARDS.Contains(theNews.Prizes[i].Key))
				{
					int val = theNews.Prizes [i].Value;
					// Value is clamped to 0..100; for example, 150 becomes 100, and an
					// accumulative prize then turns a stored 30 into 130.
					val = Mathf.Clamp (val, 0, MAX_QUANTITY);
					int current_qty = SaveLoadData.loadInt (theNews.Prizes [i].Key, 0);

					if (theNews.Prizes [i].IsAccumulative) {
						current_qty += val;
					} else {
						current_qty = val;
					}

					SaveLoadData.saveInt (theNews.Prizes [i].Key, current_qty);
				}
				else
				{
					// Delayed prizes are saved before granting, so Start can resume them if the
					// scene ends during the wait.
					SaveLoadData.saveString(DELAYED_REWARD_KEY, theNews.Prizes[i].Key);
					SaveLoadData.saveInt(DELAYED_REWARD_QUANTITY_KEY, theNews.Prizes[i].Value);
					StartCoroutine(giveDelayedReward(DELAY_TIME, theNews.Prizes[i]));
				}
			}

			if (theNews.ReloadScene) {
				// Static weapon selections are reloaded from saved data before the active scene is
				// reloaded.
				WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 0);
				WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
				WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);
				UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			}
        }
    }

	static List<string> DELAYED_REWARDS = new List<string>(){ "gold" };

	private const float DELAY_TIME = 2f;

	public const string DELAYED_REWARD_KEY = "delayed_reward";
	public const string DELAYED_REWARD_QUANTITY_KEY = "delayed_reward_qty";

    public virtual void OnShow()
    {

    }

    public virtual void OnHide()
    {

    }
    protected void notifyStateChange()
    {
        if(OnStateChange != null)
        {
            OnStateChange();
        }
    }

	/// <summary>
	/// Waits a frame, records the pending prize, then after time seconds grants gold through
	/// goldcontrol or updates the saved count, and finally clears the pending entry.
	/// </summary>
	IEnumerator giveDelayedReward(float time, Prize p){
		yield return 0;

		SaveLoadData.saveString(DELAYED_REWARD_KEY, p.Key);
		SaveLoadData.saveInt(DELAYED_REWARD_QUANTITY_KEY, p.Value);
		
		yield return new WaitForSeconds (time);
		int actual_qty = SaveLoadData.loadInt (p.Key, 0);
		if (p.Key == "gold") {
			goldcontrol gc = FindObjectOfType<goldcontrol> ();
			if (gc) {
				gc.sumacoins (p.Value,true,0.1f);
			}
		} else {
			int val = Mathf.Clamp (p.Value, 0, MAX_QUANTITY);

			if (p.IsAccumulative) {
				actual_qty += p.Value;
			} else {
				actual_qty = p.Value;
			}
			
			SaveLoadData.saveInt (p.Key, actual_qty);
		}

		SaveLoadData.saveString(DELAYED_REWARD_KEY, string.Empty);
		SaveLoadData.saveInt(DELAYED_REWARD_QUANTITY_KEY, 0);
	}


    public virtual void OnDestroy()
    {
        if (subscribed)
        {
            newsUI.News_OnClick -= OnClick;
        }
    }

}
