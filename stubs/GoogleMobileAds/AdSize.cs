// Stand-in for the ad SDK's AdSize: the size of a banner, in density-independent pixels.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
