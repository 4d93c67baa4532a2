using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarvaTo.Droid.UIControls
{
    /// <summary>
    /// Changes Relative Layouts touch dispatch so children don't receive touches
    /// </summary>
    public class UntouchableLayout : RelativeLayout
    {
        public UntouchableLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// Always intercepts, so every touch goes to this layout's own OnTouchEvent and never
        /// reaches the children.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return true;
        }
    }
}
