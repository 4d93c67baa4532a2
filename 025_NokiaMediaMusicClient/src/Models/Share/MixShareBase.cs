using Nokia.Music.Types;
using Nokia.Music.Features.Platform;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Features.Sharing;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private;
using Nokia.Utilities;
using System;
using System.Text;
using System.Threading.Tasks;
using NokiaMusic = Nokia.Music.Types;
using Nokia.Service.Analytics;

namespace Nokia.Media.MusicClient.Models.Share
{
    using Music.Features.Sharing;
    using Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// Provides the best behaviour for a share of the current Mix, which differs with regards to the available seeds
    /// Mix shares provide a metadata body and a link in the body. Compared to track shares, a link must always exist as part of the share to a 3rd party.
    /// The Mix that is shared will always be the one set via the playlist provider.
    /// </summary>
    public abstract class MixShareBase : ISharable
    {
        /// <summary>
        /// Stays empty when no name is given; a null argument to the constructor replaces it with
        /// null, which string.Format then renders as an empty slot in the subject and bodies.
        /// </summary>
        private readonly string _radioStationName = string.Empty;
        /// <summary>
        /// Overwritten by every e-mail or SMS build, so it holds whichever link was fetched most
        /// recently.
        /// </summary>
        private Uri _link;

        /// <summary>
        /// Initializes a new instance of the <see cref="MixShareBase"/> class.
        /// </summary>
        /// <param name="playlistprovider">The playlist that has the current mix.</param>
        /// <param name="mediaQueueEntry">The track that triggered the share.</param>
        /// <param name="musicClient">A Music Client Factory, for opening/closing a client.</param>
        /// <param name="userId">The user Id of the current account.</param>
        /// <param name="radioStationName">The radio station name.</param>
        /// <param name="evnt">The user event.</param>
        public MixShareBase(IPlaylistProvider playlistprovider, IMediaQueueEntry mediaQueueEntry, IMusicClientFactory musicClient, IUserId userId, string radioStationName, UserEvent evnt)
        {
            // Checked first because EntityId is read from this entry near the end of the
            // constructor, after the other fields are set.
            if (mediaQueueEntry == null)
            {
                throw new ArgumentNullException("mediaQueueEntry");
            }

            if (playlistprovider == null)
            {
                throw new ArgumentNullException("playlistprovider");
            }

            PlaylistProvider = playlistprovider;

            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            MusicClientFactory = musicClient;

            if (userId == null)
            {
                throw new ArgumentNullException("userId");
            }

            UserId = userId;
            // The event is optional; when null, link ids are never recorded on it.
            UserEvent = evnt;

            if (UserEvent != null)
            {
                // Every mix share reports against the radio target, whatever kind of mix is
                // shared.
                UserEvent.Target = UserEventTarget.Mix;
            }

            this.EntityId = mediaQueueEntry.EntityId;

            this._radioStationName = radioStationName;
        }

        /// <summary>
        /// Gets the Id for the entity that the user intends to share.
        /// </summary>
        /// <value>
        /// The current entity Id.
        /// </value>
        public string EntityId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance requires link to share.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance requires link to share; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresLinkToShare
        {
            get
            {
                // Mix shares cannot go out without a link, unlike track shares.
                return true;
            }
        }

        /// <summary>
        /// Gets information about the response of the API token request.
        /// </summary>
        /// <value>
        /// The response information of the API request token request.
        /// </value>
        public IApiResponseInfo ResponseInfo
        {
            // Null until BuildShareLinkUriAsync has run at least once, because ShareLink is only
            // created there.
            get { return ShareLink; }
        }

        /// <summary>
        /// Gets or sets the user event.
        /// </summary>
        /// <value>
        /// The user event.
        /// </value>
        public NokiaMusic.UserEvent UserEvent { get; private set; }

        internal IMusicClientFactory MusicClientFactory { get; private set; }

        internal IPlaylistProvider PlaylistProvider { get; private set; }

        internal IUserId UserId { get; private set; }

        protected SharingLinkModel ShareLink { get; set; }

        /// <summary>
        /// Builds the email body.
        /// </summary>
        /// <returns>A string containing the link and data for the user to see in the email.</returns>
        public async Task<string> BuildEmailBodyAsync()
        {
            StringBuilder sb = new StringBuilder();

            // Each call fetches a fresh link from the service and replaces any earlier one;
            // nothing is reused between e-mail and SMS.
            this._link = await BuildShareLinkUriAsync();

            if (this._link != null)
            {
                // The link goes first, followed by the body text, then a blank line and the
                // application name.
                sb.AppendLineRtlSafe(this._link.AbsoluteUri);
                sb.AppendLineRtlSafe(Resource.MusicTrackShareEmailBody);
                sb.AppendLineRtlSafe(string.Empty);
                sb.AppendLineRtlSafe(Resource.ApplicationNameTitlecase);

                return sb.ToString();
            }

            // A null body tells the caller the link could not be fetched, so no e-mail should be
            // sent without one.
            return null;
        }

        /// <summary>
        /// Builds the email subject.
        /// </summary>
        /// <returns>The email subject.</returns>
        public string BuildEmailSubject()
        {
            string titlePattern = Resource.MusicMixShareEmailSubjectTemplate;
            // The template is expected to hold a single placeholder, {0}, which receives the
            // station name.
            return string.Format(titlePattern, this._radioStationName);
        }

        /// <summary>
        /// Build the body that will be sent when the link is the only think that is required on the share to 3rd party.
        /// </summary>
        /// <returns>A string containing the body for the link.</returns>
        public string BuildShareLinkBody()
        {
            StringBuilder sb = new StringBuilder();

            // No link is added here; the social network share attaches the link separately.
            sb.AppendFormatRtlSafe(Resource.MusicMixShareSocialNetworkBody, _radioStationName);

            return sb.ToString();
        }

        /// <summary>
        /// Builds the SMS body.
        /// </summary>
        /// <returns>The content for the SMS Body.</returns>
        public async Task<string> BuildSmsBodyAsync()
        {
            StringBuilder sb = new StringBuilder();

            this._link = await BuildShareLinkUriAsync();

            if (this._link != null)
            {
                string linkString = this._link.AbsoluteUri;
                // The template takes the station name as {0} and the link as {1}.
                sb.AppendFormatRtlSafe(Resource.MusicMixShareSMSBody, this._radioStationName, linkString);
                return sb.ToString();
            }

            // Null when no link came back, matching the e-mail body.
            return null;
        }

        /// <summary>
        /// Builds Share Link Uri.
        /// </summary>
        /// <returns>Uri of the link.</returns>
        public abstract Task<Uri> BuildShareLinkUriAsync();

        /// <summary>
        /// Copies the "s" query value of the share link onto the user event as its link id. For
        /// example, a link ending in "?s=abc" sets LinkId to "abc". Nothing changes when the link
        /// or the event is null, or when the value is missing.
        /// </summary>
        protected void UpdateUserEventWithLinkId(Uri shareUri)
        {
            if (shareUri != null && UserEvent != null)
            {
                var qs = shareUri.GetQueryString();
                string linkId;
                if (qs.TryGetValue("s", out linkId))
                {
                    this.UserEvent.LinkId = linkId;
                }
            }
        }
    }
}
