/*
 * Internal contract for reading a loaded custom native template ad: its template id, asset names,
 * and text and image bytes by key, plus reporting clicks and impressions.
 */
namespace GoogleMobileAds.Common {
  using System.Collections.Generic;

  internal interface ICustomNativeTemplateClient {
    string GetTemplateId();

    byte[] GetImageByteArray(string key);

    List<string> GetAvailableAssetNames();

    string GetText(string key);

    void PerformClick(string assetName);

    void RecordImpression();
  }
}
