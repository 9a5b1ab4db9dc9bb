// Stand-in for the mobile ad service (not its code): an interstitial loads at once and showing it
// prints which ad unit's interstitial showed. No network, no real ads.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { if (loaded) UnityEngine.Debug.Log("Interstitial shown: " + adUnitId); }
        public void Destroy() { loaded = false; }
    }
}
