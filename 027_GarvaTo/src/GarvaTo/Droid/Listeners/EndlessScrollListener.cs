/*
 * Scroll listener for a RecyclerView with a linear layout that raises MoreItemsRequested when the
 * user nears the end of the list. After firing, it waits in a loading state until the item count
 * grows past the total it last recorded.
 */
namespace GarvaTo.Droid.Listeners
{
    using System;
    using Android.Support.V7.Widget;
    using Features.Extensions;

    public class EndlessScrollListener : RecyclerView.OnScrollListener
    {
        private readonly LinearLayoutManager _linearLayoutManager;

        private bool _loading = true;

        private int _visibleThreshold = 5;
        private int _previousTotal = 0;
        private int _firstVisibleItem; 
        private int _visibleItemCount;
        private int _totalItemCount;
       
        public event EventHandler MoreItemsRequested;
        
        public EndlessScrollListener(LinearLayoutManager linearLayoutManager, int threshold)
        {
            this._linearLayoutManager = linearLayoutManager;
            this._visibleThreshold = threshold;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            _visibleItemCount = recyclerView.ChildCount;
            _totalItemCount = _linearLayoutManager.ItemCount;
            _firstVisibleItem = _linearLayoutManager.FindFirstVisibleItemPosition();
            
            // Loading starts as true with a recorded total of 0, so the first scroll over a
            // non-empty list clears it.
            if (_loading)
            {
                if (_totalItemCount > _previousTotal)
                {
                    _loading = false;
                    _previousTotal = _totalItemCount;
                }
            }

            // Fires when few enough items lie past the visible ones: with threshold 5, total 20, 8
            // visible and first visible 7, 12 <= 12, so more items are requested.
            if (!_loading && (_totalItemCount - _visibleItemCount) <= (_firstVisibleItem + _visibleThreshold))
            {
                MoreItemsRequested.SafeInvoke(this, new EventArgs());
                _loading = true;
            }
        }
    }
}
