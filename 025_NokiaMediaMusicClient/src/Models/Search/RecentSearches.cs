/*
 * Keeps a most-recent-first list of at most five search terms, persisted to a cache file through
 * the serialiser. The constructor restores the list from the file, and each Search call reorders,
 * trims and writes it back. A failed read or write logs the error and destroys the cache file, and
 * a failed read also leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Search
{
    public sealed class RecentSearches : IRecentSearches
    {
        /// <summary>
        /// Cap on stored terms; Search drops the oldest entries beyond it.
        /// </summary>
        private const int MaxSearches = 5;

        private readonly string _cacheFileName;

        private readonly OptimisedObservableCollection<string> _searches;

        private readonly ISerialiser _serialiser;
        private IMusicClientLogger _clientLogger;

        public RecentSearches(ISerialiser serialiser, string cacheFilename, IMusicClientLogger clientLogger)
        {
            _clientLogger = clientLogger;

            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }
            _serialiser = serialiser;

            if (String.IsNullOrEmpty(cacheFilename))
            {
                throw new ArgumentNullException("cacheFilename");
            }
            _cacheFileName = cacheFilename;

            _searches = new OptimisedObservableCollection<string>();

            Restore();
        }

        public OptimisedObservableCollection<string> Searches
        {
            get { return _searches; }
        }

        /// <summary>
        /// Moves a repeated term to the front instead of duplicating it, e.g. searching b on [a, b,
        /// c] gives [b, a, c], while a new term on a full list of five pushes out the last one. The
        /// work is done on a copy so the observable collection is replaced in one step.
        /// </summary>
        public void Search(string searchterm)
        {
            var list = _searches.ToList();

            var indexOf = list.IndexOf(searchterm);
            if (indexOf != -1)
            {
                list.RemoveAt(indexOf);
            }
            list.Insert(0, searchterm);

            while (list.Count > MaxSearches)
            {
                list.RemoveAt(list.Count - 1);
            }
            Searches.ReplaceWith(list, int.MaxValue);

            Backup();
        }

        private void Backup()
        {
            try
            {
                _serialiser.Serialise(_cacheFileName, _searches.ToList());
            }
            catch (Exception e)
            {
                _clientLogger.LogAsync(e, ClientLogCategory.ErrorDetected, false, new KeyValuePair<string,string>("note", "Error during RecentSearches Serialisation"));
                _serialiser.TryDestroy(_cacheFileName);
            }
        }

        private void Restore()
        {
            try
            {
                var searches = _serialiser.Deserialize<List<string>>(_cacheFileName);
                // A null result leaves the list as constructed, empty.
                if (searches != null)
                {
                    _searches.ReplaceWith(searches, int.MaxValue);
                }
            }
            catch (Exception e)
            {
                _clientLogger.LogAsync(e, ClientLogCategory.ErrorDetected, false, new KeyValuePair<string, string>("note", "Error during RecentSearches Deserialisation"));
                _serialiser.TryDestroy(_cacheFileName);
                // After a failed restore the list starts empty.
                _searches.Clear();
            }
        }
    }
}
