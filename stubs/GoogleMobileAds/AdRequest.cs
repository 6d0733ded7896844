// Stand-in for the ad SDK's AdRequest: the request that loads an ad; it carries nothing here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
