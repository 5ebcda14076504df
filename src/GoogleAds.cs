using UnityEngine;

using GoogleMobileAds.Api;

public class GoogleAds : MonoBehaviour {
    public BannerView bannerView;

    void Start() {
        #if UNITY_ANDROID
            string appId = "YOUR_ANDROID_ADMOB_APP_ID";
        #elif UNITY_IPHONE
            string appId = "YOUR_IOS_ADMOB_APP_ID";
        #else
            string appId = "unexpected_platform";
        #endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
    }

    public void RequestBanner() {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
}
