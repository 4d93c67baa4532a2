using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// Layout with two children: the main content and a panel that slides up over it. The panel
    /// shows PanelHeight pixels while collapsed and covers the layout while expanded; a tap on the
    /// panel's drag view (the whole panel when none is named) toggles between the two.
    /// </summary>
    internal class SlidingUpPanelLayout : FrameLayout
    {
        public enum SlideState
        {
            Expanded,
            Collapsed,
            Anchored,
            Hidden,
            Dragging
        }

        private const int DefaultPanelHeightDp = 68;

        private int _dragViewId;
        private View _dragView;
        private float _slideOffset;
        private SlideState _state = SlideState.Collapsed;

        public SlidingUpPanelLayout(Context context)
            : this(context, null)
        {
        }

        public SlidingUpPanelLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public SlidingUpPanelLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            PanelHeight = (int)(DefaultPanelHeightDp * context.Resources.DisplayMetrics.Density);
            if (attrs != null)
            {
                var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SlidingUpPanelLayout);
                try
                {
                    PanelHeight = a.GetDimensionPixelSize(Resource.Styleable.SlidingUpPanelLayout_panelHeight, PanelHeight);
                    _dragViewId = a.GetResourceId(Resource.Styleable.SlidingUpPanelLayout_dragView, 0);
                }
                finally
                {
                    a.Recycle();
                }
            }
        }

        protected SlidingUpPanelLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<SlidingPanelEventArgs> SlideChanged;

        public event EventHandler<SlidingPanelEventArgs> StateChanged;

        public int PanelHeight { get; set; }

        public SlideState State
        {
            get { return _state; }
        }

        /// <summary>
        /// 0 while collapsed, 1 while expanded.
        /// </summary>
        public float SlideOffset
        {
            get { return _slideOffset; }
        }

        public bool IsExpanded
        {
            get { return _state == SlideState.Expanded; }
        }

        public void ExpandPanel()
        {
            SlideTo(1f, SlideState.Expanded);
        }

        public void CollapsePanel()
        {
            SlideTo(0f, SlideState.Collapsed);
        }

        public void HidePanel()
        {
            SlideTo(0f, SlideState.Hidden);
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            AttachDragView();
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            AttachDragView();
        }

        private void AttachDragView()
        {
            if (ChildCount < 2 || _dragView != null)
            {
                return;
            }

            var panel = GetChildAt(1);
            _dragView = (_dragViewId != 0 ? panel.FindViewById(_dragViewId) : null) ?? panel;
            _dragView.Click += OnDragViewClick;
        }

        private void OnDragViewClick(object sender, EventArgs e)
        {
            if (_state == SlideState.Expanded)
            {
                CollapsePanel();
            }
            else
            {
                ExpandPanel();
            }
        }

        private void SlideTo(float offset, SlideState state)
        {
            if (_state == state)
            {
                return;
            }

            _state = SlideState.Dragging;
            _slideOffset = offset;
            var slide = SlideChanged;
            if (slide != null)
            {
                slide(this, new SlidingPanelEventArgs(offset, _state));
            }

            _state = state;
            var changed = StateChanged;
            if (changed != null)
            {
                changed(this, new SlidingPanelEventArgs(offset, state));
            }
        }
    }
}
