// Stand-in for Windows.ApplicationModel.Search.SearchSuggestionsRequest (Windows Runtime): the request
// is answered when the handler has returned and every deferral is complete (Answered).
using System.Threading;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Search
{
    public sealed class SearchSuggestionsRequest
    {
        private readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private int open = 1;

        /// <summary>Host hook: a request for suggestions.</summary>
        public SearchSuggestionsRequest()
        {
            this.SearchSuggestionCollection = new SearchSuggestionCollection();
        }

        public SearchSuggestionCollection SearchSuggestionCollection { get; private set; }

        public bool IsCanceled
        {
            get { return false; }
        }

        /// <summary>Host hook: completes when the handler has returned (Release) and all deferrals are complete.</summary>
        public Task Answered
        {
            get { return this.done.Task; }
        }

        public SearchSuggestionsRequestDeferral GetDeferral()
        {
            Interlocked.Increment(ref this.open);
            int completed = 0;
            return new SearchSuggestionsRequestDeferral(() =>
            {
                if (Interlocked.Exchange(ref completed, 1) == 0)
                {
                    this.Release();
                }
            });
        }

        /// <summary>Host hook: called when the handler that got the request has returned.</summary>
        public void Release()
        {
            if (Interlocked.Decrement(ref this.open) == 0)
            {
                this.done.TrySetResult(true);
            }
        }
    }
}
