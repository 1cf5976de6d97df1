// Stand-in for the Google Mobile Ads SDK: no ad is fetched or shown, each load and show is printed
// as one line instead.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) => Console.WriteLine("banner ad loaded at the " + position.ToString().ToLower());
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("interstitial ad loaded");
        }

        public bool IsLoaded() => loaded;

        public void Show() => Console.WriteLine("interstitial ad shown");
    }
}
