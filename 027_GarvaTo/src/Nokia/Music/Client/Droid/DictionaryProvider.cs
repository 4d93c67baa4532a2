/*
 * Serves artist search suggestions to Android's search framework as a read-only content provider.
 * Query matches the suggestion URIs, takes the first selection argument as the typed text and
 * blocks on GetSuggestionsAsync. That method resolves the suggestions engine, asks it for artists
 * and copies them into a three-column cursor. GetType reports MIME types for matched URIs, and
 * every write operation throws.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Cirrious.CrossCore;
using Java.Lang;
using Nokia.Music.Features.Search;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;
using Uri = Android.Net.Uri;

namespace Nokia.Music.Client.Droid
{
    [ContentProvider(new[] { "Nokia.Music.Client.Droid.DictionaryProvider" })]
    public class DictionaryProvider : ContentProvider
    {
        public static readonly string Authority = "Nokia.Music.Client.Droid.DictionaryProvider";
        public static readonly Uri Contenturi = Uri.Parse("content://" + Authority + "/dictionary");

        public static readonly string WordsMimeType = "vnd.android.cursor.dir/vnd.Nokia.Music.Client.Droid.DictionaryProvidery";
        public static readonly string DefinitionMimeType = "vnd.android.cursor.item/vnd.Nokia.Music.Client.Droid.DictionaryProvider";

        const int SearchArtists = 0;
        const int GetArtist = 1;
        const int SearchSuggest = 2;
        const int Refreshshortcut = 3;

        private static readonly UriMatcher UriMatcher = BuildUriMatcher();

        private static readonly string[] SearchSuggestColumns = { "_id", "suggest_text_1", "suggest_intent_data" };

        private ISuggestionsEngine _suggestionsService;

        private MatrixCursor _matrixCursor;

        public static UriMatcher BuildUriMatcher()
        {
            var matcher = new UriMatcher(UriMatcher.NoMatch);

            // These two patterns are the only ones registered, so any other URI matches NoMatch
            // and reaches the default branches below.
            matcher.AddURI(Authority, "search_suggest_query", SearchSuggest);
            matcher.AddURI(Authority, "search_suggest_query/*", SearchSuggest);
             
            return matcher;
        }

        public override bool OnCreate()
        {
            return true;
        }

        public override ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            switch (UriMatcher.Match(uri))
            {
                case SearchSuggest:
                    // The typed text arrives in selectionArgs[0], so a missing array is rejected
                    // before it is indexed.
                    if (selectionArgs == null)
                    {
                        throw new IllegalArgumentException("selectionArgs must be provided for the Uri: " + uri);
                    }

                    // Query is synchronous, so the async lookup is waited on through Result, and a
                    // cursor with no rows is returned as null.
                    ICursor suggestionsCursor = GetSuggestionsAsync(selectionArgs[0]).Result;
                    return suggestionsCursor.Count > 0 ? suggestionsCursor : null;
                default:
                    throw new IllegalArgumentException("Unknown Uri: " + uri);
            }
        }

        public async Task<ICursor> GetSuggestionsAsync(string query)
        {
            try
            {
                // A null query throws here, before a new cursor is made, so the catch returns
                // whatever cursor the field still holds from an earlier call.
                query = query.ToLower();

                _suggestionsService = Mvx.Resolve<ISuggestionsEngine>();

                // A fresh cursor is made on every call and kept in the field, so the catch can
                // return the rows added before a failure.
                _matrixCursor = new MatrixCursor(SearchSuggestColumns);

                if (string.IsNullOrEmpty(query))
                    return _matrixCursor;
                // Passes the lowercased text and 10 to the engine; a null or empty result leaves
                // the cursor without rows.
                var suggestions = await _suggestionsService.GetArtistSuggestionsAsync(query, 10);
                if (suggestions == null || suggestions.Count <= 0)
                    return _matrixCursor;
                foreach (Artist suggestion in suggestions)
                {
                    // Each row holds the artist id, the name shown as the suggestion text, and
                    // "id/name" as the intent data, so id 42 and name Abc give "42/Abc".
                    _matrixCursor.AddRow(new Java.Lang.Object[]
                    {
                        suggestion.Id,
                        suggestion.Name,
                        suggestion.Id + "/" + suggestion.Name
                    });
                }

                return _matrixCursor;
            }
            catch (System.Exception e)
            {
                // Failures are logged at info level and swallowed instead of being thrown to the
                // search framework.
                Logger.Info(this, e.ToString());
            }

            return _matrixCursor;
        }

        public override string GetType(Uri uri)
        {
            switch (UriMatcher.Match(uri))
            {
                case SearchArtists:
                    return WordsMimeType;
                case GetArtist:
                    return DefinitionMimeType;
                case SearchSuggest:
                    return SearchManager.SuggestMimeType;
                case Refreshshortcut:
                    return SearchManager.ShortcutMimeType;
                default:
                    throw new IllegalArgumentException("Unknown URL " + uri);
            }
        }

        public override int Delete(Uri uri, string selection, string[] selectionArgs)
        {
            // Writes are not supported; the provider only answers suggestion queries.
            throw new UnsupportedOperationException();
        }

        public override Uri Insert(Uri uri, ContentValues values)
        {
            throw new UnsupportedOperationException();
        }

        public override int Update(Uri uri, ContentValues values, string selection, string[] selectionArgs)
        {
            throw new UnsupportedOperationException();
        }
    }
}
