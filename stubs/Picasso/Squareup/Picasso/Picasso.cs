// Stand-in for the Picasso image library (com.squareup.picasso.Picasso) as its Xamarin binding exposes it.
using System;
using Android.Content;
using Android.Widget;

namespace Squareup.Picasso
{
    public class Picasso : Java.Lang.Object
    {
        private static Picasso _singleton;

        internal Picasso(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public bool IndicatorsEnabled { get; set; }

        public bool LoggingEnabled { get; set; }

        public static Picasso With(Context context)
        {
            return _singleton ?? (_singleton = new Picasso(context));
        }

        public static void SetSingletonInstance(Picasso picasso)
        {
            _singleton = picasso;
        }

        public RequestCreator Load(string path)
        {
            return new RequestCreator(this, path);
        }

        public RequestCreator Load(int resourceId)
        {
            if (resourceId == 0) throw new Java.Lang.IllegalArgumentException("Resource ID must not be zero.");
            return new RequestCreator(this, "@drawable/" + (StandIn.Android.AndroidHost.Resources?.NameOf(resourceId) ?? resourceId.ToString()));
        }

        public RequestCreator Load(Android.Net.Uri uri)
        {
            return new RequestCreator(this, uri?.ToString());
        }

        public RequestCreator Load(Java.IO.File file)
        {
            return new RequestCreator(this, file == null ? null : "file://" + file.AbsolutePath);
        }

        public void CancelRequest(ImageView view)
        {
            RequestCreator.Cancel(view);
        }

        public void CancelRequest(ITarget target)
        {
            RequestCreator.Cancel(target);
        }

        /// <summary>Drops a cached image so the next load reads it again (this stand-in keeps no cache).</summary>
        public void Invalidate(Android.Net.Uri uri)
        {
        }

        public void Shutdown()
        {
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder Downloader(IDownloader downloader)
            {
                return this;
            }

            public Builder MemoryCache(ICache memoryCache)
            {
                return this;
            }

            public Builder IndicatorsEnabled(bool enabled)
            {
                return this;
            }

            public Builder LoggingEnabled(bool enabled)
            {
                return this;
            }

            public Picasso Build()
            {
                return new Picasso(_context);
            }
        }

        public sealed class LoadedFrom : Java.Lang.Object
        {
            private readonly string _name;

            private LoadedFrom(string name)
            {
                _name = name;
            }

            public static readonly LoadedFrom Memory = new LoadedFrom("MEMORY");
            public static readonly LoadedFrom Disk = new LoadedFrom("DISK");
            public static readonly LoadedFrom Network = new LoadedFrom("NETWORK");

            public override string ToString()
            {
                return _name;
            }
        }
    }
}
