// Stand-in for android.graphics.Bitmap: size and config only (no pixels are drawn here).
using System;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly Config _config;

        private Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            _config = config ?? Config.Argb8888;
        }

        /// <summary>Where the bitmap came from (a resource, a URL) — what `show` tells of an image.</summary>
        public string Source { get; set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public bool IsRecycled { get; private set; }

        public int ByteCount
        {
            get { return Width * Height * 4; }
        }

        public Config GetConfig()
        {
            return _config;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0) throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            return new Bitmap(width, height, config);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height) throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width()");
            return new Bitmap(width, height, source._config) { Source = source.Source };
        }

        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            return new Bitmap(width, height, config);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return new Bitmap(dstWidth, dstHeight, src._config) { Source = src.Source };
        }

        public Bitmap Copy(Config config, bool isMutable)
        {
            return new Bitmap(Width, Height, config) { Source = Source };
        }

        public void Recycle()
        {
            IsRecycled = true;
        }

        public int GetPixel(int x, int y)
        {
            return 0;
        }

        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
        }

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
        }

        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            var header = System.Text.Encoding.ASCII.GetBytes("STANDIN-BITMAP " + Width + "x" + Height + "\n");
            stream.Write(header, 0, header.Length);
            return true;
        }

        public sealed class Config : Java.Lang.Object
        {
            private readonly string _name;

            private Config(string name)
            {
                _name = name;
            }

            public static readonly Config Argb8888 = new Config("ARGB_8888");
            public static readonly Config Rgb565 = new Config("RGB_565");
            public static readonly Config Alpha8 = new Config("ALPHA_8");
            public static readonly Config Argb4444 = new Config("ARGB_4444");

            public override string ToString()
            {
                return _name;
            }
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat()
            {
            }

            public static readonly CompressFormat Png = new CompressFormat();
            public static readonly CompressFormat Jpeg = new CompressFormat();
            public static readonly CompressFormat Webp = new CompressFormat();
        }
    }
}
