/*
 * Shows one bottom banner and one interstitial through Google Mobile Ads, both built from the
 * Android ad unit fields. Init creates both and starts loading them, and ShowBanner, HideBanner
 * and ShowIads then act on those objects, so Init must run first. An interstitial is used once:
 * after it closes or fails to load, its handlers are detached, it is destroyed, and a fresh one is
 * created and loaded. While an interstitial is open, the game's time scale is held at zero, and it
 * is set back to one on close.
 */
using UnityEngine;

public class GoogleAdmob : BaseThirdParty
{
    [SerializeField]
    private string AndroidBannerId;

    [SerializeField]
    private string AndroidIadsId;

    [SerializeField]
    private string IOSBannerId;

    [SerializeField]
    private string IOSIadsId;

    /// <summary>
    /// Created once in Init and kept for the component's life; ShowBanner and HideBanner toggle
    /// this same view.
    /// </summary>
    private GoogleMobileAds.Api.BannerView GA_Banner;

    /// <summary>
    /// Replaced by a new instance after every close or load failure, so any reference held
    /// elsewhere goes stale.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd GA_Iad;




    public override void Init()
    {
        HelperSystem.Log.LogNormal("Google Admob Init!---");

        HelperSystem.Log.LogNormal("GA Banner Loading--");
        GA_Banner = new GoogleMobileAds.Api.BannerView(AndroidBannerId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
        GoogleMobileAds.Api.AdRequest requestB = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        GA_Banner.OnAdLoaded += GA_Banner_OnAdLoaded;
        GA_Banner.OnAdFailedToLoad += GA_Banner_OnAdFailedToLoad;
        GA_Banner.OnAdClosed += GA_Banner_OnAdClosed;
        GA_Banner.OnAdOpening += GA_Banner_OnAdOpening;

        GA_Banner.LoadAd(requestB);
        // Hidden right after the load request, so the banner stays off screen until ShowBanner is
        // called.
        GA_Banner.Hide();


        HelperSystem.Log.LogNormal("GA Iads Loading--");
        GA_Iad = new GoogleMobileAds.Api.InterstitialAd(AndroidIadsId);
        GoogleMobileAds.Api.AdRequest requestI = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
        GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
        GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
        GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;

        GA_Iad.LoadAd(requestI);

    }

    private void GA_Iad_OnAdOpening(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Iad Opening");
        // Stops time-scaled updates while the ad covers the game; GA_Iad_OnAdClosed sets the scale
        // back to 1.
        Time.timeScale = 0;
    }

    private void GA_Iad_OnAdClosed(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Iad Closed");
        // The handlers come off the old object before it is destroyed, so it no longer calls into
        // this component; the same four are attached to the replacement below.
        GA_Iad.OnAdLoaded -= GA_Iad_OnAdLoaded;
        GA_Iad.OnAdFailedToLoad -= GA_Iad_OnAdFailedToLoad;
        GA_Iad.OnAdClosed -= GA_Iad_OnAdClosed;
        GA_Iad.OnAdOpening -= GA_Iad_OnAdOpening;

        GA_Iad.Destroy();

        GA_Iad = new GoogleMobileAds.Api.InterstitialAd(AndroidIadsId);
        GA_Iad.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build());


        GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
        GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
        GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
        GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;

        Time.timeScale = 1;
    }

    private void GA_Iad_OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
    {
        HelperSystem.Log.LogError("Google Admob Iad Failed to Load ", e.Message);
        GA_Iad.OnAdLoaded -= GA_Iad_OnAdLoaded;
        GA_Iad.OnAdFailedToLoad -= GA_Iad_OnAdFailedToLoad;
        GA_Iad.OnAdClosed -= GA_Iad_OnAdClosed;
        GA_Iad.OnAdOpening -= GA_Iad_OnAdOpening;

        GA_Iad.Destroy();

        // Retries right away with a new object and request; unlike the close path, the time scale
        // is not touched here.
        GA_Iad = new GoogleMobileAds.Api.InterstitialAd(AndroidIadsId);
        GA_Iad.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build());


        GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
        GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
        GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
        GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;
    }

    private void GA_Iad_OnAdLoaded(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Iad Loaded");
    }

    private void GA_Banner_OnAdOpening(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Banner Ad Opening");
    }

    private void GA_Banner_OnAdClosed(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Banner Ad Closed");
    }

    private void GA_Banner_OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
    {
        HelperSystem.Log.LogError("Google Admob Banner Ad Failed To Load",e.Message);
    }

    private void GA_Banner_OnAdLoaded(object sender, System.EventArgs e)
    {
        HelperSystem.Log.LogNormal("Google Admob Banner Ad Loaded");
    }

    public void ShowIads()
    {
        // Does nothing while no interstitial is loaded, for example just after a close while the
        // replacement is still loading.
        if(GA_Iad.IsLoaded())
        {
            GA_Iad.Show();
            HelperSystem.Log.LogNormal("Google Admob Iad Shoowwwwww");
        }
    }

    public void ShowBanner()
    {
        GA_Banner.Show();
    }

    public void HideBanner()
    {
        GA_Banner.Hide();
    }





}
