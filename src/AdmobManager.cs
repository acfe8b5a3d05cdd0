using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{

    public static AdmobManager Instance;

    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    EnergyManager EnergyMngr;
    public GameObject VideoAdAlertPopup;
    bool ShowRewardVideoOnLoad;

    void Awake()
    {
        Instance = this;
        EnergyMngr = gameObject.GetComponent<EnergyManager>();
    }

    void Start()
    {
#if UNITY_ANDROID
        string adUnitId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "IOS_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;

        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleOnRewardedAdFailedToLoad;

        // Load the rewarded video ad.

        Invoke("RequestInterstitial", 12);
        Invoke("RequestRewardBasedVideo", 10);
    }

    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleOnRewardedAdFailedToLoad;
    }

    private void RequestInterstitial()
    {
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        CancelInvoke("RequestInterstitial");
        Invoke("RequestInterstitial", 5);
    }

    public void HandleOnRewardedAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (ShowRewardVideoOnLoad)
        {
            Instantiate(VideoAdAlertPopup);
            ShowRewardVideoOnLoad = false;
        }
    }


    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        UnityEngine.Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
        EnergyMngr.Energy += 1;

		CancelInvoke("RequestRewardBasedVideo");
		Invoke("RequestRewardBasedVideo", 3);
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        if (ShowRewardVideoOnLoad)
        {
            ShowRewardedVideo();
        }
    }


    public void ShowInterstitial()
    {     
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
			CancelInvoke("RequestInterstitial");
			Invoke("RequestInterstitial", 5);
		}
		else
		{
			CancelInvoke("RequestInterstitial");
			RequestInterstitial();
        }
    }

    // Loads a new rewarded video
    private void RequestRewardBasedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = "ANDROID_REWARDED_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "IOS_REWARDED_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void ShowRewardedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            ShowRewardVideoOnLoad = false;
        }
        else
        {
            if (ShowRewardVideoOnLoad)
            {
                return;
            }
            CancelInvoke("RequestRewardBasedVideo");
            RequestRewardBasedVideo();
            ShowRewardVideoOnLoad = true;
        }
    }
}
