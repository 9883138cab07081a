namespace GoogleMobileAds.iOS {
  /// <summary>
  /// Simple data structure for enabling multiple NativeAdTypes and removing duplicates.
  /// </summary>
  public struct NativeAdTypes {
    /// <summary>
    /// Several flags can be set at once to request more than one native ad type.
    /// </summary>
    public bool customTemplateAd;
    public bool appInstallAd;
    public bool contentAd;
  }
}
