/*
 * Provides two Picasso ITransformation implementations applied to loaded bitmaps.
 * BackgroundTransformation optionally blurs the bitmap with a RenderScript intrinsic and then
 * optionally applies a colour-matrix saturation, recycling each intermediate bitmap it replaces.
 * FileSizeTransformation looks up the image's file in Picasso's on-disk cache, computes file bytes
 * per pixel, and overlays a coloured tint plus size, bytes-per-pixel and width text on a copy of
 * the bitmap. Both return the source untouched when they have nothing to do, and otherwise recycle
 * a non-null source before returning a new bitmap.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V8.Renderscript;
using Java.Lang;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using Squareup.Picasso;

namespace GarvaTo.Droid.UIControls.ImageViewControl
{
    /// <summary>
    /// Key() returns only the type name, so the key does not vary with BlurRadius or Saturation.
    /// </summary>
    class BackgroundTransformation : Object, ITransformation
    {
        #region Fields
        private readonly Context _context;
        #endregion

        public BackgroundTransformation(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Zero or less skips the blur step.
        /// </summary>
        public float BlurRadius { get; set; }

        /// <summary>
        /// Zero or less skips the saturation step; the value goes to ColorMatrix.SetSaturation,
        /// where 1 leaves colours unchanged.
        /// </summary>
        public int Saturation { get; set; }

        public string Key()
        {
            return GetType().ToString();
        }

        public Bitmap Transform(Bitmap source)
        {
            // if source image is null return
            if (source == null)
                return Bitmap.CreateBitmap(1, 1, Bitmap.Config.Rgb565);

            // Stays null unless the blur succeeds; the later steps use it to tell whether the
            // source was replaced.
            Bitmap blurBitmap = null;

            if (BlurRadius > 0.0f)
            {
                try
                {
                    using (RenderScript rs = RenderScript.Create(_context))
                    {
                        // The output matches the source's size and config so the output allocation
                        // can be copied into it.
                        Bitmap output = Bitmap.CreateBitmap(source.Width, source.Height, source.GetConfig());
                        // The allocations and the script are disposed by the using blocks; only
                        // the output bitmap outlives them.
                        using (Allocation input = Allocation.CreateFromBitmap(rs, source, Allocation.MipmapControl.MipmapFull, 1))
                        using (Allocation outputAllocation = Allocation.CreateTyped(rs, input.Type))
                        using (ScriptIntrinsicBlur script = ScriptIntrinsicBlur.Create(rs, Element.U8_4(rs)))
                        {
                            script.SetInput(input);
                            //blurRadius is a value between 0.0 and 25.0
                            script.SetRadius(BlurRadius);
                            // run the blur into the output Allocation
                            script.ForEach(outputAllocation);

                            outputAllocation.CopyTo(output);

                            blurBitmap = output;
                        }

                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(this, ex.ToString());
                    // Blur can fail in low memory situations
                    source.Recycle();
                    // return an empty bitmap to avoid picasso calling the transform again
                    return Bitmap.CreateBitmap(1, 1, Bitmap.Config.Rgb565);
                }
            }

            if (Saturation > 0)
            {
                Bitmap saturatedbitmap;
                // if no bitmap exists from the blur, use source bitmap since it has not been recycled 
                saturatedbitmap = ApplySaturation(blurBitmap ?? source, Saturation);
                // This recycle matters when the blur produced blurBitmap; when it did not,
                // ApplySaturation has already recycled the source.
                source.Recycle();
                return saturatedbitmap;
            }

            // After a blur alone the source is no longer needed; with neither step applied, the
            // source itself is returned and must stay alive.
            if (blurBitmap != null)
            {
                source.Recycle();
            }
            return blurBitmap ?? source;

        }

        /// <summary>
        /// Draws the bitmap through a saturation colour filter onto a new bitmap of the same size
        /// and config, then recycles the input; with saturation zero or less, the input is returned
        /// as is.
        /// </summary>
        private Bitmap ApplySaturation(Bitmap bitmap, int saturation)
        {
            if (saturation > 0)
            {
                using (ColorMatrix colorMatrix = new ColorMatrix())
                {
                    colorMatrix.SetSaturation(saturation);
                    ColorMatrixColorFilter colorMatrixColorFilter = new ColorMatrixColorFilter(colorMatrix);
                    using (Paint paint = new Paint())
                    {
                        paint.SetColorFilter(colorMatrixColorFilter);

                        Bitmap output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, bitmap.GetConfig());

                        using (var canvas = new Canvas(output))
                        {
                            canvas.DrawBitmap(bitmap, 0, 0, paint);
                            // The input is recycled only after it has been drawn onto the output.
                            bitmap.Recycle();
                            return output;
                        }
                    }
                }
            }

            return bitmap;
        }
    }

    /// <summary>
    /// Tints and labels an image with its cached file size and bytes per pixel; images 100 px wide
    /// or narrower, and images with no cache file, are returned untouched.
    /// </summary>
    class FileSizeTransformation : Object, ITransformation
    {
        #region Fields
        private readonly Context _context;
        private readonly string _imageUrl;
        #endregion

        public FileSizeTransformation(Context context, string imageUrl)
        {
            _context = context;
            _imageUrl = imageUrl;
        }

        public string Key()
        {
            return GetType().ToString();
        }

        public Bitmap Transform(Bitmap source)
        {
            if (source != null && source.Width > 100)
            {
                try
                {
                    double bytesPerPixel = 0;
                    long cachedSizeInBytes = 0;

                    using (new OkHttp.OkHttpClient())
                    {
                        // The cache file name is the lower-case hex MD5 of the URL plus ".1". If
                        // no such file exists, bytesPerPixel stays 0 and the image is returned
                        // unchanged.
                        var keyHash = ToHex(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(_imageUrl)));
                        var cachedFileInfo = new System.IO.FileInfo(_context.CacheDir + "/picasso-cache/" + keyHash + ".1");
                        if (cachedFileInfo.Exists)
                        {
                            cachedSizeInBytes = cachedFileInfo.Length;
                            // This is bytes of file per pixel. For example, a
                            // 40960-byte file for a 320x320 image gives 40960 / 102400 = 0.4.
                            bytesPerPixel = (double)cachedFileInfo.Length / (source.Width * source.Height);
                        }
                    }


                    // less than 1% compression doesn't matter
                    if (bytesPerPixel < 0.01)
                    {
                        // Also covers the no-cache-file case, where bytesPerPixel is still 0.
                        return source;
                    }

                    // A mutable copy is drawn on, so the source can be recycled afterwards.
                    Bitmap outBitmap = source.Copy(source.GetConfig(), true);
                    Canvas canvas = new Canvas(outBitmap);

                    // colour based on bytes per pixel
                    if (bytesPerPixel > 2)
                    {
                        // Tint strength rises with bytes per pixel: above 2, above 1 and above 0.6
                        // get red tints of increasing opacity, above 0.4 a yellow tint, and 0.4 or
                        // below no tint.
                        canvas.DrawColor(new Android.Graphics.Color(255, 0, 0, 221));
                    }
                    else if (bytesPerPixel > 1)
                    {
                        canvas.DrawColor(new Android.Graphics.Color(255, 0, 0, 170));
                    }
                    else if (bytesPerPixel > 0.6)
                    {
                        canvas.DrawColor(new Android.Graphics.Color(255, 0, 0, 119));
                    }
                    else if (bytesPerPixel > 0.4)
                    {
                        canvas.DrawColor(new Android.Graphics.Color(255, 255, 0, 119));
                    }

                    // cachedSizeInBytes is divided here: 40960 / 1024 prints
                    // "40KB".
                    string kbString = (cachedSizeInBytes / 1024L).ToString("#KB");

                    if (_imageUrl.EndsWith(".png", System.StringComparison.InvariantCultureIgnoreCase))
                        kbString = kbString + " PNG";

                    // The three labels stack downward: each y offset adds the heights of the
                    // labels above it plus 4 px gaps.
                    var kbBounds = WriteText(source, canvas, kbString, 0);
                    Rect bytesPerPixelBounds = WriteText(source, canvas, bytesPerPixel.ToString("0.##bpp"), kbBounds.Height() + 4);
                    WriteText(source, canvas, source.Width.ToString("#px"), kbBounds.Height() + bytesPerPixelBounds.Height() + 8);

                    source.Recycle();
                    return outBitmap;
                }
                catch (System.Exception ex)
                {
                    // On any failure the source is returned unchanged.
                    Logger.Warning(this, "Exception when extracting image info: {0}", ex.Message);
                }
            }
            return source;
        }

        /// <summary>
        /// Draws text right-aligned 10 px from the right edge and returns its measured bounds so
        /// the caller can stack the next line below it.
        /// </summary>
        private Rect WriteText(Bitmap source, Canvas canvas, string text, int yoffset)
        {
            // Text size is 24 at 640 px width and scales linearly, so a 320 px wide image gets 12;
            // the black shadow keeps the white text readable on light areas.
            Paint paint = new Paint(PaintFlags.AntiAlias);
            paint.Color = Color.White;

            //scale text dependant source image width
            paint.TextSize = 24 * (source.Width / (float)640);
            paint.SetShadowLayer(2, 0, 0, Color.Black);

            Rect textBounds = new Rect();
            paint.GetTextBounds(text, 0, text.Length, textBounds);

            var xTextStart = source.Width - textBounds.Width() - 10;
            // For a 320 px high image with 12 px tall text and yoffset 0, the baseline is (320 +
            // 12) * 0.35 = 116.2, truncated to 116.
            var yTextStart = (int)((source.Height + textBounds.Height()) * 0.35 + yoffset);

            canvas.DrawText(text, xTextStart, yTextStart, paint);

            return textBounds;
        }

        /// <summary>
        /// Writes each byte as two lower-case hex digits, high nibble first; for example, byte 0x3F
        /// becomes "3f".
        /// </summary>
        public static string ToHex(byte[] bytes)
        {
            const string hexDigits = "0123456789abcdef";
            char[] chars = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                chars[i * 2] = hexDigits[bytes[i] >> 4];
                chars[i * 2 + 1] = hexDigits[bytes[i] & 15];
            }
            return new string(chars);
        }
    }
}
