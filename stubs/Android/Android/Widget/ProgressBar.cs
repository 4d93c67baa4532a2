// Stand-in for android.widget.ProgressBar.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ProgressBar : Android.Views.View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context) { }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs == null) return;
            Max = attrs.GetAttributeIntValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "max", 100);
            _progress = attrs.GetAttributeIntValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "progress", 0);
            Indeterminate = attrs.GetAttributeBooleanValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "indeterminate", false);
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int Max { get; set; } = 100;

        public virtual int Progress
        {
            get { return _progress; }
            set
            {
                int clamped = Math.Max(0, Math.Min(Max, value));
                if (_progress == clamped) return;
                _progress = clamped;
                OnProgressSet(clamped);
            }
        }

        protected virtual void OnProgressSet(int progress)
        {
        }

        public int SecondaryProgress { get; set; }

        public bool Indeterminate { get; set; }

        public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }

        public Android.Graphics.Drawables.Drawable IndeterminateDrawable { get; set; }

        public void IncrementProgressBy(int diff)
        {
            Progress += diff;
        }
    }
}
