// Stand-in for Windows.ApplicationModel.Search.SearchSuggestionsRequestDeferral (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Search
{
    public sealed class SearchSuggestionsRequestDeferral
    {
        private readonly Action complete;

        internal SearchSuggestionsRequestDeferral(Action complete)
        {
            this.complete = complete;
        }

        public void Complete()
        {
            this.complete();
        }
    }
}
