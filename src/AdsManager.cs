/*
 * Wraps the Google Mobile Ads plugin as one scene-wide instance that loads, shows and reloads one
 * rewarded video and one interstitial. Start initializes the SDK, attaches the rewarded callbacks
 * and requests the first ad of each kind. After that, the callback handlers keep the cycle going
 * by requesting a new ad after a close, after a reward or, for interstitials, after a failed load.
 * Other code checks readiness and shows ads through the public methods, and learns of rewarded
 * loads and rewards through the two events.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
public class AdsManager : MonoBehaviour {
 
    /// <summary>
    /// Set by the first instance to wake. Later copies destroy their own game object, so this keeps
    /// pointing at the first one.
    /// </summary>
    public static AdsManager instance;
    private RewardBasedVideoAd rewardBasedVideo;
    public delegate void OnRewardedVideoFinished();
     public delegate void OnRewardedVideoLoaded();
  
    /// <summary>
    /// Raised from HandleRewardBasedVideoLoaded, whose null check skips the call when nothing has
    /// subscribed.
    /// </summary>
    public event OnRewardedVideoLoaded NotifyOnRewardedVideoLoadedObservers;
    /// <summary>
    /// Raised only from the reward callback, so closing a video before the reward is earned does
    /// not fire it.
    /// </summary>
    public event OnRewardedVideoFinished NotifyOnRewardedVideoFinishedObservers;
   InterstitialAd interstitial;
	
    void Awake() {
       if (instance == null) {
           instance = this;
       }
       else {
           Destroy(gameObject);
       }
      
      
   }
	
   void OnDestroy() {
       if (interstitial != null) {
           interstitial.Destroy();
       }
   }
	
   void Start () {
       InitializeAdmob();
   }
	
    private void InitializeAdmob()
    {
        MobileAds.Initialize(GetAdmobAppId());
        // RewardBasedVideoAd.Instance is a shared object, so its handlers are attached once here
        // and every later request reuses it.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		
        RequestRewardBasedVideo();
        RequestInterstitialVideo();
    }
	
    private void RequestRewardBasedVideo()
    {
        string adUnitId = GetRewardedAdUnitId();
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
                     
   private void RequestInterstitialVideo() 
   {
        // A new InterstitialAd is built for every request and gets its own handlers. The field
        // then refers only to the latest one.
        interstitial=new InterstitialAd(GetInterstitialUnitId());
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        AdRequest request = new AdRequest.Builder().Build();           
        interstitial.LoadAd(request);
    }
	
    private static string GetAdmobAppId()
    {
        return "YOUR_ADMOB_APP_ID";
    }
	
    private static string GetRewardedAdUnitId()
    {
        return "YOUR_REWARDED_AD_UNIT_ID";
    }
		
    private  static string GetInterstitialUnitId()
    {
        return "YOUR_INTERSTITIAL_AD_UNIT_ID";
    }
    #region RewardedVideo callback handlers

    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded event received");
        if(NotifyOnRewardedVideoLoadedObservers!=null)
            NotifyOnRewardedVideoLoadedObservers();
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoOpened event received");
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoStarted event received");
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed event received");
        // Reloads after every close so that a video can be ready for the next ShowRewardedVideo
        // call.
        RequestRewardBasedVideo();
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
        // The next ad is requested before observers are told of the reward.
        RequestRewardBasedVideo();
        if(NotifyOnRewardedVideoFinishedObservers!=null)
            NotifyOnRewardedVideoFinishedObservers();
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
 
    #region Interstital callback handlers
 
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }
 
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
        // Retries at once on any load failure, with no delay and no attempt limit.
        RequestInterstitialVideo();
    }
 
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
        // Closing builds and loads a new interstitial through RequestInterstitialVideo, replacing
        // the field.
        RequestInterstitialVideo();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }
     
    #endregion
	
    public bool IsRewardedVideoLoaded()
    {
        // Returns false until Start has run InitializeAdmob, because the field is still null
        // before then.
        if (rewardBasedVideo != null)
            return rewardBasedVideo.IsLoaded();
        return false;
    }

	public void ShowRewardedVideo()
	{
		// Only logs a message when no video is ready. Callers can check IsRewardedVideoLoaded
		// first.
		if( rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
            print("Video yüklenemedi");
		}
	}
 
   public void ShowInterstitialVideo() 
   {
        // Does nothing when the interstitial has not finished loading.
        if(interstitial.IsLoaded()) {
            interstitial.Show();
        }
    }
 
}
