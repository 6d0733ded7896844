// Stand-in for the ad SDK's platform client: it shows nothing on a screen, keeps what was asked
// (banner created, shown, hidden, interstitial loaded, shown) and raises the callbacks the SDK would.
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;

        public StandInAdClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public string AdUnitId { get; private set; }
        public bool BannerShown { get; private set; }
        public bool Loaded { get; private set; }
        public int InterstitialsShown { get; private set; }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Loaded = true;
            if (listener != null) listener.FireAdLoaded();
        }

        public void ShowBannerView()
        {
            BannerShown = true;
        }

        public void HideBannerView()
        {
            BannerShown = false;
        }

        public void DestroyBannerView()
        {
            BannerShown = false;
            Loaded = false;
        }

        public bool IsLoaded()
        {
            return Loaded;
        }

        // An interstitial is shown once per load, then closed.
        public void ShowInterstitial()
        {
            if (!Loaded) return;
            Loaded = false;
            InterstitialsShown++;
            if (listener != null)
            {
                listener.FireAdOpened();
                listener.FireAdClosing();
                listener.FireAdClosed();
            }
        }

        public void DestroyInterstitial()
        {
            Loaded = false;
        }

        public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
        {
        }
    }
}
