/*
 * Content provider that answers Android search suggestion queries with artist suggestions or
 * predictive text suggestions. Query matches the incoming URI against the static matcher and takes
 * the query text from the first selection argument. It then blocks on one of two async builders.
 * Each builder lowercases the text, resolves an ISuggestionsEngine through Mvx and copies the
 * engine's results into a MatrixCursor with an id column, a display text column and an intent data
 * column. Both builders keep the cursor they build in a shared field and return that field from
 * every exit. Insert, update and delete are not supported and throw.
 */
namespace GarvaTo.Droid
{
    using System;
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.Database;
    using Android.Net;
    using Android.OS;
    using Android.Provider;
    using Android.Runtime;
    using Android.Views;
    using Cirrious.CrossCore;
    using Features.Analytics.Collectors;
    using Features.Search;
    using Features.Utilities.Logging;
    using Nokia.Music.Types;
    using Uri = Android.Net.Uri;

    [ContentProvider(new[] { "GarvaTo.Droid.DictionaryProvider" })]
    public class DictionaryProvider : ContentProvider
    {
        // Kept equal to the authority in the attribute above, because Android routes URIs by that
        // attribute and the matcher only recognises URIs that carry this value.
        public static readonly string Authority = "GarvaTo.Droid.DictionaryProvider";

        /**
         * The incoming URI matches the main table URI pattern
         */
        private const int SearchArtists = 0;

        /**
         * The incoming URI matches the single word URI pattern
         */
        private const int GetArtist = 1;

        /**
         * The incoming URI matches the search suggestion search pattern.
         */
        private const int SearchSuggest = 2;

        // Code the matcher returns for the predictive/search_suggest_query paths; it sends Query
        // to GetSuggestionsPredictiveAsync.
        private const int PredictiveSearchSuggest = 3;

        /**
         * The incoming URI matches the refresh shortcut URI pattern.
         */
        private const int Refreshshortcut = 3;

        public static readonly Uri Contenturi = Uri.Parse("content://" + Authority + "/dictionary");

        public static readonly string WordsMimeType = "vnd.android.cursor.dir/vnd.GarvaTo.Droid.DictionaryProvidery";

        public static readonly string DefinitionMimeType = "vnd.android.cursor.item/vnd.GarvaTo.Droid.DictionaryProvider";

        // Built once when the class is first used. It is declared after Authority, which
        // BuildUriMatcher reads, and static fields initialise in textual order, so moving this
        // above Authority would register the patterns with a null authority.
        private static readonly UriMatcher UriMatcher = BuildUriMatcher();

        // Column order matches the three values each row adds: id, display text, then intent data.
        private static readonly string[] SearchSuggestColumns = new[]
            { BaseColumns.Id, SearchManager.SuggestColumnText1, SearchManager.SuggestColumnIntentData };

        /**
         * Alternative predictive search so the user can view predictive results within the app
         */
        private static readonly string[] SearchPredictiveColumns = new[]
            { BaseColumns.Id, SearchManager.SuggestColumnText1, SearchManager.SuggestColumnIntentData };

        // Each code is registered for the bare path and for the path with one trailing segment, so
        // search_suggest_query and search_suggest_query/abba both map to SearchSuggest. Any other
        // URI gets the root code, NoMatch.
        public static UriMatcher BuildUriMatcher()
        {
            var matcher = new UriMatcher(UriMatcher.NoMatch);
            matcher.AddURI(Authority, "search_suggest_query", SearchSuggest);
            matcher.AddURI(Authority, "search_suggest_query/*", SearchSuggest);
            matcher.AddURI(Authority, "predictive/search_suggest_query", PredictiveSearchSuggest);
            matcher.AddURI(Authority, "predictive/search_suggest_query/*", PredictiveSearchSuggest);
            return matcher;
        }

        private const string PredictiveIdentifier = "predictive";
        
        private ISuggestionsEngine _suggestionsService;

        // Used so that we are passing results without having to change type. 
        MatrixCursor _matrixCursor;

        // Nothing is set up here; each suggestion builder resolves the engine from Mvx when a
        // query arrives.
        public override bool OnCreate()
        {
            return true;
        }
 
        /**
	     * Handles the suggestion queries from the Search Manager.
	     * The selectionArgs argument must carry the search query as the first element.
	     * All other arguments are ignored.
	     */
        public override ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs,
        string sortOrder)
        {
            ICursor cursor = null;

            // Both suggestion branches block the calling thread on the async builder's Result
            // until the engine answers.
            switch (UriMatcher.Match(uri))
            {
                case SearchSuggest:
                    {
                        // Only a null array is rejected; its first element is taken as the query
                        // text.
                        if (selectionArgs == null)
                        {
                           throw new Java.Lang.IllegalArgumentException("selectionArgs must be provided for the Uri: " + uri);
                        }

                       cursor = this.GetSuggestionsAsync(selectionArgs[0]).Result;
                       break;
                    }
              
                case PredictiveSearchSuggest:
                    {
                        if (selectionArgs == null)
                        {
                            throw new Java.Lang.IllegalArgumentException("selectionArgs must be provided for the Uri: " + uri);
                        }

                        cursor = this.GetSuggestionsPredictiveAsync(selectionArgs[0]).Result;
                        break;
                    }

                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown Uri: " + uri);
            }

            // An empty cursor is turned into null, so callers get null rather than a cursor with
            // no rows when there are no suggestions or the query text is empty.
            return (cursor.Count > 0 ? cursor : null);
        }

        // We need to create a matrix cursor to pass our results to 
        // the Search UI. 
        private async Task<ICursor> GetSuggestionsPredictiveAsync(string query)
        {
            try
            {
                // Lowercased before the empty check and the engine call, so the engine receives
                // lowercase text from this method.
                query = query.ToLower();

                _suggestionsService = Mvx.Resolve<ISuggestionsEngine>();

                // A new cursor is created for each call and stored in the shared field; the early
                // returns hand back this empty cursor, which Query turns into null.
                _matrixCursor = new MatrixCursor(SearchPredictiveColumns);

                if (string.IsNullOrEmpty(query))
                {
                    return _matrixCursor;
                }

                // Asks the engine with the lowercased text and 10 as the second argument.
                var predictiveResults = await _suggestionsService.GetSuggestionsAsync(query, 10);

                if (predictiveResults == null || predictiveResults.Count == 0)
                {
                    return _matrixCursor;
                }

                // Row ids are list positions: results abba and abc give rows (0, abba, abba) and
                // (1, abc, abc), so the shown text and the intent data are the same string.
                int i = 0;

                foreach (var result in predictiveResults)
                {
                    _matrixCursor.AddRow(new Java.Lang.Object[] { i, result, result });

                    i++;
                }

                return _matrixCursor;
            }
            catch (Exception e)
            {
                // Failures are logged at info level and swallowed; the method then returns
                // whatever the shared field holds.
                Logger.Info(this, e.ToString());
            }

            return _matrixCursor;
        }

        private async Task<ICursor> GetSuggestionsAsync(string query)
        {
            try
            {
                query = query.ToLower();

                _suggestionsService = Mvx.Resolve<ISuggestionsEngine>();

                _matrixCursor = new MatrixCursor(SearchSuggestColumns);

                if (string.IsNullOrEmpty(query))
                {
                    return _matrixCursor;
                }
               
                // Artist suggestions come from the engine's artist method, again with 10 as the
                // second argument.
                var results = await _suggestionsService.GetArtistSuggestionsAsync(query, 10);

                if (results == null || results.Count == 0)
                {
                    return _matrixCursor;
                }

                // We need to create a matrix cursor to pass our results to 
                // the Search UI. 

                foreach (var result in results)
                {
                    // Intent data joins id and name with a slash: an artist with id 42 and name
                    // abba yields the row (42, abba, 42/abba), and the searchable activity
                    // receives that last value as the intent's data.
                    _matrixCursor.AddRow(new Java.Lang.Object[] {
                                                                    result.Id,
                                                                    result.Name, 
                                                                    string.Format("{0}/{1}", result.Id, result.Name) });
                }

                return _matrixCursor;
            }
            catch (Exception e)
            {
                Logger.Info(this, e.ToString());
            }

            return _matrixCursor;
        }
        
        /**
         * This method is required in order to query the supported types.
         * It's also useful in our own query() method to determine the type of Uri received.
         */
        public override string GetType(Uri uri)
        {
            // Both suggestion codes report a suggestion MIME type, the predictive one as a
            // written-out item type. URIs the matcher does not know throw here, as they do in
            // Query.
            switch (UriMatcher.Match(uri))
            {
                case SearchArtists:
                    return WordsMimeType;
                case GetArtist:
                    return DefinitionMimeType;
                case SearchSuggest:
                    return SearchManager.SuggestMimeType;
                case PredictiveSearchSuggest:
                    return "vnd.android.cursor.item/vnd.android.search.suggest";

                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            }
        }

        public override int Delete(Uri uri, string selection, string[] selectionArgs)
        {
            // The provider is read-only; every write operation throws.
            throw new Java.Lang.UnsupportedOperationException();
        }

        public override Uri Insert(Uri uri, ContentValues values)
        {
            throw new Java.Lang.UnsupportedOperationException();
        }

        public override int Update(Uri uri, ContentValues values, string selection, string[] selectionArgs)
        {
            throw new Java.Lang.UnsupportedOperationException();
        }
    }
}
