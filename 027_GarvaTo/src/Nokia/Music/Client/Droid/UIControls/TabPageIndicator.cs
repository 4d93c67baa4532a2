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
    /// Row of titled tabs for a ViewPager: a tap on a tab shows its page, and the tab of the
    /// current page is selected. Page changes are passed on to the listener set here.
    /// </summary>
    public class TabPageIndicator : HorizontalScrollView, ViewPager.IOnPageChangeListener
    {
        private readonly LinearLayout _tabLayout;
        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;
        private int _selectedTabIndex;

        public TabPageIndicator(Context context)
            : this(context, null)
        {
        }

        public TabPageIndicator(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            HorizontalScrollBarEnabled = false;
            FillViewport = true;
            _tabLayout = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            AddView(_tabLayout, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        protected TabPageIndicator(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public void SetViewPager(ViewPager view)
        {
            SetViewPager(view, view != null ? view.CurrentItem : 0);
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            if (_viewPager == view)
            {
                SetCurrentItem(initialPosition);
                return;
            }

            if (_viewPager != null)
            {
                _viewPager.RemoveOnPageChangeListener(this);
            }

            if (view.Adapter == null)
            {
                throw new InvalidOperationException("ViewPager does not have adapter instance.");
            }

            _viewPager = view;
            _viewPager.AddOnPageChangeListener(this);
            NotifyDataSetChanged();
            SetCurrentItem(initialPosition);
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        public void NotifyDataSetChanged()
        {
            _tabLayout.RemoveAllViews();
            var adapter = _viewPager.Adapter;
            for (int i = 0; i < adapter.Count; i++)
            {
                var title = adapter.GetPageTitleFormatted(i);
                var tab = new TextView(Context)
                {
                    Text = title != null ? title.ToString() : string.Empty,
                    Gravity = GravityFlags.Center,
                    Focusable = true
                };
                var index = i;
                tab.Click += (s, e) => _viewPager.CurrentItem = index;
                _tabLayout.AddView(tab, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1f));
            }

            if (_selectedTabIndex >= adapter.Count)
            {
                _selectedTabIndex = adapter.Count - 1;
            }

            RequestLayout();
        }

        public void SetCurrentItem(int item)
        {
            if (_viewPager == null)
            {
                throw new InvalidOperationException("ViewPager has not been bound.");
            }

            _selectedTabIndex = item;
            _viewPager.CurrentItem = item;
            for (int i = 0; i < _tabLayout.ChildCount; i++)
            {
                _tabLayout.GetChildAt(i).Selected = i == item;
            }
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
            SetCurrentItem(position);
            _listener?.OnPageSelected(position);
        }
    }
}
