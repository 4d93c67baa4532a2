#region Using Directives

using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Nokia.Music.Client.Droid.ClientSpecific;
using Fragment = Android.Support.V4.App.Fragment;

#endregion

namespace Nokia.Music.Client.Droid.Listeners
{
    #region Class: ScrollListener

    /// <summary>
    ///     Scroll listener to detect user scrolling gestures and enable show/hide of the quick
    ///     return view
    /// </summary>
    internal class ScrollListener : RecyclerView.OnScrollListener
    {
        #region Constants and Fields

        /// <summary>
        ///     Fragment this listener is attached to
        /// </summary>
        private readonly Fragment _fragment;

        /// <summary>
        ///     Interface to notify when to hide/show quickreturn view
        /// </summary>
        private readonly IQuickReturn _iQuickReturn;

        /// <summary>
        ///     Autodetection sensitivity for showing/hiding of the quick
        ///     return view
        /// </summary>
        private readonly int _autoHideSensitivity;

        /// <summary>
        ///     Last known user scroll position
        /// </summary>
        private int _lastScroll;

        /// <summary>
        ///     Total scrolled during the sensitivity detection period
        /// </summary>
        private int _totalScroll;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="fragment"> Fragment this listener is attached to </param>
        /// <param name="iQuickReturn"> Interface to access methods in the fragment </param>
        public ScrollListener(Fragment fragment, IQuickReturn iQuickReturn)
        {
            _fragment = fragment;
            _iQuickReturn = iQuickReturn;

            // The fragment must be attached to an activity here. The threshold is a dimension
            // resource converted to pixels.
            _autoHideSensitivity = (int) fragment.Activity.Resources.GetDimension(Resource.Dimension.auto_hide_sensistivity);
        }

        /// <summary>
        ///     Callback for onScrolled scroll listener.
        ///     Triggers controller callbacks for show/hide quickReturn view
        /// </summary>
        /// <param name="verticalScroll">
        ///     Gets the amount of vertical translation occurring in this scroll event.
        /// </param>
        public override void OnScrolled(RecyclerView recyclerView, int horizontalScroll, int verticalScroll)
        {
            // only perform scroll tracking for the visible active fragment
            if (_fragment.UserVisibleHint)
            {
                // reset cycle if user changes scrolling direction
                if (verticalScroll > 0 && _lastScroll < 0 || verticalScroll < 0 && _lastScroll > 0)
                {
                    _totalScroll = 0;
                }

                // keep track of scroll deltas between events
                _lastScroll = verticalScroll;
                // accumulate scroll deltas
                _totalScroll += verticalScroll;

                // Positive deltas mean scrolling down. With a sensitivity of 20, deltas of 8, 8
                // and 8 reach 24 and trigger Hide. Every later event past the threshold calls Hide
                // or Show again, so both must tolerate repeated calls.
                if (_totalScroll > _autoHideSensitivity)
                {
                    _iQuickReturn.Hide();
                }
                else if (_totalScroll < -_autoHideSensitivity)
                {
                    _iQuickReturn.Show();
                }
            }
        }

        /// <summary>
        /// Clears both counters so the next gesture starts from zero, and always brings the view
        /// back.
        /// </summary>
        public void Reset()
        {
            _totalScroll = _lastScroll = 0;

            _iQuickReturn.Show();
        }

        #endregion
    }

    #endregion
}
