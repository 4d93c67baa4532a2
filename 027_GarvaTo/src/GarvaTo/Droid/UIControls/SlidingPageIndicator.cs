/*
 * Horizontal tab bar that mirrors a ViewPager, with one tab per page of a ViewPageAdapter inside a
 * SlidingTabStrip built with the indicator colour and thickness. Callers set the tab layout with
 * SetTabLayout, then attach the pager with SetViewPager, which registers this control as a page
 * change listener and inflates the tabs. Pager events update the strip, swap the selected tab's
 * icon, and scroll the bar so the selected tab sits one offset in from the left. Each event is
 * then passed on to the single listener set by SetOnPageChangeListener. Tapping a tab
 * smooth-scrolls the pager to that page.
 */
namespace GarvaTo.Droid.UIControls
{
    using Adapters;
    using Android.Content;
    using Android.Content.Res;
    using Android.OS;
    using Android.Support.V4.View;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    // Designed to be used with ViewPager
    internal sealed class SlidingPageIndicator : HorizontalScrollView, ViewPager.IOnPageChangeListener, View.IOnClickListener
    {
        private readonly Context context;
        private readonly SlidingTabStrip tabStrip;
        /// <summary>
        /// Space of 24 dp kept to the left of the selected tab when scrolling, so the previous tab
        /// stays in view.
        /// </summary>
        private readonly int offset;

        private ViewPager viewPager;
        private ViewPager.IOnPageChangeListener listener;
        /// <summary>
        /// Last scroll state reported by the pager; OnPageSelected only moves the bar when this
        /// state is idle.
        /// </summary>
        private int scrollState;
        private int tabLayoutResourceId;
        /// <summary>
        /// Index of the tab currently showing its selected icon; ScrollToTab uses it to restore
        /// that tab's normal icon.
        /// </summary>
        private int selectedIndex;

        public SlidingPageIndicator(Context context)
            : this(context, null)
        {
        }

        public SlidingPageIndicator(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            HorizontalScrollBarEnabled = false;
            FillViewport = true;

            this.context = context;

            // 24 dp converted to pixels: at density 3.0 this is 72.
            this.offset = (int)(24 * Resources.DisplayMetrics.Density);

            // The colour is read as a resource id and the thickness as a dimension. Both default to
            // 0 when absent, and the array is recycled right after.
            TypedArray a = this.context.ObtainStyledAttributes(attrs, Resource.Styleable.SlidingPageIndicator);
            int indicatorColor = a.GetResourceId(Resource.Styleable.SlidingPageIndicator_indicatorColor, 0);
            float indicatorThickness = a.GetDimension(Resource.Styleable.SlidingPageIndicator_indicatorThickness, 0);
            a.Recycle();

            this.tabStrip = new SlidingTabStrip(indicatorColor, indicatorThickness, context, null);

            AddView(this.tabStrip, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// Gives every tab an equal share of the measured width as its minimum width: 1080 pixels
        /// over 4 pages gives 270 each. The pager's adapter is read here, so a pager must be
        /// attached before the first measure pass.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int itemCount = this.viewPager.Adapter.Count;
            int viewWidthRatio = this.MeasuredWidth / itemCount;

            // Centre all views in the stack 
            for (int i = 0; i < itemCount && i < this.tabStrip.ChildCount; ++i)
            {
                this.tabStrip.GetChildAt(i).SetMinimumWidth(viewWidthRatio);
            }
        }

        /// <summary>
        /// Clears old tabs first, so repeated calls do not duplicate them, and a null pager leaves
        /// the bar empty. position only records which tab starts selected; no scroll or icon change
        /// happens until a pager event arrives.
        /// </summary>
        public void SetViewPager(ViewPager viewPager, int position)
        {
            this.tabStrip.RemoveAllViews();
            this.viewPager = viewPager;

            if (this.viewPager != null)
            {
                this.viewPager.AddOnPageChangeListener(this);
                this.AddTabs();
                this.selectedIndex = position;
            }
        }

        public void SetTabLayout(int layoutResourceId)
        {
            this.tabLayoutResourceId = layoutResourceId;
        }

        /// <summary>
        /// Does nothing unless the adapter is a ViewPageAdapter, which supplies each tab's
        /// description and icons. Tabs are inflated from the SetTabLayout layout with the strip as
        /// parent but not attached, so the strip's layout parameters apply. They are added in page
        /// order, so child index equals page index.
        /// </summary>
        private void AddTabs()
        {
            ViewPageAdapter adapter = this.viewPager.Adapter as ViewPageAdapter;

            if (adapter != null)
            {
                for (int i = 0; i < adapter.Count; i++)
                {
                    View tabView = LayoutInflater.From(this.context).Inflate(this.tabLayoutResourceId, this.tabStrip, false);
                    tabView.ContentDescription = adapter.Tabs[i].Description;

                    var iconResourceId = adapter.Tabs[i].Icon.Value;
                    var iconView = tabView.FindViewById<ImageView>(Resource.Id.tab_image_view);
                    iconView.SetImageResource(iconResourceId);

                    // On 3.0+ the standard UI highlight for touch clicking is an overlay and can be obscured by the ViewPager content
                    // On 3.0+ we apply a state indicator background on the tabs separately using the default layered state list.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
                    {
                        TypedValue outValue = new TypedValue();
                        context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);
                        tabView.SetBackgroundResource(outValue.ResourceId);
                    }

                    tabView.SetOnClickListener(this);

                    this.tabStrip.AddView(tabView);
                }
            }
        }

        // Define ViewPager.IOnPageChangeListener
        public void OnPageScrollStateChanged(int state)
        {
            // Stored before forwarding so that OnPageSelected can tell a drag or settle apart from
            // an idle jump.
            this.scrollState = state;

            if (this.listener != null)
            {
                listener.OnPageScrollStateChanged(state);
            }
        }

        /// <summary>
        /// Called repeatedly while the pager moves, with position being the leftmost visible page.
        /// extraOffset follows the swipe fraction: halfway (0.5) across a 200 pixel tab scrolls 100
        /// pixels past its left edge.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            int tabCount = this.tabStrip.ChildCount;
            if ((tabCount == 0) || (position < 0 || position >= tabCount))
            {
                return;
            }

            this.tabStrip.OnViewPagerPageChanged(position, positionOffset);

            View selectedTitle = this.tabStrip.GetChildAt(position);
            int extraOffset = (selectedTitle != null) ? (int)(positionOffset * selectedTitle.Width) : 0;

            ScrollToTab(position, extraOffset);

            if (this.listener != null)
            {
                listener.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            }
        }

        public void OnPageSelected(int position)
        {
            // While the pager drags or settles, OnPageScrolled already moves the bar, so a
            // selection only repositions it from the idle state, for example after a page change
            // made without animation.
            if (this.scrollState == ViewPager.ScrollStateIdle)
            {
                this.tabStrip.OnViewPagerPageChanged(position, 0f);
                this.ScrollToTab(position, 0);
            }

            if (this.listener != null)
            {
                this.listener.OnPageSelected(position);
            }
        }

        /// <summary>
        /// Holds a single listener; a later call replaces the earlier one.
        /// </summary>
        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            this.listener = listener;
        }

        // This adjusts the x-coordinate of the selected Tab so that the previous and next tabs are always visible.
        private void ScrollToTab(int tabIndex, int positionOffset)
        {
            int tabStripChildCount = this.tabStrip.ChildCount;
            if (tabStripChildCount == 0 || (tabIndex < 0 || tabIndex >= tabStripChildCount))
            {
                return;
            }

            // Read before selectedIndex is updated below, to find the tab whose normal icon must
            // be restored.
            View selectedChild = this.tabStrip.GetChildAt(this.selectedIndex);
            View newSelectedChild = this.tabStrip.GetChildAt(tabIndex);

            if (newSelectedChild != null)
            {
                ViewPageAdapter adapter = this.viewPager.Adapter as ViewPageAdapter;

                if (adapter != null)
                {
                    // The new tab shows its SelectIcon and the previous tab, if different, goes
                    // back to its Icon; both are read through Value, so each tab needs both set.
                    var iconResourceId = adapter.Tabs[tabIndex].SelectIcon.Value;
                    var iconView = newSelectedChild.FindViewById<ImageView>(Resource.Id.tab_image_view);
                    iconView.SetImageResource(iconResourceId);

                    if (selectedChild != null && this.selectedIndex != tabIndex)
                    {
                        iconResourceId = adapter.Tabs[this.selectedIndex].Icon.Value;
                        iconView = selectedChild.FindViewById<ImageView>(Resource.Id.tab_image_view);
                        iconView.SetImageResource(iconResourceId);
                    }
                }

                this.selectedIndex = tabIndex;

                // With an offset of 72, tab 2 at left 540 and no swipe scrolls to 468, keeping the
                // previous tab visible; tab 0 with no swipe scrolls to its own left edge with no
                // offset.
                int newScrollX = newSelectedChild.Left + positionOffset;

                // Do not scroll until we reach the second tab, we keep the 'rolling' icon when swiping
                if (tabIndex > 0 || positionOffset > 0)
                {
                    // Move the x-coordinate of the selected tab towards the left so that previous tab is visible.
                    newScrollX -= this.offset;
                }

                ScrollTo(newScrollX, 0);
            }
        }

        // Listen to clicks to move to that tab
        public void OnClick(View v)
        {
            // Child index equals page index because AddTabs adds tabs in page order; a click on a
            // view that is not a tab does nothing.
            for (int i = 0; i < tabStrip.ChildCount; i++)
            {
                if (v == tabStrip.GetChildAt(i))
                {
                    this.viewPager.SetCurrentItem(i, true);
                    return;
                }
            }
        }

    }
}
