/*
 * Reads a template ad's assets by key and reports clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
