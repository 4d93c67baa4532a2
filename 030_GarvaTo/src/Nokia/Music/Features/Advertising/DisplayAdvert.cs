using Nokia.Music.Private.Types.Advertising;

namespace Nokia.Music.Features.Advertising
{
    /// <summary>
    /// An advert shown to the user (banner or interstitial); everything it offers comes from the
    /// service's ad.
    /// </summary>
    sealed class DisplayAdvert : Advert
    {
        public DisplayAdvert(Ad ad)
            : base(ad)
        {
        }
    }
}
