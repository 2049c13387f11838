/*
 * Loads and shows AdMob banner and interstitial ads through the Google Mobile Ads API, and logs
 * each step by appending to a UI text. Start creates the banner view and an interstitial, which
 * begins loading at once, and only then attaches the event handlers, because InitAds needs both
 * objects. The banner loads when ShowBanner is called, and a failed banner load loads again. An
 * interstitial is shown only when it has loaded; otherwise a new one is requested, and a failed
 * interstitial load also requests a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class AdsManager : Singleton<AdsManager>
{
    public string appID = "YOUR_ADMOB_APP_ID";

    public string bannerAdID = "YOUR_BANNER_AD_UNIT_ID";
    public string interstitialAdID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    BannerView bannerView;
    AdRequest bannerRequest;

    InterstitialAd interstitialAd;
    AdRequest interstitialRequest;

    public Text consoleUI;


    public override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // Both requests must run before InitAds, which dereferences bannerView and interstitialAd;
        // both stay null until these calls.
        RequestBanner();
        RequestInterstitial();

        InitAds();
    }

    void InitAds()
    {
        bannerView.OnAdFailedToLoad += BannerView_OnAdFailedToLoad;
        bannerView.OnAdLoaded += BannerView_OnAdLoaded;
        bannerView.OnAdLeavingApplication += BannerView_OnAdLeavingApplication;

        // RequestInterstitial creates a new InterstitialAd on every call, and these handlers are
        // attached only to the one created in Start.
        interstitialAd.OnAdLoaded += InterstitialAd_OnAdLoaded;
        interstitialAd.OnAdFailedToLoad += InterstitialAd_OnAdFailedToLoad;
        interstitialAd.OnAdLeavingApplication += InterstitialAd_OnAdLeavingApplication;

    }

    AdRequest BuildRequest()
    {
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Builds the view once, with the handlers InitAds attaches, and a new request on every call;
    /// the banner is loaded later by ShowBanner.
    /// </summary>
    void RequestBanner()
    {
        if (bannerView == null)
            bannerView = new BannerView(bannerAdID, AdSize.Banner, AdPosition.Bottom);
        bannerRequest = BuildRequest();
    }

    void RequestInterstitial()
    {
        interstitialAd = new InterstitialAd(interstitialAdID);
        interstitialRequest = BuildRequest();

        // The interstitial starts loading as soon as it is created; ShowInterstitial checks
        // IsLoaded later.
        interstitialAd.LoadAd(interstitialRequest);
    }

    public void ShowBanner()
    {
        consoleUI.text = consoleUI.text + ";Disp banr";
        // The load uses the most recent request that RequestBanner built.
        bannerView.LoadAd(bannerRequest);
    }

    public void ShowInterstitial()
    {
        // If the ad has not loaded yet, nothing is shown this time, and a new interstitial is
        // created and starts loading.
        if (interstitialAd.IsLoaded())
        {
            consoleUI.text = consoleUI.text + ";Disp inter";
            interstitialAd.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    #region BannerEventHandlers
    void BannerView_OnAdLoaded(object sender, System.EventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Banner load";
        // After a successful load a new request is built; the loaded view keeps its handlers.
        RequestBanner();
    }

    void BannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Banner failed: "+e.Message;
        // A failed load goes back through ShowBanner, which loads again at once with the same
        // stored request.
        ShowBanner();
    }

    void BannerView_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Banner leaving app";
    }
    #endregion

    #region InterstitialEventHandlers
    void InterstitialAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Inter loaded";
    }

    void InterstitialAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Inter failed:" + e.Message;
        // A failure replaces the interstitial with a new one that starts loading immediately.
        RequestInterstitial();
    }

    void InterstitialAd_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        consoleUI.text = consoleUI.text + ";Inter leave app";
    }

    #endregion
}
