/*
 * Carries a search box query together with its results: Complete hands this same request back to
 * the action given at construction, so that callback can read QueryText and whatever Suggestions
 * were set meanwhile.
 */
using System;
using System.Collections.Generic;

namespace GarvaTo.Models
{
    public class SearchBoxSuggestionsRequest
    {
        private readonly Action<SearchBoxSuggestionsRequest> _completeAction;

        public SearchBoxSuggestionsRequest(string queryText, Action<SearchBoxSuggestionsRequest> completeAction)
        {
            QueryText = queryText;
            _completeAction = completeAction;
        }

        public string QueryText { get; private set; }

        public IEnumerable<object> Suggestions { get; set; }

        public void Complete()
        {
            _completeAction.Invoke(this);
        }
    }
}
