// Stand-in for the SponsorPay (Fyber) SDK's Unity plug-in: SponsorPayPlugin,
// SponsorPayPluginMonoBehaviour, and the RequestError and SuccessfulCurrencyResponse that
// src/SponsorPay's delegates name. The rewarded-video service is not rebuilt: it starts, and it
// answers every request for videos, a frame later as the SDK would, that no video is available.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SponsorPay
{
	public class SponsorPayPlugin
	{
		public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;
		public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;
		public event NativeExceptionHandler OnNativeExceptionReceived;
		public event BrandEngageResultHandler OnBrandEngageResultReceived;
		readonly List<Action> answers = new List<Action>();

		/// <summary>Starts the service for an app and a user; gives back the credentials token.</summary>
		public string Start(string appId, string userId, string securityToken)
		{
			Debug.Log("[SponsorPay] started for app " + appId);
			return appId + "-" + userId;
		}

		public void RequestBrandEngageOffers(string currencyName, bool queryVCS) =>
			answers.Add(() => OnBrandEngageRequestResponseReceived?.Invoke(false));

		public void StartBrandEngage() => answers.Add(() => OnBrandEngageResultReceived?.Invoke("CLOSE_ABORTED"));

		/// <summary>Delivers the answers due; SponsorPayPluginMonoBehaviour calls it each frame.</summary>
		internal void Answer()
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action a in due) a();
		}
	}

	public class RequestError
	{
	}

	public class SuccessfulCurrencyResponse
	{
	}
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	static SponsorPay.SponsorPayPlugin plugin;
	static SponsorPayPluginMonoBehaviour host;

	/// <summary>The one plug-in; its object, kept across scenes, is made on first use.</summary>
	public static SponsorPay.SponsorPayPlugin PluginInstance
	{
		get
		{
			if (host == null)
			{
				host = new GameObject("SponsorPayPlugin").AddComponent<SponsorPayPluginMonoBehaviour>();
				DontDestroyOnLoad(host.gameObject);
			}
			return plugin ?? (plugin = new SponsorPay.SponsorPayPlugin());
		}
	}

	void Update() => plugin?.Answer();
}
