using System;
using Android.App;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Types;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Picks the thumbnail that suits the screen: the smallest one at least as wide as half the
    /// screen, or the largest there is.
    /// </summary>
    public class AndroidImageResolutionModel : IImageResolutionModel
    {
        public Uri GetSceenDependentUri(ThumbnailSet thumbnailSet)
        {
            if (thumbnailSet == null)
            {
                return null;
            }

            var wanted = Application.Context.Resources.DisplayMetrics.WidthPixels / 2;
            var sizes = new[]
            {
                Tuple.Create(50, thumbnailSet.Thumb50Uri),
                Tuple.Create(100, thumbnailSet.Thumb100Uri),
                Tuple.Create(200, thumbnailSet.Thumb200Uri),
                Tuple.Create(320, thumbnailSet.Thumb320Uri),
                Tuple.Create(640, thumbnailSet.Thumb640Uri)
            };

            Uri largest = null;
            foreach (var size in sizes)
            {
                if (size.Item2 == null)
                {
                    continue;
                }

                if (size.Item1 >= wanted)
                {
                    return size.Item2;
                }

                largest = size.Item2;
            }

            return largest;
        }
    }
}
