using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// A row of dots under a ViewPager, one per page, the current page's filled; a tap on a dot
    /// shows its page. Page changes are passed on to the listener set here.
    /// </summary>
    public class CirclePageIndicator : LinearLayout, ViewPager.IOnPageChangeListener
    {
        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;

        public CirclePageIndicator(Context context)
            : this(context, null)
        {
        }

        public CirclePageIndicator(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Orientation = Orientation.Horizontal;
        }

        protected CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public void SetViewPager(ViewPager view)
        {
            if (view.Adapter == null)
            {
                throw new InvalidOperationException("ViewPager does not have adapter instance.");
            }

            _viewPager = view;
            _viewPager.AddOnPageChangeListener(this);
            RemoveAllViews();
            for (int i = 0; i < view.Adapter.Count; i++)
            {
                var index = i;
                var dot = new TextView(Context) { Text = "o" };
                dot.Click += (s, e) => _viewPager.CurrentItem = index;
                AddView(dot);
            }

            ShowCurrent(view.CurrentItem);
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        public void OnPageScrollStateChanged(int state)
        {
            _listener?.OnPageScrollStateChanged(state);
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            _listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        public void OnPageSelected(int position)
        {
            ShowCurrent(position);
            _listener?.OnPageSelected(position);
        }

        private void ShowCurrent(int position)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var dot = (TextView)GetChildAt(i);
                dot.Text = i == position ? "*" : "o";
                dot.Selected = i == position;
            }
        }
    }
}
