/*
 * Wraps an Ad from the music API behind IAdvert, reading type, content link, click-through link
 * and impression trackers straight from the wrapped object on each access. FromAd is the way in:
 * it rejects a null ad and turns every other ad into a DisplayAdvert, whatever its type.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.Features.Advertising
{
    internal abstract class Advert : IAdvert
    {
        /// <summary>
        /// Set once in the constructor, so each property reflects the Ad object as it is when read.
        /// </summary>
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

        public IList<Uri> ImpressionTrackers
        {
            get { return _ad.ImpressionTrackers; }
        }

        protected Advert(Ad ad)
        {
            this._ad = ad;
        }

        public static IAdvert FromAd(Ad ad)
        {
            if (ad == null)
            {
                throw new ArgumentNullException("ad");
            }
            return new DisplayAdvert(ad);
        }
    }

    internal class DisplayAdvert : Advert
    {
        internal DisplayAdvert(Ad ad)
            : base(ad)
        {
        }
    }
}
