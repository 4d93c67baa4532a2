/*
 * One advert: its type, plus the URIs for its content, its click-through target and its tracking.
 */
using Nokia.Music.Private.Types.Advertising;
using System;

namespace Nokia.Music.Features.Advertising
{
    public interface IAdvert
    {
        AdType Type { get; }
        Uri ContentUri { get; }
        Uri ClickThroughUri { get; }
        Uri TrackingUri { get; }
    }
}
