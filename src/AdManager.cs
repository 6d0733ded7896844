using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// The "Ad" object that the game's scripts send adAction to: 0 shows the full-screen ad, 1 shows
/// the banner, 2 hides it and 3 shows the video ad, which is watched when it closes. The next
/// full-screen ad or video is loaded as soon as one closes.
/// </summary>
public class AdManager : MonoBehaviour, IAdListener
{
    public string bannerUnitId;
    public string interstitialUnitId;
    public string videoUnitId;
    internal IGoogleMobileAdsBannerClient banner;
    internal IGoogleMobileAdsInterstitialClient interstitial;
    internal IGoogleMobileAdsInterstitialClient video;
    internal bool videoWatched;
    bool videoOpen;

    void Awake()
    {
        banner = new StandInAdClient(this);
        banner.CreateBannerView(bannerUnitId, new AdSize(320, 50), AdPosition.Bottom);
        banner.LoadAd(new AdRequest());
        interstitial = new StandInAdClient(this);
        interstitial.CreateInterstitialAd(interstitialUnitId);
        interstitial.LoadAd(new AdRequest());
        video = new StandInAdClient(this);
        video.CreateInterstitialAd(videoUnitId);
        video.LoadAd(new AdRequest());
    }

    public void adAction(int action)
    {
        switch (action)
        {
            case 0:
                if (interstitial.IsLoaded())
                    interstitial.ShowInterstitial();
                break;
            case 1:
                banner.ShowBannerView();
                break;
            case 2:
                banner.HideBannerView();
                break;
            case 3:
                if (video.IsLoaded())
                {
                    videoOpen = true;
                    video.ShowInterstitial();
                }
                break;
        }
    }

    void IAdListener.FireAdClosed()
    {
        if (videoOpen)
        {
            videoOpen = false;
            videoWatched = true;
            video.LoadAd(new AdRequest());
        }
        else
            interstitial.LoadAd(new AdRequest());
    }

    void IAdListener.FireAdLoaded() { }
    void IAdListener.FireAdFailedToLoad(string message) { }
    void IAdListener.FireAdOpened() { }
    void IAdListener.FireAdClosing() { }
    void IAdListener.FireAdLeftApplication() { }
}
