namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using System.Collections.Generic;

    /// <summary>
    /// Data holder for a named download list; Elements starts empty and is never null after
    /// construction.
    /// </summary>
    public sealed class SimpleDownloadList
    {
        public SimpleDownloadList()
        {
            Elements = new List<DownloadElement>();
        }

        /// <summary>
        /// Used by Settings.
        /// </summary>
        public string Artwork120x120 { get; set; }

        /// <summary>
        /// Used by Settings.
        /// </summary>
        public string Artwork200x200 { get; set; }

        /// <summary>
        /// Contains the list of albums being displayed.
        /// </summary>
        public List<DownloadElement> Elements { get; private set; }

        public string Id { get; set; }

        public string LocalStorageFolder { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Null means the user has not yet said whether downloading over a mobile connection is
        /// allowed.
        /// </summary>
        public bool? UserAllowsDownloadOverMobileConnection { get; set; }
    }
}
