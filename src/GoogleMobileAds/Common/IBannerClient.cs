/*
 * Internal contract for a platform banner client, with events for load, load failure, opening,
 * closing and leaving the app. Its methods create the view from an ad unit id, size and screen
 * position, then load a request, show, hide and destroy it.
 */
namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;
  using System;

  internal interface IBannerClient {
    event EventHandler<EventArgs> OnAdLoaded;
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    event EventHandler<EventArgs> OnAdOpening;
    event EventHandler<EventArgs> OnAdClosed;
    event EventHandler<EventArgs> OnAdLeavingApplication;

    void CreateBannerView(string adUnitId, AdSize adSize,
        AdPosition position);
    void LoadAd(AdRequest request);
    void ShowBannerView();
    void HideBannerView();
    void DestroyBannerView();
  }
}
