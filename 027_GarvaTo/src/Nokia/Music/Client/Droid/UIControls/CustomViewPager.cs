using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Nokia.Music.Client.Droid.UIControls;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// ViewPager that can take horizontal drags from its children and can have swiping turned off
    /// through XML attributes.
    /// </summary>
    public class CustomViewPager : ViewPager
    {
        private readonly bool _isNested;
        private readonly bool _isSwipeEnabled;
        private float _x;
        private float _y;

        public CustomViewPager(Context context): base(context)
        {

        }

        public CustomViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Attributes absent from XML leave both flags false, so swiping is off by default
            // unless IsSwipeEnabled is set.
            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomViewPager);
            var n = styledAttributes.IndexCount;
            for (var i = 0; i < n; i++)
            {
                var attr = styledAttributes.GetIndex(i);
                if (attr == Resource.Styleable.CustomViewPager_IsNested)
                {
                    _isNested = styledAttributes.GetBoolean(attr, false);
                }
                else if (attr == Resource.Styleable.CustomViewPager_IsSwipeEnabled)
                {
                    _isSwipeEnabled = styledAttributes.GetBoolean(attr, true);
                }
            }
            styledAttributes.Recycle();
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                _x = ev.GetX();
                _y = ev.GetY();
                // Down is always passed to the base so it can track the gesture even when swiping
                // is off.
                return base.OnInterceptTouchEvent(ev);
            }

            if (ev.Action == MotionEventActions.Move)
            {
                var currentX = ev.GetX();
                var currentY = ev.GetY();

                var dx = System.Math.Abs(_x - currentX);
               
                // A move wider than it is tall and beyond 30 pixels is taken from the child, even
                // when swiping is off, unless the pager is nested.
                if (dx > System.Math.Abs(_y - currentY) && dx > 30.0 && !_isNested)
                {
                    return true;
                }
            }
            return _isSwipeEnabled && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            return _isSwipeEnabled && base.OnTouchEvent(ev);
        }
    }
}
