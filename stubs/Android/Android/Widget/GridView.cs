// Stand-in for android.widget.GridView.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int NumColumns { get; set; } = 2;

        public void SetNumColumns(int numColumns) { NumColumns = numColumns; }

        public int ColumnWidth { get; set; }

        public void SetColumnWidth(int columnWidth) { ColumnWidth = columnWidth; }

        public int HorizontalSpacing { get; set; }

        public int VerticalSpacing { get; set; }

        public void SetHorizontalSpacing(int spacing) { HorizontalSpacing = spacing; }

        public void SetVerticalSpacing(int spacing) { VerticalSpacing = spacing; }
    }
}
