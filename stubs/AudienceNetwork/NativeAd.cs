// Stand-in for the Audience Network ad service's NativeAd. No ad network can be reached here, so
// LoadAd reports failure through NativeAdDidFailWithError and the menu's own retry and fallback run.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public class NativeAd : IDisposable
    {
        readonly string placementId;

        public Action NativeAdDidLoad;
        public Action<string> NativeAdDidFailWithError;
        public string CoverImageURL = "", CallToAction = "", Title = "";

        public NativeAd(string placementId) { this.placementId = placementId; }

        public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons)
        {
            Debug.Log("native ad: registered " + gameObject.transform.parent.name + "/" + gameObject.name);
        }

        public void LoadAd()
        {
            if (NativeAdDidFailWithError != null) NativeAdDidFailWithError("no ad network reachable for placement " + placementId);
        }

        public IEnumerator LoadCoverImage(string url) { yield break; }

        public void Dispose() { }
    }
}
