/*
 * Chooses one Uri from a ThumbnailSet based on the screen.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IImageResolutionModel
    {
        Uri GetSceenDependentUri( ThumbnailSet thumbnailSet );
    }
}
