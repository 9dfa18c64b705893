/*
 * Shows ads from two services: UM_AdManager supplies interstitials and Unity Ads supplies a
 * rewarded video. On Awake a coroutine starts both services, but only if the device reports a
 * network connection. It then polls every half second until they report ready, records which ones
 * started, and preloads an interstitial. DisplayRewardedVideo checks connectivity and placement
 * readiness, shows the video, and turns the result into a game-state change or a message box.
 * DisplayInterstitialIfReady shows an interstitial and reloads the next one, unless the
 * "remove_ads" product is owned.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

/// <summary>
/// Handles ads.
/// Singleton.
/// </summary>
sealed class AdsManager : MonoBehaviour
{
	// Singleton related
	static AdsManager instance;
	internal static AdsManager Instance
	{
		get
		{
			// Uses the cached instance first, then searches the scene, and creates a new
			// GameObject only when neither finds one.
			if (instance == null) instance = FindObjectOfType<AdsManager>();
			if (instance == null)
			{
				GameObject newObject = new GameObject("AdsManager");
				instance = newObject.AddMissingComponent<AdsManager>();
			}
			return instance;
		}
	}

	// Set in Editor
	[SerializeField]
	[Header("UI")]
	MessageBoxController msgBox;
	[SerializeField]
	UIWidget rewardedResponseUI;
	
	bool admobInit;
	static string unityAdsGameId = "UNITY_ADS_GAME_ID";
	bool unityAdsInit;
	
	void OnEnable()
	{
		ToggleEventsSubscription(true);
	}
	
	void OnDisable()
	{
		ToggleEventsSubscription(false);
	}

	/// <summary>
	/// Pairing this with OnEnable and OnDisable keeps the handlers from being added twice when the
	/// component is re-enabled.
	/// </summary>
	void ToggleEventsSubscription(bool toggle)
	{
		if (toggle)
		{
			UM_AdManager.OnInterstitialLoaded += OnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail += OnInterstitialLoadFailed;
			UM_AdManager.OnInterstitialClosed += OnInterstitialClosed;
		}
		else
		{
			UM_AdManager.OnInterstitialLoaded -= OnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail -= OnInterstitialLoadFailed;
			UM_AdManager.OnInterstitialClosed -= OnInterstitialClosed;
		}
	}
	
	void Awake()
	{
		StartCoroutine(Initialize());
	}
	
	IEnumerator Initialize()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) yield break;
		
		UM_AdManager.Init();

		if (Advertisement.isSupported) Advertisement.Initialize(unityAdsGameId);
		
		// Keeps waiting until UM_AdManager is inited, and also until Unity Ads is initialized on
		// devices that support it.
		while ((Advertisement.isSupported && !Advertisement.isInitialized) || !UM_AdManager.IsInited)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		admobInit = UM_AdManager.IsInited;
		unityAdsInit = Advertisement.isInitialized;
		
		// If the device was offline at Awake, admobInit stays false for the whole session, because
		// Initialize runs only once.
		if (admobInit) UM_AdManager.LoadInterstitialAd();
	}

	public void DisplayRewardedVideo()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			msgBox.ShowMessageBox(MessageBoxController.Types.InternetConnRequired);
			return;
		}
		if (!Advertisement.IsReady("rewardedVideoOnGameOver"))
		{
			msgBox.ShowMessageBox(MessageBoxController.Types.NoAdsAvailable);
			return;
		}
	
		ShowOptions options = new ShowOptions();
		options.resultCallback = ProcessRewardedAdResults;
		// The placement id must match the one checked by IsReady above.
		Advertisement.Show("rewardedVideoOnGameOver", options);
	}

	/// <summary>
	/// Only Finished grants the continue; Skipped and Failed just show a message.
	/// </summary>
	void ProcessRewardedAdResults(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				GameStateManager.Instance.SetGameState(GameStateManager.GameStates.RewardContinue);
			break;
			case ShowResult.Skipped:
				msgBox.ShowMessageBox(MessageBoxController.Types.VideoAdCancelled);
			break;
			case ShowResult.Failed:
				msgBox.ShowMessageBox(MessageBoxController.Types.ErrorWhilePlaying);
			break;
		}
	}

	public void DisplayInterstitialIfReady()
	{
		if (!admobInit) return;
		if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased("remove_ads")) return;
		
		UM_AdManager.ShowInterstitialAd();
		// Loads the next interstitial right after showing one, so one is queued for the next call.
		UM_AdManager.LoadInterstitialAd();
	}
	
	void OnInterstitialLoaded()
	{
	}

	void OnInterstitialLoadFailed()
	{
	}

	void OnInterstitialClosed()
	{
	}
}
