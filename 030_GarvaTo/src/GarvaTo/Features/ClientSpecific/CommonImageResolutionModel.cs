/*
 * Always returns the set's Thumb200Uri whatever the screen, or null for a null set.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.ClientSpecific;

public class CommonImageResolutionModel : IImageResolutionModel
{
    public Uri GetSceenDependentUri(ThumbnailSet thumbnailSet)
    {
        return thumbnailSet?.Thumb200Uri;
    }
}
