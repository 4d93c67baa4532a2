using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// Represents valid parameters Bing will send us on the query string which describe what to search for.
    /// <para>
    /// Two parameters are provided namely, Category and ProductName.
    /// </para>
    /// </summary>
    public sealed class BingSearchQueryParameters 
    {
        private const string CategoryKey = "Category";
        private const string ProductNameKey = "ProductName";

        public string Category { get; private set; }

        public bool HasSearchTerm { get; private set; }

        public string SearchTerm { get; private set; }

        /// <summary>
        /// Parses a dictionary for values and populates the named properties of this class
        /// </summary>
        public void Parse(IDictionary<string, string> navigationQueryString)
        {
            // A missing key yields an empty string rather than null, so Category and SearchTerm
            // are never null after Parse.
            Category = navigationQueryString.ContainsKey(CategoryKey) ? navigationQueryString[CategoryKey] : String.Empty;
            SearchTerm = navigationQueryString.ContainsKey(ProductNameKey) ? navigationQueryString[ProductNameKey] : String.Empty;
            // Whitespace-only product names count as no search term.
            HasSearchTerm = !String.IsNullOrWhiteSpace(SearchTerm);
        }
    }
}
