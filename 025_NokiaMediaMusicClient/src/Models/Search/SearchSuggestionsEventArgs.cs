/*
 * Event data carrying a list of search suggestion strings; the constructor stores the given list
 * reference as is.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Search
{
    public class SearchSuggestionsEventArgs : EventArgs
    {
        public SearchSuggestionsEventArgs(IList<string> suggestions)
        {
            Suggestions = suggestions;
        }

        public IList<string> Suggestions { get; private set; }
    }
}
