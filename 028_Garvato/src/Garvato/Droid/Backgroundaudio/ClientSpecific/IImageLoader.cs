/*
 * Contract for loading bitmaps from a URI or a resource id, optionally resized, and for evicting a
 * cached file image.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Java.Lang;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public interface IImageLoader
    {
        Task<Bitmap> LoadBitmap(System.Uri uri, int? width = null, int? height = null);
        Task<Bitmap> LoadBitmap(int resId, int? width = null, int? height = null);
        void InvalidateCache(string filename);
    }
}
