/*
 * Loads bitmaps through the Picasso instance from the cache holder, from either a URI or a
 * resource id, and evicts cached file images. Both public loaders build a Picasso request and pass
 * it to a private helper. The helper runs the blocking fetch on the thread pool, resizes the image
 * when asked, and returns a mutable copy. Any failure ends as a null result rather than a faulted
 * task.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using GarvaTo.Features.Utilities.Logging;
using Squareup.Picasso;
using Uri = Android.Net.Uri;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using Java.Lang;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class ImageLoader : Java.Lang.Object, IImageLoader
    {
        private readonly IImageCacheEngineHolder _cacheHolder;

        public ImageLoader(IImageCacheEngineHolder cacheHolder)
        {
            _cacheHolder = cacheHolder;
        }

        public Task<Bitmap> LoadBitmap(System.Uri uri, int? width = null, int? height = null)
        {
            // A null uri, like a resource id of zero or below, gives an already completed task
            // with a null bitmap, and Picasso is never touched.
            if (uri != null)
            {
                var request = _cacheHolder.CacheEngine.LoadEx(uri.ToString());
                return LoadBitmap(request, width, height);
            }
            return Task.FromResult((Bitmap)null);
        }

        public Task<Bitmap> LoadBitmap(int resId, int? width = null, int? height = null)
        {
            if (resId > 0)
            {
                var request = _cacheHolder.CacheEngine.Load(resId);
                return LoadBitmap(request, width, height);
            }
            return Task.FromResult((Bitmap)null);
        }

        private Task<Bitmap> LoadBitmap(RequestCreator request, int? width = null, int? height = null)
        {
            var taskCompletionSource = new TaskCompletionSource<Bitmap>();
            // Picasso's Get blocks and refuses to run on the main thread, so the fetch runs on the
            // thread pool and completes the TaskCompletionSource from there.
            Task.Run(() =>
                {
                    try
                    {
                        // Resizing applies only when both sizes are given; a width or height on
                        // its own is ignored.
                        if (width != null && height != null)
                        {
                            request.Resize(width.Value, height.Value);
                        }

                        Bitmap bitmap = request.Get();
                        if (bitmap != null)
                        {
                            //Clone the image so disposing the original won't break it.
                            Bitmap result = bitmap.Copy(bitmap.GetConfig(), true);
                            taskCompletionSource.TrySetResult(result);
                        }
                        else
                        {
                            taskCompletionSource.TrySetResult(null);
                        }
                        return;
                    }
                    catch (System.Exception e)
                    {
                        // The exception is logged and execution falls through to a null result, so
                        // callers see a completed task in every case.
                        Logger.Warning(this, "Exception when loading image {0}", e);
                    }
                    taskCompletionSource.TrySetResult(null);
                }
            );
            return taskCompletionSource.Task;
        }

        public void InvalidateCache(string filename)
        {
            Uri uri = Uri.Parse("file://" + filename);
            _cacheHolder.CacheEngine.Invalidate(uri);
        }
    }
}
