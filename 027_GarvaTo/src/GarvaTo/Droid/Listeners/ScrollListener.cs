using Android.Support.V7.Widget;
using GarvaTo.Droid.ClientSpecific;
using Fragment = Android.Support.V4.App.Fragment;

namespace GarvaTo.Droid.Listeners
{
    /// <summary>
    /// Hides the container's quick-return bar when the visible list scrolls down far enough and
    /// shows it again when it scrolls back up.
    /// </summary>
    internal class ScrollListener : RecyclerView.OnScrollListener
    {
        private readonly Fragment _fragment;
        private readonly IQuickReturn _quickReturn;
        private readonly int _autoHideSensitivity;
        private int _lastScroll;
        private int _totalScroll;

        public ScrollListener(Fragment fragment, IQuickReturn quickReturn)
        {
            _fragment = fragment;
            _quickReturn = quickReturn;
            _autoHideSensitivity = (int)fragment.Activity.Resources.GetDimension(Resource.Dimension.auto_hide_sensistivity);
        }

        public override void OnScrolled(RecyclerView recyclerView, int horizontalScroll, int verticalScroll)
        {
            // Only the fragment the user sees drives the bar.
            if (!_fragment.UserVisibleHint || _quickReturn == null)
            {
                return;
            }

            if ((verticalScroll > 0 && _lastScroll < 0) || (verticalScroll < 0 && _lastScroll > 0))
            {
                _totalScroll = 0;
            }

            _lastScroll = verticalScroll;
            _totalScroll += verticalScroll;

            if (_totalScroll > _autoHideSensitivity)
            {
                _quickReturn.Hide();
            }
            else if (_totalScroll < -_autoHideSensitivity)
            {
                _quickReturn.Show();
            }
        }

        public void Reset()
        {
            _totalScroll = _lastScroll = 0;
            _quickReturn?.Show();
        }
    }
}
