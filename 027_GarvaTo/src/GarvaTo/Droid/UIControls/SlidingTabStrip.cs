using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace GarvaTo.Droid.UIControls
{
    /// <summary>
    /// Row of tab views under a SlidingPageIndicator, with an indicator line under the selected
    /// tab that follows the pager while it scrolls.
    /// </summary>
    public sealed class SlidingTabStrip : LinearLayout
    {
        private readonly Paint _indicatorPaint;
        private readonly float _indicatorThickness;
        private int _selectedPosition;
        private float _selectionOffset;

        public SlidingTabStrip(int indicatorColor, float indicatorThickness, Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            SetWillNotDraw(false);
            Orientation = Orientation.Horizontal;
            _indicatorThickness = indicatorThickness;
            _indicatorPaint = new Paint();
            if (indicatorColor != 0)
            {
                _indicatorPaint.Color = context.Resources.GetColor(indicatorColor);
            }
        }

        public int SelectedPosition
        {
            get { return _selectedPosition; }
        }

        public void OnViewPagerPageChanged(int position, float positionOffset)
        {
            _selectedPosition = position;
            _selectionOffset = positionOffset;
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (ChildCount == 0 || _indicatorThickness <= 0)
            {
                return;
            }

            var selected = GetChildAt(_selectedPosition);
            if (selected == null)
            {
                return;
            }

            float left = selected.Left;
            float right = selected.Right;
            if (_selectionOffset > 0f && _selectedPosition < ChildCount - 1)
            {
                // Between two tabs the line stretches from one towards the other.
                var next = GetChildAt(_selectedPosition + 1);
                left = (_selectionOffset * next.Left) + ((1f - _selectionOffset) * left);
                right = (_selectionOffset * next.Right) + ((1f - _selectionOffset) * right);
            }

            canvas.DrawRect(left, Height - _indicatorThickness, right, Height, _indicatorPaint);
        }
    }
}
