using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Searches the catalogue by term, genre or tempo, optionally within categories, ordered as
    /// asked.
    /// </summary>
    internal sealed class SearchCommand<T> : JsonMusicClientCommand<ListResponse<T>>
    {
        private readonly JTokenConversionDelegate<T> _converter;

        public SearchCommand(JTokenConversionDelegate<T> converter)
        {
            this._converter = converter;
        }

        public string SearchTerm { get; set; }

        public Category? Category { get; set; }

        public string GenreId { get; set; }

        public OrderBy? OrderBy { get; set; }

        public SortOrder? SortOrder { get; set; }

        public int? MinBpm { get; set; }

        public int? MaxBpm { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append("search/");
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            if (string.IsNullOrEmpty(this.SearchTerm) && string.IsNullOrEmpty(this.GenreId) && this.MinBpm == null)
            {
                throw new ArgumentNullException("SearchTerm", "A search term, genre or tempo range must be supplied");
            }

            var queryParams = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrEmpty(this.SearchTerm))
            {
                queryParams.Add(new KeyValuePair<string, string>(ParamSearchTerm, this.SearchTerm));
            }

            AddCategories(queryParams, this.Category);

            if (!string.IsNullOrEmpty(this.GenreId))
            {
                queryParams.Add(new KeyValuePair<string, string>(ParamGenre, this.GenreId));
            }

            if (this.MinBpm != null && this.MaxBpm != null)
            {
                if (this.MinBpm > this.MaxBpm)
                {
                    throw new ArgumentOutOfRangeException("MinBpm", "The lowest tempo must not exceed the highest");
                }

                queryParams.Add(new KeyValuePair<string, string>("bpm", this.MinBpm.Value.ToString(CultureInfo.InvariantCulture) + "-" + this.MaxBpm.Value.ToString(CultureInfo.InvariantCulture)));
            }

            AddOrdering(queryParams, this.OrderBy, this.SortOrder);
            queryParams.AddRange(this.GetPagingParams());
            return queryParams;
        }

        /// <summary>
        /// Each category flag becomes its own "category" parameter, e.g. album and single.
        /// </summary>
        internal static void AddCategories(List<KeyValuePair<string, string>> queryParams, Category? category)
        {
            if (category == null || category.Value == Types.Category.Unknown)
            {
                return;
            }

            foreach (Category flag in Enum.GetValues(typeof(Category)))
            {
                if (flag != Types.Category.Unknown && category.Value.HasFlag(flag))
                {
                    queryParams.Add(new KeyValuePair<string, string>(ParamCategory, flag.ToString().ToLowerInvariant()));
                }
            }
        }

        /// <summary>
        /// Order and direction are sent only when asked for; the service otherwise orders by
        /// relevance, descending.
        /// </summary>
        internal static void AddOrdering(List<KeyValuePair<string, string>> queryParams, OrderBy? orderBy, SortOrder? sortOrder)
        {
            if (orderBy != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(ParamOrderBy, orderBy.Value.ToString().ToLowerInvariant()));
            }

            if (sortOrder != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(ParamSortOrder, sortOrder.Value == Types.SortOrder.Descend ? "desc" : "asc"));
            }
        }

        internal override ListResponse<T> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ListItemResponseHandler(rawResponse, this.ArrayNameItems, this._converter);
        }
    }
}
