/*
 * Shows one tile of a grid of artist images. Setting Tile loads that tile's image through the
 * resolved cache engine, with this view as the Picasso target. A cleared tile, or one with no
 * image, fades to transparent. When a bitmap arrives, the view fades out, swaps in the crop chosen
 * by the tile's section, then fades back in. _animating spans the load and fade-out steps, so
 * requests made during them are dropped. Measurement makes each tile a square the width of the
 * enclosing GridView's columns.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.Extensions;
using GarvaTo.Features.Taste;
using Squareup.Picasso;
using Cirrious.CrossCore;
using Java.Lang;

namespace GarvaTo.Droid.UIControls
{
    internal class ArtistTileView : CacheImageView, ITarget
    {
        private RandomArtistImageTile _tile;
        private bool _animating;

        public ArtistTileView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RandomArtistImageTile Tile
        {
            get { return _tile; }
            set
            {
                _tile = value;
                if (_tile != null && (_tile.ArtistImage != null))
                {
                    LoadImage(_tile.ArtistImage.OriginalString);
                }
                else
                {
                    // A null tile or a tile without an image hides the view over 250 ms instead of
                    // loading anything.
                    Animate().Alpha(0).SetDuration(250).Start();
                }
            }
        }

        /// <summary>
        /// Make images square, based on the size of the GridView cells
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var parent = this.ParentOfType<GridView>();
            if (parent != null)
            {
                // Integer division; for example, a 1000-pixel grid with 3 columns gives 333-pixel
                // squares, and the measure specs are ignored.
                var columnWidth = parent.Width / parent.NumColumns;
                SetMeasuredDimension(columnWidth, columnWidth);
                return;
            }
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void LoadImage(string imageUri)
        {
            // While a load or fade is in progress, later requests are dropped; the flag is cleared
            // when the new bitmap starts fading in or when the load fails.
            if (_animating)
            {
                return;
            }

            _animating = true;
            // NoFade leaves all fading to the animations in OnBitmapLoaded and FadeIn.
            Mvx.Resolve<IImageCacheEngineHolder>().CacheEngine.LoadEx(imageUri).NoFade().Into((ITarget)this);      
        }

        public void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom loadedFrom)
        {                   
            // Fading out first hides the old image, so the swap to the new bitmap happens while
            // the view is transparent.
            Animate().Alpha(0).SetDuration(250).WithEndAction(new Runnable(() =>
            {
                FadeIn(bitmap);   
            })).Start();
        }

        private void FadeIn(Bitmap bitmap)
        {
            // The flag is cleared before the new bitmap is shown, so a Tile set during the fade-in
            // starts a new load.
            _animating = false;
            SetImageBitmap(Transform(bitmap));
            Animate().Alpha(1).SetDuration(250).WithEndAction(new Runnable(() =>
            {
                GradFadeOut();
            })).Start();
        }

        public Bitmap Transform(Bitmap bitmap)
        {                                 
            if (bitmap == null || _tile == null)
            {
                // Without a bitmap or a tile there is nothing to crop, so a 1×1 placeholder bitmap
                // is returned.
                return Bitmap.CreateBitmap(1, 1, Bitmap.Config.Rgb565);
            }
            int x, y;
            x = y = 0;
            var w = bitmap.Width / 2;
            var h = bitmap.Height / 2;
            // Any section not listed keeps x = y = 0 and so gets the top-left quadrant; for
            // example, an 800×600 bitmap with QuadBottomRight is cut from (400, 300) at 400×300.
            switch (_tile.Section)
            {
                case TileSection.Landscape:
                    return bitmap;
                case TileSection.QuadTopRight:
                    x = bitmap.Width / 2;
                    break;
                case TileSection.QuadBottomLeft:
                    y = bitmap.Height / 2;
                    break;
                case TileSection.QuadBottomRight:
                    x = bitmap.Width / 2;
                    y = bitmap.Height / 2;
                    break;

            } 
            return Bitmap.CreateBitmap(bitmap, x, y, w, h);      
        }

        private void GradFadeOut()
        {
        }

        public void OnBitmapFailed(Drawable p0)
        {
            _animating = false;
        }

        public void OnPrepareLoad(Drawable p0)
        {
        }
    }
}
