// Stand-in for android.widget.ListView.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ListView : AbsListView
    {
        private readonly List<View> _headers = new List<View>();
        private readonly List<View> _footers = new List<View>();

        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IReadOnlyList<View> HeaderViews { get { return _headers; } }

        public IReadOnlyList<View> FooterViews { get { return _footers; } }

        public int HeaderViewsCount { get { return _headers.Count; } }

        public int FooterViewsCount { get { return _footers.Count; } }

        internal override IEnumerable<View> Headers { get { return _headers; } }

        internal override IEnumerable<View> Footers { get { return _footers; } }

        public void AddHeaderView(View v) { _headers.Add(v); }

        public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) { _headers.Add(v); }

        public void AddFooterView(View v) { _footers.Add(v); }

        public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable) { _footers.Add(v); }

        public bool RemoveFooterView(View v) { return _footers.Remove(v); }

        public bool RemoveHeaderView(View v) { return _headers.Remove(v); }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }

        public int DividerHeight { get; set; }

        public bool ItemsCanFocus { get; set; }

        public void SetSelectionFromTop(int position, int y) { SetSelection(position); }
    }
}
