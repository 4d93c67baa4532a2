/*
 * Wraps an Ad behind IAdvert, with each property reading straight through to the wrapped Ad.
 * FromAd is the way in and rejects a null Ad.
 */
using System;
using Nokia.Music.Private.Types.Advertising;

namespace Nokia.Music.Features.Advertising
{
    abstract class Advert : IAdvert
    {
        private readonly Ad _ad;

        public AdType Type
        {
            get { return _ad.Type; }
        }

        public Uri ContentUri
        {
            get { return _ad.ContentUri; }
        }

        public Uri ClickThroughUri
        {
            get { return _ad.ClickThroughUri; }
        }

        public Uri TrackingUri
        {
            get { return _ad.TrackingUri; }
        }

        protected Advert(Ad ad)
        {
            _ad = ad;
        }

        public static IAdvert FromAd(Ad ad)
        {
            if (ad == null)
            {
                throw new ArgumentNullException("ad");
            }

            // Every Ad becomes a DisplayAdvert, whatever its Type.
            return new DisplayAdvert(ad);
        }
    }
}
