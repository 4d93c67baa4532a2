using Android.Support.V7.Widget;
using GarvaTo.Commands;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Asks for the next page of a list when it is scrolled near its end, for as long as the list
    /// holds fewer items than the total the search reported. Setting TotalResults (a new search)
    /// starts again from the first page.
    /// </summary>
    public class EndlessRecyclerOnScrollListener : RecyclerView.OnScrollListener, IEndlessScroll
    {
        private const int VisibleThreshold = 5;

        private readonly LinearLayoutManager _layoutManager;
        private int _currentPage;
        private int _previousTotal;
        private bool _loading;
        private int _totalResults;

        public EndlessRecyclerOnScrollListener(LinearLayoutManager layoutManager)
        {
            _layoutManager = layoutManager;
        }

        public IAsyncMusicCommand<int> LoadPageCommand { get; set; }

        public int TotalResults
        {
            get { return _totalResults; }
            set
            {
                _totalResults = value;
                _currentPage = 0;
                _previousTotal = 0;
                _loading = false;
            }
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            var visibleItemCount = recyclerView.ChildCount;
            var totalItemCount = _layoutManager.ItemCount;
            var firstVisibleItem = _layoutManager.FindFirstVisibleItemPosition();

            if (_loading && totalItemCount > _previousTotal)
            {
                // The page asked for has arrived.
                _loading = false;
                _previousTotal = totalItemCount;
            }

            if (_loading || totalItemCount >= _totalResults || LoadPageCommand == null)
            {
                return;
            }

            if (totalItemCount - visibleItemCount <= firstVisibleItem + VisibleThreshold)
            {
                _loading = true;
                _previousTotal = totalItemCount;
                _currentPage++;
                Logger.Debug(this, "Loading page {0} ({1} of {2} items)", _currentPage, totalItemCount, _totalResults);
                LoadPageCommand.ExecuteAsync(_currentPage);
            }
        }
    }
}
