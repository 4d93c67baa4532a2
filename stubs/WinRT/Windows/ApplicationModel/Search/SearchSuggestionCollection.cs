// Stand-in for Windows.ApplicationModel.Search.SearchSuggestionCollection (Windows Runtime): the
// suggestions an app offers for a query, kept as display texts (Items) for the host to show.
using System.Collections.Generic;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.Search
{
    public sealed class SearchSuggestionCollection
    {
        private readonly List<string> items = new List<string>();
        private readonly Dictionary<string, string> tags = new Dictionary<string, string>();

        internal SearchSuggestionCollection()
        {
        }

        public uint Size
        {
            get { return (uint)this.items.Count; }
        }

        /// <summary>The suggestions in order: query texts, "result: text" and "--- label" separators.</summary>
        public IReadOnlyList<string> Items
        {
            get { return this.items; }
        }

        public void AppendQuerySuggestion(string text)
        {
            this.items.Add(text);
        }

        public void AppendQuerySuggestions(IEnumerable<string> suggestions)
        {
            this.items.AddRange(suggestions);
        }

        public void AppendResultSuggestion(string text, string detailText, string tag, IRandomAccessStreamReference image, string imageAlternateText)
        {
            string item = "result: " + text + (string.IsNullOrEmpty(detailText) ? string.Empty : " (" + detailText + ")");
            this.items.Add(item);
            this.tags[item] = tag;
        }

        /// <summary>The tag given with a result suggestion (by its item text).</summary>
        internal string TagOf(string item)
        {
            string tag;
            return this.tags.TryGetValue(item, out tag) ? tag : null;
        }

        public void AppendSearchSeparator(string label)
        {
            this.items.Add("--- " + label);
        }
    }
}
