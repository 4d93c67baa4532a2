// Stand-in for android.widget.LinearLayout.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "orientation") == "vertical") Orientation = Orientation.Vertical;
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }

        public float WeightSum { get; set; }

        public void SetGravity(GravityFlags gravity) { }

        protected override ViewGroup.LayoutParams ConvertLayoutParams(ViewGroup.LayoutParams p)
        {
            return p as LayoutParams ?? new LayoutParams(p);
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }
}
