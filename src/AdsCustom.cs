using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Prime31;

public class AdsCustom : MonoBehaviour
{

	public static AdsCustom ads;
    public static string Rewarded_fone = "YOUR_PHONE_REWARDED_AD_UNIT_ID";
    public static string Rewarded_tab = "YOUR_TABLET_REWARDED_AD_UNIT_ID";


    public static string SmartBanner_phone = "YOUR_ADMOB_PHONE_BANNER_ID";
    public static string SmartBanner_tab = "YOUR_ADMOB_TABLET_BANNER_ID";

    private bool isShowingBigBanner, isShowingSmallBanner;

    public static string zoneId = "bestBus3DParkingAndroidRewardVideo";

	void Awake ()
	{
		if (ads == null) {
			DontDestroyOnLoad (gameObject);
			ads = this;
		} else if (ads != this) {
			Destroy (gameObject);
		}

	}
		
    string bannerID = "YOUR_DEFAULT_BANNER_AD_UNIT_ID";
    string interstitialID = "YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID";
    string fyberID="YOUR_PHONE_FYBER_APP_ID";
    string fyberSecurityToken="YOUR_PHONE_FYBER_SECURITY_TOKEN";

    // Use this for initialization
	// Called only when game is launched first time
	void Start ()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false) {
            if(GameConstants.isAndroidPhone)
            {
                bannerID = "YOUR_PHONE_BANNER_AD_UNIT_ID";
                fyberID="YOUR_PHONE_FYBER_APP_ID";
                fyberSecurityToken="YOUR_PHONE_FYBER_SECURITY_TOKEN";
            }
            else{
                bannerID = "YOUR_TABLET_BANNER_AD_UNIT_ID";
                fyberID="YOUR_TABLET_FYBER_APP_ID";
                fyberSecurityToken="YOUR_TABLET_FYBER_SECURITY_TOKEN";
            }
            if(GameConstants.isAndroidPhone)
            {
                interstitialID = "YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID";
            }

            else{
                interstitialID = "YOUR_TABLET_INTERSTITIAL_AD_UNIT_ID";
            }
        }
	}

    void _adViewDidLoadAdEvent(float _height)
    {
        if (Application.loadedLevel == 0)
        {
            HideAllBanners();
            MoPub.showBanner(false);
        }
    }
	
    public void hideIadBanner()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
        }
    }

    public void createbanner()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable  &&  GameConstants.ComboPurchased == false)
        {
            MoPub.createBanner(bannerID, MoPubAdPosition.BOTTOM);

            MoPubManager.onAdLoadedEvent += _adViewDidLoadAdEvent;
            print("normal ad created");
        }

    }

    public void showIadbanner()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false)
        {
        }
    }

    public void ShowBanner1() {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false && !isShowingSmallBanner)
        {


#if UNITY_ANDROID
            MoPub.showBanner(false);
#endif

            isShowingSmallBanner = true;
            isShowingBigBanner = false;
        }
    }

    public void HideAllBanners() {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            
            if (isShowingBigBanner)
            {
                MoPub.showBanner(false);
                print("hide big banner");
            }
            isShowingBigBanner = false;
        }
    }

    public void ShowBanner2() {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false && !isShowingBigBanner)
        {

#if UNITY_ANDROID
            if (GameConstants.isAndroidPhone)
            {
                bannerID = "YOUR_PHONE_BANNER_AD_UNIT_ID";
                
            }
            else
            {
                bannerID = "YOUR_TABLET_BANNER_AD_UNIT_ID";
            }
            MoPub.showBanner(true);
#endif
            isShowingBigBanner = true;
            isShowingSmallBanner = false;
        }
    }

	public void CheckIf2Banners()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false)
        {
        }
	}

    public void OnLevelWasLoaded(int level) {
        if (level == 0) {
            if (MainMenu.menu != null)
            {
                HideAllBanners();
            }
        }
    }

    void Update() {
      


    
    }

    #region Intersitial

	public static GoogleMobileAds.Api.BannerView smartBannerView;
    public void RequestInterstitialAD()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false)
        {
            print("requesting");
            MoPub.requestInterstitialAd(interstitialID, "Some user");
        }
    }

    public void ShowInterstitialAD()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && GameConstants.ComboPurchased == false)
        {
            print("showing interstitial ad");
            MoPub.showInterstitialAd(interstitialID);
        }
       
    }
    
	#endregion
    #region Rewarded Video

	public void Video_Revive ()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            ShowOptions opt = new ShowOptions();
            opt.resultCallback = HandleShowResult;
            if (Advertisement.IsReady(zoneId))
            {
                Advertisement.Show(zoneId, opt);
            }
        }
        else {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
        
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			GiveReward ();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}

	static void GiveReward ()
	{
		Debug.Log ("Rewarded video shown and revive.......");
        Pause.pause.Resume();
		Time.timeScale=1;

		UIManager.ui.onScreenUIPanel.SetActive (true);
		UIManager.ui.revivePanel.SetActive (false);
		GameManager.gameManager.isReviveOn = true;
		GameManager.gameManager.currentDamage = 1;
		UIManager.ui.levelEndPanel.SetActive (false);
		UIManager.ui.onScreenUIPanel.SetActive (true);
		UIManager.ui.UpdateDamage ();
		ads.showIadbanner ();
		GameManager.gameManager.GetComponent<AudioSource> ().enabled = true;
		GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
        GameConstants.constants.adCanBeShowed = false;
        GameConstants.constants.adCanBeRequested = true;
        GameConstants.constants.splitTime = Time.time;
        #region ACHIEVEMENT: Bus lifeline
        if (PlayerPrefs.HasKey("Bus_LifeLine") == false)
        {
            PlayGameServices.unlockAchievement(GameConstants.BUS_LIFELINE, true);
            PlayerPrefs.SetInt("Bus_LifeLine", 1);
			PlayerPrefs.Save();
            print("Bus life line Achievement Unlocked");
        }
        #endregion
		}

	public static void NoThanksOnRevive ()
	{
        if (UIManager.ui.revivePanel != null)
        {
            Time.timeScale = 1;
            UIManager.ui.onScreenUIPanel.SetActive(true);
            UIManager.ui.revivePanel.SetActive(false);
        }
		GameManager.gameManager.isReviveOn = false;
		GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
	}
	
	#endregion

    void OnEnable()
    {
        MoPubManager.onInterstitialFailedEvent += Requesting_interstitial_after_ads_dismissed;
        MoPubManager.onInterstitialShownEvent += Requesting_interstitial_after_ads_dismissed;
    }

    void OnDisable()
    {
        MoPubManager.onInterstitialFailedEvent -= Requesting_interstitial_after_ads_dismissed;
        MoPubManager.onInterstitialShownEvent -= Requesting_interstitial_after_ads_dismissed;
    }

    void Requesting_interstitial_after_ads_dismissed()
    {
        if (GameConstants.constants.adCanBeRequested)
        {
            if (ads != null)
            {
                print("Requested the ads ");
                ads.RequestInterstitialAD();
            }
            GameConstants.constants.adCanBeRequested = false;
        }
    }

}
