/*
 * Manages ads from several SDKs (Google Mobile Ads, AppLovin, Unity Ads, AdColony) through one
 * persistent instance that the static methods act on. Start initializes every SDK and starts a
 * coroutine that waits until AdmobApiReady is true, then builds the AdMob interstitial with
 * ApiAdmobId or interstitialID. InsterstitialGoster runs a one-frame-delayed coroutine that tries
 * the networks in an order set by US and Type. Rewarded ads try Unity Ads, then AppLovin, then
 * AdColony, and each network's reward path ends in Controller.AfterRewarded. AdMob, AppLovin and
 * AdColony ads are requested again from their close, hidden or reward callbacks.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Read only by InsterstitialCoroutine, where true puts the AdMob interstitial first; not
    /// assigned in this class.
    /// </summary>
    public static bool US;
    public static int GameCount;
    /// <summary>
    /// When US is false, 6 tries Unity Ads before AppLovin and 7 tries AppLovin first; any other
    /// value shows no interstitial.
    /// </summary>
    public static int Type;
    public static string ApiAdmobId = string.Empty;
    /// <summary>
    /// AdmobReklamAl polls this every frame and creates its interstitial only once it is true.
    /// </summary>
    public static bool AdmobApiReady;
    /// <summary>
    /// When true, AdmobReklamAl loads ApiAdmobId instead of interstitialID.
    /// </summary>
    public static bool DifferentAdmobId;
    public static bool ShowNativeAd;

    /// <summary>
    /// Set by the first Awake; each static entry point returns early while it is null.
    /// </summary>
    private static AdsController instance;

    /// <summary>
    /// In AdmobReklamAl, true adds testDeviceID to the request.
    /// </summary>
    private bool testMod = true;
    private string testDeviceID = string.Empty;

    private string bannerID = string.Empty;

    private string interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string nativeAdsIDYellow = string.Empty;
    private string nativeAdsIDBlue = string.Empty;

    private bool admobShowed;

    private BannerView bannerReklam;
    private InterstitialAd interstitialReklam;
    private NativeExpressAdView nativeExpressAdViewYellow;
    private NativeExpressAdView nativeExpressAdViewBlue;

    private AdColony.InterstitialAd adcolonyInterstitial;
    private AdColony.InterstitialAd adcolonyReward;

    private string adcolonyRewardID = "YOUR_ADCOLONY_ZONE_ID";
    private string adcolonyInterstitialID = "YOUR_ADCOLONY_ZONE_ID";
    private string adcolonyAppId = "YOUR_ADCOLONY_APP_ID";
    /// <summary>
    /// Static because RewardedAdReady reads it; true only between Ads_OnRequestInterstitial and the
    /// next adcolonyRewardRequest, so a consumed ad is never offered.
    /// </summary>
    private static bool adcolonyReady;

    /// <summary>
    /// One flag shared by the yellow and blue views, so a load of either template sets it.
    /// </summary>
    private bool nativeAdReady;

    /// <summary>
    /// Kept so a new InsterstitialGoster call can stop a show coroutine that has not run yet.
    /// </summary>
    private IEnumerator interstitialEnumerator;

    /// <summary>
    /// The first instance persists across scene loads; any later copy destroys its whole
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(this.gameObject);
            return;
        }
    }
    void Start()
    {
        // A duplicate whose GameObject is being destroyed must not initialize the SDKs a second
        // time.
        if (this != instance)
        {
            return;
        }

        SingletonComponent<ApiCall>.Instance.GetAdApi();
        StartCoroutine(AdmobReklamAl());
        print("zaaaaaaaaaaaaaaaa");
        ShowNativeAd = false;

        // Loads an interstitialID ad at once; AdmobReklamAl later replaces it once AdmobApiReady
        // is set.
        InterstitialReklamAl();
        // AppLovin event strings go to the GameObject named Controllers, which must carry
        // onAppLovinEventReceived.
        AppLovin.SetUnityAdListener("Controllers");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        configureAdcolony();
        adcolonyRewardRequest();
    }

    private void configureAdcolony()
    {
        AdColony.AppOptions options = new AdColony.AppOptions();
        options.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;
        string[] zoneIds = new string[] { adcolonyRewardID, adcolonyInterstitialID }; //The client now requests the ads while configuring the SDK     
        AdColony.Ads.Configure(adcolonyAppId, options, zoneIds);
    }

    void adcolonyInterstitialRequest()
    {

    }

    /// <summary>
    /// arg2 is the success flag; the next AdColony ad is requested whether or not a reward was
    /// granted.
    /// </summary>
    private void Ads_OnRewardGranted(string arg1, bool arg2, string arg3, int arg4)
    {
        if (arg2)
        {
            afterRewarded();
        }
        adcolonyRewardRequest();
    }

    /// <summary>
    /// Clears adcolonyReady before the request so the shown ad cannot be offered again; removing
    /// each handler before adding it keeps exactly one subscription on these static events, however
    /// often this runs.
    /// </summary>
    private void adcolonyRewardRequest()
    {
        adcolonyReady = false;
        AdColony.AdOptions adOptions = new AdColony.AdOptions();
        adOptions.ShowPrePopup = false;
        adOptions.ShowPostPopup = false;
        AdColony.Ads.RequestInterstitialAd(adcolonyRewardID, adOptions);
        AdColony.Ads.OnRewardGranted -= Ads_OnRewardGranted;
        AdColony.Ads.OnRequestInterstitial -= Ads_OnRequestInterstitial;
        AdColony.Ads.OnRewardGranted += Ads_OnRewardGranted;
        AdColony.Ads.OnRequestInterstitial += Ads_OnRequestInterstitial;
    }

    private void Ads_OnRequestInterstitial(AdColony.InterstitialAd obj)
    {
        adcolonyReward = obj;
        adcolonyReady = true;
    }


    /// <summary>
    /// Events are matched by substring; both rewarded paths and the interstitial hidden path reload
    /// AppLovin's matching ad type.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            afterRewarded();
            AppLovin.LoadRewardedInterstitial();
        }

        else if (ev.Contains("LOADEDREWARDED"))
        {

        }

        else if (ev.Contains("LOADREWARDEDFAILED"))
        {

        }

        else if (ev.Contains("HIDDENREWARDED"))
        {
            AppLovin.LoadRewardedInterstitial();
        }

        else if (ev.Contains("HIDDENINTER"))
        {
            AppLovin.PreloadInterstitial();
        }
    }

    /// <summary>
    /// Grants the reward only for a finished ad.
    /// </summary>
    private void HandleShowResult(ShowResult obj)
    {
        if (obj == ShowResult.Finished)
        {
            afterRewarded();
        }
    }

    /// <summary>
    /// Shared endpoint for all three rewarded networks.
    /// </summary>
    void afterRewarded()
    {
        SingletonComponent<Controller>.Instance.AfterRewarded();
    }

    void BannerReklamAl()
    {
    }

    /// <summary>
    /// Destroys the previous interstitial before replacing it; OnAdClosed leads back here through
    /// InterstitialDelegate, so each closed ad is followed by a fresh load.
    /// </summary>
    void InterstitialReklamAl()
    {
        if (interstitialReklam != null)
        {
            interstitialReklam.Destroy();
        }

        interstitialReklam = new InterstitialAd(interstitialID);

        interstitialReklam.OnAdClosed -= InterstitialDelegate;
        interstitialReklam.OnAdClosed += InterstitialDelegate;

        interstitialReklam.OnAdOpening -= InterstitialOnAdOpening;
        interstitialReklam.OnAdOpening += InterstitialOnAdOpening;

        interstitialReklam.OnAdLeavingApplication += InterstitialOnAdLeavingApp;

        AdRequest request;
        if (testMod)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder().Build();
        }
        interstitialReklam.LoadAd(request);
    }

    void NaviteAdsReklamAl(NativeAdTemplate template)
    {
    }

    /// <summary>
    /// Yellow view handlers: a loaded or opened ad is hidden unless ShowNativeAd is set;
    /// nativeAdReady is true only after a load and is cleared by open, close or failure.
    /// </summary>
    void HandleOnAdOpenedYellow(object sender, EventArgs e)
    {
        nativeAdReady = false;
        if (!ShowNativeAd)
        {
            nativeExpressAdViewYellow.Hide();
        }
    }

    void HandleOnAdLeavingApplicationYellow(object sender, EventArgs e)
    {
        nativeExpressAdViewYellow.Hide();
    }

    void HandleOnAdClosedYellow(object sender, EventArgs e)
    {
        nativeAdReady = false;
        NaviteAdsReklamAl(NativeAdTemplate.Yellow);
    }

    void HandleOnAdFailedToLoadYellow(object sender, AdFailedToLoadEventArgs e)
    {
        nativeAdReady = false;
        NaviteAdsReklamAl(NativeAdTemplate.Yellow);
    }
    void HandleOnAdLoadedYellow(object sender, EventArgs e)
    {
        nativeAdReady = true;
        if (!ShowNativeAd)
        {
            nativeExpressAdViewYellow.Hide();
        }
    }

    /// <summary>
    /// The blue handlers do the same for nativeExpressAdViewBlue.
    /// </summary>
    void HandleOnAdOpenedBlue(object sender, EventArgs e)
    {
        nativeAdReady = false;
        if (!ShowNativeAd)
        {
            nativeExpressAdViewBlue.Hide();
        }
    }

    void HandleOnAdLeavingApplicationBlue(object sender, EventArgs e)
    {
        nativeExpressAdViewBlue.Hide();
    }

    void HandleOnAdClosedBlue(object sender, EventArgs e)
    {
        nativeAdReady = false;
        NaviteAdsReklamAl(NativeAdTemplate.Blue);
    }

    void HandleOnAdFailedToLoadBlue(object sender, AdFailedToLoadEventArgs e)
    {
        nativeAdReady = false;
        NaviteAdsReklamAl(NativeAdTemplate.Blue);
    }
    void HandleOnAdLoadedBlue(object sender, EventArgs e)
    {
        nativeAdReady = true;
        if (!ShowNativeAd)
        {
            nativeExpressAdViewBlue.Hide();
        }
    }

    /// <summary>
    /// Reloads through InterstitialReklamAl, which uses interstitialID, so after a close ApiAdmobId
    /// is not used even when DifferentAdmobId is true.
    /// </summary>
    public void InterstitialDelegate(object sender, EventArgs args)
    {
        InterstitialReklamAl();
    }

    public void InterstitialOnAdOpening(object sender, EventArgs args)
    {

    }

    public void InterstitialOnAdLeavingApp(object sender, EventArgs args)
    {

    }

    /// <summary>
    /// The second null check covers the case where BannerReklamAl leaves bannerReklam unset.
    /// </summary>
    public static void BannerGoster()
    {
        if (instance == null)
        {
            return;
        }
        if (instance.bannerReklam == null)
        {
            instance.BannerReklamAl();
        }
        if (instance.bannerReklam == null)
        {
            return;
        }

        instance.bannerReklam.Show();
    }

    public static void BannerGizle()
    {
        if (instance == null)
        {
            return;
        }
        if (instance.bannerReklam == null)
        {
            return;
        }
        instance.bannerReklam.Hide();
    }

    /// <summary>
    /// Stops any pending show coroutine, so of several calls in one frame only the last decides
    /// which ad appears.
    /// </summary>
    public static void InsterstitialGoster()
    {
        if (instance == null)
        {
            return;
        }
        if (instance.interstitialReklam == null)
        {
            instance.InterstitialReklamAl();
        }
        if (instance.interstitialEnumerator != null)
        {
            instance.StopCoroutine(instance.interstitialEnumerator);
        }
        instance.interstitialEnumerator = instance.InsterstitialCoroutine();
        instance.StartCoroutine(instance.interstitialEnumerator);
    }

    public static void NativeAdGoster(NativeAdTemplate template)
    {

    }

    public static void NativeAdGizle()
    {

    }

    public static void ShowChartboostVideo()
    {

    }

    /// <summary>
    /// Replaces the interstitial that Start created through InterstitialReklamAl.
    /// </summary>
    IEnumerator AdmobReklamAl()
    {
        while (!AdmobApiReady)
        {
            yield return null;
        }
        if (DifferentAdmobId)
        {
            interstitialReklam = new InterstitialAd(ApiAdmobId);

            interstitialReklam.OnAdClosed -= InterstitialDelegate;
            interstitialReklam.OnAdClosed += InterstitialDelegate;

            interstitialReklam.OnAdOpening -= InterstitialOnAdOpening;
            interstitialReklam.OnAdOpening += InterstitialOnAdOpening;

            interstitialReklam.OnAdLeavingApplication += InterstitialOnAdLeavingApp;

            AdRequest request;
            if (testMod)
            {
                request = new AdRequest.Builder().AddTestDevice(testDeviceID).Build();
            }
            else
            {
                request = new AdRequest.Builder().Build();
            }
            interstitialReklam.LoadAd(request);
        }
        else
        {
            interstitialReklam = new InterstitialAd(interstitialID);

            interstitialReklam.OnAdClosed -= InterstitialDelegate;
            interstitialReklam.OnAdClosed += InterstitialDelegate;

            interstitialReklam.OnAdOpening -= InterstitialOnAdOpening;
            interstitialReklam.OnAdOpening += InterstitialOnAdOpening;

            interstitialReklam.OnAdLeavingApplication += InterstitialOnAdLeavingApp;

            AdRequest request;
            if (testMod)
            {
                request = new AdRequest.Builder().AddTestDevice(testDeviceID).Build();
            }
            else
            {
                request = new AdRequest.Builder().Build();
            }
            interstitialReklam.LoadAd(request);
        }
        yield return null;
    }

    /// <summary>
    /// Waits one frame before choosing. AdMob and AppLovin are skipped when Controller.ADS is true,
    /// but Unity Ads "video" is not. Example: US false, Type 7, ADS true skips AppLovin and shows
    /// "video" if it is ready.
    /// </summary>
    IEnumerator InsterstitialCoroutine()
    {
        yield return null;
        if (US)
        {
            if (!SingletonComponent<Controller>.Instance.ADS && interstitialReklam.IsLoaded())
            {
                interstitialReklam.Show();
            }
            else if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
            else if (!SingletonComponent<Controller>.Instance.ADS && AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
        }
        else if (Type == 6)
        {
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
            else if (!SingletonComponent<Controller>.Instance.ADS && AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
        }
        else if (Type == 7)
        {
            if (!SingletonComponent<Controller>.Instance.ADS && AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
        }
    }

    /// <summary>
    /// Polls every frame until a native ad has loaded, then shows the matching view unless
    /// Controller.ADS is true.
    /// </summary>
    IEnumerator NativeAdCoroutine(NativeAdTemplate template)
    {
        while (!nativeAdReady)
        {
            yield return null;
        }
        if (template == NativeAdTemplate.Yellow && !SingletonComponent<Controller>.Instance.ADS)
        {
            nativeExpressAdViewYellow.Show();
        }
        else if (template == NativeAdTemplate.Blue && !SingletonComponent<Controller>.Instance.ADS)
        {
            nativeExpressAdViewBlue.Show();
        }
    }

    /// <summary>
    /// Checks the networks in the same order as showRewarded, so true means Rewarded will show an
    /// ad at that moment.
    /// </summary>
    public static bool RewardedAdReady()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        if (AppLovin.IsIncentInterstitialReady())
        {
            return true;
        }
        if (adcolonyReady)
        {
            return true;
        }
        return false;
    }

    public static void Rewarded()
    {
        if (instance == null)
        {
            return;
        }
        instance.showRewarded();
    }

    /// <summary>
    /// Unity Ads takes priority over AppLovin, then AdColony. The Unity Ads reward comes through
    /// HandleShowResult, the AppLovin reward through the REWARDAPPROVEDINFO event and the AdColony
    /// reward through Ads_OnRewardGranted.
    /// </summary>
    void showRewarded()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Only Unity Ads takes a callback on each show; AppLovin and AdColony report rewards
            // through listeners set up earlier.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
        else if (adcolonyReady)
        {
            AdColony.Ads.ShowAd(adcolonyReward);
        }
    }
}
