/*
 * Internal contract for a platform client behind a custom native template ad: template ID, asset
 * names, text and image bytes by key, clicks, impressions.
 */
using System;
using System.Collections.Generic;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        String GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<String> GetAvailableAssetNames();

        String GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
