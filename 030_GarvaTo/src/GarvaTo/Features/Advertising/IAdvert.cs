/*
 * An advert's type, content and click-through URIs, and its impression tracker URIs.
 */
using System;
using System.Collections.Generic;
using Nokia.Music.Private.Types.Advertising;

namespace GarvaTo.Features.Advertising
{
    public interface IAdvert
    {
        AdType Type { get; }
        Uri ContentUri { get; }
        Uri ClickThroughUri { get; }
        IList<Uri> ImpressionTrackers { get; }
    }
}
