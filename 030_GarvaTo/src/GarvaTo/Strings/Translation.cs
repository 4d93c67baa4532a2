namespace GarvaTo.Strings {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using GarvaTo.Features.ClientSpecific;


    /// <summary>
    /// Class to provide easy access to the string resource files
    /// </summary>
    /// Note: This class is partially generated from the spreadsheet. Any changes to class done here
    /// may be overidden/deleted.

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Transation.tt", "1")]
    [global::CoverageExcludeAttribute]
    public class Translation {

        private static IStringLoader _stringLoader;

        /// <summary>
        /// Gets or sets the string loader.
        /// </summary>
        /// <value>The string loader.</value>
        public static IStringLoader StringLoader
        {
            get { return _stringLoader; }
            set { _stringLoader = value; }
        }

        public static string ResourceFlowDirection { get { return StringLoader.GetString("ResourceFlowDirection"); } }

        // These parameters need to be asked for each call as might change between 
        // instances of the application.

        /// <summary>
        /// The ResourceLanguage
        /// </summary>
        public static string ResourceLanguage { get { return StringLoader.GetString("ResourceLanguage"); } }

        /// <summary>
        /// Test string not to be used anywhere
        /// </summary>
        public static string BenTestSting { get { return StringLoader.GetString("DanaTestSting"); } }

        /// <summary>
        /// About view link to the legal notices page.
        /// </summary>
        public static string C_AboutViewLegalNotice { get { return StringLoader.GetString("C_AboutViewLegalNotice"); } }
        /// <summary>
        /// About view version text, parameter should specify the version.
        /// </summary>
        public static string C_AboutViewVersionDisplay { get { return StringLoader.GetString("C_AboutViewVersionDisplay"); } }
        /// <summary>
        /// Panorama item name
        /// </summary>
        public static string C_AccountView { get { return StringLoader.GetString("C_AccountView"); } }
        /// <summary>
        /// Shown when a track is adding to the offlined
        /// </summary>
        public static string C_AddingToOfflinedNotice { get { return StringLoader.GetString("C_AddingToOfflinedNotice"); } }
        /// <summary>
        /// Header for the mobile advert view
        /// </summary>
        public static string C_AdvertHeader { get { return StringLoader.GetString("C_AdvertHeader"); } }
        /// <summary>
        /// Shown when adverts are set off
        /// </summary>
        public static string C_AdvertWithoutBannerText { get { return StringLoader.GetString("C_AdvertWithoutBannerText"); } }
        /// <summary>
        /// Asks the subscribed user to download the exclusive album mix.
        /// </summary>
        public static string C_AlbumExclusiveMixDownloadBody { get { return StringLoader.GetString("C_AlbumExclusiveMixDownloadBody"); } }
        /// <summary>
        /// Dialog header asking user to download the exclusive album mix.
        /// </summary>
        public static string C_AlbumExclusiveMixDownloadHeading { get { return StringLoader.GetString("C_AlbumExclusiveMixDownloadHeading"); } }
        /// <summary>
        /// plural version of song that appear after the number of songs in an album (eg, 9 songs)
        /// </summary>
        public static string C_AlbumItemTrackCountLabelPlural { get { return StringLoader.GetString("C_AlbumItemTrackCountLabelPlural"); } }
        /// <summary>
        /// singular version of song that appears after a single number of song in an album (eg, 1 song)
        /// </summary>
        public static string C_AlbumItemTrackCountLabelSingular { get { return StringLoader.GetString("C_AlbumItemTrackCountLabelSingular"); } }
        /// <summary>
        /// Album ariist page link label
        /// </summary>
        public static string C_AlbumPageArtistPageLink { get { return StringLoader.GetString("C_AlbumPageArtistPageLink"); } }
        /// <summary>
        /// Album play header
        /// </summary>
        public static string C_AlbumPageShufflePlay { get { return StringLoader.GetString("C_AlbumPageShufflePlay"); } }
        /// <summary>
        /// Album page title
        /// </summary>
        public static string C_AlbumPageTitle { get { return StringLoader.GetString("C_AlbumPageTitle"); } }
        /// <summary>
        /// plural version of (x songs) displayed under the title
        /// </summary>
        public static string C_AlbumPageTrackCountPlural { get { return StringLoader.GetString("C_AlbumPageTrackCountPlural"); } }
        /// <summary>
        /// singular version of (x songs) displayed under the title
        /// </summary>
        public static string C_AlbumPageTrackCountSingular { get { return StringLoader.GetString("C_AlbumPageTrackCountSingular"); } }
        /// <summary>
        /// The body text for the artist of the week daily mix playback failed dialog
        /// </summary>
        public static string C_AOTWDialogBody { get { return StringLoader.GetString("C_AOTWDialogBody"); } }
        /// <summary>
        /// The title text for the artist of the week daily mix playback failed dialog
        /// </summary>
        public static string C_AOTWDialogTitle { get { return StringLoader.GetString("C_AOTWDialogTitle"); } }
        /// <summary>
        /// Body description of the daily mix AOTW bonus playlist.
        /// </summary>
        public static string C_AOTWPlaylistDialogBody { get { return StringLoader.GetString("C_AOTWPlaylistDialogBody"); } }
        /// <summary>
        /// The description in the assemblyinfo.cs
        /// </summary>
        public static string C_ApplicationDescription { get { return StringLoader.GetString("C_ApplicationDescription"); } }
        /// <summary>
        /// Application Name
        /// </summary>
        public static string C_ApplicationName { get { return StringLoader.GetString("C_ApplicationName"); } }
        /// <summary>
        /// heading for the biography section on the artist page
        /// </summary>
        public static string C_ArtistBiographyHeading { get { return StringLoader.GetString("C_ArtistBiographyHeading"); } }
        /// <summary>
        /// Label for the artist dislike button
        /// </summary>
        public static string C_ArtistDislikeButton { get { return StringLoader.GetString("C_ArtistDislikeButton"); } }
        /// <summary>
        /// Artist dislike confirmation message (all lower case)
        /// </summary>
        public static string C_ArtistDislikedBody { get { return StringLoader.GetString("C_ArtistDislikedBody"); } }
        /// <summary>
        /// Artist dislike confirmation message (all lower case)
        /// </summary>
        public static string C_ArtistDislikedHeading { get { return StringLoader.GetString("C_ArtistDislikedHeading"); } }
        /// <summary>
        /// Label for the artist like button
        /// </summary>
        public static string C_ArtistLikeButton { get { return StringLoader.GetString("C_ArtistLikeButton"); } }
        /// <summary>
        /// Artist like confirmation message (all lower case)
        /// </summary>
        public static string C_ArtistLikedBody { get { return StringLoader.GetString("C_ArtistLikedBody"); } }
        /// <summary>
        /// Artist like confirmation message (all lower case)
        /// </summary>
        public static string C_ArtistLikedHeading { get { return StringLoader.GetString("C_ArtistLikedHeading"); } }
        /// <summary>
        /// The accessibilty text for the artist mix add another artist button
        /// </summary>
        public static string C_ArtistMixAddAnotherArtistText { get { return StringLoader.GetString("C_ArtistMixAddAnotherArtistText"); } }
        /// <summary>
        /// The text for the artist mix add artist button
        /// </summary>
        public static string C_ArtistMixAddArtistButton { get { return StringLoader.GetString("C_ArtistMixAddArtistButton"); } }
        /// <summary>
        /// the text displayed before the cluster of other artists on the Artist Mix profile page
        /// </summary>
        public static string C_ArtistMixAlsoFeaturing { get { return StringLoader.GetString("C_ArtistMixAlsoFeaturing"); } }
        /// <summary>
        /// In the artist list of names shown in the artist mix tile, the last separator will be this text
        /// instead of ','. e.g it will be 'One, Two and Three'.
        /// </summary>
        public static string C_ArtistMixArtistLastSeparator { get { return StringLoader.GetString("C_ArtistMixArtistLastSeparator"); } }
        /// <summary>
        /// Error message when the artist search fails
        /// </summary>
        public static string C_ArtistMixArtistSearchError { get { return StringLoader.GetString("C_ArtistMixArtistSearchError"); } }
        /// <summary>
        /// In the ArtistMix page, the list of selected artists is separated by this
        /// </summary>
        public static string C_ArtistMixArtistSeparator { get { return StringLoader.GetString("C_ArtistMixArtistSeparator"); } }
        /// <summary>
        /// Text that appears in the Create an Artist mix diologue
        /// </summary>
        public static string C_ArtistMixBodyText { get { return StringLoader.GetString("C_ArtistMixBodyText"); } }
        /// <summary>
        /// The introductory paragraph for the Artist mix page
        /// </summary>
        public static string C_ArtistMixIntroText { get { return StringLoader.GetString("C_ArtistMixIntroText"); } }
        /// <summary>
        /// The confirmation text that is shown when a mix has been created
        /// </summary>
        public static string C_ArtistMixMixCreatedText { get { return StringLoader.GetString("C_ArtistMixMixCreatedText"); } }
        /// <summary>
        /// Title of selected artists mix
        /// </summary>
        public static string C_ArtistMixNewMixTitle { get { return StringLoader.GetString("C_ArtistMixNewMixTitle"); } }
        /// <summary>
        /// The accessibilty text for the artist mix play mix button
        /// </summary>
        public static string C_ArtistMixPlayButton { get { return StringLoader.GetString("C_ArtistMixPlayButton"); } }
        /// <summary>
        /// A progress message shown while an artist mix is prepared
        /// </summary>
        public static string C_ArtistMixPreparingMessage { get { return StringLoader.GetString("C_ArtistMixPreparingMessage"); } }
        /// <summary>
        /// heading for the list of recent mixes on the artist page
        /// </summary>
        public static string C_ArtistMixRecentMixes { get { return StringLoader.GetString("C_ArtistMixRecentMixes"); } }
        /// <summary>
        /// The accessibilty text for the artist mix remove artist button
        /// </summary>
        public static string C_ArtistMixRemoveArtistText { get { return StringLoader.GetString("C_ArtistMixRemoveArtistText"); } }
        /// <summary>
        /// The text for the artist mix remove last artist button
        /// </summary>
        public static string C_ArtistMixRemoveLastArtistButton { get { return StringLoader.GetString("C_ArtistMixRemoveLastArtistButton"); } }
        /// <summary>
        /// The title text for the artist page
        /// </summary>
        public static string C_ArtistMixViewTitle { get { return StringLoader.GetString("C_ArtistMixViewTitle"); } }
        /// <summary>
        /// heading for the albums section on the artist page
        /// </summary>
        public static string C_ArtistPageAlbumsHeading { get { return StringLoader.GetString("C_ArtistPageAlbumsHeading"); } }
        /// <summary>
        /// The title text for the artist page
        /// </summary>
        public static string C_ArtistPageTitle { get { return StringLoader.GetString("C_ArtistPageTitle"); } }
        /// <summary>
        /// heading for the tracks section on the artist page
        /// </summary>
        public static string C_ArtistPageTracksHeading { get { return StringLoader.GetString("C_ArtistPageTracksHeading"); } }
        /// <summary>
        /// Text shown on tile when mix containing these artists is playing
        /// </summary>
        public static string C_ArtistPlayMixButton { get { return StringLoader.GetString("C_ArtistPlayMixButton"); } }
        /// <summary>
        /// Watermark of the Artist search field
        /// </summary>
        public static string C_ArtistSearchFieldFindPlaceholder { get { return StringLoader.GetString("C_ArtistSearchFieldFindPlaceholder"); } }
        /// <summary>
        /// Watermark of the Artist search field
        /// </summary>
        public static string C_ArtistSearchFieldPlaceholder { get { return StringLoader.GetString("C_ArtistSearchFieldPlaceholder"); } }
        /// <summary>
        /// The title text for the Artists page
        /// </summary>
        public static string C_ArtistsViewTitle { get { return StringLoader.GetString("C_ArtistsViewTitle"); } }
        /// <summary>
        /// Text for Not Authenticated message
        /// </summary>
        public static string C_AuthenticationFailedText { get { return StringLoader.GetString("C_AuthenticationFailedText"); } }
        /// <summary>
        /// Title for Not Authenticated message
        /// </summary>
        public static string C_AuthenticationFailedTitle { get { return StringLoader.GetString("C_AuthenticationFailedTitle"); } }
        /// <summary>
        /// Text for Not Authorised message
        /// </summary>
        public static string C_AuthorisationErrorText { get { return StringLoader.GetString("C_AuthorisationErrorText"); } }
        /// <summary>
        /// Title for Not Authorised message
        /// </summary>
        public static string C_AuthorisationErrorTitle { get { return StringLoader.GetString("C_AuthorisationErrorTitle"); } }
        /// <summary>
        /// Default body is: You are low on space, so we are removing one of your offline mixes and downloading your new one
        /// in it's place.
        /// </summary>
        public static string C_AutoOfflineMixPlayBody { get { return StringLoader.GetString("C_AutoOfflineMixPlayBody"); } }
        /// <summary>
        /// Short summary in headnig of daily mix playbackfailed dialog
        /// </summary>
        public static string C_AutoOfflineMixPlayHeading { get { return StringLoader.GetString("C_AutoOfflineMixPlayHeading"); } }
        /// <summary>
        /// OK
        /// </summary>
        public static string C_AutoOfflineMixPlayOKButton { get { return StringLoader.GetString("C_AutoOfflineMixPlayOKButton"); } }
        /// <summary>
        /// Back
        /// </summary>
        public static string C_BackButton { get { return StringLoader.GetString("C_BackButton"); } }
        /// <summary>
        /// Label for buy song button
        /// </summary>
        public static string C_BuySongButton { get { return StringLoader.GetString("C_BuySongButton"); } }
        /// <summary>
        /// Cancel Button
        /// </summary>
        public static string C_CancelButton { get { return StringLoader.GetString("C_CancelButton"); } }
        /// <summary>
        /// Cancel Context Menu
        /// </summary>
        public static string C_CancelContextMenu { get { return StringLoader.GetString("C_CancelContextMenu"); } }
        /// <summary>
        /// title for a (M/W) subscription on the plans page
        /// </summary>
        public static string C_CancelSubscriptionTitle { get { return StringLoader.GetString("C_CancelSubscriptionTitle"); } }
        /// <summary>
        /// Close button, for use on text elsewhere in the UI
        /// </summary>
        public static string C_CloseButton { get { return StringLoader.GetString("C_CloseButton"); } }
        /// <summary>
        /// Displayed when the mobile data connection is lost
        /// </summary>
        public static string C_ConnectivityDataLostOverlayForDownload { get { return StringLoader.GetString("C_ConnectivityDataLostOverlayForDownload"); } }
        /// <summary>
        /// Guidance for the user at network connection loss.
        /// </summary>
        public static string C_ConnectivityOptionsOverlayForDownload { get { return StringLoader.GetString("C_ConnectivityOptionsOverlayForDownload"); } }
        /// <summary>
        /// Displayed when the device is not connected to WiFi.
        /// </summary>
        public static string C_ConnectivityWifiLostOverlayForDownload { get { return StringLoader.GetString("C_ConnectivityWifiLostOverlayForDownload"); } }
        /// <summary>
        /// Continue
        /// </summary>
        public static string C_ContinueButton { get { return StringLoader.GetString("C_ContinueButton"); } }
        /// <summary>
        /// Shown when the guest user tries to download over cellular network.
        /// </summary>
        public static string C_ContinueDataOptionButtonForDownload { get { return StringLoader.GetString("C_ContinueDataOptionButtonForDownload"); } }
        public static string C_CreateTabArtistMixes { get { return StringLoader.GetString("C_CreateTabArtistMixes"); } }
        public static string C_CreateTabPlaylist { get { return StringLoader.GetString("C_CreateTabPlaylist"); } }
        /// <summary>
        /// The title text for the create Page
        /// </summary>
        public static string C_CreateViewTitle { get { return StringLoader.GetString("C_CreateViewTitle"); } }
        /// <summary>
        /// Download over cellular context menu button.
        /// </summary>
        public static string C_DataOptionButtonForDownload { get { return StringLoader.GetString("C_DataOptionButtonForDownload"); } }
        /// <summary>
        /// Delete Button
        /// </summary>
        public static string C_DeleteButton { get { return StringLoader.GetString("C_DeleteButton"); } }
        /// <summary>
        /// Delete Context Menu
        /// </summary>
        public static string C_DeleteContextMenu { get { return StringLoader.GetString("C_DeleteContextMenu"); } }
        /// <summary>
        /// Text for when the user deletes an offline mix causing it to no longer be playable offline.
        /// Message id = MSG8-083-delete-offline-conf.
        /// </summary>
        public static string C_DeleteOfflineMixConfirmationBody { get { return StringLoader.GetString("C_DeleteOfflineMixConfirmationBody"); } }
        /// <summary>
        /// Text for when the user deletes an offline mix causing it to no longer be playable offline.
        /// Message id = MSG8-083-delete-offline-conf.
        /// </summary>
        public static string C_DeleteOfflineMixConfirmationTitle { get { return StringLoader.GetString("C_DeleteOfflineMixConfirmationTitle"); } }
        public static string C_DelimiterAnd { get { return StringLoader.GetString("C_DelimiterAnd"); } }
        /// <summary>
        /// commas to separate lists
        /// </summary>
        public static string C_DelimiterComma { get { return StringLoader.GetString("C_DelimiterComma"); } }
        /// <summary>
        /// Device Id Label
        /// </summary>
        public static string C_DeviceID { get { return StringLoader.GetString("C_DeviceID"); } }
        /// <summary>
        /// Disk Full Error Title
        /// </summary>
        public static string C_DiskFullErrorTitle { get { return StringLoader.GetString("C_DiskFullErrorTitle"); } }
        /// <summary>
        /// Done
        /// </summary>
        public static string C_DoneButton { get { return StringLoader.GetString("C_DoneButton"); } }
        /// <summary>
        /// UK/EN disk full error body
        /// </summary>
        public static string C_DownloadErrorDiskFullBody { get { return StringLoader.GetString("C_DownloadErrorDiskFullBody"); } }
        /// <summary>
        /// Body: Browse My music and create a mix there.
        /// </summary>
        public static string C_DownloadErrorMixFailedBody { get { return StringLoader.GetString("C_DownloadErrorMixFailedBody"); } }
        /// <summary>
        /// Download State: Cancelled
        /// </summary>
        public static string C_DownloadStateCancelled { get { return StringLoader.GetString("C_DownloadStateCancelled"); } }
        /// <summary>
        /// Download State: Complete
        /// </summary>
        public static string C_DownloadStateComplete { get { return StringLoader.GetString("C_DownloadStateComplete"); } }
        /// <summary>
        /// Download State: Connection Error
        /// </summary>
        public static string C_DownloadStateConnectionError { get { return StringLoader.GetString("C_DownloadStateConnectionError"); } }
        /// <summary>
        /// Download State: Disk Full
        /// Hijacked to explain wp07 offline fails
        /// </summary>
        public static string C_DownloadStateDiskFull { get { return StringLoader.GetString("C_DownloadStateDiskFull"); } }
        /// <summary>
        /// Download State: Downloading
        /// </summary>
        public static string C_DownloadStateDownloading { get { return StringLoader.GetString("C_DownloadStateDownloading"); } }
        /// <summary>
        /// Download State: Failed
        /// </summary>
        public static string C_DownloadStateFailed { get { return StringLoader.GetString("C_DownloadStateFailed"); } }
        /// <summary>
        /// Offline expiry stopped in favour of a Daily mix
        /// </summary>
        public static string C_DownloadStateMixExpired { get { return StringLoader.GetString("C_DownloadStateMixExpired"); } }
        /// <summary>
        /// Download State: Offlining
        /// </summary>
        public static string C_DownloadStateOfflining { get { return StringLoader.GetString("C_DownloadStateOfflining"); } }
        /// <summary>
        /// Download State: Paused
        /// </summary>
        public static string C_DownloadStatePaused { get { return StringLoader.GetString("C_DownloadStatePaused"); } }
        /// <summary>
        /// Download State: Pending
        /// </summary>
        public static string C_DownloadStatePending { get { return StringLoader.GetString("C_DownloadStatePending"); } }
        /// <summary>
        /// Download State: Pending No Internet
        /// Hijacked to explain the pending state on WP.
        /// </summary>
        public static string C_DownloadStatePendingNoInternet { get { return StringLoader.GetString("C_DownloadStatePendingNoInternet"); } }
        /// <summary>
        /// Download State: Pending Wi-Fi needed
        /// </summary>
        public static string C_DownloadStatePendingWiFiNeeded { get { return StringLoader.GetString("C_DownloadStatePendingWiFiNeeded"); } }
        /// <summary>
        /// Body text shown beneath the create a mix heading when the user is logged in.
        /// Message id: MSG8-002
        /// </summary>
        public static string C_EmptyViewCreateAMixBody { get { return StringLoader.GetString("C_EmptyViewCreateAMixBody"); } }
        /// <summary>
        /// Heading shown on the create a mix artist page when the user is logged in.
        /// Message id: MSG8-003
        /// </summary>
        public static string C_EmptyViewCreateAMixHeading { get { return StringLoader.GetString("C_EmptyViewCreateAMixHeading"); } }
        /// <summary>
        /// Message error with played with native player.
        /// </summary>
        public static string C_ErrorNativePlayer { get { return StringLoader.GetString("C_ErrorNativePlayer"); } }
        /// <summary>
        /// Apllication quit
        /// </summary>
        public static string C_ExitButton { get { return StringLoader.GetString("C_ExitButton"); } }
        /// <summary>
        /// Failed button
        /// </summary>
        public static string C_FailedButton { get { return StringLoader.GetString("C_FailedButton"); } }
        /// <summary>
        /// Description for featured mixes (it is pinned tile so no name!)
        /// </summary>
        public static string C_FeaturedMixesDescription { get { return StringLoader.GetString("C_FeaturedMixesDescription"); } }
        /// <summary>
        /// Heading to open the user voice portal.
        /// </summary>
        public static string C_FeedbackUservoiceHeading { get { return StringLoader.GetString("C_FeedbackUservoiceHeading"); } }
        /// <summary>
        /// Message to open the user voice portal.
        /// </summary>
        public static string C_FeedbackUservoiceSubHeading { get { return StringLoader.GetString("C_FeedbackUservoiceSubHeading"); } }
        /// <summary>
        /// The title text for the Welcome page (should be same as query parameter
        /// in the 'featured mix' tile link in application manifests).
        /// </summary>
        public static string C_FTU_WelcomeHeading { get { return StringLoader.GetString("C_FTU_WelcomeHeading"); } }
        /// <summary>
        /// FTU user is invited to log in to status
        /// </summary>
        public static string C_FTU_WelcomeLogInBody { get { return StringLoader.GetString("C_FTU_WelcomeLogInBody"); } }
        /// <summary>
        /// the send text for the ftu build your profile artist page.
        /// </summary>
        public static string C_FTUBuildProfileAddArtistText { get { return StringLoader.GetString("C_FTUBuildProfileAddArtistText"); } }
        /// <summary>
        /// Confirm message when first artist is added in the FTU experience.
        /// </summary>
        public static string C_FTUBuildProfileArtistAddedConfirmMessage { get { return StringLoader.GetString("C_FTUBuildProfileArtistAddedConfirmMessage"); } }
        /// <summary>
        /// FTU build your profile page: Explanation of the process
        /// </summary>
        public static string C_FTUBuildProfilePlayMeExplanationMessage { get { return StringLoader.GetString("C_FTUBuildProfilePlayMeExplanationMessage"); } }
        /// <summary>
        /// Description of the FTU own MIX page
        /// </summary>
        public static string C_FTUBuildProfileViewDescription { get { return StringLoader.GetString("C_FTUBuildProfileViewDescription"); } }
        /// <summary>
        /// The title text for the FTU own MIX Page
        /// </summary>
        public static string C_FTUBuildProfileViewTitle { get { return StringLoader.GetString("C_FTUBuildProfileViewTitle"); } }
        /// <summary>
        /// Error message if date time not correctly set on device
        /// </summary>
        public static string C_FTUErrorDateTime { get { return StringLoader.GetString("C_FTUErrorDateTime"); } }
        /// <summary>
        /// FTU error page heading
        /// </summary>
        public static string C_FTUErrorHeading { get { return StringLoader.GetString("C_FTUErrorHeading"); } }
        /// <summary>
        /// Text to display when the device has connected to the internet over a limited connection.
        /// </summary>
        public static string C_FTUErrorInternetLimitedConnection { get { return StringLoader.GetString("C_FTUErrorInternetLimitedConnection"); } }
        /// <summary>
        /// Text to display when the device has no internet connection
        /// </summary>
        public static string C_FTUErrorInternetNotWorking { get { return StringLoader.GetString("C_FTUErrorInternetNotWorking"); } }
        /// <summary>
        /// Text to display when there has been no internet connection.
        /// </summary>
        public static string C_FTUErrorTechnicalIssues { get { return StringLoader.GetString("C_FTUErrorTechnicalIssues"); } }
        /// <summary>
        /// Defines the text to be displayed on the 1st FTU "FeaturedMixes" page (which should be
        /// the 3rd page seen by a FTU user, after the welcome and GPS pages).
        /// </summary>
        public static string C_FTUFeaturedMixesViewIntro { get { return StringLoader.GetString("C_FTUFeaturedMixesViewIntro"); } }
        /// <summary>
        /// The title text for the 1st FTU "Mix" page (which should be the 3rd page seen by a FTU
        /// user, after the welcome and GPS pages).
        /// </summary>
        public static string C_FTUFeaturedMixesViewTitle { get { return StringLoader.GetString("C_FTUFeaturedMixesViewTitle"); } }
        /// <summary>
        /// Description for the FTU mix page
        /// </summary>
        public static string C_FTUMixViewDescription { get { return StringLoader.GetString("C_FTUMixViewDescription"); } }
        /// <summary>
        /// The title text for the FTU Mix Page
        /// </summary>
        public static string C_FTUMixViewTitle { get { return StringLoader.GetString("C_FTUMixViewTitle"); } }
        /// <summary>
        /// FTU profile loading status text
        /// </summary>
        public static string C_FTUProfileLoading { get { return StringLoader.GetString("C_FTUProfileLoading"); } }
        /// <summary>
        /// Text to display at the bottom of the FTU terms view.
        /// </summary>
        public static string C_FTUTermsViewText1 { get { return StringLoader.GetString("C_FTUTermsViewText1"); } }
        /// <summary>
        /// Text to display at the bottom of the FTU terms view.
        /// </summary>
        public static string C_FTUTermsViewText2 { get { return StringLoader.GetString("C_FTUTermsViewText2"); } }
        /// <summary>
        /// Defines the title to be displayed on the FTU "Terms" page (which should be the 3rd page
        /// seen by a FTU user, after the welcome and GPS pages).
        /// </summary>
        public static string C_FTUTermsViewTitle { get { return StringLoader.GetString("C_FTUTermsViewTitle"); } }
        /// <summary>
        /// FTU error page 'try again' button
        /// </summary>
        public static string C_FTUTryAgainButton { get { return StringLoader.GetString("C_FTUTryAgainButton"); } }
        /// <summary>
        /// Generic Go Verb, used for GO buttons and whatnot.
        /// </summary>
        public static string C_GoButton { get { return StringLoader.GetString("C_GoButton"); } }
        /// <summary>
        /// Home tile title for 'featured mix' tile
        /// </summary>
        public static string C_HomeFeaturedMixes { get { return StringLoader.GetString("C_HomeFeaturedMixes"); } }
        /// <summary>
        /// Home tile title for 'artist mix' tile
        /// </summary>
        public static string C_HomeTileTitleArtistMix { get { return StringLoader.GetString("C_HomeTileTitleArtistMix"); } }
        /// <summary>
        /// Home tile title for 'discover' tile
        /// </summary>
        public static string C_HomeTileTitleDiscover { get { return StringLoader.GetString("C_HomeTileTitleDiscover"); } }
        /// <summary>
        /// Home tile title for 'picked for you' tile
        /// </summary>
        public static string C_HomeTileTitlePickedForYou { get { return StringLoader.GetString("C_HomeTileTitlePickedForYou"); } }
        /// <summary>
        /// Description for artist mix homescreen panel
        /// </summary>
        public static string C_HomeViewArtistMix { get { return StringLoader.GetString("C_HomeViewArtistMix"); } }
        /// <summary>
        /// Description for artist mix promo homescreen panel
        /// </summary>
        public static string C_HomeViewArtistMixPromo { get { return StringLoader.GetString("C_HomeViewArtistMixPromo"); } }
        /// <summary>
        /// Description for Mixes homescreen panel
        /// </summary>
        public static string C_HomeViewMixes { get { return StringLoader.GetString("C_HomeViewMixes"); } }
        /// <summary>
        /// Description for offline mixes homescreen panel
        /// </summary>
        public static string C_HomeViewOfflineMixes { get { return StringLoader.GetString("C_HomeViewOfflineMixes"); } }
        /// <summary>
        /// Description for offline promo homescreen panel
        /// </summary>
        public static string C_HomeViewOfflinePromo { get { return StringLoader.GetString("C_HomeViewOfflinePromo"); } }
        /// <summary>
        /// Text to display in Primary button on the terms and conditions prompt
        /// </summary>
        public static string C_IAgreeButton { get { return StringLoader.GetString("C_IAgreeButton"); } }
        /// <summary>
        /// Text to display in Secondary button on the terms and conditions prompt
        /// </summary>
        public static string C_IDontAgreeButton { get { return StringLoader.GetString("C_IDontAgreeButton"); } }
        /// <summary>
        /// msg for OTA credit check fail
        /// </summary>
        public static string C_IN_PremiumPurchaseCreditError { get { return StringLoader.GetString("C_IN_PremiumPurchaseCreditError"); } }
        /// <summary>
        /// Show users that they may have been charged.
        /// </summary>
        public static string C_IN_PremiumPurchaseErrorBody { get { return StringLoader.GetString("C_IN_PremiumPurchaseErrorBody"); } }
        /// <summary>
        /// Title for the Payment error
        /// </summary>
        public static string C_IN_PremiumPurchaseErrorHeading { get { return StringLoader.GetString("C_IN_PremiumPurchaseErrorHeading"); } }
        /// <summary>
        /// OTA msg none specific
        /// </summary>
        public static string C_IN_PremiumPurchaseGenericError { get { return StringLoader.GetString("C_IN_PremiumPurchaseGenericError"); } }
        /// <summary>
        /// Progress messages for partner transactions and purchase processing.
        /// </summary>
        public static string C_IN_PremiumPurchaseProcessing { get { return StringLoader.GetString("C_IN_PremiumPurchaseProcessing"); } }
        /// <summary>
        /// msg for OTA card error
        /// </summary>
        public static string C_IN_PremiumPurchaseProcessingError { get { return StringLoader.GetString("C_IN_PremiumPurchaseProcessingError"); } }
        /// <summary>
        /// msg for OTA SIM fail
        /// </summary>
        public static string C_IN_PremiumPurchaseSIMusedError { get { return StringLoader.GetString("C_IN_PremiumPurchaseSIMusedError"); } }
        /// <summary>
        /// Shown when we time out the transaction.
        /// </summary>
        public static string C_IN_PremiumPurchaseTimeout { get { return StringLoader.GetString("C_IN_PremiumPurchaseTimeout"); } }
        /// <summary>
        /// US premium purchase error - trial has been used already - ADV3-166
        /// </summary>
        public static string C_IN_PremiumUnavailableNote { get { return StringLoader.GetString("C_IN_PremiumUnavailableNote"); } }
        /// <summary>
        /// Inform the user how to cancel.
        /// </summary>
        public static string C_IN_PremiumUpsellCancelNote { get { return StringLoader.GetString("C_IN_PremiumUpsellCancelNote"); } }
        /// <summary>
        /// Get unlimited button text
        /// </summary>
        public static string C_IN_PremiumUpsellGetUnlimited { get { return StringLoader.GetString("C_IN_PremiumUpsellGetUnlimited"); } }
        /// <summary>
        /// Title for the offline track upsell telling people we allow a few skips per hour and the value of unlimited!
        /// </summary>
        public static string C_IN_PremiumUpsellSkipLimit { get { return StringLoader.GetString("C_IN_PremiumUpsellSkipLimit"); } }
        /// <summary>
        /// ADV3-146
        /// </summary>
        public static string C_IN_PremiumUpsellSkipLimitTrialNote { get { return StringLoader.GetString("C_IN_PremiumUpsellSkipLimitTrialNote"); } }
        /// <summary>
        /// MSG21-023-sub-bonus
        /// A footer for the promotion view on the subscription page which is only shown to people without a subscription.
        /// </summary>
        public static string C_IN_SubDialogSubscriptionViewPageFooter { get { return StringLoader.GetString("C_IN_SubDialogSubscriptionViewPageFooter"); } }
        /// <summary>
        /// MSG21-090-Slice-LX
        /// The PLC that detects weekly/monthly is included in the pack. If the user is on a monthly with days left, show this.
        /// </summary>
        public static string C_IN_SubDialogWeeklyMonthlyHeading { get { return StringLoader.GetString("C_IN_SubDialogWeeklyMonthlyHeading"); } }
        /// <summary>
        /// InvalidMixErrorBody
        /// </summary>
        public static string C_InvalidMixErrorBody { get { return StringLoader.GetString("C_InvalidMixErrorBody"); } }
        /// <summary>
        /// InvalidMixErrorTitle
        /// </summary>
        public static string C_InvalidMixErrorTitle { get { return StringLoader.GetString("C_InvalidMixErrorTitle"); } }
        /// <summary>
        /// FTU Location Page Button text - mail to location license
        /// </summary>
        public static string C_LicenceAgreementsLink { get { return StringLoader.GetString("C_LicenceAgreementsLink"); } }
        /// <summary>
        /// Dialog text explaining what we use the location for ('uk' version)
        /// </summary>
        public static string C_LocationPermissionDialogueBody { get { return StringLoader.GetString("C_LocationPermissionDialogueBody"); } }
        /// <summary>
        /// The link in the lp about location dialog
        /// </summary>
        public static string C_LocationPermissionDialogueBodyLink { get { return StringLoader.GetString("C_LocationPermissionDialogueBodyLink"); } }
        /// <summary>
        /// Message explaining how we use location.
        /// </summary>
        public static string C_LocationPermissionDialogueHeading { get { return StringLoader.GetString("C_LocationPermissionDialogueHeading"); } }
        /// <summary>
        /// Βody text on the FTU step 1 page (should be Welcome)
        /// </summary>
        public static string C_LocationViewDescription { get { return StringLoader.GetString("C_LocationViewDescription"); } }
        /// <summary>
        /// FTU Location Page Button text - use location
        /// </summary>
        public static string C_LocationViewUseLocationToggleTitle { get { return StringLoader.GetString("C_LocationViewUseLocationToggleTitle"); } }
        /// <summary>
        /// Low Disk Space Error Body
        /// </summary>
        public static string C_LowDiskSpaceErrorBody { get { return StringLoader.GetString("C_LowDiskSpaceErrorBody"); } }
        /// <summary>
        /// Low Disk Space Error Title
        /// </summary>
        public static string C_LowDiskSpaceErrorTitle { get { return StringLoader.GetString("C_LowDiskSpaceErrorTitle"); } }
        /// <summary>
        /// Message displayed in mandatory update dialog
        /// </summary>
        public static string C_MandatoryUpgradeBody { get { return StringLoader.GetString("C_MandatoryUpgradeBody"); } }
        /// <summary>
        /// Title of mandatory update dialog
        /// </summary>
        public static string C_MandatoryUpgradeTitle { get { return StringLoader.GetString("C_MandatoryUpgradeTitle"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_MidTierUpsellingListAds { get { return StringLoader.GetString("C_MidTierUpsellingListAds"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_MidTierUpsellingListNoCreditCard { get { return StringLoader.GetString("C_MidTierUpsellingListNoCreditCard"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_MidTierUpsellingListOffline { get { return StringLoader.GetString("C_MidTierUpsellingListOffline"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_MidTierUpsellingListSkip { get { return StringLoader.GetString("C_MidTierUpsellingListSkip"); } }
        /// <summary>
        /// ADV3-151.0
        /// </summary>
        public static string C_MidTierUpsellingSubscribeButton { get { return StringLoader.GetString("C_MidTierUpsellingSubscribeButton"); } }
        /// <summary>
        /// ADV3-160.0
        /// </summary>
        public static string C_MidTierUpsellingTrialButton { get { return StringLoader.GetString("C_MidTierUpsellingTrialButton"); } }
        public static string C_MidTierUpsellingAboutUnlimitedButton { get { return StringLoader.GetString("C_MidTierUpsellingAboutUnlimitedButton"); } }
        public static string C_MidTierUpsellingListOndemand { get { return StringLoader.GetString("C_MidTierUpsellingListOndemand"); } }
        public static string C_MidTierUpsellingSubtitle { get { return StringLoader.GetString("C_MidTierUpsellingSubtitle"); } }
        public static string C_MidTierUpsellingTitle { get { return StringLoader.GetString("C_MidTierUpsellingTitle"); } }
        public static string C_MidTierUpsellingUnlimitedSubtitle { get { return StringLoader.GetString("C_MidTierUpsellingUnlimitedSubtitle"); } }
        public static string C_MidTierUpsellingUnlimitedText { get { return StringLoader.GetString("C_MidTierUpsellingUnlimitedText"); } }
        /// <summary>
        /// Mixes
        /// </summary>
        public static string C_MixesButton { get { return StringLoader.GetString("C_MixesButton"); } }
        /// <summary>
        /// The title text for the MixGenres Page
        /// </summary>
        public static string C_MixesCategoriesView { get { return StringLoader.GetString("C_MixesCategoriesView"); } }
        /// <summary>
        /// plural version of (x mixes) displayed under the title
        /// </summary>
        public static string C_MixesCountPlural { get { return StringLoader.GetString("C_MixesCountPlural"); } }
        /// <summary>
        /// singular version of (x mixes) displayed under the title
        /// </summary>
        public static string C_MixesCountSingular { get { return StringLoader.GetString("C_MixesCountSingular"); } }
        /// <summary>
        /// The title text for the MixGenres Page
        /// </summary>
        public static string C_MixesFeaturedView { get { return StringLoader.GetString("C_MixesFeaturedView"); } }
        /// <summary>
        /// Name of Picked For You MixSuperGroup
        /// </summary>
        public static string C_MixesPickedGroupName { get { return StringLoader.GetString("C_MixesPickedGroupName"); } }
        /// <summary>
        /// The body text for the OtaMixes Page
        /// </summary>
        public static string C_MixesViewBody { get { return StringLoader.GetString("C_MixesViewBody"); } }
        /// <summary>
        /// The title text for the Mix Page
        /// </summary>
        public static string C_MixesViewTitle { get { return StringLoader.GetString("C_MixesViewTitle"); } }
        /// <summary>
        /// Title for genres page in lifex
        /// </summary>
        public static string C_MixGenresView { get { return StringLoader.GetString("C_MixGenresView"); } }
        /// <summary>
        /// Header for the featuring artists field
        /// </summary>
        public static string C_MixInfoFeaturing { get { return StringLoader.GetString("C_MixInfoFeaturing"); } }
        /// <summary>
        /// Button to play mix
        /// </summary>
        public static string C_MixInfoPlayMixButton { get { return StringLoader.GetString("C_MixInfoPlayMixButton"); } }
        /// <summary>
        /// Button to take this mix offline
        /// </summary>
        public static string C_MixInfoTakeMixOfflineButton { get { return StringLoader.GetString("C_MixInfoTakeMixOfflineButton"); } }
        /// <summary>
        /// When the mix is selected this is the first entry in the kebab menu allowing the mix to be played.
        /// </summary>
        public static string C_MixMenuPlayMix { get { return StringLoader.GetString("C_MixMenuPlayMix"); } }
        /// <summary>
        /// MSG21-143-Slice-LX
        /// The bonus days link in the unlimited view should bring you to a new promotion view.
        /// </summary>
        public static string C_GarvaToUnlimitedUpsellButton { get { return StringLoader.GetString("C_GarvaToUnlimitedUpsellButton"); } }
        /// <summary>
        /// Mix share
        /// </summary>
        public static string C_MixShareBody { get { return StringLoader.GetString("C_MixShareBody"); } }
        /// <summary>
        /// Share mix ui label
        /// </summary>
        public static string C_MixShareButton { get { return StringLoader.GetString("C_MixShareButton"); } }
        /// <summary>
        /// Body of email share
        /// </summary>
        public static string C_MixShareEmailBody { get { return StringLoader.GetString("C_MixShareEmailBody"); } }
        /// <summary>
        /// Subject of email share
        /// </summary>
        public static string C_MixShareEmailSubject { get { return StringLoader.GetString("C_MixShareEmailSubject"); } }
        /// <summary>
        /// Used as title in WP mixshare cha cha
        /// </summary>
        public static string C_MixSharePlayerTitle { get { return StringLoader.GetString("C_MixSharePlayerTitle"); } }
        /// <summary>
        /// More from artist link
        /// </summary>
        public static string C_MoreFromArtistLink { get { return StringLoader.GetString("C_MoreFromArtistLink"); } }
        /// <summary>
        /// FTU Location Page Button text - privacy policy
        /// </summary>
        public static string C_MusicPrivacyPolicyLink { get { return StringLoader.GetString("C_MusicPrivacyPolicyLink"); } }
        /// <summary>
        /// MyMix body
        /// </summary>
        public static string C_MyMixBodyText { get { return StringLoader.GetString("C_MyMixBodyText"); } }
        /// <summary>
        /// My Mix edit button
        /// </summary>
        public static string C_MyMixEditButton { get { return StringLoader.GetString("C_MyMixEditButton"); } }
        /// <summary>
        /// MyMix heading
        /// </summary>
        public static string C_MyMixHeading { get { return StringLoader.GetString("C_MyMixHeading"); } }
        /// <summary>
        /// MyMix headingText
        /// </summary>
        public static string C_MyMixHeadingText { get { return StringLoader.GetString("C_MyMixHeadingText"); } }
        /// <summary>
        /// MyMix MyFavourites Link
        /// </summary>
        public static string C_MyMixMyFavouritesAddText { get { return StringLoader.GetString("C_MyMixMyFavouritesAddText"); } }
        /// <summary>
        /// Body: Check how artists influence mix
        /// </summary>
        public static string C_MyMixMyFavouritesHelpText { get { return StringLoader.GetString("C_MyMixMyFavouritesHelpText"); } }
        /// <summary>
        /// Warning Page Add more of your favourite artists to see this placeholder - App currently says "Add More"
        /// </summary>
        public static string C_MyMixNotEnoughArtistsWarningAddMoreButton { get { return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningAddMoreButton"); } }
        /// <summary>
        /// Warning Page body
        /// </summary>
        public static string C_MyMixNotEnoughArtistsWarningBody { get { return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningBody"); } }
        /// <summary>
        /// Warning Page Button text
        /// </summary>
        public static string C_MyMixNotEnoughArtistsWarningContinueAnywayButton { get { return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningContinueAnywayButton"); } }
        /// <summary>
        /// Warning Page heading
        /// </summary>
        public static string C_MyMixNotEnoughArtistsWarningHeading { get { return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningHeading"); } }
        /// <summary>
        /// Body to explain that mixes will work offline after the permissions have been changed
        /// </summary>
        public static string C_MyMixOfflineWarningBody { get { return StringLoader.GetString("C_MyMixOfflineWarningBody"); } }
        /// <summary>
        /// Heading to explain that mixes will work offline after the permissions have been changed
        /// </summary>
        public static string C_MyMixOfflineWarningHeading { get { return StringLoader.GetString("C_MyMixOfflineWarningHeading"); } }
        /// <summary>
        /// My mix profile page artist page button text
        /// </summary>
        public static string C_MyMixProfileArtistFinishButton { get { return StringLoader.GetString("C_MyMixProfileArtistFinishButton"); } }
        /// <summary>
        /// My mix profile page artist page heading text
        /// </summary>
        public static string C_MyMixProfileArtistHeadingText { get { return StringLoader.GetString("C_MyMixProfileArtistHeadingText"); } }
        /// <summary>
        /// My mix profile page artist page search watermark text
        /// </summary>
        public static string C_MyMixProfileArtistSearchPlaceholderText { get { return StringLoader.GetString("C_MyMixProfileArtistSearchPlaceholderText"); } }
        /// <summary>
        /// plural version of (X artists selected) display on top of artist page
        /// </summary>
        public static string C_MyMixProfileArtistSelectedTextPlural { get { return StringLoader.GetString("C_MyMixProfileArtistSelectedTextPlural"); } }
        /// <summary>
        /// singular version of (X artists selected) display on top of artist page
        /// </summary>
        public static string C_MyMixProfileArtistSelectedTextSingular { get { return StringLoader.GetString("C_MyMixProfileArtistSelectedTextSingular"); } }
        /// <summary>
        /// MyMix Profile Artist Help Text
        /// </summary>
        public static string C_MyMixProfileArtistsHelpText { get { return StringLoader.GetString("C_MyMixProfileArtistsHelpText"); } }
        /// <summary>
        /// My mix profile page complete button text
        /// </summary>
        public static string C_MyMixProfileFinishedAddingContinueButton { get { return StringLoader.GetString("C_MyMixProfileFinishedAddingContinueButton"); } }
        /// <summary>
        /// My mix profile page completed text
        /// </summary>
        public static string C_MyMixProfileFinishedAddingText { get { return StringLoader.GetString("C_MyMixProfileFinishedAddingText"); } }
        /// <summary>
        /// My mix profile page genre page heading text
        /// </summary>
        public static string C_MyMixProfileGenreHeadingText { get { return StringLoader.GetString("C_MyMixProfileGenreHeadingText"); } }
        /// <summary>
        /// My mix profile page genre page continue button
        /// </summary>
        public static string C_MyMixProfileGenreNextButton { get { return StringLoader.GetString("C_MyMixProfileGenreNextButton"); } }
        /// <summary>
        /// plural version of (X artists selected) display on top of genre page
        /// </summary>
        public static string C_MyMixProfileGenreSelectedTextPlural { get { return StringLoader.GetString("C_MyMixProfileGenreSelectedTextPlural"); } }
        /// <summary>
        /// singular version of (X artists selected) display on top of genre page
        /// </summary>
        public static string C_MyMixProfileGenreSelectedTextSingular { get { return StringLoader.GetString("C_MyMixProfileGenreSelectedTextSingular"); } }
        /// <summary>
        /// Mymix genre Help Text
        /// </summary>
        public static string C_MyMixProfileGenresHelpText { get { return StringLoader.GetString("C_MyMixProfileGenresHelpText"); } }
        /// <summary>
        /// My mix profile page title
        /// </summary>
        public static string C_MyMixProfileHeading { get { return StringLoader.GetString("C_MyMixProfileHeading"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that removes playlist appearance.
        /// </summary>
        public static string C_MyMixProfilePreparing1Text { get { return StringLoader.GetString("C_MyMixProfilePreparing1Text"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that adds artists
        /// </summary>
        public static string C_MyMixProfilePreparing2Text { get { return StringLoader.GetString("C_MyMixProfilePreparing2Text"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that adds artists
        /// </summary>
        public static string C_MyMixProfilePreparing3Text { get { return StringLoader.GetString("C_MyMixProfilePreparing3Text"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that adds artists
        /// </summary>
        public static string C_MyMixProfilePreparing4Text { get { return StringLoader.GetString("C_MyMixProfilePreparing4Text"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that removes artists
        /// </summary>
        public static string C_MyMixProfilePreparing5Text { get { return StringLoader.GetString("C_MyMixProfilePreparing5Text"); } }
        /// <summary>
        /// The text displayed on the stage of mix preparation that replaces genres
        /// </summary>
        public static string C_MyMixProfilePreparing6Text { get { return StringLoader.GetString("C_MyMixProfilePreparing6Text"); } }
        /// <summary>
        /// My mix tile subtitle when signed out but not yet profiled
        /// </summary>
        public static string C_MyMixTileSubtitleAddFavourites { get { return StringLoader.GetString("C_MyMixTileSubtitleAddFavourites"); } }
        /// <summary>
        /// plural version of (x favourite artists) displayed as subtitle on my mix tile
        /// </summary>
        public static string C_MyMixTileSubtitleArtistPlural { get { return StringLoader.GetString("C_MyMixTileSubtitleArtistPlural"); } }
        /// <summary>
        /// singular version of (x favourite artists) displayed as subtitle on my mix tile
        /// </summary>
        public static string C_MyMixTileSubtitleArtistSingular { get { return StringLoader.GetString("C_MyMixTileSubtitleArtistSingular"); } }
        /// <summary>
        /// Used for the naming in the tile select and setting of the mix player title
        /// </summary>
        public static string C_MyMixTileTitle { get { return StringLoader.GetString("C_MyMixTileTitle"); } }
        /// <summary>
        /// Account
        /// </summary>
        public static string C_NavigationMenuHeaderSubtextMyAccount { get { return StringLoader.GetString("C_NavigationMenuHeaderSubtextMyAccount"); } }
        /// <summary>
        /// Not Signed In
        /// </summary>
        public static string C_NavigationMenuHeaderSubtextSignedOutUser { get { return StringLoader.GetString("C_NavigationMenuHeaderSubtextSignedOutUser"); } }
        /// <summary>
        /// Main Menu: Home item
        /// </summary>
        public static string C_NavigationMenuItemHome { get { return StringLoader.GetString("C_NavigationMenuItemHome"); } }
        /// <summary>
        /// Generic non-specific message to warn of potential network charges.
        /// Body: [data/region] charges may apply
        /// </summary>
        public static string C_NetworkChargeReminder { get { return StringLoader.GetString("C_NetworkChargeReminder"); } }
        /// <summary>
        /// Text for Network Issue message
        /// </summary>
        public static string C_NetworkIssueErrorText { get { return StringLoader.GetString("C_NetworkIssueErrorText"); } }
        /// <summary>
        /// Title for Network Issue message
        /// </summary>
        public static string C_NetworkIssueErrorTitle { get { return StringLoader.GetString("C_NetworkIssueErrorTitle"); } }
        /// <summary>
        /// Text for Network Unavailable message
        /// </summary>
        public static string C_NetworkUnavailableErrorText { get { return StringLoader.GetString("C_NetworkUnavailableErrorText"); } }
        /// <summary>
        /// Title for Network Unavailable message
        /// </summary>
        public static string C_NetworkUnavailableErrorTitle { get { return StringLoader.GetString("C_NetworkUnavailableErrorTitle"); } }
        /// <summary>
        /// No
        /// </summary>
        public static string C_NoButton { get { return StringLoader.GetString("C_NoButton"); } }
        /// <summary>
        /// Title for profile notification
        /// Tags: ${0} = Title of mix
        /// </summary>
        public static string C_Notification_NewMixTitle { get { return StringLoader.GetString("C_Notification_NewMixTitle"); } }
        /// <summary>
        /// Title for profile notification
        /// </summary>
        public static string C_Notification_Profile1 { get { return StringLoader.GetString("C_Notification_Profile1"); } }
        /// <summary>
        /// Second Body for profile notification
        /// </summary>
        public static string C_Notification_Profile1Title { get { return StringLoader.GetString("C_Notification_Profile1Title"); } }
        /// <summary>
        /// Title for profile notification
        /// </summary>
        public static string C_Notification_Profile2 { get { return StringLoader.GetString("C_Notification_Profile2"); } }
        /// <summary>
        /// Second Body for profile notification
        /// </summary>
        public static string C_Notification_Profile2Title { get { return StringLoader.GetString("C_Notification_Profile2Title"); } }
        /// <summary>
        /// Welcome notification body
        /// </summary>
        public static string C_Notification_Welcome { get { return StringLoader.GetString("C_Notification_Welcome"); } }
        /// <summary>
        /// Not now
        /// </summary>
        public static string C_NotNowButton { get { return StringLoader.GetString("C_NotNowButton"); } }
        /// <summary>
        /// Media Control header
        /// </summary>
        public static string C_NowPlayingEmptyMessage { get { return StringLoader.GetString("C_NowPlayingEmptyMessage"); } }
        /// <summary>
        /// Body text for the NPS delight moment dialogue. (MSG9-502)
        /// </summary>
        public static string C_NPSDelightfulMomentDialogueBody { get { return StringLoader.GetString("C_NPSDelightfulMomentDialogueBody"); } }
        /// <summary>
        /// Heading text for the NPS delight moment dialogue. (MSG9-501)
        /// </summary>
        public static string C_NPSDelightfulMomentDialogueHeading { get { return StringLoader.GetString("C_NPSDelightfulMomentDialogueHeading"); } }
        /// <summary>
        /// The NPS 'Send' view email field. (MSG9-006)
        /// </summary>
        public static string C_NPSViewEmailFieldText { get { return StringLoader.GetString("C_NPSViewEmailFieldText"); } }
        /// <summary>
        /// The NPS 'Send' view email prompt text. (MSG9-006)
        /// </summary>
        public static string C_NPSViewEmailText { get { return StringLoader.GetString("C_NPSViewEmailText"); } }
        /// <summary>
        /// The high NPS rating description text. (MSG9-003)
        /// </summary>
        public static string C_NPSViewHighRatingText { get { return StringLoader.GetString("C_NPSViewHighRatingText"); } }
        /// <summary>
        /// The introduction text for the NPS 'send' view. (MSG9-001)
        /// </summary>
        public static string C_NPSViewIntroText { get { return StringLoader.GetString("C_NPSViewIntroText"); } }
        /// <summary>
        /// The NPS 'Send' view long privacy text. (MSG9-007)
        /// </summary>
        public static string C_NPSViewLegalText { get { return StringLoader.GetString("C_NPSViewLegalText"); } }
        /// <summary>
        /// The low NPS rating description text. (MSG9-004)
        /// </summary>
        public static string C_NPSViewLowRatingText { get { return StringLoader.GetString("C_NPSViewLowRatingText"); } }
        /// <summary>
        /// The NPS 'Send' view score field. (MSG9-008)
        /// </summary>
        public static string C_NPSViewScoreFieldText { get { return StringLoader.GetString("C_NPSViewScoreFieldText"); } }
        /// <summary>
        /// The NPS 'Send' view score prompt text. (MSG9-008)
        /// </summary>
        public static string C_NPSViewScoreText { get { return StringLoader.GetString("C_NPSViewScoreText"); } }
        /// <summary>
        /// The NPS 'Send' view tap description text. (MSG9-005)
        /// </summary>
        public static string C_NPSViewTapDescriptionText { get { return StringLoader.GetString("C_NPSViewTapDescriptionText"); } }
        /// <summary>
        /// The thanks text for the NPS 'send' view. (MSG9-002)
        /// </summary>
        public static string C_NPSViewThanksText { get { return StringLoader.GetString("C_NPSViewThanksText"); } }
        /// <summary>
        /// Results found numeric lede
        /// </summary>
        public static string C_NumberOfResultsFound { get { return StringLoader.GetString("C_NumberOfResultsFound"); } }
        /// <summary>
        /// Albums
        /// </summary>
        public static string C_OfflineAlbumsTab { get { return StringLoader.GetString("C_OfflineAlbumsTab"); } }
        /// <summary>
        /// plural version of (x songs) displayed under the title
        /// </summary>
        public static string C_OfflineAlbumsTrackCountPlural { get { return StringLoader.GetString("C_OfflineAlbumsTrackCountPlural"); } }
        /// <summary>
        /// singular version of (x songs) displayed under the title
        /// </summary>
        public static string C_OfflineAlbumsTrackCountSingular { get { return StringLoader.GetString("C_OfflineAlbumsTrackCountSingular"); } }
        /// <summary>
        /// songs
        /// </summary>
        public static string C_OfflineAlbumsTrackLabel { get { return StringLoader.GetString("C_OfflineAlbumsTrackLabel"); } }
        /// <summary>
        /// plural version of (x days left)- MSG8-051d
        /// </summary>
        public static string C_OfflineDaysLeftPlural { get { return StringLoader.GetString("C_OfflineDaysLeftPlural"); } }
        /// <summary>
        /// singular version of (x days left)- MSG8-051e
        /// </summary>
        public static string C_OfflineDaysLeftSingular { get { return StringLoader.GetString("C_OfflineDaysLeftSingular"); } }
        /// <summary>
        /// Warning about
        /// </summary>
        public static string C_OfflineDiskFullErrorBody { get { return StringLoader.GetString("C_OfflineDiskFullErrorBody"); } }
        /// <summary>
        /// plural version of Expires in X days
        /// </summary>
        public static string C_OfflineExpiryPlural { get { return StringLoader.GetString("C_OfflineExpiryPlural"); } }
        /// <summary>
        /// singular version of Expires in X days
        /// </summary>
        public static string C_OfflineExpirySingular { get { return StringLoader.GetString("C_OfflineExpirySingular"); } }
        /// <summary>
        /// Expires on DATE - MSG8-051
        /// </summary>
        public static string C_OfflineExpiryText { get { return StringLoader.GetString("C_OfflineExpiryText"); } }
        /// <summary>
        /// MSG8-053-mix-info-help-d
        /// </summary>
        public static string C_OfflineHelpBody { get { return StringLoader.GetString("C_OfflineHelpBody"); } }
        /// <summary>
        /// MSG8-053-mix-info-help-d
        /// </summary>
        public static string C_OfflineHelpLink { get { return StringLoader.GetString("C_OfflineHelpLink"); } }
        /// <summary>
        /// MSG8-030/031-info-help-a
        /// </summary>
        public static string C_OfflineHelpTitle { get { return StringLoader.GetString("C_OfflineHelpTitle"); } }
        /// <summary>
        /// MSG8-030/031-info-help-a-subscribed
        /// </summary>
        public static string C_OfflineHelpUnlimitedBody { get { return StringLoader.GetString("C_OfflineHelpUnlimitedBody"); } }
        /// <summary>
        /// Text for limit reached error body when saving a song for offline play
        /// </summary>
        public static string C_OfflineLimitReachedBody { get { return StringLoader.GetString("C_OfflineLimitReachedBody"); } }
        /// <summary>
        /// Text for limit reached error tile when saving a song for offline play
        /// </summary>
        public static string C_OfflineLimitReachedTitle { get { return StringLoader.GetString("C_OfflineLimitReachedTitle"); } }
        /// <summary>
        /// Help Dialogue body text in the Offline Mixes tab.
        /// </summary>
        public static string C_OfflineMixesHelpDialogBody { get { return StringLoader.GetString("C_OfflineMixesHelpDialogBody"); } }
        /// <summary>
        /// Help Dialogue button text in the Offline Mixes tab.
        /// </summary>
        public static string C_OfflineMixesHelpDialogButton { get { return StringLoader.GetString("C_OfflineMixesHelpDialogButton"); } }
        /// <summary>
        /// Help Dialogue heading text in the Offline Mixes tab.
        /// </summary>
        public static string C_OfflineMixesHelpDialogHeading { get { return StringLoader.GetString("C_OfflineMixesHelpDialogHeading"); } }
        /// <summary>
        /// MSG8-051a
        /// </summary>
        public static string C_OfflineMixesTab { get { return StringLoader.GetString("C_OfflineMixesTab"); } }
        /// <summary>
        /// Body text warning user they need to reacquire an expired mix
        /// </summary>
        public static string C_OfflineRefreshRequiredBody { get { return StringLoader.GetString("C_OfflineRefreshRequiredBody"); } }
        /// <summary>
        /// Title text warning user they need to reacquire an expired mix
        /// </summary>
        public static string C_OfflineRefreshRequiredTitle { get { return StringLoader.GetString("C_OfflineRefreshRequiredTitle"); } }
        /// <summary>
        /// MSG8-079-save-song-for-offline-info-null-state-b
        /// </summary>
        public static string C_OfflineSongsEmptyPlaceholderBody { get { return StringLoader.GetString("C_OfflineSongsEmptyPlaceholderBody"); } }
        /// <summary>
        /// MSG8-079-save-song-for-offline-info-null-state-a
        /// </summary>
        public static string C_OfflineSongsEmptyPlaceholderHeading { get { return StringLoader.GetString("C_OfflineSongsEmptyPlaceholderHeading"); } }
        /// <summary>
        /// Heading to explain that a user can take a mix offline after the permissions have been changed
        /// (they can't save a song yet they can take a song offline)
        /// </summary>
        public static string C_OfflineSongsFTUEmptyViewHeader { get { return StringLoader.GetString("C_OfflineSongsFTUEmptyViewHeader"); } }
        /// <summary>
        /// Body to explain that a user can take a mix offline after the permissions have been changed
        /// (They can't save a song yet can they take a song offline)
        /// </summary>
        public static string C_OfflineSongsFTUEmptyViewMain { get { return StringLoader.GetString("C_OfflineSongsFTUEmptyViewMain"); } }
        /// <summary>
        /// Songs
        /// </summary>
        public static string C_OfflineSongsTab { get { return StringLoader.GetString("C_OfflineSongsTab"); } }
        /// <summary>
        /// Message title when a free user tries to take a track offline
        /// </summary>
        public static string C_OfflineTrackUpsellTitle { get { return StringLoader.GetString("C_OfflineTrackUpsellTitle"); } }
        /// <summary>
        /// Message displayed when a free user tries to take a track offline
        /// </summary>
        public static string C_OfflineUpsellMessage { get { return StringLoader.GetString("C_OfflineUpsellMessage"); } }
        /// <summary>
        /// Blurb about how to save songs and create offline mixes, when user is offline.
        /// </summary>
        public static string C_OfflineViewHowTo { get { return StringLoader.GetString("C_OfflineViewHowTo"); } }
        /// <summary>
        /// MSG8-051b
        /// </summary>
        public static string C_OfflineViewIntro { get { return StringLoader.GetString("C_OfflineViewIntro"); } }
        /// <summary>
        /// MSG8-051
        /// </summary>
        public static string C_OfflineViewTitle { get { return StringLoader.GetString("C_OfflineViewTitle"); } }
        /// <summary>
        /// OK
        /// </summary>
        public static string C_OkButton { get { return StringLoader.GetString("C_OkButton"); } }
        /// <summary>
        /// Message displayed when a free user tries to play on demand or on a playlist
        /// Msg11-7.d [397]
        /// </summary>
        public static string C_OnDemandPlayUpsellMessage { get { return StringLoader.GetString("C_OnDemandPlayUpsellMessage"); } }
        /// <summary>
        /// Message title when a free user tries to play on demand or on a playlist
        /// MSG11-7.d [395]
        /// </summary>
        public static string C_OnDemandPlayUpsellTitle { get { return StringLoader.GetString("C_OnDemandPlayUpsellTitle"); } }
        /// <summary>
        ///  OpenSource license
        /// </summary>
        public static string C_OpenSourceLink { get { return StringLoader.GetString("C_OpenSourceLink"); } }
        /// <summary>
        /// Body text for FTU slide 1
        /// </summary>
        public static string C_Overview1Body { get { return StringLoader.GetString("C_Overview1Body"); } }
        /// <summary>
        /// Title for FTU slide 1
        /// </summary>
        public static string C_Overview1Title { get { return StringLoader.GetString("C_Overview1Title"); } }
        /// <summary>
        /// Body text for FTU slide 2
        /// </summary>
        public static string C_Overview2Body { get { return StringLoader.GetString("C_Overview2Body"); } }
        /// <summary>
        /// Title for FTU slide 2
        /// </summary>
        public static string C_Overview2Title { get { return StringLoader.GetString("C_Overview2Title"); } }
        /// <summary>
        /// Body text for FTU slide 3
        /// </summary>
        public static string C_Overview3Body { get { return StringLoader.GetString("C_Overview3Body"); } }
        /// <summary>
        /// Title for FTU slide 3
        /// </summary>
        public static string C_Overview3Title { get { return StringLoader.GetString("C_Overview3Title"); } }
        /// <summary>
        /// Inform user why their upgrade may have failed.
        /// Message id MSG8-059.
        /// </summary>
        public static string C_PaymentFailedDialogBody { get { return StringLoader.GetString("C_PaymentFailedDialogBody"); } }
        /// <summary>
        /// Pin To Start button in appbar
        /// </summary>
        public static string C_PinToStartButton { get { return StringLoader.GetString("C_PinToStartButton"); } }
        /// <summary>
        /// Pin To Start context menu
        /// </summary>
        public static string C_PinToStartContextMenu { get { return StringLoader.GetString("C_PinToStartContextMenu"); } }
        /// <summary>
        /// Shown beside an artist in the mix info screen in the taken offline mix UI.
        /// </summary>
        public static string C_PlayArtistMix { get { return StringLoader.GetString("C_PlayArtistMix"); } }
        /// <summary>
        /// Player: Buy Song context menu
        /// </summary>
        public static string C_PlayerBuySongContextMenu { get { return StringLoader.GetString("C_PlayerBuySongContextMenu"); } }
        /// <summary>
        /// Menu item title: High Quality
        /// </summary>
        public static string C_PlayerKebabHighQuality { get { return StringLoader.GetString("C_PlayerKebabHighQuality"); } }
        /// <summary>
        /// Menu item title: High Quality Off
        /// </summary>
        public static string C_PlayerKebabHighQualityOff { get { return StringLoader.GetString("C_PlayerKebabHighQualityOff"); } }
        /// <summary>
        /// Menu item title: High Quality On
        /// </summary>
        public static string C_PlayerKebabHighQualityOn { get { return StringLoader.GetString("C_PlayerKebabHighQualityOn"); } }
        /// <summary>
        /// Menu item that shows when we can play an album mix while offline.
        /// </summary>
        public static string C_PlayerKebabOfflineTrack { get { return StringLoader.GetString("C_PlayerKebabOfflineTrack"); } }
        /// <summary>
        /// ProfremierOnly button text - opens save to playlist view
        /// </summary>
        public static string C_PlayerKebabPremiumAddToPlaylist { get { return StringLoader.GetString("C_PlayerKebabPremiumAddToPlaylist"); } }
        /// <summary>
        /// Player: Menu header - playing from mix
        /// </summary>
        public static string C_PlayerMenuHeader { get { return StringLoader.GetString("C_PlayerMenuHeader"); } }
        /// <summary>
        /// Player: Menu header - playing saved tracks
        /// </summary>
        public static string C_PlayerSavedTracksHeader { get { return StringLoader.GetString("C_PlayerSavedTracksHeader"); } }
        /// <summary>
        /// Playlists upsell text
        /// </summary>
        public static string C_PlaylistUpsellMessage { get { return StringLoader.GetString("C_PlaylistUpsellMessage"); } }
        /// <summary>
        /// Playlists upsell title
        /// </summary>
        public static string C_PlaylistUpsellTitle { get { return StringLoader.GetString("C_PlaylistUpsellTitle"); } }
        /// <summary>
        /// title of the create mix by location button
        /// </summary>
        public static string C_PlayMeButton { get { return StringLoader.GetString("C_PlayMeButton"); } }
        /// <summary>
        /// title of the Enter your name to personalise button
        /// </summary>
        public static string C_PlayMeNameButton { get { return StringLoader.GetString("C_PlayMeNameButton"); } }
        /// <summary>
        /// Shown beside a track in the offline mix UI when the user has an offline mix selected
        /// </summary>
        public static string C_PlaySavedTrack { get { return StringLoader.GetString("C_PlaySavedTrack"); } }
        /// <summary>
        /// ADV3-162.0
        /// </summary>
        public static string C_PremierUpsellingSubtitle { get { return StringLoader.GetString("C_PremierUpsellingSubtitle"); } }
        /// <summary>
        /// ADV3-150.0
        /// </summary>
        public static string C_PremierUpsellingText { get { return StringLoader.GetString("C_PremierUpsellingText"); } }
        /// <summary>
        /// ADV3-150.0
        /// </summary>
        public static string C_PremierUpsellingTitle { get { return StringLoader.GetString("C_PremierUpsellingTitle"); } }
        /// <summary>
        /// Menu item that shows for albums/tracks when adding to a playlist that is offline
        /// </summary>
        public static string C_PremiumAddTracksToPlaylist { get { return StringLoader.GetString("C_PremiumAddTracksToPlaylist"); } }
        /// <summary>
        /// Cancel - as in cancel the new playlist dialog
        /// </summary>
        public static string C_PremiumCancelButton { get { return StringLoader.GetString("C_PremiumCancelButton"); } }
        /// <summary>
        /// Prompt about whether you really want to delete a playlist
        /// </summary>
        public static string C_PremiumConfirmPlaylistDelete { get { return StringLoader.GetString("C_PremiumConfirmPlaylistDelete"); } }
        /// <summary>
        /// Prompt about whether you really want to delete a playlist
        /// </summary>
        public static string C_PremiumConfirmPlaylistDeleteTitle { get { return StringLoader.GetString("C_PremiumConfirmPlaylistDeleteTitle"); } }
        /// <summary>
        /// Heading to allow the user to enter a new playlist name
        /// </summary>
        public static string C_PremiumNamePlaylist { get { return StringLoader.GetString("C_PremiumNamePlaylist"); } }
        /// <summary>
        /// Heading to allow the user to enter a new playlist name
        /// </summary>
        public static string C_PremiumNamePlaylistTitle { get { return StringLoader.GetString("C_PremiumNamePlaylistTitle"); } }
        /// <summary>
        /// Body, UK premium limit message
        /// </summary>
        public static string C_PremiumNewDeviceBody { get { return StringLoader.GetString("C_PremiumNewDeviceBody"); } }
        /// <summary>
        /// Heading, UK premium limit message
        /// </summary>
        public static string C_PremiumNewDeviceHeading { get { return StringLoader.GetString("C_PremiumNewDeviceHeading"); } }
        /// <summary>
        /// Menu item that shows for albums/tracks when adding to a playlist
        /// </summary>
        public static string C_PremiumOpenPlaylist { get { return StringLoader.GetString("C_PremiumOpenPlaylist"); } }
        /// <summary>
        /// Text shown when a track is added to the playlist
        /// </summary>
        public static string C_PremiumPlaylistAddConfirmationBody { get { return StringLoader.GetString("C_PremiumPlaylistAddConfirmationBody"); } }
        /// <summary>
        /// Button on from list box of playlists to create a new playlist
        /// </summary>
        public static string C_PremiumPlaylistAddToNewPLButton { get { return StringLoader.GetString("C_PremiumPlaylistAddToNewPLButton"); } }
        /// <summary>
        /// Heading to allow the user to select from the list of existing playlists
        /// </summary>
        public static string C_PremiumPlaylistAddToSelectHeading { get { return StringLoader.GetString("C_PremiumPlaylistAddToSelectHeading"); } }
        /// <summary>
        /// Menu item that appears when on a playlist details page
        /// </summary>
        public static string C_PremiumPlaylistEdit { get { return StringLoader.GetString("C_PremiumPlaylistEdit"); } }
        /// <summary>
        /// Message ID PRE7-003-license
        /// </summary>
        public static string C_PremiumPlaylistLicenseIssue { get { return StringLoader.GetString("C_PremiumPlaylistLicenseIssue"); } }
        /// <summary>
        /// Message ID PRE7-003-license
        /// </summary>
        public static string C_PremiumPlaylistLicenseIssueTitle { get { return StringLoader.GetString("C_PremiumPlaylistLicenseIssueTitle"); } }
        /// <summary>
        /// Hint text to allow the entering of a playlist name
        /// </summary>
        public static string C_PremiumPlaylistNameHintLabel { get { return StringLoader.GetString("C_PremiumPlaylistNameHintLabel"); } }
        /// <summary>
        /// Shown when the user's entered name is already taken
        /// </summary>
        public static string C_PremiumPlaylistNameUsedLabel { get { return StringLoader.GetString("C_PremiumPlaylistNameUsedLabel"); } }
        /// <summary>
        /// Premium FTU intro name entry title
        /// </summary>
        public static string C_PremiumPlaylistNameYourPLHeading { get { return StringLoader.GetString("C_PremiumPlaylistNameYourPLHeading"); } }
        /// <summary>
        /// Playlist hint label
        /// </summary>
        public static string C_PremiumPlaylistPlaylistDefaultLabel { get { return StringLoader.GetString("C_PremiumPlaylistPlaylistDefaultLabel"); } }
        /// <summary>
        /// Message ID OO9-075
        /// </summary>
        public static string C_PremiumPlaylistShareProblemBody { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemBody"); } }
        /// <summary>
        /// Message ID OO9-075
        /// </summary>
        public static string C_PremiumPlaylistShareProblemContinueButton { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemContinueButton"); } }
        /// <summary>
        /// Message ID OO9-075
        /// </summary>
        public static string C_PremiumPlaylistShareProblemGoBackButton { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemGoBackButton"); } }
        /// <summary>
        /// Message ID OO9-075
        /// </summary>
        public static string C_PremiumPlaylistShareProblemHeading { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemHeading"); } }
        /// <summary>
        /// Message is X albums (should be placed after palylist rule problem message).
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleAlbumLimitPlural { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleAlbumLimitPlural"); } }
        /// <summary>
        /// Message is X album (should be placed after palylist rule problem message).
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleAlbumLimitSingular { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleAlbumLimitSingular"); } }
        /// <summary>
        /// Message is X artists (should be placed after palylist rule problem message).
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleArtistLimitPlural { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleArtistLimitPlural"); } }
        /// <summary>
        /// Message is 1 artist (should be placed after palylist rule problem message).
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleArtistLimitSingular { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleArtistLimitSingular"); } }
        /// <summary>
        /// Message is There are too few tracks. The minimum number per playlist is N for this to be shared.
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleMinTracks { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleMinTracks"); } }
        /// <summary>
        /// Message is There are duplicate tracks in the playlist, who's appears X times. Duplicates are
        /// not allowed in shared playlists
        /// </summary>
        public static string C_PremiumPlaylistShareProblemRuleNoRepeats { get { return StringLoader.GetString("C_PremiumPlaylistShareProblemRuleNoRepeats"); } }
        /// <summary>
        /// Playlist intro - heading
        /// </summary>
        public static string C_PremiumPlaylistTabIntroHeading { get { return StringLoader.GetString("C_PremiumPlaylistTabIntroHeading"); } }
        /// <summary>
        /// Playlist intro
        /// </summary>
        public static string C_PremiumPlaylistTabIntroText { get { return StringLoader.GetString("C_PremiumPlaylistTabIntroText"); } }
        /// <summary>
        /// Context menu to delete a playlist
        /// </summary>
        public static string C_PremiumRemovePlaylist { get { return StringLoader.GetString("C_PremiumRemovePlaylist"); } }
        /// <summary>
        /// Ok label on remove playlist dialog
        /// </summary>
        public static string C_PremiumRemovePlaylistConfirm { get { return StringLoader.GetString("C_PremiumRemovePlaylistConfirm"); } }
        /// <summary>
        /// Context menu to rename a playlist
        /// </summary>
        public static string C_PremiumRenamePlaylist { get { return StringLoader.GetString("C_PremiumRenamePlaylist"); } }
        /// <summary>
        /// Dialog title of rename playlist dialog
        /// </summary>
        public static string C_PremiumRenamePlaylistTitle { get { return StringLoader.GetString("C_PremiumRenamePlaylistTitle"); } }
        /// <summary>
        /// Body of dialog shown when premium license is changed
        /// </summary>
        public static string C_PremiumTierChangeBody { get { return StringLoader.GetString("C_PremiumTierChangeBody"); } }
        /// <summary>
        /// Heading of dialog shown when premium license is changed
        /// </summary>
        public static string C_PremiumTierChangeHeading { get { return StringLoader.GetString("C_PremiumTierChangeHeading"); } }
        /// <summary>
        /// Message displayed in dialog shown when premium license is changed and user was not offered refund.
        /// </summary>
        public static string C_PremiumTierChangeNoRefundBody { get { return StringLoader.GetString("C_PremiumTierChangeNoRefundBody"); } }
        /// <summary>
        /// Title of the dialog shown when premium license is changed and user was not offered refund.
        /// </summary>
        public static string C_PremiumTierChangeNoRefundHeading { get { return StringLoader.GetString("C_PremiumTierChangeNoRefundHeading"); } }
        /// <summary>
        /// Message displayed in dialog shown when premium license is changed and user was offered refund.
        /// </summary>
        public static string C_PremiumTierChangeRefundBody { get { return StringLoader.GetString("C_PremiumTierChangeRefundBody"); } }
        /// <summary>
        /// Title of the dialog shown when premium license is changed and user was offered refund.
        /// </summary>
        public static string C_PremiumTierChangeRefundHeading { get { return StringLoader.GetString("C_PremiumTierChangeRefundHeading"); } }
        /// <summary>
        /// Body of dialog shown when premium license is changed because the price is changed.
        /// </summary>
        public static string C_PremiumTierPricePointChangeBody { get { return StringLoader.GetString("C_PremiumTierPricePointChangeBody"); } }
        /// <summary>
        /// Heading of dialog shown when premium license is changed because the price is changed.
        /// </summary>
        public static string C_PremiumTierPricePointChangeHeading { get { return StringLoader.GetString("C_PremiumTierPricePointChangeHeading"); } }
        /// <summary>
        /// User informed that they are going to be taken to LIVE payment flow when they click on upgrade.
        /// Message id "MSG8-056a-upgrade-price-change"
        /// </summary>
        public static string C_PremiumUpgradePriceChangeBody { get { return StringLoader.GetString("C_PremiumUpgradePriceChangeBody"); } }
        /// <summary>
        /// Change button on dialog alerting them of price change.
        /// Message id "MSG8-056a-upgrade-price-change"
        /// </summary>
        public static string C_PremiumUpgradePriceChangeButton { get { return StringLoader.GetString("C_PremiumUpgradePriceChangeButton"); } }
        /// <summary>
        /// Cancel button on dialog alertng them of price change.
        /// </summary>
        public static string C_PremiumUpgradePriceChangeCancel { get { return StringLoader.GetString("C_PremiumUpgradePriceChangeCancel"); } }
        /// <summary>
        /// Title of dialog to alert them of price change.
        /// Message id "MSG8-056a-upgrade-price-change"
        /// </summary>
        public static string C_PremiumUpgradePriceChangeHeading { get { return StringLoader.GetString("C_PremiumUpgradePriceChangeHeading"); } }
        /// <summary>
        /// User is going to be upgraded to LIVE version of the premium tier's price.
        /// Message Id = MSG8-074-upgrade-price-change-warning
        /// </summary>
        public static string C_PremiumUpgradeWarningBody { get { return StringLoader.GetString("C_PremiumUpgradeWarningBody"); } }
        /// <summary>
        /// The button label on the dialog to alert them they are going to be upgraded to new price.
        /// Message Id = MSG8-074-upgrade-price-change-warning
        /// </summary>
        public static string C_PremiumUpgradeWarningChangeButton { get { return StringLoader.GetString("C_PremiumUpgradeWarningChangeButton"); } }
        /// <summary>
        /// The cancel button on the dialog to alert them they are going to be upgraded to new price.
        /// Alert dialog to tell them it's about to happen.
        /// </summary>
        public static string C_PremiumUpgradeWarningChangeCancel { get { return StringLoader.GetString("C_PremiumUpgradeWarningChangeCancel"); } }
        /// <summary>
        /// The title of the dialog to alert them they are going to be upgraded to new price.
        /// Message Id = MSG8-074-upgrade-price-change-warning
        /// </summary>
        public static string C_PremiumUpgradeWarningHeading { get { return StringLoader.GetString("C_PremiumUpgradeWarningHeading"); } }
        /// <summary>
        /// Upsell Prompt Body: Text shown to free users in non-USA when they have been trying to play on demand.
        /// Msg7-014-upsell-ondemand
        /// </summary>
        public static string C_PremiumUpsellAudioAdBody { get { return StringLoader.GetString("C_PremiumUpsellAudioAdBody"); } }
        /// <summary>
        /// Upsell Prompt Heading: Shown to free users in non-USA when they have been trying to play on demand.
        /// Msg7-014-upsell-audioad
        /// </summary>
        public static string C_PremiumUpsellAudioAdHeading { get { return StringLoader.GetString("C_PremiumUpsellAudioAdHeading"); } }
        /// <summary>
        /// Trial button: Use in USA only.
        /// ADV3-155.0
        /// </summary>
        public static string C_PremiumUpsellAudioAdTrialButton { get { return StringLoader.GetString("C_PremiumUpsellAudioAdTrialButton"); } }
        /// <summary>
        /// Trial button: Use in USA only.
        /// ADV3-156.1
        /// </summary>
        public static string C_PremiumUpsellAudioAdTrialNote { get { return StringLoader.GetString("C_PremiumUpsellAudioAdTrialNote"); } }
        /// <summary>
        /// Displayed as -U$S0,09 Daily when price is optionally displayed.
        /// </summary>
        public static string C_PremiumUpsellDaily { get { return StringLoader.GetString("C_PremiumUpsellDaily"); } }
        /// <summary>
        /// Displayed as -price Monthly when price is optionally displayed.
        /// </summary>
        public static string C_PremiumUpsellMonthly { get { return StringLoader.GetString("C_PremiumUpsellMonthly"); } }
        /// <summary>
        /// ADV3-149
        /// </summary>
        public static string C_PremiumUpsellNotNowButton { get { return StringLoader.GetString("C_PremiumUpsellNotNowButton"); } }
        /// <summary>
        /// MSG11-7-d-397 When you've used X offline tracks already
        /// </summary>
        public static string C_PremiumUpsellOfflineLimitBody { get { return StringLoader.GetString("C_PremiumUpsellOfflineLimitBody"); } }
        /// <summary>
        /// MSG11-7-d-370
        /// ADV3-161
        /// </summary>
        public static string C_PremiumUpsellOfflineLimitBuyButton { get { return StringLoader.GetString("C_PremiumUpsellOfflineLimitBuyButton"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_PremiumUpsellOfflineLimitBuyNote { get { return StringLoader.GetString("C_PremiumUpsellOfflineLimitBuyNote"); } }
        /// <summary>
        /// MSG11-7-d-382
        /// ADV3-156.0
        /// </summary>
        public static string C_PremiumUpsellOfflineLimitTrialButton { get { return StringLoader.GetString("C_PremiumUpsellOfflineLimitTrialButton"); } }
        /// <summary>
        /// ADV3-156.1
        /// </summary>
        public static string C_PremiumUpsellOfflineLimitTrialNote { get { return StringLoader.GetString("C_PremiumUpsellOfflineLimitTrialNote"); } }
        /// <summary>
        /// Title to show in upsell for "DailyAdsOnlyPremier"
        /// Message id = Msg7-012-upsell-skip
        /// </summary>
        public static string C_PremiumUpsellSkipLimit { get { return StringLoader.GetString("C_PremiumUpsellSkipLimit"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_PremiumUpsellSkipLimitBuyButton { get { return StringLoader.GetString("C_PremiumUpsellSkipLimitBuyButton"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_PremiumUpsellSkipLimitBuyNote { get { return StringLoader.GetString("C_PremiumUpsellSkipLimitBuyNote"); } }
        /// <summary>
        /// ADV3-156.0
        /// </summary>
        public static string C_PremiumUpsellSkipLimitTrialButton { get { return StringLoader.GetString("C_PremiumUpsellSkipLimitTrialButton"); } }
        /// <summary>
        /// ADV3-156.1
        /// </summary>
        public static string C_PremiumUpsellSkipLimitTrialNote { get { return StringLoader.GetString("C_PremiumUpsellSkipLimitTrialNote"); } }
        /// <summary>
        /// ADV3-145
        /// </summary>
        public static string C_PremiumUpsellTracksBody { get { return StringLoader.GetString("C_PremiumUpsellTracksBody"); } }
        /// <summary>
        /// ADV3-145
        /// </summary>
        public static string C_PremiumUpsellTracksHeading { get { return StringLoader.GetString("C_PremiumUpsellTracksHeading"); } }
        /// <summary>
        /// ADV3-149
        /// </summary>
        public static string C_PremiumUpsellTracksNotNow { get { return StringLoader.GetString("C_PremiumUpsellTracksNotNow"); } }
        /// <summary>
        /// MSG11-7-d [397] When you've used X offline tracks already
        /// </summary>
        public static string C_PremiumUpsellTracksOfflineBody { get { return StringLoader.GetString("C_PremiumUpsellTracksOfflineBody"); } }
        /// <summary>
        /// MSG11-7-d-[378] When a free user wants to add track to playlist
        /// </summary>
        public static string C_PremiumUpsellTracksPlaylistBody { get { return StringLoader.GetString("C_PremiumUpsellTracksPlaylistBody"); } }
        /// <summary>
        /// ADV3-145
        /// </summary>
        public static string C_PremiumUpsellTracksStartTrial { get { return StringLoader.GetString("C_PremiumUpsellTracksStartTrial"); } }
        /// <summary>
        /// Displayed as -U$S0,09 Weekly when price is optionally displayed.
        /// </summary>
        public static string C_PremiumUpsellWeekly { get { return StringLoader.GetString("C_PremiumUpsellWeekly"); } }
        /// <summary>
        /// Displayed as -U$S0,09 Yearly when price is optionally displayed.
        /// </summary>
        public static string C_PremiumUpsellYearly { get { return StringLoader.GetString("C_PremiumUpsellYearly"); } }
        /// <summary>
        /// privacy policy
        /// </summary>
        public static string C_PrivacyPolicyLink { get { return StringLoader.GetString("C_PrivacyPolicyLink"); } }
        /// <summary>
        /// Profile blocked out - usage prompt for guests.
        /// </summary>
        public static string C_ProfileCreateSkipButton { get { return StringLoader.GetString("C_ProfileCreateSkipButton"); } }
        /// <summary>
        /// Radio data - warning body
        /// </summary>
        public static string C_RadioDataChargeWarningBody { get { return StringLoader.GetString("C_RadioDataChargeWarningBody"); } }
        /// <summary>
        /// Radio data - warning title
        /// </summary>
        public static string C_RadioDataChargeWarningTitle { get { return StringLoader.GetString("C_RadioDataChargeWarningTitle"); } }
        /// <summary>
        /// Recently played header
        /// </summary>
        public static string C_RecentlyPlayed { get { return StringLoader.GetString("C_RecentlyPlayed"); } }
        /// <summary>
        /// Retry Button
        /// </summary>
        public static string C_RefreshButton { get { return StringLoader.GetString("C_RefreshButton"); } }
        /// <summary>
        /// Context Menu text for retrying at offline a track/mix
        /// </summary>
        public static string C_RefreshContextMenu { get { return StringLoader.GetString("C_RefreshContextMenu"); } }
        /// <summary>
        /// Remove From Offline Button
        /// </summary>
        public static string C_RemoveButton { get { return StringLoader.GetString("C_RemoveButton"); } }
        /// <summary>
        /// Remove From Offline Context Menu
        /// </summary>
        public static string C_RemoveContextMenu { get { return StringLoader.GetString("C_RemoveContextMenu"); } }
        /// <summary>
        /// Section header for list of removed albums in offline albums screen
        /// </summary>
        public static string C_RemovedAlbumsSectionHeader { get { return StringLoader.GetString("C_RemovedAlbumsSectionHeader"); } }
        /// <summary>
        /// Section header for list of removed songs in offline songs screen
        /// </summary>
        public static string C_RemovedSongsSectionHeader { get { return StringLoader.GetString("C_RemovedSongsSectionHeader"); } }
        /// <summary>
        /// Notice reminds users to remove songs occasionally
        /// </summary>
        public static string C_RemoveTracksNoticeForThinSlice { get { return StringLoader.GetString("C_RemoveTracksNoticeForThinSlice"); } }
        /// <summary>
        /// Retry
        /// </summary>
        public static string C_RetryButton { get { return StringLoader.GetString("C_RetryButton"); } }
        /// <summary>
        /// Context Menu text for retrying at offline a track/mix
        /// </summary>
        public static string C_RetryContextMenu { get { return StringLoader.GetString("C_RetryContextMenu"); } }
        /// <summary>
        /// User has not yet aquired licences for saved sectin - reassure them.
        /// Message id: MSG8-068-loading-saved-section.
        /// </summary>
        public static string C_SavedSectionFTULoadingBody { get { return StringLoader.GetString("C_SavedSectionFTULoadingBody"); } }
        /// <summary>
        /// User has not yet aquired licences for saved sectin - reassure them.
        /// Message id: MSG8-068-loading-saved-section.
        /// </summary>
        public static string C_SavedSectionFTULoadingHeading { get { return StringLoader.GetString("C_SavedSectionFTULoadingHeading"); } }
        /// <summary>
        /// Text of notification shown when an album is added to collection
        /// </summary>
        public static string C_SavedToCollectionNotice { get { return StringLoader.GetString("C_SavedToCollectionNotice"); } }
        /// <summary>
        /// In ctrls kebab menu, use to add a track/album to their collection.
        /// </summary>
        public static string C_SaveSongKebabButton { get { return StringLoader.GetString("C_SaveSongKebabButton"); } }
        /// <summary>
        /// String show in the kebab menu to take a song/album offline
        /// </summary>
        public static string C_SaveTrackOffline { get { return StringLoader.GetString("C_SaveTrackOffline"); } }
        /// <summary>
        /// Search All link if more than 2 of any type: free users
        /// </summary>
        public static string C_SearchAllPromtFree { get { return StringLoader.GetString("C_SearchAllPromtFree"); } }
        /// <summary>
        /// Search All link if more than 2 of any type: paid users
        /// </summary>
        public static string C_SearchAllPromtPaid { get { return StringLoader.GetString("C_SearchAllPromtPaid"); } }
        /// <summary>
        /// Search hint
        /// </summary>
        public static string C_SearchHint { get { return StringLoader.GetString("C_SearchHint"); } }
        /// <summary>
        /// Shown when the query returns no records
        /// </summary>
        public static string C_SearchResultsNoResults { get { return StringLoader.GetString("C_SearchResultsNoResults"); } }
        /// <summary>
        /// Button on search WP Pivot to show entire album results
        /// </summary>
        public static string C_SearchResultsTabAlbumsButton { get { return StringLoader.GetString("C_SearchResultsTabAlbumsButton"); } }
        /// <summary>
        /// Button on search WP Pivot to show entire artist results
        /// </summary>
        public static string C_SearchResultsTabArtistsButton { get { return StringLoader.GetString("C_SearchResultsTabArtistsButton"); } }
        /// <summary>
        /// Button on search WP Pivot to show entire track results
        /// </summary>
        public static string C_SearchResultsTabTracksButton { get { return StringLoader.GetString("C_SearchResultsTabTracksButton"); } }
        /// <summary>
        /// Searching requires an internet connection
        /// </summary>
        public static string C_SearchViewNoInternetError { get { return StringLoader.GetString("C_SearchViewNoInternetError"); } }
        /// <summary>
        /// Text for Secure Connection Error message
        /// </summary>
        public static string C_SecureConnectionErrorText { get { return StringLoader.GetString("C_SecureConnectionErrorText"); } }
        /// <summary>
        /// Title for Secure Connection Error message
        /// </summary>
        public static string C_SecureConnectionErrorTitle { get { return StringLoader.GetString("C_SecureConnectionErrorTitle"); } }
        /// <summary>
        /// Display all
        /// </summary>
        public static string C_SeeAll { get { return StringLoader.GetString("C_SeeAll"); } }
        /// <summary>
        /// Send - as in send the email containing the log files
        /// </summary>
        public static string C_SendButton { get { return StringLoader.GetString("C_SendButton"); } }
        /// <summary>
        /// Send Logs
        /// </summary>
        public static string C_SendLogsButton { get { return StringLoader.GetString("C_SendLogsButton"); } }
        /// <summary>
        /// Failed sending log.
        /// </summary>
        public static string C_SendLogsFailedBody { get { return StringLoader.GetString("C_SendLogsFailedBody"); } }
        /// <summary>
        /// Succeeded sending log.
        /// </summary>
        public static string C_SendLogsSuccessBody { get { return StringLoader.GetString("C_SendLogsSuccessBody"); } }
        /// <summary>
        /// Send Logs view title
        /// </summary>
        public static string C_SendLogsTitle { get { return StringLoader.GetString("C_SendLogsTitle"); } }
        /// <summary>
        /// Text for Service Error message
        /// </summary>
        public static string C_ServiceErrorText { get { return StringLoader.GetString("C_ServiceErrorText"); } }
        /// <summary>
        /// Title for Service Error message
        /// </summary>
        public static string C_ServiceErrorTitle { get { return StringLoader.GetString("C_ServiceErrorTitle"); } }
        /// <summary>
        /// FTU Location Page Button text - service terms
        /// </summary>
        public static string C_ServiceTermsLink { get { return StringLoader.GetString("C_ServiceTermsLink"); } }
        /// <summary>
        /// Audio Quality description
        /// </summary>
        public static string C_SettingsAudioQualityBody { get { return StringLoader.GetString("C_SettingsAudioQualityBody"); } }
        /// <summary>
        /// Audio Quality heading
        /// </summary>
        public static string C_SettingsAudioQualityHeading { get { return StringLoader.GetString("C_SettingsAudioQualityHeading"); } }
        /// <summary>
        /// Audio quality over mobile settings
        /// </summary>
        public static string C_SettingsAudioQualityOverMobile { get { return StringLoader.GetString("C_SettingsAudioQualityOverMobile"); } }
        /// <summary>
        /// Audio quality over WiFi settings
        /// </summary>
        public static string C_SettingsAudioQualityOverWiFi { get { return StringLoader.GetString("C_SettingsAudioQualityOverWiFi"); } }
        /// <summary>
        /// Settings
        /// </summary>
        public static string C_Settingsbutton { get { return StringLoader.GetString("C_Settingsbutton"); } }
        /// <summary>
        /// MSG8-023b-FTU_ProfileLanguage
        /// </summary>
        public static string C_SettingsLanguagesDescription { get { return StringLoader.GetString("C_SettingsLanguagesDescription"); } }
        /// <summary>
        /// MSG8-023-FTU_ProfileLanguage
        /// </summary>
        public static string C_SettingsLanguagesTitle { get { return StringLoader.GetString("C_SettingsLanguagesTitle"); } }
        /// <summary>
        /// Text of Settings menu item
        /// </summary>
        public static string C_SettingsMenuItem { get { return StringLoader.GetString("C_SettingsMenuItem"); } }
        /// <summary>
        /// DEPRECATED FTU Location Page Button text - receive emails
        /// </summary>
        public static string C_SettingsNewslettersText { get { return StringLoader.GetString("C_SettingsNewslettersText"); } }
        /// <summary>
        /// DEPRECATED FTU Location Page Button text - join mix
        /// </summary>
        public static string C_SettingsNewslettersTitle { get { return StringLoader.GetString("C_SettingsNewslettersTitle"); } }
        /// <summary>
        /// Link to Subscribe
        /// </summary>
        public static string C_SettingsSubscriptionLink { get { return StringLoader.GetString("C_SettingsSubscriptionLink"); } }
        /// <summary>
        /// The title text for the Settings Pivot-About Page
        /// </summary>
        public static string C_SettingsViewAboutTitle { get { return StringLoader.GetString("C_SettingsViewAboutTitle"); } }
        public static string C_SettingsViewDataCollectionDescription { get { return StringLoader.GetString("C_SettingsViewDataCollectionDescription"); } }
        public static string C_SettingsViewDataCollectionSwitch { get { return StringLoader.GetString("C_SettingsViewDataCollectionSwitch"); } }
        public static string C_SettingsViewDataCollectionTitle { get { return StringLoader.GetString("C_SettingsViewDataCollectionTitle"); } }
        /// <summary>
        /// The title text for the Settings Pivot-Feedback Page
        /// </summary>
        public static string C_SettingsViewFeedbackTitle { get { return StringLoader.GetString("C_SettingsViewFeedbackTitle"); } }
        /// <summary>
        /// The title text for the Settings Pivot-Help Page
        /// </summary>
        public static string C_SettingsViewHelpTitle { get { return StringLoader.GetString("C_SettingsViewHelpTitle"); } }
        /// <summary>
        /// The title text for the Location Settings Pivot
        /// </summary>
        public static string C_SettingsViewLocationTitle { get { return StringLoader.GetString("C_SettingsViewLocationTitle"); } }
        /// <summary>
        /// Descriptive hyperlink text in the settings signin view to swap to the signup view
        /// </summary>
        public static string C_SettingsViewSignupLoginLink { get { return StringLoader.GetString("C_SettingsViewSignupLoginLink"); } }
        /// <summary>
        /// The title text for the Settings Page
        /// </summary>
        public static string C_SettingsViewTitle { get { return StringLoader.GetString("C_SettingsViewTitle"); } }
        /// <summary>
        /// Sign In
        /// </summary>
        public static string C_SigninLink { get { return StringLoader.GetString("C_SigninLink"); } }
        /// <summary>
        /// Sign Out
        /// </summary>
        public static string C_SignoutButton { get { return StringLoader.GetString("C_SignoutButton"); } }
        /// <summary>
        /// Account view signup link
        /// </summary>
        public static string C_SignupLink { get { return StringLoader.GetString("C_SignupLink"); } }
        /// <summary>
        /// Skip Button
        /// </summary>
        public static string C_SkipButton { get { return StringLoader.GetString("C_SkipButton"); } }
        /// <summary>
        /// MSG8-081-skip-limit-tiers-b
        /// </summary>
        public static string C_SkipLimitDialogBody { get { return StringLoader.GetString("C_SkipLimitDialogBody"); } }
        /// <summary>
        /// MSG8-081-skip-limit-tiers-a
        /// </summary>
        public static string C_SkipLimitDialogTitle { get { return StringLoader.GetString("C_SkipLimitDialogTitle"); } }
        /// <summary>
        /// Songs
        /// </summary>
        public static string C_SongsButton { get { return StringLoader.GetString("C_SongsButton"); } }
        /// <summary>
        /// MSG15-MarketingSlogan
        /// </summary>
        public static string C_SplashStrapline { get { return StringLoader.GetString("C_SplashStrapline"); } }
        /// <summary>
        /// Invite user to leave review in AppStore/Google play etc.
        /// </summary>
        public static string C_StoreReviewDialogueBody { get { return StringLoader.GetString("C_StoreReviewDialogueBody"); } }
        /// <summary>
        /// Title of dialog inviting user to leave review in AppStore/Google Play etc.
        /// </summary>
        public static string C_StoreReviewDialogueHeading { get { return StringLoader.GetString("C_StoreReviewDialogueHeading"); } }
        /// <summary>
        /// ADV3-155.1 Generic label indicating a trial is available.
        /// </summary>
        public static string C_SubAcquireFreeTrialLabel { get { return StringLoader.GetString("C_SubAcquireFreeTrialLabel"); } }
        /// <summary>
        /// ADV3-155
        /// </summary>
        public static string C_SubDialogAlreadyTriedBody { get { return StringLoader.GetString("C_SubDialogAlreadyTriedBody"); } }
        /// <summary>
        /// ADV3-155
        /// </summary>
        public static string C_SubDialogAlreadyTriedHeading { get { return StringLoader.GetString("C_SubDialogAlreadyTriedHeading"); } }
        /// <summary>
        /// Buy a Te$t Subscription button
        /// </summary>
        public static string C_SubDialogBuyButton { get { return StringLoader.GetString("C_SubDialogBuyButton"); } }
        /// <summary>
        /// Asked when you click on Cancel Subscription
        /// </summary>
        public static string C_SubDialogCancelConfirmBody { get { return StringLoader.GetString("C_SubDialogCancelConfirmBody"); } }
        /// <summary>
        /// The answer that lets you carry on to cancel the subscription
        /// </summary>
        public static string C_SubDialogCancelConfirmButtonGo { get { return StringLoader.GetString("C_SubDialogCancelConfirmButtonGo"); } }
        /// <summary>
        /// The answer that takes you back and doesn't cancel subscription
        /// </summary>
        public static string C_SubDialogCancelConfirmButtonStop { get { return StringLoader.GetString("C_SubDialogCancelConfirmButtonStop"); } }
        /// <summary>
        /// Title of dialog to confirm the request to cancel
        /// </summary>
        public static string C_SubDialogCancelConfirmHeading { get { return StringLoader.GetString("C_SubDialogCancelConfirmHeading"); } }
        /// <summary>
        /// Cancel Subscription link on normal subscription page
        /// </summary>
        public static string C_SubDialogCancelSubscriptionButton { get { return StringLoader.GetString("C_SubDialogCancelSubscriptionButton"); } }
        /// <summary>
        /// DEV USE ONLY.  plural version of (x Days)
        /// </summary>
        public static string C_SubDialogDayPlural { get { return StringLoader.GetString("C_SubDialogDayPlural"); } }
        /// <summary>
        /// DEV USE ONLY.  Singular version of (1 Day)
        /// </summary>
        public static string C_SubDialogDaySingular { get { return StringLoader.GetString("C_SubDialogDaySingular"); } }
        /// <summary>
        /// ADV3-157
        /// </summary>
        public static string C_SubDialogExpiresBuyButton { get { return StringLoader.GetString("C_SubDialogExpiresBuyButton"); } }
        /// <summary>
        /// "Expires" date label for subscription starting with date.
        /// </summary>
        public static string C_SubDialogExpiresLabel { get { return StringLoader.GetString("C_SubDialogExpiresLabel"); } }
        /// <summary>
        /// DEV Use ONLY. plural version of (x time Hours)
        /// </summary>
        public static string C_SubDialogHourPlural { get { return StringLoader.GetString("C_SubDialogHourPlural"); } }
        /// <summary>
        /// DEV USE ONLY.  singular version of (X time Hours)
        /// </summary>
        public static string C_SubDialogHourSingular { get { return StringLoader.GetString("C_SubDialogHourSingular"); } }
        /// <summary>
        /// plural version of (x Months)
        /// </summary>
        public static string C_SubDialogMonthPlural { get { return StringLoader.GetString("C_SubDialogMonthPlural"); } }
        /// <summary>
        /// Singular version of (1 Months)
        /// </summary>
        public static string C_SubDialogMonthSingular { get { return StringLoader.GetString("C_SubDialogMonthSingular"); } }
        /// <summary>
        /// ADV3-160.5
        /// </summary>
        public static string C_SubDialogNoDowngradeBody { get { return StringLoader.GetString("C_SubDialogNoDowngradeBody"); } }
        /// <summary>
        /// ADV3-160.0
        /// </summary>
        public static string C_SubDialogNoDowngradeButton { get { return StringLoader.GetString("C_SubDialogNoDowngradeButton"); } }
        /// <summary>
        /// ADV3-160.5
        /// </summary>
        public static string C_SubDialogNoDowngradeHeading { get { return StringLoader.GetString("C_SubDialogNoDowngradeHeading"); } }
        /// <summary>
        /// ADV3-153 (Appeared only in the free slice)
        /// </summary>
        public static string C_SubDialogPaymentProblemBody { get { return StringLoader.GetString("C_SubDialogPaymentProblemBody"); } }
        /// <summary>
        /// ADV3-153 (Appeared only in the free slice)
        /// </summary>
        public static string C_SubDialogPaymentProblemButton { get { return StringLoader.GetString("C_SubDialogPaymentProblemButton"); } }
        /// <summary>
        /// ADV3-153 (Appeared only in the free slice)
        /// </summary>
        public static string C_SubDialogPaymentProblemHeading { get { return StringLoader.GetString("C_SubDialogPaymentProblemHeading"); } }
        /// <summary>
        /// MSG8-060-payment-problem-country-check Message body
        /// </summary>
        public static string C_SubDialogPayProbCountryBody { get { return StringLoader.GetString("C_SubDialogPayProbCountryBody"); } }
        /// <summary>
        /// MSG8-060-payment-problem-country-check Message heading
        /// </summary>
        public static string C_SubDialogPayProbCountryHeading { get { return StringLoader.GetString("C_SubDialogPayProbCountryHeading"); } }
        /// <summary>
        /// "Renews" date label for subscription with renewing subscription.
        /// </summary>
        public static string C_SubDialogRenewsLabel { get { return StringLoader.GetString("C_SubDialogRenewsLabel"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_SubDialogStartedBody { get { return StringLoader.GetString("C_SubDialogStartedBody"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_SubDialogStartedButton { get { return StringLoader.GetString("C_SubDialogStartedButton"); } }
        /// <summary>
        /// ADV3-161
        /// </summary>
        public static string C_SubDialogStartedHeading { get { return StringLoader.GetString("C_SubDialogStartedHeading"); } }
        /// <summary>
        /// ADV3-156
        /// </summary>
        public static string C_SubDialogStartTrialButton { get { return StringLoader.GetString("C_SubDialogStartTrialButton"); } }
        /// <summary>
        /// "Subscription cancelled" label in subscription view.
        /// </summary>
        public static string C_SubDialogSubCancelledLabel { get { return StringLoader.GetString("C_SubDialogSubCancelledLabel"); } }
        /// <summary>
        /// D, @X.YY , (number of days, cost and recurrence). Dev use only!
        /// </summary>
        public static string C_SubDialogSubCostDuration { get { return StringLoader.GetString("C_SubDialogSubCostDuration"); } }
        /// <summary>
        /// "Subscription" Description label in subscription view.
        /// </summary>
        public static string C_SubDialogSubDescription { get { return StringLoader.GetString("C_SubDialogSubDescription"); } }
        /// <summary>
        /// "X (days/hours/week) left) - on free trial!" label in subscription view.
        /// </summary>
        public static string C_SubDialogSubFreeLabel { get { return StringLoader.GetString("C_SubDialogSubFreeLabel"); } }
        /// <summary>
        /// DevUse only text to diaply subscroption label in the tier pricepoint 5 experience
        /// </summary>
        public static string C_SubDialogSubLabel { get { return StringLoader.GetString("C_SubDialogSubLabel"); } }
        /// <summary>
        /// "How you will be charged" label in subscription view.
        /// </summary>
        public static string C_SubDialogSubscriptionViewPageFooter { get { return StringLoader.GetString("C_SubDialogSubscriptionViewPageFooter"); } }
        /// <summary>
        /// "Current subscription" label in subscription view.
        /// </summary>
        public static string C_SubDialogSubscriptionViewPageHeading { get { return StringLoader.GetString("C_SubDialogSubscriptionViewPageHeading"); } }
        /// <summary>
        /// ADV3-160.6
        /// </summary>
        public static string C_SubDialogSwapTrialBody { get { return StringLoader.GetString("C_SubDialogSwapTrialBody"); } }
        /// <summary>
        /// ADV3-160.0
        /// </summary>
        public static string C_SubDialogSwapTrialButton { get { return StringLoader.GetString("C_SubDialogSwapTrialButton"); } }
        /// <summary>
        /// ADV3-160.6
        /// </summary>
        public static string C_SubDialogSwapTrialHeading { get { return StringLoader.GetString("C_SubDialogSwapTrialHeading"); } }
        /// <summary>
        /// MSG21-028-Sub-Expired
        /// Ads, no skips UX displayed when subscription expires
        /// </summary>
        public static string C_SubDialogTrialEndedBody { get { return StringLoader.GetString("C_SubDialogTrialEndedBody"); } }
        /// <summary>
        /// ADV3-157
        /// </summary>
        public static string C_SubDialogTrialEndedHeading { get { return StringLoader.GetString("C_SubDialogTrialEndedHeading"); } }
        /// <summary>
        /// MSG21-070-Slice-LX/MSG21-071
        /// </summary>
        public static string C_SubDialogTrialWelcomeBody { get { return StringLoader.GetString("C_SubDialogTrialWelcomeBody"); } }
        public static string C_SubDialogTrialWelcomeButton { get { return StringLoader.GetString("C_SubDialogTrialWelcomeButton"); } }
        public static string C_SubDialogTrialWelcomeHeading { get { return StringLoader.GetString("C_SubDialogTrialWelcomeHeading"); } }
        /// <summary>
        /// ADV3-153
        /// </summary>
        public static string C_SubDialogueSubscriptionPink1 { get { return StringLoader.GetString("C_SubDialogueSubscriptionPink1"); } }
        /// <summary>
        /// ADV3-153
        /// </summary>
        public static string C_SubDialogueSubscriptionPink2 { get { return StringLoader.GetString("C_SubDialogueSubscriptionPink2"); } }
        /// <summary>
        /// plural version of (x Week)
        /// </summary>
        public static string C_SubDialogWeekPlural { get { return StringLoader.GetString("C_SubDialogWeekPlural"); } }
        /// <summary>
        /// Singular version of (1 Week)
        /// </summary>
        public static string C_SubDialogWeekSingular { get { return StringLoader.GetString("C_SubDialogWeekSingular"); } }
        /// <summary>
        /// plural version of (x Years)
        /// </summary>
        public static string C_SubDialogYearPlural { get { return StringLoader.GetString("C_SubDialogYearPlural"); } }
        /// <summary>
        /// DEV USE ONLY singular version of (1 year)
        /// </summary>
        public static string C_SubDialogYearSingular { get { return StringLoader.GetString("C_SubDialogYearSingular"); } }
        /// <summary>
        ///  MSG8-034-cancel-subscription
        /// </summary>
        public static string C_SubscriptionCancelLink { get { return StringLoader.GetString("C_SubscriptionCancelLink"); } }
        /// <summary>
        ///  ADV3-158
        /// </summary>
        public static string C_SubscriptionCancelNote { get { return StringLoader.GetString("C_SubscriptionCancelNote"); } }
        /// <summary>
        /// MSG8-059 ExpiringSubscription
        /// </summary>
        public static string C_SubscriptionExpiringSubtitle { get { return StringLoader.GetString("C_SubscriptionExpiringSubtitle"); } }
        /// <summary>
        /// Message shown when subscription fails
        /// </summary>
        public static string C_SubscriptionFailedText { get { return StringLoader.GetString("C_SubscriptionFailedText"); } }
        /// <summary>
        /// Title shown when subscription fails
        /// </summary>
        public static string C_SubscriptionFailedTitle { get { return StringLoader.GetString("C_SubscriptionFailedTitle"); } }
        /// <summary>
        /// Text shown on completion of successful midtier subscription
        /// </summary>
        public static string C_SubscriptionMidtierSuccessfulText { get { return StringLoader.GetString("C_SubscriptionMidtierSuccessfulText"); } }
        /// <summary>
        /// Title shown on completion of successful subscription
        /// </summary>
        public static string C_SubscriptionSuccessfulTitle { get { return StringLoader.GetString("C_SubscriptionSuccessfulTitle"); } }
        /// <summary>
        /// Button to take mix offline
        /// </summary>
        public static string C_TakeMixOfflineButton { get { return StringLoader.GetString("C_TakeMixOfflineButton"); } }
        /// <summary>
        /// Take Mix Offline Context Menu
        /// </summary>
        public static string C_TakeMixOfflineContextMenu { get { return StringLoader.GetString("C_TakeMixOfflineContextMenu"); } }
        /// <summary>
        /// Kebab button to take it offline
        /// </summary>
        public static string C_TakeSongOfflineKebabButton { get { return StringLoader.GetString("C_TakeSongOfflineKebabButton"); } }
        /// <summary>
        /// The single legal text
        /// </summary>
        public static string C_TandCLegalDisclaimer { get { return StringLoader.GetString("C_TandCLegalDisclaimer"); } }
        /// <summary>
        /// Content shown in the prompt telling the user terms and conditions have changed.
        /// </summary>
        public static string C_TermsChangedDialogueBody { get { return StringLoader.GetString("C_TermsChangedDialogueBody"); } }
        /// <summary>
        /// Title of the prompt that is telling the user terms and conditions have changed.
        /// </summary>
        public static string C_TermsChangedDialogueHeading { get { return StringLoader.GetString("C_TermsChangedDialogueHeading"); } }
        /// <summary>
        /// Text displayed in dialog Asking user to confirm as to why if they thumbs down
        /// </summary>
        public static string C_ThumbsDownDialogText { get { return StringLoader.GetString("C_ThumbsDownDialogText"); } }
        /// <summary>
        /// Title displayed in dialog Asking user to confirm as to why if they thumbs down
        /// </summary>
        public static string C_ThumbsDownDialogTitle { get { return StringLoader.GetString("C_ThumbsDownDialogTitle"); } }
        /// <summary>
        /// Text displayed in dialog Asking user to confirm as to why if they thumbs up
        /// </summary>
        public static string C_ThumbsUpDialogText { get { return StringLoader.GetString("C_ThumbsUpDialogText"); } }
        /// <summary>
        /// Title displayed in dialog Asking user to confirm as to why if they thumbs up
        /// </summary>
        public static string C_ThumbsUpDialogTitle { get { return StringLoader.GetString("C_ThumbsUpDialogTitle"); } }
        /// <summary>
        /// plural version of (x Hours)
        /// </summary>
        public static string C_TimeHourPlural { get { return StringLoader.GetString("C_TimeHourPlural"); } }
        /// <summary>
        /// singular version of (1 Hour)
        /// </summary>
        public static string C_TimeHourSingular { get { return StringLoader.GetString("C_TimeHourSingular"); } }
        /// <summary>
        /// plural version of (x Minutes)
        /// </summary>
        public static string C_TimeMinutesPlural { get { return StringLoader.GetString("C_TimeMinutesPlural"); } }
        /// <summary>
        /// singular version of (1 Minute)
        /// </summary>
        public static string C_TimeMinutesSingular { get { return StringLoader.GetString("C_TimeMinutesSingular"); } }
        /// <summary>
        /// plural version of (x Seconds)
        /// </summary>
        public static string C_TimeSecondsPlural { get { return StringLoader.GetString("C_TimeSecondsPlural"); } }
        /// <summary>
        /// singular version of (1 Second)
        /// </summary>
        public static string C_TimeSecondsSingular { get { return StringLoader.GetString("C_TimeSecondsSingular"); } }
        /// <summary>
        /// Tooltip shown when player linked to settings
        /// </summary>
        public static string C_TooltipPlayerLink { get { return StringLoader.GetString("C_TooltipPlayerLink"); } }
        /// <summary>
        /// Tooltip shown when player linked to settings for older handsets
        /// </summary>
        public static string C_TooltipPlayerLinkAlternative { get { return StringLoader.GetString("C_TooltipPlayerLinkAlternative"); } }
        /// <summary>
        /// Next Button
        /// </summary>
        public static string C_TourNextButton { get { return StringLoader.GetString("C_TourNextButton"); } }
        /// <summary>
        /// Tracks
        /// </summary>
        public static string C_TracksViewTitle { get { return StringLoader.GetString("C_TracksViewTitle"); } }
        /// <summary>
        /// Text for Unexpected Error message
        /// </summary>
        public static string C_UnexpectedErrorCode { get { return StringLoader.GetString("C_UnexpectedErrorCode"); } }
        /// <summary>
        /// Text for Unexpected Error message
        /// </summary>
        public static string C_UnexpectedErrorText { get { return StringLoader.GetString("C_UnexpectedErrorText"); } }
        /// <summary>
        /// Title for Unexpected Error message
        /// </summary>
        public static string C_UnexpectedErrorTitle { get { return StringLoader.GetString("C_UnexpectedErrorTitle"); } }
        /// <summary>
        /// Example on panel: (Unlimited) Music. MSG21-091
        /// </summary>
        public static string C_UnlimitedFreeTrialSubtitle { get { return StringLoader.GetString("C_UnlimitedFreeTrialSubtitle"); } }
        /// <summary>
        /// Example on panel: Unlimited music on demand, save and take music and mixes offline, and skip songs you don't like! - MSG21-092.B-Premier-Only
        /// </summary>
        public static string C_UnlimitedFreeTrialText { get { return StringLoader.GetString("C_UnlimitedFreeTrialText"); } }
        /// <summary>
        /// MSG21-032-Sub-upsell-playlist-PLUS-MSG21-025
        /// Text on list of paid upsell features.
        /// </summary>
        public static string C_UnlimitedFreeTrialUpsellingText { get { return StringLoader.GetString("C_UnlimitedFreeTrialUpsellingText"); } }
        /// <summary>
        /// Shown when offlining an album that is already offline
        /// </summary>
        public static string C_UnlimitedOfflineAlbumAlreadyBody { get { return StringLoader.GetString("C_UnlimitedOfflineAlbumAlreadyBody"); } }
        /// <summary>
        /// Title for the Unlimited Offline Track Already Offlined dialog box
        /// </summary>
        public static string C_UnlimitedOfflineAlbumAlreadyHeading { get { return StringLoader.GetString("C_UnlimitedOfflineAlbumAlreadyHeading"); } }
        /// <summary>
        /// Shown when offlining a track that is already offline
        /// </summary>
        public static string C_UnlimitedOfflineTrackAlreadyOfflinedBody { get { return StringLoader.GetString("C_UnlimitedOfflineTrackAlreadyOfflinedBody"); } }
        /// <summary>
        /// Title for the Unlimited Offline Track Already Offlined dialog box
        /// </summary>
        public static string C_UnlimitedOfflineTrackAlreadyOfflinedHeading { get { return StringLoader.GetString("C_UnlimitedOfflineTrackAlreadyOfflinedHeading"); } }
        /// <summary>
        /// Shown when a offlining a track fails - Paid 
        /// </summary>
        public static string C_UnlimitedOfflineTrackDownloadFailedBody { get { return StringLoader.GetString("C_UnlimitedOfflineTrackDownloadFailedBody"); } }
        /// <summary>
        /// Title for the Unlimited Offline Track Download Failed dialog box
        /// </summary>
        public static string C_UnlimitedOfflineTrackDownloadFailedHeading { get { return StringLoader.GetString("C_UnlimitedOfflineTrackDownloadFailedHeading"); } }
        /// <summary>
        /// Shown when a offlining a track starts successfully
        /// </summary>
        public static string C_UnlimitedOfflineTrackDownloadStartedBody { get { return StringLoader.GetString("C_UnlimitedOfflineTrackDownloadStartedBody"); } }
        /// <summary>
        /// Title for the Unlimited Offline Track Started Download dialog box
        /// </summary>
        public static string C_UnlimitedOfflineTrackDownloadStartedHeading { get { return StringLoader.GetString("C_UnlimitedOfflineTrackDownloadStartedHeading"); } }
        /// <summary>
        /// Main text to indesicate the user can add to a playlist
        /// MSG8-070-playlist-add-conf
        /// </summary>
        public static string C_UnlimitedSubscriptionExpiringText { get { return StringLoader.GetString("C_UnlimitedSubscriptionExpiringText"); } }
        /// <summary>
        /// MSG21-022-sub-bonus
        /// On the landing page for the sub match the appbar title and the panorama item title should be the same - but this is the heading on each individual panel.
        /// </summary>
        public static string C_UnlimitedSubscriptionSubtitle { get { return StringLoader.GetString("C_UnlimitedSubscriptionSubtitle"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_UnlimitedUpsellingListAds { get { return StringLoader.GetString("C_UnlimitedUpsellingListAds"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_UnlimitedUpsellingListNoCreditCard { get { return StringLoader.GetString("C_UnlimitedUpsellingListNoCreditCard"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_UnlimitedUpsellingListOffline { get { return StringLoader.GetString("C_UnlimitedUpsellingListOffline"); } }
        /// <summary>
        /// ADV3-148
        /// </summary>
        public static string C_UnlimitedUpsellingListSkip { get { return StringLoader.GetString("C_UnlimitedUpsellingListSkip"); } }
        /// <summary>
        /// ADV3-151.0
        /// </summary>
        public static string C_UnlimitedUpsellingSubscribeButton { get { return StringLoader.GetString("C_UnlimitedUpsellingSubscribeButton"); } }
        /// <summary>
        /// ADV3-162.0
        /// </summary>
        public static string C_UnlimitedUpsellingSubtitle { get { return StringLoader.GetString("C_UnlimitedUpsellingSubtitle"); } }
        /// <summary>
        /// ADV3-150.0
        /// </summary>
        public static string C_UnlimitedUpsellingTitle { get { return StringLoader.GetString("C_UnlimitedUpsellingTitle"); } }
        /// <summary>
        /// ADV3-160.6
        /// </summary>
        public static string C_UnlimitedUpsellingTrialButton { get { return StringLoader.GetString("C_UnlimitedUpsellingTrialButton"); } }
        /// <summary>
        /// Body of the device not supported message
        /// </summary>
        public static string C_UnsupportedDeviceBody { get { return StringLoader.GetString("C_UnsupportedDeviceBody"); } }
        /// <summary>
        /// Title of the device not supported message
        /// </summary>
        public static string C_UnsupportedDeviceTitle { get { return StringLoader.GetString("C_UnsupportedDeviceTitle"); } }
        /// <summary>
        /// Body of the territory not supported message
        /// </summary>
        public static string C_UnsupportedTerritoryBody { get { return StringLoader.GetString("C_UnsupportedTerritoryBody"); } }
        /// <summary>
        /// Title of the territory not supported message
        /// </summary>
        public static string C_UnsupportedTerritoryTitle { get { return StringLoader.GetString("C_UnsupportedTerritoryTitle"); } }
        public static string C_UpdateButton { get { return StringLoader.GetString("C_UpdateButton"); } }
        /// <summary>
        /// MSG8-026-update-impMessage
        /// </summary>
        public static string C_UpgradeDialogBody { get { return StringLoader.GetString("C_UpgradeDialogBody"); } }
        /// <summary>
        /// Title for (EU/Row) remove link price check
        /// </summary>
        public static string C_UpgradeDialogCheckBoxLabel { get { return StringLoader.GetString("C_UpgradeDialogCheckBoxLabel"); } }
        public static string C_UpgradeDialogTitle { get { return StringLoader.GetString("C_UpgradeDialogTitle"); } }
        /// <summary>
        /// MSG8-078-text-upselling-adverts-b
        /// </summary>
        public static string C_UpsellingAdvertsBody { get { return StringLoader.GetString("C_UpsellingAdvertsBody"); } }
        /// <summary>
        /// MSG8-078-text-upselling-adverts-a
        /// </summary>
        public static string C_UpsellingAdvertsTitle { get { return StringLoader.GetString("C_UpsellingAdvertsTitle"); } }
        /// <summary>
        /// MS8-079-Skipping
        /// </summary>
        public static string C_UpsellingSkippingAboutButton { get { return StringLoader.GetString("C_UpsellingSkippingAboutButton"); } }
        /// <summary>
        /// MSG8-079-Skipping
        /// </summary>
        public static string C_UpsellingSkippingText { get { return StringLoader.GetString("C_UpsellingSkippingText"); } }
        /// <summary>
        /// MSG8-079-Skipping
        /// </summary>
        public static string C_UpsellingSkippingTitle { get { return StringLoader.GetString("C_UpsellingSkippingTitle"); } }
        /// <summary>
        /// Body of message when the user tries to play non available track on demand and the date limit has expired and
        /// they are not subscribed.
        /// </summary>
        public static string C_UpsellMessageBtn { get { return StringLoader.GetString("C_UpsellMessageBtn"); } }
        /// <summary>
        /// MSG8-065-voucher-empty
        /// </summary>
        public static string C_VoucherEmptyBody { get { return StringLoader.GetString("C_VoucherEmptyBody"); } }
        /// <summary>
        /// Label which appears above the voucher code entry box
        /// </summary>
        public static string C_VoucherEnterCode { get { return StringLoader.GetString("C_VoucherEnterCode"); } }
        /// <summary>
        /// Additional information below the voucher code entry box
        /// </summary>
        public static string C_VoucherEnterCodeAdditional { get { return StringLoader.GetString("C_VoucherEnterCodeAdditional"); } }
        /// <summary>
        ///  Button for redeeming the voucher redemption code. Message id MSG8-063
        /// </summary>
        public static string C_VoucherEnterCodeButton { get { return StringLoader.GetString("C_VoucherEnterCodeButton"); } }
        /// <summary>
        /// Dialog box shown when entered voucher code has expired
        /// </summary>
        public static string C_VoucherExpiredDialogBody { get { return StringLoader.GetString("C_VoucherExpiredDialogBody"); } }
        /// <summary>
        /// Title for dialog box shown when voucher code has expired
        /// </summary>
        public static string C_VoucherExpiredDialogTitle { get { return StringLoader.GetString("C_VoucherExpiredDialogTitle"); } }
        /// <summary>
        /// Dialog box displayed when there is a general error when trying to redeem voucher
        /// </summary>
        public static string C_VoucherGeneralErrorDialogBody { get { return StringLoader.GetString("C_VoucherGeneralErrorDialogBody"); } }
        /// <summary>
        /// Title for dialog box displayed when there is a general error when trying to redeem voucher
        /// </summary>
        public static string C_VoucherGeneralErrorDialogTitle { get { return StringLoader.GetString("C_VoucherGeneralErrorDialogTitle"); } }
        /// <summary>
        /// Background page title
        /// </summary>
        public static string C_VoucherHeading { get { return StringLoader.GetString("C_VoucherHeading"); } }
        /// <summary>
        /// Dialog box shown when a user enters an incorrect redemption code
        /// </summary>
        public static string C_VoucherInvalidDialogBody { get { return StringLoader.GetString("C_VoucherInvalidDialogBody"); } }
        /// <summary>
        /// Title for dialog box shown whena a user enters an incorrect redemption code
        /// </summary>
        public static string C_VoucherInvalidDialogTitle { get { return StringLoader.GetString("C_VoucherInvalidDialogTitle"); } }
        /// <summary>
        /// Dialog box shown when the redemption code has been used before
        /// </summary>
        public static string C_VoucherRedeemedDialogBody { get { return StringLoader.GetString("C_VoucherRedeemedDialogBody"); } }
        /// <summary>
        /// Title for dialog box shown when the redemption code has been used before
        /// </summary>
        public static string C_VoucherRedeemedDialogTitle { get { return StringLoader.GetString("C_VoucherRedeemedDialogTitle"); } }
        /// <summary>
        /// Text to display associated partners on the Premium Benefits Page
        /// </summary>
        public static string C_VoucherSubscriptionAcquiredBy { get { return StringLoader.GetString("C_VoucherSubscriptionAcquiredBy"); } }
        /// <summary>
        /// Dialog box shown when the redemption code has been used too many times
        /// </summary>
        public static string C_VoucherTooManyDialogDialogBody { get { return StringLoader.GetString("C_VoucherTooManyDialogDialogBody"); } }
        /// <summary>
        /// Title for dialog box shown when the redemption code has been used too many times
        /// </summary>
        public static string C_VoucherTooManyDialogTitle { get { return StringLoader.GetString("C_VoucherTooManyDialogTitle"); } }
        /// <summary>
        /// Streamlining support number changes
        /// </summary>
        public static string C_WelcomeBackBody { get { return StringLoader.GetString("C_WelcomeBackBody"); } }
        /// <summary>
        /// Streamlining what happens on the welcome back page
        /// </summary>
        public static string C_WelcomeBackHeading { get { return StringLoader.GetString("C_WelcomeBackHeading"); } }
        /// <summary>
        /// Advert panel powered by admob
        /// </summary>
        public static string C_WhyAdvertsFooterText { get { return StringLoader.GetString("C_WhyAdvertsFooterText"); } }
        /// <summary>
        /// Advert panel Body text
        /// </summary>
        public static string C_WhyAdvertsOverlayText { get { return StringLoader.GetString("C_WhyAdvertsOverlayText"); } }
        /// <summary>
        /// WidgetEmptyBody
        /// NOTE THIS IS INTENTIONALLY NOT TRANSLATED.
        /// </summary>
        public static string C_WidgetEmptyBody { get { return StringLoader.GetString("C_WidgetEmptyBody"); } }
        /// <summary>
        /// WidgetEmptyName
        /// NOTE THIS IS INTENTIONALLY NOT TRANSLATED.
        /// </summary>
        public static string C_WidgetEmptyName { get { return StringLoader.GetString("C_WidgetEmptyName"); } }
        /// <summary>
        /// Context menu text: Download over wifi.
        /// </summary>
        public static string C_WifiOptionButtonForDownload { get { return StringLoader.GetString("C_WifiOptionButtonForDownload"); } }
        /// <summary>
        /// Message describing which mix is being downloaded
        /// </summary>
        public static string DownloadingMixNotificationTitle { get { return StringLoader.GetString("DownloadingMixNotificationTitle"); } }
        /// <summary>
        /// "Music Store" plactform and application independent, brand name, previously known as:
        /// Windows Phone: "Xbox Music"
        /// </summary>
        public static string ExternalApplicationName { get { return StringLoader.GetString("ExternalApplicationName"); } }
        public static string facebook_app_id { get { return StringLoader.GetString("facebook_app_id"); } }
        /// <summary>
        /// text on plinned tile showing what is playing
        /// </summary>
        public static string HomeViewMixesPromo { get { return StringLoader.GetString("HomeViewMixesPromo"); } }
        public static string IOS_HideButton { get { return StringLoader.GetString("IOS_HideButton"); } }
        public static string IOS_HomeEmptyBody { get { return StringLoader.GetString("IOS_HomeEmptyBody"); } }
        public static string IOS_HomeEmptyHeading { get { return StringLoader.GetString("IOS_HomeEmptyHeading"); } }
        /// <summary>
        /// iOS Home view pop up title
        /// </summary>
        public static string IOS_HomeHeading { get { return StringLoader.GetString("IOS_HomeHeading"); } }
        /// <summary>
        /// HQ description 
        /// </summary>
        public static string IOS_HQAudioClusterHeading { get { return StringLoader.GetString("IOS_HQAudioClusterHeading"); } }
        /// <summary>
        /// Mobile Data section title 
        /// </summary>
        public static string IOS_HQAudioClusterMobileDataToggleLabel { get { return StringLoader.GetString("IOS_HQAudioClusterMobileDataToggleLabel"); } }
        /// <summary>
        /// WIFI section title 
        /// </summary>
        public static string IOS_HQAudioClusterWIFIToggleLabel { get { return StringLoader.GetString("IOS_HQAudioClusterWIFIToggleLabel"); } }
        /// <summary>
        /// The title text for the iOS Featured Mixes Page
        /// </summary>
        public static string IOS_MixesFeaturedView { get { return StringLoader.GetString("IOS_MixesFeaturedView"); } }
        public static string IOS_MyMixArtistsBackButton { get { return StringLoader.GetString("IOS_MyMixArtistsBackButton"); } }
        /// <summary>
        /// iOS only bexk button for the myMix profile flow
        /// </summary>
        public static string IOS_MyMixProfileBackButton { get { return StringLoader.GetString("IOS_MyMixProfileBackButton"); } }
        /// <summary>
        /// iOS only heading 1 for the NPS page
        /// </summary>
        public static string IOS_NPSViewTapDescriptionText { get { return StringLoader.GetString("IOS_NPSViewTapDescriptionText"); } }
        public static string IOS_OfflineViewLearnMorePageBackTitle { get { return StringLoader.GetString("IOS_OfflineViewLearnMorePageBackTitle"); } }
        /// <summary>
        /// 'See All   List'
        /// </summary>
        public static string IOS_SeeAllLink { get { return StringLoader.GetString("IOS_SeeAllLink"); } }
        /// <summary>
        /// iOS only location view instruction line
        /// </summary>
        public static string IOS_SettingsViewLocationInstruction { get { return StringLoader.GetString("IOS_SettingsViewLocationInstruction"); } }
        public static string IOS_TabsCreate { get { return StringLoader.GetString("IOS_TabsCreate"); } }
        public static string IOS_TabsDownloaded { get { return StringLoader.GetString("IOS_TabsDownloaded"); } }
        /// <summary>
        /// The title text for the iOS Home Page
        /// </summary>
        public static string IOS_TabsHomeLabel { get { return StringLoader.GetString("IOS_TabsHomeLabel"); } }
        public static string IOS_TabsMyMix { get { return StringLoader.GetString("IOS_TabsMyMix"); } }
        /// <summary>
        /// Store description
        /// </summary>
        public static string NokiaStoreApplicationDescription2 { get { return StringLoader.GetString("NokiaStoreApplicationDescription2"); } }
        /// <summary>
        /// Store description
        /// </summary>
        public static string NokiaStoreApplicationDescription3 { get { return StringLoader.GetString("NokiaStoreApplicationDescription3"); } }
        /// <summary>
        /// Store keywords
        /// </summary>
        public static string NokiaStoreApplicationKeywords { get { return StringLoader.GetString("NokiaStoreApplicationKeywords"); } }
        /// <summary>
        /// Store name
        /// </summary>
        public static string NokiaStoreApplicationName { get { return StringLoader.GetString("NokiaStoreApplicationName"); } }
        /// <summary>
        /// Store generic version description
        /// </summary>
        public static string NokiaStoreDefaultReleaseNotes { get { return StringLoader.GetString("NokiaStoreDefaultReleaseNotes"); } }
        /// <summary>
        /// Artist1 * Album1 * Publisher1 * Track
        /// </summary>
        public static string NowPlayingFormatString { get { return StringLoader.GetString("NowPlayingFormatString"); } }
        /// <summary>
        /// The Heading on the car cha cha sharing
        /// </summary>
        public static string PlayerDownloadMenuTitle { get { return StringLoader.GetString("PlayerDownloadMenuTitle"); } }
        /// <summary>
        /// Body of modal used to start a mix
        /// </summary>
        public static string RadioDataChargeWarningBody1 { get { return StringLoader.GetString("RadioDataChargeWarningBody1"); } }
        /// <summary>
        /// End of body of modal used to start a mix
        /// </summary>
        public static string RadioDataChargeWarningBody2 { get { return StringLoader.GetString("RadioDataChargeWarningBody2"); } }
        /// <summary>
        /// Title of modal used to start a mix
        /// </summary>
        public static string RadioDataChargeWarningTitle { get { return StringLoader.GetString("RadioDataChargeWarningTitle"); } }
        /// <summary>
        /// Body of modal used to start a mix
        /// </summary>
        public static string RadioRoamingDataChargeWarningBody { get { return StringLoader.GetString("RadioRoamingDataChargeWarningBody"); } }
        /// <summary>
        /// Title of modal used to start a mix
        /// </summary>
        public static string RadioRoamingDataChargeWarningTitle { get { return StringLoader.GetString("RadioRoamingDataChargeWarningTitle"); } }
        /// <summary>
        /// India premium purchase
        /// </summary>
        public static string S_IN_OfferingPremiumDescription { get { return StringLoader.GetString("S_IN_OfferingPremiumDescription"); } }
        public static string S_IN_OfferingPremiumDescription5 { get { return StringLoader.GetString("S_IN_OfferingPremiumDescription5"); } }
        /// <summary>
        /// Marketing description to be used on various tabs that does not persist
        /// STARTER TAB
        /// </summary>
        public static string S_OfferingFreeDescription { get { return StringLoader.GetString("S_OfferingFreeDescription"); } }
        /// <summary>
        /// Name used to identify the Free subscription - industry term
        /// </summary>
        public static string S_OfferingFreeName { get { return StringLoader.GetString("S_OfferingFreeName"); } }
        /// <summary>
        /// Marketing description to be used on various tabs that does not persist
        /// LITE TAB
        /// </summary>
        public static string S_OfferingLiteDescription { get { return StringLoader.GetString("S_OfferingLiteDescription"); } }
        /// <summary>
        /// Name used to identify the Lite subscription - industry term
        /// </summary>
        public static string S_OfferingLiteName { get { return StringLoader.GetString("S_OfferingLiteName"); } }
        /// <summary>
        /// Marketing description to be used on various tabs that does not persist
        /// Premium TAB
        /// </summary>
        public static string S_OfferingPremiumDescription { get { return StringLoader.GetString("S_OfferingPremiumDescription"); } }
        /// <summary>
        /// In the App Bar for Plans
        /// </summary>
        public static string S_OfferingPremiumDescription1 { get { return StringLoader.GetString("S_OfferingPremiumDescription1"); } }
        /// <summary>
        /// Landing page and Plans page
        /// </summary>
        public static string S_OfferingPremiumDescription2 { get { return StringLoader.GetString("S_OfferingPremiumDescription2"); } }
        /// <summary>
        /// Marketing description to be used on various tabs that does not persist
        /// PREMIUM TAB
        /// </summary>
        public static string S_OfferingPremiumDescription3 { get { return StringLoader.GetString("S_OfferingPremiumDescription3"); } }
        /// <summary>
        /// Used when searching / tracks and albums tab when then are more results avilable
        /// </summary>
        public static string S_OfferingPremiumDescription4 { get { return StringLoader.GetString("S_OfferingPremiumDescription4"); } }
        public static string S_OfferingPremiumDescription5 { get { return StringLoader.GetString("S_OfferingPremiumDescription5"); } }
        public static string S_OfferingPremiumDescription6 { get { return StringLoader.GetString("S_OfferingPremiumDescription6"); } }
        public static string S_OfferingPremiumDescription7 { get { return StringLoader.GetString("S_OfferingPremiumDescription7"); } }
        /// <summary>
        /// Name used to identify the Premium subscription  - industry term
        /// </summary>
        public static string S_OfferingPremiumName { get { return StringLoader.GetString("S_OfferingPremiumName"); } }
        /// <summary>
        /// Text for for pop up about data limit.
        /// </summary>
        public static string W_DownloadErrorDataLimitBody { get { return StringLoader.GetString("W_DownloadErrorDataLimitBody"); } }
        /// <summary>
        /// Download State: Data Limit,  ie over MobileData Limit
        /// Texted shown in Unplayable section.
        /// </summary>
        public static string W_DownloadStateDataLimit { get { return StringLoader.GetString("W_DownloadStateDataLimit"); } }
        /// <summary>
        ///  Windows 8 Location Error message when location disabled
        /// </summary>
        public static string W8_LocationViewChangeSettingPrompt { get { return StringLoader.GetString("W8_LocationViewChangeSettingPrompt"); } }
        /// <summary>
        /// MBI change from "Manage from your music section on your phone" to "Manage downloads from PC"
        /// </summary>
        public static string W8_OfflineViewHowTo { get { return StringLoader.GetString("W8_OfflineViewHowTo"); } }
        /// <summary>
        /// Settings Pivot caption  in the panel that shows selected options
        /// </summary>
        public static string W8_SettingsViewOptions { get { return StringLoader.GetString("W8_SettingsViewOptions"); } }
        /// <summary>
        /// Welcome page for 'At Mix' users.
        /// </summary>
        public static string WelcomeViewBody { get { return StringLoader.GetString("WelcomeViewBody"); } }
        /// <summary>
        /// Body: If your device is low on batter, we delay downloading mixes until it is charging again.
        /// </summary>
        public static string WP_DownloadErrorMixNeedsPowerBody { get { return StringLoader.GetString("WP_DownloadErrorMixNeedsPowerBody"); } }
        /// <summary>
        /// Body: Text shown in UI not displayed. MBI to confirm letter changes. UK changed to make flow clearer
        /// </summary>
        public static string WP_DownloadErrorMixNeedsWiFiBody { get { return StringLoader.GetString("WP_DownloadErrorMixNeedsWiFiBody"); } }
        /// <summary>
        /// Body: Not used.
        /// </summary>
        public static string WP_DownloadErrorPowerOrResourcesBody { get { return StringLoader.GetString("WP_DownloadErrorPowerOrResourcesBody"); } }
        /// <summary>
        /// The device has low battery so the mix download has to wait until it is charged.
        /// </summary>
        public static string WP_DownloadStateNeedsPower { get { return StringLoader.GetString("WP_DownloadStateNeedsPower"); } }
        /// <summary>
        /// Heading of explanation of wifi setting that caused mix to fail.
        /// </summary>
        public static string WP_DownloadStateNeedsWiFi { get { return StringLoader.GetString("WP_DownloadStateNeedsWiFi"); } }
        /// <summary>
        /// Download State: Power or Resources,  THIS STRING CURRENTLY NOT USED.
        /// </summary>
        public static string WP_DownloadStatePowerOrResources { get { return StringLoader.GetString("WP_DownloadStatePowerOrResources"); } }
        /// <summary>
        /// Play
        /// </summary>
        public static string WP_KebabPlay { get { return StringLoader.GetString("WP_KebabPlay"); } }
        /// <summary>
        /// TakeOffline
        /// </summary>
        public static string WP_KebabTakeOffline { get { return StringLoader.GetString("WP_KebabTakeOffline"); } }
        /// <summary>
        /// ViewArtistInfo
        /// </summary>
        public static string WP_KebabViewArtistInfo { get { return StringLoader.GetString("WP_KebabViewArtistInfo"); } }
        /// <summary>
        /// LocationViewToggleOff
        /// </summary>
        public static string WP_LocationViewToggleOff { get { return StringLoader.GetString("WP_LocationViewToggleOff"); } }
        /// <summary>
        /// LocationViewToggleOn
        /// </summary>
        public static string WP_LocationViewToggleOn { get { return StringLoader.GetString("WP_LocationViewToggleOn"); } }
        /// <summary>
        /// Mix collections main title: Mixes
        /// </summary>
        public static string WP_MixesMainTitle { get { return StringLoader.GetString("WP_MixesMainTitle"); } }
        /// <summary>
        /// Radio collections main title: Xbox Music Radio
        /// </summary>
        public static string WP_GarvaToMainTitle { get { return StringLoader.GetString("WP_GarvaToMainTitle"); } }
        /// <summary>
        /// NewsletterToggleOff
        /// </summary>
        public static string WP_NewsletterToggleOff { get { return StringLoader.GetString("WP_NewsletterToggleOff"); } }
        /// <summary>
        /// NewsletterToggleOn
        /// </summary>
        public static string WP_NewsletterToggleOn { get { return StringLoader.GetString("WP_NewsletterToggleOn"); } }
        /// <summary>
        /// Offline library collections main title: Band Name Offline - from DOW.
        /// </summary>
        public static string WP_OfflineMainTitle { get { return StringLoader.GetString("WP_OfflineMainTitle"); } }
        /// <summary>
        /// The subtext for the "Credits" setting item
        /// </summary>
        public static string WP_SettingsViewAboutSubtext { get { return StringLoader.GetString("WP_SettingsViewAboutSubtext"); } }
        /// <summary>
        /// The subtext for the "Account" setting item
        /// </summary>
        public static string WP_SettingsViewAccountSubtext { get { return StringLoader.GetString("WP_SettingsViewAccountSubtext"); } }
        /// <summary>
        /// The WPToggle text for the "Extra Audio Quality" setting item if the value is OFF
        /// </summary>
        public static string WP_SettingsViewAudioQOff { get { return StringLoader.GetString("WP_SettingsViewAudioQOff"); } }
        /// <summary>
        /// The WPToggle text for the "Extra Audio Quality" setting item if the value is ON
        /// </summary>
        public static string WP_SettingsViewAudioQOn { get { return StringLoader.GetString("WP_SettingsViewAudioQOn"); } }
        /// <summary>
        /// The subtext for the "Extra Audio Quality" setting item
        /// </summary>
        public static string WP_SettingsViewAudioQualitySubtext { get { return StringLoader.GetString("WP_SettingsViewAudioQualitySubtext"); } }
        /// <summary>
        /// The subtext for the "Feedback" setting item
        /// </summary>
        public static string WP_SettingsViewFeedbackSubtext { get { return StringLoader.GetString("WP_SettingsViewFeedbackSubtext"); } }
        /// <summary>
        /// The subtext for the "Help" setting item
        /// </summary>
        public static string WP_SettingsViewHelpSubtext { get { return StringLoader.GetString("WP_SettingsViewHelpSubtext"); } }
        /// <summary>
        /// The subtext for the "Languages" setting item
        /// </summary>
        public static string WP_SettingsViewLanguagesSubtext { get { return StringLoader.GetString("WP_SettingsViewLanguagesSubtext"); } }
        /// <summary>
        /// The subtext for the "Sign Out"setting item
        /// </summary>
        public static string WP_SettingsViewSignoutSubtext { get { return StringLoader.GetString("WP_SettingsViewSignoutSubtext"); } }
        /// <summary>
        /// The subtext for the "Sign Up"setting item
        /// </summary>
        public static string WP_SettingsViewSignupSubtext { get { return StringLoader.GetString("WP_SettingsViewSignupSubtext"); } }
        /// <summary>
        /// The subtext for the "Version" setting item
        /// </summary>
        public static string WP_SettingsViewVersionSubtext { get { return StringLoader.GetString("WP_SettingsViewVersionSubtext"); } }
        /// <summary>
        /// MSG-139-NPS-devonly
        /// </summary>
        public static string X_NPSViewHighRatingText { get { return StringLoader.GetString("X_NPSViewHighRatingText"); } }
        /// <summary>
        /// MSG-140-NPS-devonly
        /// </summary>
        public static string X_NPSViewLowRatingText { get { return StringLoader.GetString("X_NPSViewLowRatingText"); } }
        /// <summary>
        /// MSG26.1.a
        /// </summary>
        public static string C_FarewellTitleText { get { return Translation.StringLoader.GetString("C_FarewellTitleText"); } }
        /// <summary>
        /// MSG26.1.b
        /// </summary>
        public static string C_FarewellBodyText { get { return Translation.StringLoader.GetString("C_FarewellBodyText"); } }
        /// <summary>
        /// MSG26.1.3
        /// </summary>
        public static string C_CueTheMusicButton { get { return Translation.StringLoader.GetString("C_CueTheMusicButton"); } }
        /// <summary>
        /// MSG25.1.b
        /// </summary>
        public static string C_WeHaveClosedBodyText { get { return Translation.StringLoader.GetString("C_WeHaveClosedBodyText"); } }
        /// <summary>
        /// MSG25.1.a
        /// </summary>
        public static string C_FindOutMoreButton { get { return Translation.StringLoader.GetString("C_FindOutMoreButton"); } }

        /// <summary>
        /// Gets the string based on the given key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Get(string key)
        {
            return StringLoader.GetString(key);
        }

    }
}
