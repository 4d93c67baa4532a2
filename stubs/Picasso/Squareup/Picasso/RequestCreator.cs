// Stand-in for Picasso's RequestCreator: a load of one image (resource, file or URL) into a view or target.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Squareup.Picasso
{
    public class RequestCreator : Java.Lang.Object
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        private static readonly ConditionalWeakTable<object, object> Pending = new ConditionalWeakTable<object, object>();
        private readonly Picasso _picasso;
        private readonly string _source;
        private readonly List<ITransformation> _transformations = new List<ITransformation>();
        private int _width;
        private int _height;
        private Drawable _placeholder;
        private Drawable _error;

        internal RequestCreator(Picasso picasso, string source)
        {
            _picasso = picasso;
            _source = source;
        }

        public RequestCreator Resize(int targetWidth, int targetHeight)
        {
            _width = targetWidth;
            _height = targetHeight;
            return this;
        }

        public RequestCreator ResizeDimen(int targetWidthResId, int targetHeightResId) { return this; }
        public RequestCreator CenterCrop() { return this; }
        public RequestCreator CenterInside() { return this; }
        public RequestCreator Fit() { return this; }
        public RequestCreator NoFade() { return this; }
        public RequestCreator NoPlaceholder() { _placeholder = null; return this; }
        public RequestCreator SkipMemoryCache() { return this; }
        public RequestCreator Tag(Java.Lang.Object tag) { return this; }
        public RequestCreator Config(Bitmap.Config config) { return this; }
        public RequestCreator Priority(Java.Lang.Object priority) { return this; }
        public RequestCreator Rotate(float degrees) { return this; }

        public RequestCreator Placeholder(int placeholderResId)
        {
            _placeholder = placeholderResId == 0 ? null : new StandIn.Android.ResourceDrawable(placeholderResId);
            return this;
        }

        public RequestCreator Placeholder(Drawable placeholderDrawable)
        {
            _placeholder = placeholderDrawable;
            return this;
        }

        public RequestCreator Error(int errorResId)
        {
            _error = errorResId == 0 ? null : new StandIn.Android.ResourceDrawable(errorResId);
            return this;
        }

        public RequestCreator Error(Drawable errorDrawable)
        {
            _error = errorDrawable;
            return this;
        }

        public RequestCreator Transform(ITransformation transformation)
        {
            _transformations.Add(transformation);
            return this;
        }

        private bool IsRemote
        {
            get { return _source != null && (_source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || _source.StartsWith("https://", StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>Loads the image now, on the calling thread (Picasso forbids this on the main thread).</summary>
        public Bitmap Get()
        {
            if (StandIn.Android.AndroidHost.IsUiThread && StandIn.Android.UiQueue.PendingCount >= 0 && System.Threading.SynchronizationContext.Current != null)
            {
                throw new Java.Lang.IllegalStateException("Method call should not happen from the main thread.");
            }
            return LoadAsync().GetAwaiter().GetResult();
        }

        public void Fetch()
        {
            StartAsync(null);
        }

        public void Into(ImageView target)
        {
            Into(target, null);
        }

        public void Into(ImageView target, ICallback callback)
        {
            if (target == null) throw new Java.Lang.IllegalArgumentException("Target must not be null.");
            if (_placeholder != null) target.SetImageDrawable(_placeholder);
            StartAsync(target, bitmap =>
            {
                target.SetImageBitmap(bitmap);
                callback?.OnSuccess();
            }, () =>
            {
                if (_error != null) target.SetImageDrawable(_error);
                callback?.OnError();
            });
        }

        public void Into(ITarget target)
        {
            if (target == null) throw new Java.Lang.IllegalArgumentException("Target must not be null.");
            target.OnPrepareLoad(_placeholder);
            StartAsync(target, bitmap => target.OnBitmapLoaded(bitmap, IsRemote ? Picasso.LoadedFrom.Network : Picasso.LoadedFrom.Disk), () => target.OnBitmapFailed(_error));
        }

        internal static void Cancel(object target)
        {
            Pending.Remove(target);
        }

        private void StartAsync(object target, Action<Bitmap> success = null, Action failure = null)
        {
            var ticket = new object();
            if (target != null)
            {
                Pending.Remove(target);
                Pending.Add(target, ticket);
            }
            StandIn.Android.BackgroundWork.Enter();
            Task.Run(async () =>
            {
                Bitmap bitmap = null;
                try
                {
                    bitmap = await LoadAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    bitmap = null;
                }
                StandIn.Android.UiQueue.Post(() =>
                {
                    if (target != null && (!Pending.TryGetValue(target, out var current) || current != ticket)) return;
                    if (target != null) Pending.Remove(target);
                    if (bitmap != null) success?.Invoke(bitmap);
                    else failure?.Invoke();
                }, TimeSpan.Zero);
            }).ContinueWith(_ => StandIn.Android.BackgroundWork.Exit());
        }

        private async Task<Bitmap> LoadAsync()
        {
            if (string.IsNullOrEmpty(_source)) throw new Java.Lang.IllegalArgumentException("Path must not be empty.");
            if (IsRemote)
            {
                using (var response = await Http.GetAsync(_source).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode) throw new DownloaderResponseException("HTTP " + (int)response.StatusCode, (int)response.StatusCode);
                }
            }
            var bitmap = Bitmap.CreateBitmap(_width > 0 ? _width : 300, _height > 0 ? _height : 300, Bitmap.Config.Argb8888);
            bitmap.Source = _source;
            foreach (var transformation in _transformations)
            {
                var transformed = transformation.Transform(bitmap);
                if (transformed != null)
                {
                    transformed.Source = _source + " (" + transformation.Key() + ")";
                    bitmap = transformed;
                }
            }
            return bitmap;
        }
    }
}
