/*
 * Turns a gig into share content: email and SMS bodies, an email subject, a short link body and a
 * link URI built from the venue's address string. Each message is assembled line by line from
 * localised resource templates plus a shared date and time line. The async builders run the same
 * synchronous work on a task. The gig is fixed at construction and must not be null.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Music.Types;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Share
{
    public sealed class GigShareable : ISharable
    {
        public GigShareable(Gig gig)
        {
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }
            Gig = gig;
        }

        public Gig Gig { get; private set; }

        /// <summary>
        /// Body order: greeting, email intro, blank, name-at-venue line, date and time, blank,
        /// venue name, address and postal code, blank, venue link, blank, footer.
        /// </summary>
        public Task<string> BuildEmailBodyAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                var sb = new StringBuilder();

                sb.AppendLineRtlSafe(Resource.GigFinderMessageGreeting);
                sb.AppendLineRtlSafe(Resource.GigFinderMessageBodyEmail);
                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(String.Format(Resource.GigFinderSharedLinkVenue, Gig.Name, Gig.Venue.Name));

                AppendGigDateTime(Gig, sb);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Gig.Venue.Name);
                sb.AppendLineRtlSafe(Gig.Venue.Address);
                sb.AppendLineRtlSafe(Gig.Venue.PostalCode);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Gig.Venue.UriString);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Resource.GigFinderSharedFooter);

                return sb.ToString();
            });
        }

        public string BuildEmailSubject()
        {
            string subject = Resource.GigFinderEmailSubjectTemplate;
            // The subject tolerates a missing venue by substituting an empty venue name.
            String venueName = Gig.Venue != null ? Gig.Venue.Name : string.Empty;

            return String.Format(subject, Gig.Name, venueName);
        }

        /// <summary>
        /// Short text for sharing alongside a link: only the venue line and the date and time line.
        /// </summary>
        public string BuildShareLinkBody()
        {
            var sb = new StringBuilder();
            sb.AppendLineRtlSafe(String.Format(Resource.GigFinderSharedLinkVenue, Gig.Name, Gig.Venue.Name));

            AppendGigDateTime(Gig, sb);

            return sb.ToString();
        }

        public System.Threading.Tasks.Task<Uri> BuildShareLinkUriAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // No venue yields a null URI rather than an exception; UriString must be absolute
                // or the Uri constructor throws UriFormatException.
                if (Gig.Venue == null)
                {
                    return null;
                }
                return new Uri(Gig.Venue.UriString, UriKind.Absolute);
            });
        }

        /// <summary>
        /// Same layout as the email body, except that the SMS intro line replaces the email one.
        /// </summary>
        public System.Threading.Tasks.Task<string> BuildSmsBodyAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                var sb = new StringBuilder();
                sb.AppendLineRtlSafe(Resource.GigFinderMessageGreeting);
                sb.AppendLineRtlSafe(Resource.GigFinderMessageBodySms);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(string.Format(Resource.GigFinderSharedLinkVenue, Gig.Name, Gig.Venue.Name));

                AppendGigDateTime(Gig, sb);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Gig.Venue.Name);
                sb.AppendLineRtlSafe(Gig.Venue.Address);
                sb.AppendLineRtlSafe(Gig.Venue.PostalCode);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Gig.Venue.UriString);

                sb.AppendLineRtlSafe(string.Empty);

                sb.AppendLineRtlSafe(Resource.GigFinderSharedFooter);

                return sb.ToString();
            });
        }

        private static void AppendGigDateTime(Gig gig, StringBuilder sb)
        {
            // Date-only gigs print just the long date. Otherwise the start-time template receives
            // the long date and the short time, both formatted with the current culture.
            if (gig.DateOnly)
            {
                sb.AppendLineRtlSafe(gig.StartTime.ToLongDateString());
            }
            else
            {
                sb.AppendLineRtlSafe(string.Format(Resource.GigFinderSharedLinkStartTime,
                    gig.StartTime.ToLongDateString(), gig.StartTime.ToShortTimeString()));
            }
        }

        /// <summary>
        /// No link is required to share, and ResponseInfo and UserEvent below are always null for
        /// gigs.
        /// </summary>
        public bool RequiresLinkToShare
        {
            get { return false; }
        }

        public IApiResponseInfo ResponseInfo
        {
            get { return null; }
        }

        public UserEvent UserEvent
        {
            get { return null; }
        }
    }
}
