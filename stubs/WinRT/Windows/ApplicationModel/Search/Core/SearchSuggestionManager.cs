// Stand-in for Windows.ApplicationModel.Search.Core.SearchSuggestionManager (Windows Runtime): the
// app's search history (queries submitted through its search boxes) kept for this run.
using System.Collections.Generic;

namespace Windows.ApplicationModel.Search.Core
{
    public sealed class SearchSuggestionManager
    {
        private static readonly List<string> History = new List<string>();

        /// <summary>Host hook: the queries submitted so far, newest first.</summary>
        public static IReadOnlyList<string> SearchHistory
        {
            get
            {
                lock (History)
                {
                    return History.ToArray();
                }
            }
        }

        public void ClearHistory()
        {
            lock (History)
            {
                History.Clear();
            }
        }

        /// <summary>Host hook: remembers a submitted query.</summary>
        public static void AddToHistory(string queryText)
        {
            lock (History)
            {
                History.Remove(queryText);
                History.Insert(0, queryText);
            }
        }
    }
}
