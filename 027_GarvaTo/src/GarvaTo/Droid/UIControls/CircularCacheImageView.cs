/*
 * Shows a cached image clipped to a circle. Loading is held back until the view has a frame,
 * because the request is resized to the view's Width and Height. A successful SetFrame marks the
 * frame as set and replays any pending ImageUrl. LoadImage then requests the image through the
 * resolved cache engine with the circular transformation applied.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using Squareup.Picasso;
using Android.Util;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio;
using Java.Lang;

namespace GarvaTo.Droid.UIControls
{
    public class CircularCacheImageView : CacheImageView
    {
        private bool _frameIsSet; 

        public CircularCacheImageView(Context context) : base(context)
        {
        }
       
        public CircularCacheImageView(Context context, IAttributeSet attrs) : base (context, attrs)
        {
        }

        public CircularCacheImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected CircularCacheImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override bool SetFrame(int l, int t, int r, int b)
        {
            var result = base.SetFrame(l, t, r, b);

            // Only a successful frame change triggers a reload, so the image is fetched again at
            // each new size.
            if (result)
            {
                // We need to set the image after we know the view has been measured for widgets
                _frameIsSet = true;

                if (ImageUrl != null)
                {
                    LoadImage(ImageUrl);
                }
            }

            return result;
        }

        protected override void LoadImage(string imageUri)
        {
            // We need to set the image after we know the view has been measured
            if (!_frameIsSet)
            {
                return;
            }

            // Width and Height are only meaningful after SetFrame, which is why the guard above
            // must come first.
            Mvx.Resolve<IImageCacheEngineHolder>().CacheEngine.LoadEx(imageUri).Resize(Width, Height).Transform(new CircularClipTransformation()).Into(this, this);
        }

        class CircularClipTransformation : Java.Lang.Object, ITransformation
        {
            /// <summary>
            /// Picasso uses this key to tell transformed results apart, so every instance of this
            /// transformation shares one key.
            /// </summary>
            public string Key()
            {
                return GetType().ToString();
            }

            public Bitmap Transform(Bitmap bm)
            {
                if (bm == null)
                {
                    return bm;
                }

                var shader = new BitmapShader(bm, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
                
                var paint = new Paint
                {
                    AntiAlias = true
                };
                paint.SetShader(shader);

                var result = Bitmap.CreateBitmap(bm.Width, bm.Height, Bitmap.Config.Argb8888);
                var canvas = new Canvas(result);
                // The circle is centered on the bitmap with a radius of half its width; for
                // example, a 200×200 input gives a circle at (100, 100) of radius 100, and the
                // corners stay transparent in the ARGB output.
                canvas.DrawCircle(bm.Width / 2, bm.Height / 2, bm.Width / 2, paint);
                // The source is recycled because a new bitmap is returned, so callers must not use
                // bm after this call.
                bm.Recycle();

                return result;
            }
        }
    }
}
