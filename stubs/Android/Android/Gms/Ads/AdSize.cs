// Stand-in for Google Play services' AdSize.
namespace Android.Gms.Ads
{
    public sealed class AdSize : Java.Lang.Object
    {
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);
        public static readonly AdSize LargeBanner = new AdSize(320, 100);
    }
}
