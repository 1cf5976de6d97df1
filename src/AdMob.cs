/*
 * Loads one bottom-of-screen banner ad when the component starts, by building a default ad request
 * and passing it to a new banner view.
 */
using UnityEngine;

public class AdMob : MonoBehaviour
{
    void Start()
    {
        RequestBanner();
    }

    void Update()
    {

    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        GoogleMobileAds.Api.BannerView bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);


        GoogleMobileAds.Api.AdRequest request = new
            GoogleMobileAds.Api.AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }
}
