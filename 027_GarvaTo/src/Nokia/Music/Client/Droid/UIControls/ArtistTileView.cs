/*
 * Draws an artist image in a tile and, for most tile sections, shows only one quarter of the image
 * enlarged to twice the view's size. Each draw calls ScaleImage, which leaves Center untouched and
 * otherwise switches to matrix scaling and rebuilds ImageMatrix through StretchMatrix. Inside a
 * GridView, OnMeasure keeps the tile square.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.ViewModels.Taste;

namespace Nokia.Music.Client.Droid.UIControls
{
    class ArtistTileView : CacheImageView
    {
        private enum Scaling
        {
            None = 0,
            ScalingRequired = 1
        }

        private TileSection _section;

        public ArtistTileView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TileSection Section
        {
            get { return _section; }
            set { _section = value; }
        }

        void ScaleImage()
        {
            Scaling scaleType = ApplyScaling(Section);
        }

        /// <summary>
        /// Center keeps the existing scale type; any other section forces ScaleType.Matrix, so that
        /// ImageMatrix takes effect.
        /// </summary>
        private Scaling ApplyScaling(TileSection section)
        {
            if (section == TileSection.Center)
                return Scaling.None;

            base.SetScaleType(ScaleType.Matrix);
            ImageMatrix = StretchMatrix(section, ImageMatrix);
            return Scaling.ScalingRequired;
        }

        /// <summary>
        /// Returns mat unchanged when there is no drawable or its intrinsic height is zero.
        /// </summary>
        private Matrix StretchMatrix(TileSection section, Matrix mat)
        {
            int drawableHeight = 0;
            int drawableWidth = 0;

            if (Drawable == null)
                return mat;

            drawableHeight = Drawable.IntrinsicHeight;
            drawableWidth = Drawable.IntrinsicWidth;

            if (drawableHeight != 0)
            {
                // A 50x50 drawable in a 100x100 view gets scale 4 and spans 200x200, so the view
                // shows one quarter of it.
                float verticalScale = 2f * Height / drawableHeight; //upscaling 
                float horizontalScale = 2f * Width / drawableWidth; // upscaling

                mat.SetScale(horizontalScale, verticalScale, 0, 0);

                // In a 100-pixel square view, (-100, 0) shows the top-right quarter, (0, -100) the
                // bottom-left and (-100, -100) the bottom-right, while untranslated sections show
                // the top-left.
                switch (section)
                {
                    case TileSection.ArtistCenterRightTop:
                        mat.PostTranslate(-Height, 0);
                        break;
                    case TileSection.ArtistBottomLeft:
                        mat.PostTranslate(0, -Width);
                        break;
                    case TileSection.ArtistTopRight:
                        break;
                    case TileSection.ArtistCenter:
                        break;
                    case TileSection.ArtistCenterBottom:
                        mat.PostTranslate(-Height, -Width);
                        break;
                    case TileSection.ArtistBottomRight:
                        break;
                }
            }

            return mat;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            GridView grid = this.ParentOfType<GridView>();

            if (grid != null)
            {
                // A 300-pixel-wide grid with 3 columns gives 100x100 tiles, ignoring the measure
                // specs.
                int cellWidth = grid.Width / grid.NumColumns;
                SetMeasuredDimension(cellWidth, cellWidth);
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            // The matrix is rebuilt before every draw, so it follows the current size, drawable
            // and Section.
            ScaleImage();
            base.OnDraw(canvas);
        }
    }
}
