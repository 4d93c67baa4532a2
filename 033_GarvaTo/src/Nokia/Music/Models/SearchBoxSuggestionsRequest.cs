/*
 * Carries a search query and its suggestion results, and passes itself back through the completion
 * callback when Complete is called.
 */
namespace Nokia.Music.Models
{
    using System;
    using System.Collections.Generic;
    using Cirrious.MvvmCross.ViewModels;

    public class SearchBoxSuggestionsRequest
    {
        private readonly Action<SearchBoxSuggestionsRequest> _completeAction;

        public SearchBoxSuggestionsRequest(string queryText, Action<SearchBoxSuggestionsRequest> completeAction)
        {
            this.QueryText = queryText;
            this._completeAction = completeAction;
        }

        public string QueryText { get; private set; }

        public IEnumerable<object> Suggestions { get; set; }

        public void Complete()
        {
            // The callback sees whatever Suggestions holds at this moment, so set Suggestions
            // first; a null callback throws NullReferenceException here.
            this._completeAction(this);
        }        
    }
}
