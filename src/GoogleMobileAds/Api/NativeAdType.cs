namespace GoogleMobileAds.Api {
  /// <summary>
  /// Enum representing native ad types.
  /// </summary>
  public enum NativeAdType {
    /// <summary>
    /// A native ad type with an UI defined by the app.
    /// </summary>
    CustomTemplate = 0,
  };
}
