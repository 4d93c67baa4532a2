// Stand-in for android.graphics.drawable.Drawable.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int IntrinsicWidth { get { return 96; } }

        public virtual int IntrinsicHeight { get { return 96; } }

        public Rect Bounds { get; private set; } = new Rect();

        public int Alpha { get; set; } = 255;

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
        }

        public virtual void SetColorFilter(Color color, PorterDuff.Mode mode) { }

        public virtual void SetColorFilter(ColorFilter filter) { }

        public virtual void ClearColorFilter() { }

        public virtual void SetAlpha(int alpha) { Alpha = alpha; }

        public virtual void Draw(Canvas canvas) { }

        public Drawable Mutate() { return this; }

        public virtual void SetTint(int tintColor) { }

        /// <summary>What `show` tells of an image view's picture.</summary>
        public virtual string Describe()
        {
            return GetType().Name;
        }
    }
}
