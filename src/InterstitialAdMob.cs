/*
 * Requests one interstitial ad in Start and shows it once the shared PlayerPrefs counter
 * "interstitial" equals exactly 4, then resets the counter to 0. The counter is raised by
 * GameManager.CountInterstitial. Nothing is shown if the ad has not loaded yet.
 */
using UnityEngine;

public class InterstitialAdMob : MonoBehaviour
{
    private GoogleMobileAds.Api.InterstitialAd interstitial;

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    private GoogleMobileAds.Api.AdRequest CreateAdRequest()
    {
        return new GoogleMobileAds.Api.AdRequest.Builder().Build();
    }

    private void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }


    public void Start()
    {
        this.RequestInterstitial();
    }

    void Update()
    {
        if(PlayerPrefs.GetInt("interstitial")==4)
        {
            ShowInterstitial();
            // The reset happens even when no ad was shown, so the next show needs four more
            // counts.
            PlayerPrefs.SetInt("interstitial", 0);
        }
    }
}
