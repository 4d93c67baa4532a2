/*
 * Derives analytics identifiers from a notification URI, using the query-string and path helpers
 * of the base handler.
 */
using Nokia.Service.Analytics;
using System;

namespace Nokia.Media.MusicClient.Models.Analytics
{
    public class NotificationUriHandler : DefaultUriHandler
    {
        public NotificationUriHandler(Uri uri)
            : base(uri)
        {
        }

        public String Id
        {
            get
            {
                // Falls back from the id parameter to artistid, and then to the literal unknown,
                // so a blank value never reaches analytics.
                var id = GetQueryString("id");

                if (String.IsNullOrWhiteSpace(id))
                {
                    id = GetQueryString("artistid");
                }

                if (String.IsNullOrWhiteSpace(id))
                {
                    id = "unknown";
                }

                return id;
            }
        }

        public String Type
        {
            get
            {
                // A fourth path segment equal to product takes priority over the path checks. gigs
                // is tested before gig because any path containing gigs also contains gig.
                if (Folders.Length > 3 &&
                    Folders[3] == "product")
                {
                    return "recentRelease";
                }
                else if (Path.Contains("gigs"))
                {
                    return "gigs";
                }
                else if (Path.Contains("gig"))
                {
                    return "gig";
                }

                return "unknown";
            }
        }
    }
}
