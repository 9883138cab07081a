/*
 * Internal contract for a platform ad loader client. A caller subscribes to its failure and custom
 * native template events, then calls LoadAd with a request.
 */
namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;
  using System;

  internal interface IAdLoaderClient {
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    event EventHandler<CustomNativeEventArgs> onCustomNativeTemplateAdLoaded;

    void LoadAd(AdRequest request);
  }
}
