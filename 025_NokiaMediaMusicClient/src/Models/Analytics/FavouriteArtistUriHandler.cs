/*
 * Derives analytics names from a navigation URI: the artist id query value, which becomes
 * "unknown" when it is missing or blank, and a view name taken from the page file.
 */
namespace Nokia.Media.MusicClient.Models.Analytics
{
    using System;
    using Nokia.Service.Analytics;

    public class FavouriteArtistUriHandler : DefaultUriHandler
    {
        public FavouriteArtistUriHandler(Uri uri)
            : base(uri)
        {
        }

        public string ArtistId
        {
            get
            {
                string artistId = this.GetQueryString("artistid");
                if (string.IsNullOrWhiteSpace(artistId))
                {
                    artistId = "unknown";
                }

                return artistId;
            }
        }

        public override string ViewName
        {
            get
            {
                // Only paths with exactly four folders give a page name: the fourth folder with
                // ".xaml" removed, where Inbox at pivot index 1 is reported as FavouriteArtist. A
                // path of any other shape is returned whole.
                if (this.Folders != null &&
                    this.Folders.Length == 4)
                {
                    var viewName = this.Folders[3].Replace(".xaml", string.Empty);
                    if (viewName == "Inbox")
                    {
                        if (this.GetQueryString("pivotIndex") == "1")
                        {
                            // Inbox pivot index 1 is favourites
                            viewName = "FavouriteArtist";
                        }
                    }

                    return viewName;
                }

                return this.Path;
            }
        }
    }
}
