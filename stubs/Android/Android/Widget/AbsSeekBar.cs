// Stand-in for android.widget.AbsSeekBar.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Graphics.Drawables.Drawable Thumb { get; set; } = new Android.Graphics.Drawables.ColorDrawable(); // a seek bar always has a thumb

        public int ThumbOffset { get; set; }
    }
}
