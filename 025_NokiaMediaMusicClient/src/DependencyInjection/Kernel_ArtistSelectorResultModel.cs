/*
 * Lazily creates one shared ArtistSelectorResultModel behind its interface and hands the same
 * object to every caller until Clear or Rebind replaces it. Get reads the static field and takes a
 * lock only when the field is null. Clear empties the field so the next Get builds again, and
 * Rebind puts in whatever object it is given.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_ArtistSelectorResultModel 
    {
        /// <summary>
        /// Holds the shared instance. Null means the next Get builds one.
        /// </summary>
        private static global::Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel
            _ArtistSelectorResultModel;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel.
        /// </summary>
        public static global::Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel Get(int depth = 0)
        {
            if (_ArtistSelectorResultModel != null)
            {
                return _ArtistSelectorResultModel;
            }

            // Locks on the interface's Type object, so concurrent first calls run the build one at
            // a time.
            lock (typeof(global::Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel))
            {
                // A thread that waited for the lock finds the instance stored by the first thread
                // and returns it. At most one object is built while the field stays empty.
                if (_ArtistSelectorResultModel != null)
                {
                    return _ArtistSelectorResultModel;
                }

                var result = new global::Nokia.Media.MusicClient.ViewModels.Inbox.ArtistSelectorResultModel();
                _ArtistSelectorResultModel = result;
                return _ArtistSelectorResultModel;
            }
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel.
        /// </summary>
        public static void Clear()
        {
            // Objects already handed out stay with their holders. Only later Get calls see a new
            // one.
            _ArtistSelectorResultModel = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.ViewModels.Inbox.IArtistSelectorResultModel value)
        {
            // Later Gets return a non-null value as given, without building. Passing null acts
            // like Clear.
            _ArtistSelectorResultModel = value;
        }
    }
}
