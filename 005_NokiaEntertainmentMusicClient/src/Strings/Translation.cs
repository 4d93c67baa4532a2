namespace Nokia.Entertainment.Music.Client.Strings
{
    using Windows.ApplicationModel.Resources;

    /// <summary>
    /// Provides localized strings from the application resources.
    /// </summary>
    internal static class Translation
    {
        /// <summary>
        /// The explicit static constructor runs once, just before the first access to any member of
        /// this class. Because it is declared explicitly, the type is not marked beforefieldinit,
        /// so the loader is never created earlier than that first access. If this constructor
        /// throws, the runtime caches the failure. Every later access to any property here then
        /// throws TypeInitializationException for the rest of the process, so all localized text
        /// becomes unavailable at once.
        /// </summary>
        static Translation()
        {
            // This is the only place the loader is assigned, because the setter is private, and
            // every property below reads through this single instance. The parameterless
            // constructor reads the app's default "Resources" map. Each property calls GetString
            // on every read and caches nothing, so callers always get the value for the current
            // resource context. The keys must match the resource file exactly. A key such as
            // "Name/Text" or "Name/Content" names a property of an x:Uid resource,
            // "Name.PlaceholderText" uses a dot instead, and a bare key such as "ResourceLanguage"
            // has no property part. If a resource is renamed or its suffix changes, the literal in
            // the matching property must change with it.
            ResourceLoader = new ResourceLoader();
        }

        /// <summary>
        /// Gets the ResourceLoader for the Translation class
        /// </summary>
        public static ResourceLoader ResourceLoader { get; private set; }

        /// <summary>
        /// Gets the text layout direction. To set the layout flow for text in the application.
        /// </summary>
        public static string ResourceFlowDirection { get { return ResourceLoader.GetString("ResourceFlowDirection"); } }

        /// <summary>
        /// Gets the language code. The code of translation language.
        /// </summary>
        public static string ResourceLanguage { get { return ResourceLoader.GetString("ResourceLanguage"); } }

        /// <summary>
        /// Gets the AboutByNokiaCorp
        /// </summary>
        public static string AboutByNokiaCorp { get { return ResourceLoader.GetString("AboutByNokiaCorp/Text"); } }

        /// <summary>
        /// Gets the AboutLegalNotice1
        /// </summary>
        public static string AboutLegalNotice1 { get { return ResourceLoader.GetString("AboutLegalNotice1/Text"); } }

        /// <summary>
        /// Gets the AboutLegalNotice2
        /// </summary>
        public static string AboutLegalNotice2 { get { return ResourceLoader.GetString("AboutLegalNotice2/Text"); } }

        /// <summary>
        /// Gets the The header
        /// </summary>
        public static string AboutLicenseAgreementsHeader { get { return ResourceLoader.GetString("AboutLicenseAgreementsHeader/Content"); } }

        /// <summary>
        /// Gets the AboutLicenseText
        /// </summary>
        public static string AboutLicenseText { get { return ResourceLoader.GetString("AboutLicenseText/Text"); } }

        /// <summary>
        /// Gets the AboutPageSubTitle
        /// </summary>
        public static string AboutPageSubTitle { get { return ResourceLoader.GetString("AboutPageSubTitle/Text"); } }

        /// <summary>
        /// Gets the Prefix string added before the actual version number
        /// </summary>
        public static string AboutVersionPrefix { get { return ResourceLoader.GetString("AboutVersionPrefix/Text"); } }

        /// <summary>
        /// Gets the Announcement read by the screen reader when an artist was added.
        /// </summary>
        public static string AddThreeFavouriteArtistsAddFirstMessage { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsAddFirstMessage/Text"); } }

        /// <summary>
        /// Gets the Announcement read by the screen reader when an artist was added and a user still could add more.
        /// </summary>
        public static string AddThreeFavouriteArtistsAddMoreMessage { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsAddMoreMessage/Text"); } }

        /// <summary>
        /// Gets the text displayed after the user has added 2 artists.
        /// </summary>
        public static string AddThreeFavouriteArtistsAddSecondMessage { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsAddSecondMessage/Text"); } }

        /// <summary>
        /// Gets the text displayed after the user has added 3 artists.
        /// </summary>
        public static string AddThreeFavouriteArtistsNoMoreMessage { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsNoMoreMessage/Text"); } }

        /// <summary>
        /// Gets the PlaceholderText
        /// </summary>
        public static string AddThreeFavouriteArtistsSearchBox_PlaceholderText { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsSearchBox.PlaceholderText"); } }

        /// <summary>
        /// Gets the text for the skip button in the add 3 artists page.
        /// </summary>
        public static string AddThreeFavouriteArtistsSkipLink { get { return ResourceLoader.GetString("AddThreeFavouriteArtistsSkipLink/Text"); } }

        /// <summary>
        /// Gets the add to queue button
        /// </summary>
        public static string AppBarAddToQueue { get { return ResourceLoader.GetString("AppBarAddToQueue/Text"); } }

        /// <summary>
        /// Gets the clear multiple selection button
        /// </summary>
        public static string AppBarButtonClearMultipleSelection { get { return ResourceLoader.GetString("AppBarButtonClearMultipleSelection/Text"); } }

        /// <summary>
        /// Gets the Clear selection button
        /// </summary>
        public static string AppBarButtonClearSelection { get { return ResourceLoader.GetString("AppBarButtonClearSelection/Text"); } }

        /// <summary>
        /// Gets the Lable for the Empty Button
        /// </summary>
        public static string AppBarButtonEmptyQueue { get { return ResourceLoader.GetString("AppBarButtonEmptyQueue/Text"); } }

        /// <summary>
        /// Gets the text for Lyrics Button
        /// </summary>
        public static string AppBarButtonLyrics { get { return ResourceLoader.GetString("AppBarButtonLyrics/Text"); } }

        /// <summary>
        /// Gets the Localized prompt
        /// </summary>
        public static string AppBarButtonNowPlaying { get { return ResourceLoader.GetString("AppBarButtonNowPlaying/Text"); } }

        /// <summary>
        /// Gets the pin button
        /// </summary>
        public static string AppBarButtonPinToStart { get { return ResourceLoader.GetString("AppBarButtonPinToStart/Text"); } }

        /// <summary>
        /// Gets the UnPin button
        /// </summary>
        public static string AppBarButtonUnPinFromStart { get { return ResourceLoader.GetString("AppBarButtonUnPinFromStart/Text"); } }

        /// <summary>
        /// Gets the play track button
        /// </summary>
        public static string AppBarPlayMultipleSelected { get { return ResourceLoader.GetString("AppBarPlayMultipleSelected/Text"); } }

        /// <summary>
        /// Gets the play track button
        /// </summary>
        public static string AppBarPlaySelected { get { return ResourceLoader.GetString("AppBarPlaySelected/Text"); } }

        /// <summary>
        /// Gets the buy track button
        /// </summary>
        public static string AppBarPurchaseTrack { get { return ResourceLoader.GetString("AppBarPurchaseTrack/Text"); } }

        /// <summary>
        /// Gets the Localized text for the application's copyright information.
        /// </summary>
        public static string ApplicationCopyright { get { return ResourceLoader.GetString("ApplicationCopyright"); } }

        /// <summary>
        /// Gets the Localized description of the application.
        /// </summary>
        public static string ApplicationDescription { get { return ResourceLoader.GetString("ApplicationDescription"); } }

        /// <summary>
        /// Gets the Localized title for the application icon used in the control panel
        /// programs list.
        /// </summary>
        public static string ApplicationIconTitle { get { return ResourceLoader.GetString("ApplicationIconTitle"); } }

        /// <summary>
        /// Gets the Application title
        /// </summary>
        public static string ApplicationTitle { get { return ResourceLoader.GetString("ApplicationTitle/Text"); } }

        /// <summary>
        /// Gets the Localised information for PEGI/OFT
        /// </summary>
        public static string AppStoreAdditionalTerms { get { return ResourceLoader.GetString("AppStoreAdditionalTerms"); } }

        /// <summary>
        /// Gets the The text for Version 0
        /// </summary>
        public static string AppStoreFeature0 { get { return ResourceLoader.GetString("AppStoreFeature0"); } }

        /// <summary>
        /// Gets the The text for Version 1.1
        /// </summary>
        public static string AppStoreFeature1 { get { return ResourceLoader.GetString("AppStoreFeature1"); } }

        /// <summary>
        /// Gets the The text for Version 1.2
        /// </summary>
        public static string AppStoreFeature2 { get { return ResourceLoader.GetString("AppStoreFeature2"); } }

        /// <summary>
        /// Gets the The text for Version 1.3
        /// </summary>
        public static string AppStoreFeature3 { get { return ResourceLoader.GetString("AppStoreFeature3"); } }

        /// <summary>
        /// Gets the The text for Version 1.4
        /// </summary>
        public static string AppStoreFeature4 { get { return ResourceLoader.GetString("AppStoreFeature4"); } }

        /// <summary>
        /// Gets the The text for Version 1.5
        /// </summary>
        public static string AppStoreFeature5 { get { return ResourceLoader.GetString("AppStoreFeature5"); } }

        /// <summary>
        /// Gets the AppStoreFeature6
        /// </summary>
        public static string AppStoreFeature6 { get { return ResourceLoader.GetString("AppStoreFeature6"); } }

        /// <summary>
        /// Gets the AppStoreFeature7
        /// </summary>
        public static string AppStoreFeature7 { get { return ResourceLoader.GetString("AppStoreFeature7"); } }

        /// <summary>
        /// Gets the AppStoreFeature81
        /// </summary>
        public static string AppStoreFeature81 { get { return ResourceLoader.GetString("AppStoreFeature81"); } }

        /// <summary>
        /// Gets the Keyword 1 of 5: 1-2 words
        /// </summary>
        public static string AppStoreKeyword1 { get { return ResourceLoader.GetString("AppStoreKeyword1"); } }

        /// <summary>
        /// Gets the Keyword 2 of 5: 1-2 words
        /// </summary>
        public static string AppStoreKeyword2 { get { return ResourceLoader.GetString("AppStoreKeyword2"); } }

        /// <summary>
        /// Gets the Keyword 3 of 5: 1-2 words
        /// </summary>
        public static string AppStoreKeyword3 { get { return ResourceLoader.GetString("AppStoreKeyword3"); } }

        /// <summary>
        /// Gets the Keyword 4 of 5: 1-2 words
        /// </summary>
        public static string AppStoreKeyword4 { get { return ResourceLoader.GetString("AppStoreKeyword4"); } }

        /// <summary>
        /// Gets the Keyword 5 of 5: 1-2 words
        /// </summary>
        public static string AppStoreKeyword5 { get { return ResourceLoader.GetString("AppStoreKeyword5"); } }

        /// <summary>
        /// Gets the The text for screenshot 1
        /// </summary>
        public static string AppStoreScreenshot1 { get { return ResourceLoader.GetString("AppStoreScreenshot1"); } }

        /// <summary>
        /// Gets the The text for Now Playing
        /// </summary>
        public static string AppStoreScreenshot2 { get { return ResourceLoader.GetString("AppStoreScreenshot2"); } }

        /// <summary>
        /// Gets the The text for Offline Page with Highlights
        /// </summary>
        public static string AppStoreScreenshot3 { get { return ResourceLoader.GetString("AppStoreScreenshot3"); } }

        /// <summary>
        /// Gets the The text for Search Suggestions
        /// </summary>
        public static string AppStoreScreenshot4 { get { return ResourceLoader.GetString("AppStoreScreenshot4"); } }

        /// <summary>
        /// Gets the Release notes text for v0
        /// </summary>
        public static string AppStoreV0ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV0ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.1
        /// </summary>
        public static string AppStoreV1_1ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.1ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.2
        /// </summary>
        public static string AppStoreV1_2ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.2ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.31 HERE Radio technical local fix (added 12th Oct 2013)
        /// </summary>
        public static string AppStoreV1_31ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.31ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.4
        /// </summary>
        public static string AppStoreV1_4ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.4ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.5.1
        /// </summary>
        public static string AppStoreV1_5_1ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.5.1ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v1.5
        /// </summary>
        public static string AppStoreV1_5ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV1.5ReleaseNotes"); } }

        /// <summary>
        /// Gets the Release notes text for v2.0
        /// </summary>
        public static string AppStoreV2_0ReleaseNotes { get { return ResourceLoader.GetString("AppStoreV2.0ReleaseNotes"); } }

        /// <summary>
        /// Gets the when the user hasn't saved any mixes
        /// </summary>
        public static string ArtistMixesCreateAMixButtonLabel { get { return ResourceLoader.GetString("ArtistMixesCreateAMixButtonLabel/Text"); } }

        /// <summary>
        /// Gets the Confirmation warning on Artist GarvaTo deletion.
        /// </summary>
        public static string ArtistMixesRemoveOfflineMixTooWarning { get { return ResourceLoader.GetString("ArtistMixesRemoveOfflineMixTooWarning/Text"); } }

        /// <summary>
        /// Gets the Message which informs the user no artist has been found.
        /// </summary>
        public static string ArtistMixSearchNoArtistFoundMessage { get { return ResourceLoader.GetString("ArtistMixSearchNoArtistFoundMessage/Text"); } }

        /// <summary>
        /// Gets the body shown on the add to favourites flyout.
        /// </summary>
        public static string ArtistPageArtistFavouriteAddedFlyoutBody { get { return ResourceLoader.GetString("ArtistPageArtistFavouriteAddedFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the heading shown on the add to favourites flyout that pops up when a user clicks to favourite an artist.
        /// </summary>
        public static string ArtistPageArtistFavouriteAddedFlyoutHeading { get { return ResourceLoader.GetString("ArtistPageArtistFavouriteAddedFlyoutHeading/Text"); } }

        /// <summary>
        /// Gets the Message shown on the add artist to favourites flyout that pops up when a user clicks to favourite an artist that was already added to the list as added for you.
        /// </summary>
        public static string ArtistPageArtistFavouriteAddedForYouRemovedFlyoutMessage { get { return ResourceLoader.GetString("ArtistPageArtistFavouriteAddedForYouRemovedFlyoutMessage/Text"); } }

        /// <summary>
        /// Gets the body of the dialog shown when an artist is removed from favourites.
        /// </summary>
        public static string ArtistPageArtistFavouriteRemovedFlyoutBody { get { return ResourceLoader.GetString("ArtistPageArtistFavouriteRemovedFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the header shown on the dialog that pops up when an artist is removed from favourites.
        /// </summary>
        public static string ArtistPageArtistFavouriteRemovedFlyoutMessage { get { return ResourceLoader.GetString("ArtistPageArtistFavouriteRemovedFlyoutMessage/Text"); } }

        /// <summary>
        /// Gets the setAsButton
        /// </summary>
        public static string ArtistPageImageGallerySetAsAppBarButton { get { return ResourceLoader.GetString("ArtistPageImageGallerySetAsAppBarButton/Text"); } }

        /// <summary>
        /// Gets the failure message when unable to retrieve an image.
        /// </summary>
        public static string ArtistPageImageGallerySetAsFailMessage { get { return ResourceLoader.GetString("ArtistPageImageGallerySetAsFailMessage/Text"); } }

        /// <summary>
        /// Gets the setAsButton
        /// </summary>
        public static string ArtistPageImageGallerySetAsSaveAppBarButton { get { return ResourceLoader.GetString("ArtistPageImageGallerySetAsSaveAppBarButton/Text"); } }

        /// <summary>
        /// Gets the success message when an image has been retrieved.
        /// </summary>
        public static string ArtistPageImageGallerySetAsSuccessMessage { get { return ResourceLoader.GetString("ArtistPageImageGallerySetAsSuccessMessage/Text"); } }

        /// <summary>
        /// Gets the String displayed when no artist bio or tweets are available.
        /// </summary>
        public static string ArtistPageNoInformation { get { return ResourceLoader.GetString("ArtistPageNoInformation/Text"); } }

        /// <summary>
        /// Gets the NoInternetWarningMessage
        /// </summary>
        public static string ArtistPageNoInternetWarningMessage { get { return ResourceLoader.GetString("ArtistPageNoInternetWarningMessage/Text"); } }

        /// <summary>
        /// Gets the ArtistPageOfflineArtistMix
        /// </summary>
        public static string ArtistPageOfflineArtistMix { get { return ResourceLoader.GetString("ArtistPageOfflineArtistMix/Text"); } }

        /// <summary>
        /// Gets the Label for the artist mix link.
        /// </summary>
        public static string ArtistPagePlayArtistMixLink { get { return ResourceLoader.GetString("ArtistPagePlayArtistMixLink/Text"); } }

        /// <summary>
        /// Gets the Heading for featured in list
        /// </summary>
        public static string ArtistPagePlayFeatuedInHeading { get { return ResourceLoader.GetString("ArtistPagePlayFeatuedInHeading/Text"); } }

        /// <summary>
        /// Gets the Heading for gigs
        /// </summary>
        public static string ArtistPagePlayGigsHeading { get { return ResourceLoader.GetString("ArtistPagePlayGigsHeading/Text"); } }

        /// <summary>
        /// Gets the label for the image gallery link
        /// </summary>
        public static string ArtistPagePlayImageGalleryLink { get { return ResourceLoader.GetString("ArtistPagePlayImageGalleryLink/Text"); } }

        /// <summary>
        /// Gets the message for an artist with no biography.
        /// </summary>
        public static string ArtistPagePlayNoBiogMessage { get { return ResourceLoader.GetString("ArtistPagePlayNoBiogMessage/Text"); } }

        /// <summary>
        /// Gets the prompt on artist play page.
        /// </summary>
        public static string ArtistPagePlayNotMuchInfoMessage { get { return ResourceLoader.GetString("ArtistPagePlayNotMuchInfoMessage/Text"); } }

        /// <summary>
        /// Gets the heading for the similar artists section.
        /// </summary>
        public static string ArtistPagePlaySimilarArtistsHeading { get { return ResourceLoader.GetString("ArtistPagePlaySimilarArtistsHeading/Text"); } }

        /// <summary>
        /// Gets the heading for tweets.
        /// </summary>
        public static string ArtistPagePlayTweetsHeading { get { return ResourceLoader.GetString("ArtistPagePlayTweetsHeading/Text"); } }

        /// <summary>
        /// Gets the Heading for the albums.
        /// </summary>
        public static string ArtistPageStoreAlbumsHeading { get { return ResourceLoader.GetString("ArtistPageStoreAlbumsHeading/Text"); } }

        /// <summary>
        /// Gets the show all link on the "Store" panel.
        /// </summary>
        public static string ArtistPageStoreShowAllLink { get { return ResourceLoader.GetString("ArtistPageStoreShowAllLink/Text"); } }

        /// <summary>
        /// Gets the Heading for top songs
        /// </summary>
        public static string ArtistPageStoreSongsHeading { get { return ResourceLoader.GetString("ArtistPageStoreSongsHeading/Text"); } }

        /// <summary>
        /// Gets the Tweets that are more than 24 hours ago.
        /// </summary>
        public static string ArtistPageTweetDaysAgo { get { return ResourceLoader.GetString("ArtistPageTweetDaysAgo/Text"); } }

        /// <summary>
        /// Gets the Tweets that are more than 60 minutes ago
        /// </summary>
        public static string ArtistPageTweetHoursAgo { get { return ResourceLoader.GetString("ArtistPageTweetHoursAgo/Text"); } }

        /// <summary>
        /// Gets the Tweets that are more than 60 seconds ago
        /// </summary>
        public static string ArtistPageTweetMinutesAgo { get { return ResourceLoader.GetString("ArtistPageTweetMinutesAgo/Text"); } }

        /// <summary>
        /// Gets the The retweeted by symbol.
        /// </summary>
        public static string ArtistPageTweetRetweetedBy { get { return ResourceLoader.GetString("ArtistPageTweetRetweetedBy/Text"); } }

        /// <summary>
        /// Gets the Tweets that are less than 60 seconds ago
        /// </summary>
        public static string ArtistPageTweetSecondsAgo { get { return ResourceLoader.GetString("ArtistPageTweetSecondsAgo/Text"); } }

        /// <summary>
        /// Gets the SearchRadioCreateMix
        /// </summary>
        public static string ArtistRadioCreateMix { get { return ResourceLoader.GetString("ArtistRadioCreateMix/Text"); } }

        /// <summary>
        /// Gets the SearchRadioCreateMixButton
        /// </summary>
        public static string ArtistRadioCreateMixButton { get { return ResourceLoader.GetString("ArtistRadioCreateMixButton/Text"); } }

        /// <summary>
        /// Gets the SearchRadioTitle
        /// </summary>
        public static string ArtistRadioTitle { get { return ResourceLoader.GetString("ArtistRadioTitle/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Cancel [for a button or other command].
        /// </summary>
        public static string ButtonCancel { get { return ResourceLoader.GetString("ButtonCancel/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Submit.
        /// </summary>
        public static string ButtonSubmit { get { return ResourceLoader.GetString("ButtonSubmit/Text"); } }

        /// <summary>
        /// Gets the A message to inform the user that their subscription information will be deleted to prevent concurrency abuse.
        /// </summary>
        public static string ConcurrencyErrorMessage { get { return ResourceLoader.GetString("ConcurrencyErrorMessage/Text"); } }

        /// <summary>
        /// Gets the remove button
        /// </summary>
        public static string CreateViewAppBarRemoveButton { get { return ResourceLoader.GetString("CreateViewAppBarRemoveButton/Text"); } }

        /// <summary>
        /// Gets the garvato suggestions
        /// </summary>
        public static string CreateViewHeader { get { return ResourceLoader.GetString("CreateViewHeader/Text"); } }

        /// <summary>
        /// Gets the search box heading
        /// </summary>
        public static string CreateViewSearchBoxHeader { get { return ResourceLoader.GetString("CreateViewSearchBoxHeader/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Clear [for a button or other command].
        /// </summary>
        public static string DialogueClearButton { get { return ResourceLoader.GetString("DialogueClearButton/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Close [for a button or other command].
        /// </summary>
        public static string DialogueCloseButton { get { return ResourceLoader.GetString("DialogueCloseButton/Text"); } }

        /// <summary>
        /// Gets the FAQ button
        /// </summary>
        public static string DialogueFAQButton { get { return ResourceLoader.GetString("DialogueFAQButton/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word No [for a button or other command].
        /// </summary>
        public static string DialogueNoButton { get { return ResourceLoader.GetString("DialogueNoButton/Text"); } }

        /// <summary>
        /// Gets the NotNowButton
        /// </summary>
        public static string DialogueNotNowButton { get { return ResourceLoader.GetString("DialogueNotNowButton/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Ok [for a button or other command].
        /// </summary>
        public static string DialogueOKButton { get { return ResourceLoader.GetString("DialogueOKButton/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word Yes [for a button or other command].
        /// </summary>
        public static string DialogueYesButton { get { return ResourceLoader.GetString("DialogueYesButton/Text"); } }

        /// <summary>
        /// Gets the label for the View All button
        /// </summary>
        public static string DownloadViewAllDownloadedButton { get { return ResourceLoader.GetString("DownloadViewAllDownloadedButton/Text"); } }

        /// <summary>
        /// Gets the message shown if all files have downloaded
        /// </summary>
        public static string DownloadViewAllDownloadedMessage { get { return ResourceLoader.GetString("DownloadViewAllDownloadedMessage/Text"); } }

        /// <summary>
        /// Gets the get support appbar menu option
        /// </summary>
        public static string DownloadViewAppBarGetSupport { get { return ResourceLoader.GetString("DownloadViewAppBarGetSupport/Text"); } }

        /// <summary>
        /// Gets the pause all appbar menu option
        /// </summary>
        public static string DownloadViewAppBarPauseAll { get { return ResourceLoader.GetString("DownloadViewAppBarPauseAll/Text"); } }

        /// <summary>
        /// Gets the resume all appbar menu option
        /// </summary>
        public static string DownloadViewAppBarResumeAll { get { return ResourceLoader.GetString("DownloadViewAppBarResumeAll/Text"); } }

        /// <summary>
        /// Gets the retry all appbar menu option
        /// </summary>
        public static string DownloadViewAppBarRetryAll { get { return ResourceLoader.GetString("DownloadViewAppBarRetryAll/Text"); } }

        /// <summary>
        /// Gets the completed download status message
        /// </summary>
        public static string DownloadViewStatusCompleted { get { return ResourceLoader.GetString("DownloadViewStatusCompleted/Text"); } }

        /// <summary>
        /// Gets the label next to completed album/mix
        /// </summary>
        public static string DownloadViewStatusCompletedTapToView { get { return ResourceLoader.GetString("DownloadViewStatusCompletedTapToView/Text"); } }

        /// <summary>
        /// Gets the downloading status message
        /// </summary>
        public static string DownloadViewStatusDownloading { get { return ResourceLoader.GetString("DownloadViewStatusDownloading/Text"); } }

        /// <summary>
        /// Gets the fatal error status message
        /// </summary>
        public static string DownloadViewStatusFatalError { get { return ResourceLoader.GetString("DownloadViewStatusFatalError/Text"); } }

        /// <summary>
        /// Gets the non fatal error status message
        /// </summary>
        public static string DownloadViewStatusNonFatalError { get { return ResourceLoader.GetString("DownloadViewStatusNonFatalError/Text"); } }

        /// <summary>
        /// Gets the pending status message
        /// </summary>
        public static string DownloadViewStatusPending { get { return ResourceLoader.GetString("DownloadViewStatusPending/Text"); } }

        /// <summary>
        /// Gets the Label for offline collection page header
        /// </summary>
        public static string DownloadViewTitle { get { return ResourceLoader.GetString("DownloadViewTitle/Text"); } }

        /// <summary>
        /// Gets the label for adding an artist.
        /// </summary>
        public static string FavouriteArtistsAddAnArtistLabel { get { return ResourceLoader.GetString("FavouriteArtistsAddAnArtistLabel/Text"); } }

        /// <summary>
        /// Gets the TextAddedYou
        /// </summary>
        public static string FavouriteArtistsAddedForYouLabel { get { return ResourceLoader.GetString("FavouriteArtistsAddedForYouLabel/Text"); } }

        /// <summary>
        /// Gets the when deleting confirm button
        /// </summary>
        public static string FavouriteArtistsAppBarDeleteArtistConfirmButton { get { return ResourceLoader.GetString("FavouriteArtistsAppBarDeleteArtistConfirmButton/Text"); } }

        /// <summary>
        /// Gets the text for removing single artist from favourites.
        /// </summary>
        public static string FavouriteArtistsAppBarDeleteArtistConfirmMessage { get { return ResourceLoader.GetString("FavouriteArtistsAppBarDeleteArtistConfirmMessage/Text"); } }

        /// <summary>
        /// Gets the when deleting confirm button in plural
        /// </summary>
        public static string FavouriteArtistsAppBarDeleteArtistsConfirmButton { get { return ResourceLoader.GetString("FavouriteArtistsAppBarDeleteArtistsConfirmButton/Text"); } }

        /// <summary>
        /// Gets the label text for removing multiple favourite artists
        /// </summary>
        public static string FavouriteArtistsAppBarDeleteArtistsConfirmMessage { get { return ResourceLoader.GetString("FavouriteArtistsAppBarDeleteArtistsConfirmMessage/Text"); } }

        /// <summary>
        /// Gets the Message shown when no favourite artist list items are available.
        /// </summary>
        public static string FavouriteArtistsHubEmptyFavouritesMessage { get { return ResourceLoader.GetString("FavouriteArtistsHubEmptyFavouritesMessage/Text"); } }

        /// <summary>
        /// Gets the header read by the screen reader.
        /// </summary>
        public static string FavouriteArtistsSectionHeader { get { return ResourceLoader.GetString("FavouriteArtistsSectionHeader/Text"); } }

        /// <summary>
        /// Gets the message shown if no whats new items. Should make sense when the next word is Gigs, Releases and Recommendations
        /// </summary>
        public static string FavouritesWhatsNewEmptyMessage { get { return ResourceLoader.GetString("FavouritesWhatsNewEmptyMessage/Text"); } }

        /// <summary>
        /// Gets the Whats new heading
        /// </summary>
        public static string FavouritesWhatsNewHeading { get { return ResourceLoader.GetString("FavouritesWhatsNewHeading/Text"); } }

        /// <summary>
        /// Gets the new gigs label
        /// </summary>
        public static string FavouritesWhatsNewNewGigsLabel { get { return ResourceLoader.GetString("FavouritesWhatsNewNewGigsLabel/Text"); } }

        /// <summary>
        /// Gets the Preparing loading screen message
        /// </summary>
        public static string FTUAppLoadingPreparingMessage { get { return ResourceLoader.GetString("FTUAppLoadingPreparingMessage/Text"); } }

        /// <summary>
        /// Gets the A brief message to inform the user that the app is ready
        /// </summary>
        public static string FTUAppLoadingReadyMessage { get { return ResourceLoader.GetString("FTUAppLoadingReadyMessage/Text"); } }

        /// <summary>
        /// Gets the FTU Heading
        /// </summary>
        public static string FTUHeading { get { return ResourceLoader.GetString("FTUHeading/Text"); } }

        /// <summary>
        /// Gets the Welcome page body
        /// </summary>
        public static string FTULegalPageWelcomeBody { get { return ResourceLoader.GetString("FTULegalPageWelcomeBody/Text"); } }

        /// <summary>
        /// Gets the Welcome to Nokia Music
        /// </summary>
        public static string FTULegalPageWelcomeHeading { get { return ResourceLoader.GetString("FTULegalPageWelcomeHeading/Text"); } }

        /// <summary>
        /// Gets the Next button for FTU
        /// </summary>
        public static string FTUNextButton { get { return ResourceLoader.GetString("FTUNextButton/Text"); } }

        /// <summary>
        /// Gets the FTU Page Legal heading
        /// </summary>
        public static string FTUPageLegalHeading { get { return ResourceLoader.GetString("FTUPageLegalHeading/Text"); } }

        /// <summary>
        /// Gets the Legal page body text, split into multiple strings for links
        /// </summary>
        public static string FTUPageLegalPageBody { get { return ResourceLoader.GetString("FTUPageLegalPageBody/Text"); } }

        /// <summary>
        /// Gets the page body for the legal page
        /// </summary>
        public static string FTUPageLegalPageBody1 { get { return ResourceLoader.GetString("FTUPageLegalPageBody1/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageBody2
        /// </summary>
        public static string FTUPageLegalPageBody2 { get { return ResourceLoader.GetString("FTUPageLegalPageBody2/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageBody3
        /// </summary>
        public static string FTUPageLegalPageBody3 { get { return ResourceLoader.GetString("FTUPageLegalPageBody3/Text"); } }

        /// <summary>
        /// Gets the Legal text with part missing because it will be put into a link
        /// </summary>
        public static string FTUPageLegalPageBody4 { get { return ResourceLoader.GetString("FTUPageLegalPageBody4/Text"); } }

        /// <summary>
        /// Gets the page body for the legal page
        /// </summary>
        public static string FTUPageLegalPageBody5 { get { return ResourceLoader.GetString("FTUPageLegalPageBody5/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageBody6
        /// </summary>
        public static string FTUPageLegalPageBody6 { get { return ResourceLoader.GetString("FTUPageLegalPageBody6/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageBody7
        /// </summary>
        public static string FTUPageLegalPageBody7 { get { return ResourceLoader.GetString("FTUPageLegalPageBody7/Text"); } }

        /// <summary>
        /// Gets the Legal text with part missing because it will be put into a link
        /// </summary>
        public static string FTUPageLegalPageBody8 { get { return ResourceLoader.GetString("FTUPageLegalPageBody8/Text"); } }

        /// <summary>
        /// Gets the page body for the legal page
        /// </summary>
        public static string FTUPageLegalPageBody9 { get { return ResourceLoader.GetString("FTUPageLegalPageBody9/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageHeading
        /// </summary>
        public static string FTUPageLegalPageHeading { get { return ResourceLoader.GetString("FTUPageLegalPageHeading/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageName
        /// </summary>
        public static string FTUPageLegalPageName { get { return ResourceLoader.GetString("FTUPageLegalPageName/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPagePersonaliseCheckbox
        /// </summary>
        public static string FTUPageLegalPagePersonaliseCheckbox { get { return ResourceLoader.GetString("FTUPageLegalPagePersonaliseCheckbox/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageUpdateLiveTileCheckbox
        /// </summary>
        public static string FTUPageLegalPageUpdateLiveTileCheckbox { get { return ResourceLoader.GetString("FTUPageLegalPageUpdateLiveTileCheckbox/Text"); } }

        /// <summary>
        /// Gets the FTUPageLegalPageUseLocationCheckbox
        /// </summary>
        public static string FTUPageLegalPageUseLocationCheckbox { get { return ResourceLoader.GetString("FTUPageLegalPageUseLocationCheckbox/Text"); } }

        /// <summary>
        /// Gets the FTUPageWelcomeHeading
        /// </summary>
        public static string FTUPageWelcomeHeading { get { return ResourceLoader.GetString("FTUPageWelcomeHeading/Text"); } }

        /// <summary>
        /// Gets the FTUPageWelcomePageBody
        /// </summary>
        public static string FTUPageWelcomePageBody { get { return ResourceLoader.GetString("FTUPageWelcomePageBody/Text"); } }

        /// <summary>
        /// Gets the FTUPageWelcomePageHeading
        /// </summary>
        public static string FTUPageWelcomePageHeading { get { return ResourceLoader.GetString("FTUPageWelcomePageHeading/Text"); } }

        /// <summary>
        /// Gets the Previous button for the FTU
        /// </summary>
        public static string FTUPreviousButton { get { return ResourceLoader.GetString("FTUPreviousButton/Text"); } }

        /// <summary>
        /// Gets the How are my favourites chosen page body
        /// </summary>
        public static string FTUWhatsThisPageBody { get { return ResourceLoader.GetString("FTUWhatsThisPageBody/Text"); } }

        /// <summary>
        /// Gets the How are my favourites chosen page
        /// </summary>
        public static string FTUWhatsThisPageHeading { get { return ResourceLoader.GetString("FTUWhatsThisPageHeading/Text"); } }

        /// <summary>
        /// Gets the How are my favourites chosen link
        /// </summary>
        public static string FTUWhatsThisPageLabel { get { return ResourceLoader.GetString("FTUWhatsThisPageLabel/Text"); } }

        /// <summary>
        /// Gets the This will also empty the queue but doesn't stop the currently playing track
        /// </summary>
        public static string HubDialogQueClearConfirmBody { get { return ResourceLoader.GetString("HubDialogQueClearConfirmBody/Text"); } }

        /// <summary>
        /// Gets the welcome message about data charges
        /// </summary>
        public static string HubGarvaToWelcomeDataChargesMessage { get { return ResourceLoader.GetString("HubGarvaToWelcomeDataChargesMessage/Text"); } }

        /// <summary>
        /// Gets the Welcome message on initial launch
        /// </summary>
        public static string HubGarvaToWelcomeMessage { get { return ResourceLoader.GetString("HubGarvaToWelcomeMessage/Text"); } }

        /// <summary>
        /// Gets the close button of the welcome message
        /// </summary>
        public static string HubGarvaToWelcomeMessageCloseButton { get { return ResourceLoader.GetString("HubGarvaToWelcomeMessageCloseButton/Text"); } }

        /// <summary>
        /// Gets the The help text in subtext area. Description only.
        /// </summary>
        public static string HubMyMusicHelp { get { return ResourceLoader.GetString("HubMyMusicHelp/Text"); } }

        /// <summary>
        /// Gets the message informing the user why offline mixes may have been removed.
        /// </summary>
        public static string HubMyMusicRecentDeletedMessage { get { return ResourceLoader.GetString("HubMyMusicRecentDeletedMessage/Text"); } }

        /// <summary>
        /// Gets the A button which suggests the view all mixes be clicked.
        /// </summary>
        public static string HubMyMusicSeeAllButton { get { return ResourceLoader.GetString("HubMyMusicSeeAllButton/Text"); } }

        /// <summary>
        /// Gets the Translated text for warning about missing internet connection.
        /// </summary>
        public static string HubNoInternetConnectionWarning { get { return ResourceLoader.GetString("HubNoInternetConnectionWarning/Text"); } }

        /// <summary>
        /// Gets the Translated message for when the now playing collection is empty.
        /// </summary>
        public static string HubNowPlayingEmptyMessage { get { return ResourceLoader.GetString("HubNowPlayingEmptyMessage/Text"); } }

        /// <summary>
        /// Gets the translated text to use when the user taps to delete an artist mix
        /// </summary>
        public static string HubOfflineAppButtonDelete { get { return ResourceLoader.GetString("HubOfflineAppButtonDelete/Text"); } }

        /// <summary>
        /// Gets the translated text to use when the user taps to offline an artist mix
        /// </summary>
        public static string HubOfflineAppButtonMakeOffline { get { return ResourceLoader.GetString("HubOfflineAppButtonMakeOffline/Text"); } }

        /// <summary>
        /// Gets the Label for the Download Collection Button
        /// </summary>
        public static string HubOfflineAppButtonRefresh { get { return ResourceLoader.GetString("HubOfflineAppButtonRefresh/Text"); } }

        /// <summary>
        /// Gets the message shown when a download cannot be restarted after an error.
        /// </summary>
        public static string HubOfflineDialogCannotRefreshBody { get { return ResourceLoader.GetString("HubOfflineDialogCannotRefreshBody/Text"); } }

        /// <summary>
        /// Gets the message which asks users to confirm their deletion of an artist mix.
        /// </summary>
        public static string HubOfflineDialogMixDeleteConfirmBody { get { return ResourceLoader.GetString("HubOfflineDialogMixDeleteConfirmBody/Text"); } }

        /// <summary>
        /// Gets the Translated text for the word delete [for a button or other command].
        /// </summary>
        public static string HubOfflineDialogMixDeleteConfirmButton { get { return ResourceLoader.GetString("HubOfflineDialogMixDeleteConfirmButton/Text"); } }

        /// <summary>
        /// Gets the message that is shown on the not enough storage space to download message.
        /// </summary>
        public static string HubOfflineDialogNotEnoughSpaceToOfflineMessage { get { return ResourceLoader.GetString("HubOfflineDialogNotEnoughSpaceToOfflineMessage/Text"); } }

        /// <summary>
        /// Gets the MessageRequiresRefresh
        /// </summary>
        public static string HubOfflineDialogRequiresRefreshMessage { get { return ResourceLoader.GetString("HubOfflineDialogRequiresRefreshMessage/Text"); } }

        /// <summary>
        /// Gets the message shown on the dialog that tells the user they have too many mixes downloaded.
        /// </summary>
        public static string HubOfflineDialogTooManyMixesBody { get { return ResourceLoader.GetString("HubOfflineDialogTooManyMixesBody/Text"); } }

        /// <summary>
        /// Gets the button shown on the many mixes body
        /// </summary>
        public static string HubOfflineDialogTooManyMixesBodyOKButton { get { return ResourceLoader.GetString("HubOfflineDialogTooManyMixesBodyOKButton/Text"); } }

        /// <summary>
        /// Gets the message show on first time use to inform the user that recommendations and favourites are downloaded and saved on their device.
        /// </summary>
        public static string HubOfflineDialogTooManyMixesFTUBody { get { return ResourceLoader.GetString("HubOfflineDialogTooManyMixesFTUBody/Text"); } }

        /// <summary>
        /// Gets the text help area. Description only.
        /// </summary>
        public static string HubOfflineHelp { get { return ResourceLoader.GetString("HubOfflineHelp/Text"); } }

        /// <summary>
        /// Gets the The download status description on the Offline hub page
        /// </summary>
        public static string HubOfflineStatusDownloading { get { return ResourceLoader.GetString("HubOfflineStatusDownloading/Text"); } }

        /// <summary>
        /// Gets the The download status description on the Offline hub page
        /// </summary>
        public static string HubOfflineStatusPending { get { return ResourceLoader.GetString("HubOfflineStatusPending/Text"); } }

        /// <summary>
        /// Gets the The download status description on the Offline hub page
        /// </summary>
        public static string HubOfflineStatusProblemDownloading { get { return ResourceLoader.GetString("HubOfflineStatusProblemDownloading/Text"); } }

        /// <summary>
        /// Gets the offline title.
        /// </summary>
        public static string HubOfflineTitle { get { return ResourceLoader.GetString("HubOfflineTitle/Text"); } }

        /// <summary>
        /// Gets the The downloading finished message to show when downloading has finished. Actually used on the hub page
        /// </summary>
        public static string HubStatusDownloadingFinished { get { return ResourceLoader.GetString("HubStatusDownloadingFinished/Text"); } }

        /// <summary>
        /// Gets the string displayed when a download is in progress
        /// </summary>
        public static string HubStatusDownloadingInProgress { get { return ResourceLoader.GetString("HubStatusDownloadingInProgress/Text"); } }

        /// <summary>
        /// Gets the string displayed when downloading is nearly finished.
        /// </summary>
        public static string HubStatusDownloadingInProgressLastSong { get { return ResourceLoader.GetString("HubStatusDownloadingInProgressLastSong/Text"); } }

        /// <summary>
        /// Gets the string displayed when a download is pending.
        /// </summary>
        public static string HubStatusDownloadingPending { get { return ResourceLoader.GetString("HubStatusDownloadingPending/Text"); } }

        /// <summary>
        /// Gets the The downloading failed message to show when downloading failed. Actually used on the hub page
        /// </summary>
        public static string HubStatusDownloadingProblem { get { return ResourceLoader.GetString("HubStatusDownloadingProblem/Text"); } }

        /// <summary>
        /// Gets the A message for the internet loss dialog content
        /// </summary>
        public static string InternetLossDialogContent { get { return ResourceLoader.GetString("InternetLossDialogContent/Text"); } }

        /// <summary>
        /// Gets the A title for the internet loss dialog
        /// </summary>
        public static string InternetLossDialogTitle { get { return ResourceLoader.GetString("InternetLossDialogTitle/Text"); } }

        /// <summary>
        /// Gets the For WP7.5 live tile updates
        /// </summary>
        public static string LiveTileNotificationNewAlbumReleaseMessage { get { return ResourceLoader.GetString("LiveTileNotificationNewAlbumReleaseMessage/Text"); } }

        /// <summary>
        /// Gets the For WP7.5 live tile updates
        /// </summary>
        public static string LiveTileNotificationNewGigReleaseMessage { get { return ResourceLoader.GetString("LiveTileNotificationNewGigReleaseMessage/Text"); } }

        /// <summary>
        /// Gets the For WP7.5 live tile updates
        /// </summary>
        public static string LiveTileNotificationNewSingleReleaseMessage { get { return ResourceLoader.GetString("LiveTileNotificationNewSingleReleaseMessage/Text"); } }

        /// <summary>
        /// Gets the For WP7.5 live tile updates
        /// </summary>
        public static string LiveTileNotificationNewTourReleaseMessage { get { return ResourceLoader.GetString("LiveTileNotificationNewTourReleaseMessage/Text"); } }

        /// <summary>
        /// Gets the when the live tile has been unpinned from the start screen, but the app is still installed so users will see their updates it anyway.
        /// </summary>
        public static string LiveTileRemovedWarningMessage { get { return ResourceLoader.GetString("LiveTileRemovedWarningMessage/Text"); } }

        /// <summary>
        /// Gets the This property is used to idnicate the direction in which a part of the user interface is displayed.
        /// </summary>
        public static string LocalisedPage { get { return ResourceLoader.GetString("LocalisedPage/FlowDirection"); } }

        /// <summary>
        /// Gets the Attribution for LyricFind. Describes the source of the song lyrics.
        /// </summary>
        public static string LyricsAttribution { get { return ResourceLoader.GetString("LyricsAttribution/Text"); } }

        /// <summary>
        /// Gets the message shown when no lyrics are found
        /// </summary>
        public static string LyricsNoLyricsFoundMessage { get { return ResourceLoader.GetString("LyricsNoLyricsFoundMessage/Text"); } }

        /// <summary>
        /// Gets the When lyrics only show a snippet
        /// </summary>
        public static string LyricsShowingSnippetsMessage { get { return ResourceLoader.GetString("LyricsShowingSnippetsMessage/Text"); } }

        /// <summary>
        /// Gets the For opening the windows store
        /// </summary>
        public static string MandatoryUpdateButton { get { return ResourceLoader.GetString("MandatoryUpdateButton/Text"); } }

        /// <summary>
        /// Gets the dialog text shown when an update is forced.
        /// </summary>
        public static string MandatoryUpdateForceDialog { get { return ResourceLoader.GetString("MandatoryUpdateForceDialog/Text"); } }

        /// <summary>
        /// Gets the A string that is displayed during the mandatory update.  Can be a long sentence.
        /// </summary>
        public static string MandatoryUpdateNagMessage { get { return ResourceLoader.GetString("MandatoryUpdateNagMessage/Text"); } }

        /// <summary>
        /// Gets the Music not supported
        /// </summary>
        public static string MediaFailDialogContentLocal { get { return ResourceLoader.GetString("MediaFailDialogContentLocal/Text"); } }

        /// <summary>
        /// Gets the Offline failure
        /// </summary>
        public static string MediaFailDialogContentOffline { get { return ResourceLoader.GetString("MediaFailDialogContentOffline/Text"); } }

        /// <summary>
        /// Gets the Streaming failure
        /// </summary>
        public static string MediaFailDialogContentStreaming { get { return ResourceLoader.GetString("MediaFailDialogContentStreaming/Text"); } }

        /// <summary>
        /// Gets the displayed when media does not play
        /// </summary>
        public static string MediaFailDialogTitle { get { return ResourceLoader.GetString("MediaFailDialogTitle/Text"); } }

        /// <summary>
        /// Gets the track not being downloaded
        /// </summary>
        public static string MediaNotSupportedDialogContent { get { return ResourceLoader.GetString("MediaNotSupportedDialogContent/Text"); } }

        /// <summary>
        /// Gets the Dialog title
        /// </summary>
        public static string MediaNotSupportedDialogTitle { get { return ResourceLoader.GetString("MediaNotSupportedDialogTitle/Text"); } }

        /// <summary>
        /// Gets the GarvaTo text
        /// </summary>
        public static string GarvaTo { get { return ResourceLoader.GetString("GarvaTo/Text"); } }

        /// <summary>
        /// Gets the all mixes button
        /// </summary>
        public static string GarvaToAllMixesButton { get { return ResourceLoader.GetString("GarvaToAllMixesButton/Text"); } }

        /// <summary>
        /// Gets the The plural text
        /// </summary>
        public static string GarvaToDrillDownMixCountPlural { get { return ResourceLoader.GetString("GarvaToDrillDownMixCountPlural/Text"); } }

        /// <summary>
        /// Gets the The singular text
        /// </summary>
        public static string GarvaToDrillDownMixCountSingluar { get { return ResourceLoader.GetString("GarvaToDrillDownMixCountSingluar/Text"); } }

        /// <summary>
        /// Gets the garvato heading
        /// </summary>
        public static string GarvaToHeader { get { return ResourceLoader.GetString("GarvaToHeader/Text"); } }

        /// <summary>
        /// Gets the translation for 'refresh library' button in the app bar of 'My Music'
        /// </summary>
        public static string MyMusicAppBarRefreshLibrary { get { return ResourceLoader.GetString("MyMusicAppBarRefreshLibrary/Text"); } }

        /// <summary>
        /// Gets the String shown on database rescan when changes are detected.
        /// </summary>
        public static string MyMusicDatabaseProgressChangesFoundMessage { get { return ResourceLoader.GetString("MyMusicDatabaseProgressChangesFoundMessage/Text"); } }

        /// <summary>
        /// Gets the String shown on database rescan when finishing up in the main app (only shown on slow phones after the clients song scanning has finished)
        /// </summary>
        public static string MyMusicDatabaseProgressProcessingSongsMessage { get { return ResourceLoader.GetString("MyMusicDatabaseProgressProcessingSongsMessage/Text"); } }

        /// <summary>
        /// Gets the String shown on database rescan when music library has been change so the app needs to scan the music library
        /// </summary>
        public static string MyMusicDatabaseProgressScanningFTUMessage { get { return ResourceLoader.GetString("MyMusicDatabaseProgressScanningFTUMessage/Text"); } }

        /// <summary>
        /// Gets the A message which appears in the confirmation flyout when the refresh library button is clicked within My Music
        /// </summary>
        public static string MyMusicDatabaseRefreshConfirmFlyoutBody { get { return ResourceLoader.GetString("MyMusicDatabaseRefreshConfirmFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the confirm button text within the refresh library confirmation flyout within My Music
        /// </summary>
        public static string MyMusicDatabaseRefreshConfirmFlyoutButton { get { return ResourceLoader.GetString("MyMusicDatabaseRefreshConfirmFlyoutButton/Text"); } }

        /// <summary>
        /// Gets the Empty collection message
        /// </summary>
        public static string MyMusicEmptyCollectionMessage { get { return ResourceLoader.GetString("MyMusicEmptyCollectionMessage/Text"); } }

        /// <summary>
        /// Gets the Empty message more info copy
        /// </summary>
        public static string MyMusicEmptyCollectionMessageMoreInformation { get { return ResourceLoader.GetString("MyMusicEmptyCollectionMessageMoreInformation/Text"); } }

        /// <summary>
        /// Gets the Empty message more information link copy
        /// </summary>
        public static string MyMusicEmptyCollectionMessageMoreInformationLink { get { return ResourceLoader.GetString("MyMusicEmptyCollectionMessageMoreInformationLink/Text"); } }

        /// <summary>
        /// Gets the my music albums filter button
        /// </summary>
        public static string MyMusicFilterAlbums { get { return ResourceLoader.GetString("MyMusicFilterAlbums/Text"); } }

        /// <summary>
        /// Gets the my music artists filter button
        /// </summary>
        public static string MyMusicFilterArtists { get { return ResourceLoader.GetString("MyMusicFilterArtists/Text"); } }

        /// <summary>
        /// Gets the Genre filtering
        /// </summary>
        public static string MyMusicFilterGenres { get { return ResourceLoader.GetString("MyMusicFilterGenres/Text"); } }

        /// <summary>
        /// Gets the my music tracks filter button (songs)
        /// </summary>
        public static string MyMusicFilterTracks { get { return ResourceLoader.GetString("MyMusicFilterTracks/Text"); } }

        /// <summary>
        /// Gets the The song count of albums/genres in my music.  The double digits are needed for english or any language where the plural is different to the singular
        /// </summary>
        public static string MyMusicItemSongCount { get { return ResourceLoader.GetString("MyMusicItemSongCount/Text"); } }

        /// <summary>
        /// Gets the My music albums with no metadata
        /// </summary>
        public static string MyMusicItemUnknownAlbum { get { return ResourceLoader.GetString("MyMusicItemUnknownAlbum/Text"); } }

        /// <summary>
        /// Gets the Artists with no metadata
        /// </summary>
        public static string MyMusicItemUnknownArtist { get { return ResourceLoader.GetString("MyMusicItemUnknownArtist/Text"); } }

        /// <summary>
        /// Gets the Genre that have no metadata
        /// </summary>
        public static string MyMusicItemUnknownGenre { get { return ResourceLoader.GetString("MyMusicItemUnknownGenre/Text"); } }

        /// <summary>
        /// Gets the An subtitle of a my music track (song) that has no metadata.  ARIA/alt text for the unknown albums art image
        /// </summary>
        public static string MyMusicItemUnknownTrack { get { return ResourceLoader.GetString("MyMusicItemUnknownTrack/Text"); } }

        /// <summary>
        /// Gets the Loading library loading screen messge
        /// </summary>
        public static string MyMusicLoadingLibrary { get { return ResourceLoader.GetString("MyMusicLoadingLibrary/Text"); } }

        /// <summary>
        /// Gets the Refreshing database loading screen message
        /// </summary>
        public static string MyMusicRefreshingDatabase { get { return ResourceLoader.GetString("MyMusicRefreshingDatabase/Text"); } }

        /// <summary>
        /// Gets the message which appears during FTU when the music library is being scanned.
        /// </summary>
        public static string MyMusicScanningMusicLibraryMessage { get { return ResourceLoader.GetString("MyMusicScanningMusicLibraryMessage/Text"); } }

        /// <summary>
        /// Gets the The title of the my music section in the hub
        /// </summary>
        public static string MyMusicSectionTitle { get { return ResourceLoader.GetString("MyMusicSectionTitle/Text"); } }

        /// <summary>
        /// Gets the Number of albums bi an artist. Only used when an artist only has one album to make it singluar.
        /// </summary>
        public static string MyMusicSemanticZoomArtistAlbumCount { get { return ResourceLoader.GetString("MyMusicSemanticZoomArtistAlbumCount/Text"); } }

        /// <summary>
        /// Gets the Number of albums bi an artist. Plural so will be shown with no album or many albums
        /// </summary>
        public static string MyMusicSemanticZoomArtistAlbumsCount { get { return ResourceLoader.GetString("MyMusicSemanticZoomArtistAlbumsCount/Text"); } }

        /// <summary>
        /// Gets the Numb er of songs by an artist. Only used when an artist has only one album and it only one song on the album.
        /// </summary>
        public static string MyMusicSemanticZoomArtistSongCount { get { return ResourceLoader.GetString("MyMusicSemanticZoomArtistSongCount/Text"); } }

        /// <summary>
        /// Gets the Number of songs by an artist. Will show for multiple albums or for a single album will multiple songs.
        /// </summary>
        public static string MyMusicSemanticZoomArtistSongsCount { get { return ResourceLoader.GetString("MyMusicSemanticZoomArtistSongsCount/Text"); } }

        /// <summary>
        /// Gets the -do you have a phone from another phone platform which has subscriptions?
        /// </summary>
        public static string NokiaMusicMinusDoYouHaveAPhoneQuestionMessage { get { return ResourceLoader.GetString("NokiaMusicMinusDoYouHaveAPhoneQuestionMessage/Text"); } }

        /// <summary>
        /// Gets the - sign up to get your 3 months free
        /// </summary>
        public static string NokiaMusicMinusSignInToGetFreeMessage { get { return ResourceLoader.GetString("NokiaMusicMinusSignInToGetFreeMessage/Text"); } }

        /// <summary>
        /// Gets the sign in button text
        /// </summary>
        public static string NokiaMusicMinusSignInToGetFreeSignInButton { get { return ResourceLoader.GetString("NokiaMusicMinusSignInToGetFreeSignInButton/Text"); } }

        /// <summary>
        /// Gets the - start free trial, new customers only
        /// </summary>
        public static string NokiaMusicMinusStartFreeTrialMessage { get { return ResourceLoader.GetString("NokiaMusicMinusStartFreeTrialMessage/Text"); } }

        /// <summary>
        /// Gets the - signin and subscribe now new users
        /// </summary>
        public static string NokiaMusicMinusStartSubscribeNowMessage { get { return ResourceLoader.GetString("NokiaMusicMinusStartSubscribeNowMessage/Text"); } }

        /// <summary>
        /// Gets the - subscribe now (no trial)
        /// </summary>
        public static string NokiaMusicMinusSubscribeNowMessage { get { return ResourceLoader.GetString("NokiaMusicMinusSubscribeNowMessage/Text"); } }

        /// <summary>
        /// Gets the - "work on PC too" for new uers
        /// </summary>
        public static string NokiaMusicMinusUnlockedNMonPCMessage { get { return ResourceLoader.GetString("NokiaMusicMinusUnlockedNMonPCMessage/Text"); } }

        /// <summary>
        /// Gets the Label for 'Nokia Music+' shown on active subscription
        /// </summary>
        public static string NokiaMusicPlusActiveHeading { get { return ResourceLoader.GetString("NokiaMusicPlusActiveHeading/Text"); } }

        /// <summary>
        /// Gets the Label for 'Nokia Music+' shown on active trial subscription
        /// </summary>
        public static string NokiaMusicPlusActiveTrialHeading { get { return ResourceLoader.GetString("NokiaMusicPlusActiveTrialHeading/Text"); } }

        /// <summary>
        /// Gets the 'Already subscribed?'
        /// </summary>
        public static string NokiaMusicPlusAlreadySubscribedLabel { get { return ResourceLoader.GetString("NokiaMusicPlusAlreadySubscribedLabel/Text"); } }

        /// <summary>
        /// Gets the 'Already subscribed?' header
        /// </summary>
        public static string NokiaMusicPlusAlreadySubscribedLabelLink { get { return ResourceLoader.GetString("NokiaMusicPlusAlreadySubscribedLabelLink/Content"); } }

        /// <summary>
        /// Gets the error message shown when errors occur when attempting to retrieve subscription products
        /// </summary>
        public static string NokiaMusicPlusBuySubscriptionServiceErrorBody { get { return ResourceLoader.GetString("NokiaMusicPlusBuySubscriptionServiceErrorBody/Text"); } }

        /// <summary>
        /// Gets the title or hdader of error message shown when errors occur when attempting to retrieve subscription products
        /// </summary>
        public static string NokiaMusicPlusBuySubscriptionServiceErrorHeader { get { return ResourceLoader.GetString("NokiaMusicPlusBuySubscriptionServiceErrorHeader/Text"); } }

        /// <summary>
        /// Gets the message shown to a user when a user is asked to confirm they want to cancel their subscription.
        /// </summary>
        public static string NokiaMusicPlusCancelSubscriptionConfirmMessage { get { return ResourceLoader.GetString("NokiaMusicPlusCancelSubscriptionConfirmMessage/Text"); } }

        /// <summary>
        /// Gets the Message shown to a user when they confirm they want to cancel their subscription but the cancellation failed for some reason.
        /// </summary>
        public static string NokiaMusicPlusCancelSubscriptionErrorMessage { get { return ResourceLoader.GetString("NokiaMusicPlusCancelSubscriptionErrorMessage/Text"); } }

        /// <summary>
        /// Gets the Text for a link to cancel the users trial
        /// </summary>
        public static string NokiaMusicPlusCancelSubscriptionLink { get { return ResourceLoader.GetString("NokiaMusicPlusCancelSubscriptionLink/Text"); } }

        /// <summary>
        /// Gets the description for 'High Quality audio (320kbps)'.
        /// </summary>
        public static string NokiaMusicPlusFeatureHQAudioBody { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureHQAudioBody/Text"); } }

        /// <summary>
        /// Gets the Heading for 'High Quality audio (320kbps)'
        /// </summary>
        public static string NokiaMusicPlusFeatureHQAudioHead { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureHQAudioHead/Text"); } }

        /// <summary>
        /// Gets the description for 'listen anywhere (avoid data charges)'
        /// </summary>
        public static string NokiaMusicPlusFeatureListenAnywhereBody { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureListenAnywhereBody/Text"); } }

        /// <summary>
        /// Gets the heading for 'listen anywhere (avoid data charges)'
        /// </summary>
        public static string NokiaMusicPlusFeatureListenAnywhereHead { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureListenAnywhereHead/Text"); } }

        /// <summary>
        /// Gets the description lyrics
        /// </summary>
        public static string NokiaMusicPlusFeatureLyricsBody { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureLyricsBody/Text"); } }

        /// <summary>
        /// Gets the heading for lyrics
        /// </summary>
        public static string NokiaMusicPlusFeatureLyricsHead { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureLyricsHead/Text"); } }

        /// <summary>
        /// Gets the description for 'Unlimited offline listening'
        /// </summary>
        public static string NokiaMusicPlusFeatureUnlimitedOfflineBody { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureUnlimitedOfflineBody/Text"); } }

        /// <summary>
        /// Gets the heading for unlimited offline listening
        /// </summary>
        public static string NokiaMusicPlusFeatureUnlimitedOfflineHead { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureUnlimitedOfflineHead/Text"); } }

        /// <summary>
        /// Gets the description for unlimtied skips
        /// </summary>
        public static string NokiaMusicPlusFeatureUnlimitedSkipBody { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureUnlimitedSkipBody/Text"); } }

        /// <summary>
        /// Gets the heading for unlimited skip
        /// </summary>
        public static string NokiaMusicPlusFeatureUnlimitedSkipHead { get { return ResourceLoader.GetString("NokiaMusicPlusFeatureUnlimitedSkipHead/Text"); } }

        /// <summary>
        /// Gets the Heading for 'Nokia Music+' shown in settings
        /// </summary>
        public static string NokiaMusicPlusHeading { get { return ResourceLoader.GetString("NokiaMusicPlusHeading/Text"); } }

        /// <summary>
        /// Gets the Heading for the feature list on NM+ page
        /// </summary>
        public static string NokiaMusicPlusHighlightsBody { get { return ResourceLoader.GetString("NokiaMusicPlusHighlightsBody/Text"); } }

        /// <summary>
        /// Gets the The body description for "High quality audio (320 kbps)
        /// </summary>
        public static string NokiaMusicPlusHighQualityAudioBody { get { return ResourceLoader.GetString("NokiaMusicPlusHighQualityAudioBody/Text"); } }

        /// <summary>
        /// Gets the The heading description for "High quality audio (320 kbps)
        /// </summary>
        public static string NokiaMusicPlusHighQualityAudioHeading { get { return ResourceLoader.GetString("NokiaMusicPlusHighQualityAudioHeading/Text"); } }

        /// <summary>
        /// Gets the Over mobile data enabled
        /// </summary>
        public static string NokiaMusicPlusHighQualityAudioOverMobile { get { return ResourceLoader.GetString("NokiaMusicPlusHighQualityAudioOverMobile/Text"); } }

        /// <summary>
        /// Gets the Shown when over mobile data option is checked on NMP page
        /// </summary>
        public static string NokiaMusicPlusHighQualityAudioOverMobileWarning { get { return ResourceLoader.GetString("NokiaMusicPlusHighQualityAudioOverMobileWarning/Text"); } }

        /// <summary>
        /// Gets the While on Wi-Fi
        /// </summary>
        public static string NokiaMusicPlusHighQualityAudioOverWifi { get { return ResourceLoader.GetString("NokiaMusicPlusHighQualityAudioOverWifi/Text"); } }

        /// <summary>
        /// Gets the Learn more about NMP link at the bottom of the page
        /// </summary>
        public static string NokiaMusicPlusLearnMoreLink { get { return ResourceLoader.GetString("NokiaMusicPlusLearnMoreLink/Text"); } }

        /// <summary>
        /// Gets the web body for the above
        /// </summary>
        public static string NokiaMusicPlusListenViaWebBody { get { return ResourceLoader.GetString("NokiaMusicPlusListenViaWebBody/Text"); } }

        /// <summary>
        /// Gets the text is a link label
        /// </summary>
        public static string NokiaMusicPlusListenViaWebBodyLink { get { return ResourceLoader.GetString("NokiaMusicPlusListenViaWebBodyLink/Content"); } }

        /// <summary>
        /// Gets the heading for the above
        /// </summary>
        public static string NokiaMusicPlusListenViaWebHeading { get { return ResourceLoader.GetString("NokiaMusicPlusListenViaWebHeading/Text"); } }

        /// <summary>
        /// Gets the upper text not signed in to others services
        /// </summary>
        public static string NokiaMusicPlusNoSubBody { get { return ResourceLoader.GetString("NokiaMusicPlusNoSubBody/Text"); } }

        /// <summary>
        /// Gets the lower text not signed in to others services
        /// </summary>
        public static string NokiaMusicPlusNoSubNoCardRequiredLabel { get { return ResourceLoader.GetString("NokiaMusicPlusNoSubNoCardRequiredLabel/Text"); } }

        /// <summary>
        /// Gets the SubBody
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsBody/Text"); } }

        /// <summary>
        /// Gets the Message shown for a subscription with a credit or debit card which has expired.
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsExpiredBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsExpiredBody/Text"); } }

        /// <summary>
        /// Gets the Message shown when 1 day remains to get a new payment method for billing processes
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsExpireIn1DayBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsExpireIn1DayBody/Text"); } }

        /// <summary>
        /// Gets the Message shown when a payment method will expire today for a Nokia Music+ subscription
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsExpireTodayBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsExpireTodayBody/Text"); } }

        /// <summary>
        /// Gets the Subscribe
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsHeading { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsHeading/Text"); } }

        /// <summary>
        /// Gets the Body of the message shown when a subscription has been cancelled. 
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsSubCancelledBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsSubCancelledBody/Text"); } }

        /// <summary>
        /// Gets the Message shown at bottom of setting page in the Nokia Music+ section with instructions on how to remove a payment method
        /// </summary>
        public static string NokiaMusicPlusPaymentDetailsTrialBody { get { return ResourceLoader.GetString("NokiaMusicPlusPaymentDetailsTrialBody/Text"); } }

        /// <summary>
        /// Gets the The string put together with the price, currency and period: [priceAndCurrency], [period]. I.e. '12.23 EUR, day'
        /// </summary>
        public static string NokiaMusicPlusPriceAndPeriodMessage { get { return ResourceLoader.GetString("NokiaMusicPlusPriceAndPeriodMessage/Text"); } }

        /// <summary>
        /// Gets the Label for Start Trial button
        /// </summary>
        public static string NokiaMusicPlusStartTrialButton { get { return ResourceLoader.GetString("NokiaMusicPlusStartTrialButton/Text"); } }

        /// <summary>
        /// Gets the Label for subscribe now button
        /// </summary>
        public static string NokiaMusicPlusSubscribeButton { get { return ResourceLoader.GetString("NokiaMusicPlusSubscribeButton/Text"); } }

        /// <summary>
        /// Gets the Message shown when a subscription is activated
        /// </summary>
        public static string NokiaMusicPlusSubscriptionActivatedMessageBody { get { return ResourceLoader.GetString("NokiaMusicPlusSubscriptionActivatedMessageBody/Text"); } }

        /// <summary>
        /// Gets the Close
        /// </summary>
        public static string NokiaMusicPlusSubscriptionActivatedMessageCloseBtn { get { return ResourceLoader.GetString("NokiaMusicPlusSubscriptionActivatedMessageCloseBtn/Text"); } }

        /// <summary>
        /// Gets the Settings
        /// </summary>
        public static string NokiaMusicPlusSubscriptionActivatedMessageSettingsBtn { get { return ResourceLoader.GetString("NokiaMusicPlusSubscriptionActivatedMessageSettingsBtn/Text"); } }

        /// <summary>
        /// Gets the Unlimited
        /// </summary>
        public static string NokiaMusicPlusTheWordUnlimited { get { return ResourceLoader.GetString("NokiaMusicPlusTheWordUnlimited/Text"); } }

        /// <summary>
        /// Gets the Trial period finished
        /// </summary>
        public static string NokiaMusicPlusTrialEndedMessageBody { get { return ResourceLoader.GetString("NokiaMusicPlusTrialEndedMessageBody/Text"); } }

        /// <summary>
        /// Gets the Subscribe
        /// </summary>
        public static string NokiaMusicPlusTrialEndedMessageSubscribeBtn { get { return ResourceLoader.GetString("NokiaMusicPlusTrialEndedMessageSubscribeBtn/Text"); } }

        /// <summary>
        /// Gets the Shows the message of price, currency and trail period
        /// </summary>
        public static string NokiaMusicPlusTrialPeriodMessage { get { return ResourceLoader.GetString("NokiaMusicPlusTrialPeriodMessage/Text"); } }

        /// <summary>
        /// Gets the FindOutMore button text shown above NMP banner
        /// </summary>
        public static string NokiaMusicPlusUpsellLinkFindOutMoreButton { get { return ResourceLoader.GetString("NokiaMusicPlusUpsellLinkFindOutMoreButton/Text"); } }

        /// <summary>
        /// Gets the The link to the privacy policy
        /// </summary>
        public static string NokiaPrivacyPolicy { get { return ResourceLoader.GetString("NokiaPrivacyPolicy/Content"); } }

        /// <summary>
        /// Gets the The link to the service terms
        /// </summary>
        public static string NokiaServiceTerms { get { return ResourceLoader.GetString("NokiaServiceTerms/Content"); } }

        /// <summary>
        /// Gets the Title displayed when a download has finished
        /// </summary>
        public static string NotificationDownloadFinishedTitle { get { return ResourceLoader.GetString("NotificationDownloadFinishedTitle/Text"); } }

        /// <summary>
        /// Gets the Body text to display when there was a problem downloading
        /// </summary>
        public static string NotificationDownloadProblemBody { get { return ResourceLoader.GetString("NotificationDownloadProblemBody/Text"); } }

        /// <summary>
        /// Gets the Title to display when there was a problem downloading
        /// </summary>
        public static string NotificationDownloadProblemTitle { get { return ResourceLoader.GetString("NotificationDownloadProblemTitle/Text"); } }

        /// <summary>
        /// Gets the Body text to display when downloads have finished
        /// </summary>
        public static string NotificationDownloadsFinishedBody { get { return ResourceLoader.GetString("NotificationDownloadsFinishedBody/Text"); } }

        /// <summary>
        /// Gets the Title displayed when downloads have finished
        /// </summary>
        public static string NotificationDownloadsFinishedTitle { get { return ResourceLoader.GetString("NotificationDownloadsFinishedTitle/Text"); } }

        /// <summary>
        /// Gets the Title to display the track downloading toast
        /// </summary>
        public static string NotificationDownloadTitle { get { return ResourceLoader.GetString("NotificationDownloadTitle/Text"); } }

        /// <summary>
        /// Gets the Body displayed on new now playing notifications
        /// </summary>
        public static string NotificationNowPlayingBody { get { return ResourceLoader.GetString("NotificationNowPlayingBody/Text"); } }

        /// <summary>
        /// Gets the Title displayed on new now playing notifications
        /// </summary>
        public static string NotificationNowPlayingTitle { get { return ResourceLoader.GetString("NotificationNowPlayingTitle/Text"); } }

        /// <summary>
        /// Gets the Title displayed on notification when mix is started
        /// </summary>
        public static string NotificationStartedMixTitle { get { return ResourceLoader.GetString("NotificationStartedMixTitle/Text"); } }

        /// <summary>
        /// Gets the TextSmallerThenTheDescriptionBelow
        /// </summary>
        public static string NowPlayingFromMyComputerLabel { get { return ResourceLoader.GetString("NowPlayingFromMyComputerLabel/Text"); } }

        /// <summary>
        /// Gets the The text for the NMP label
        /// </summary>
        public static string NowPlayingHighQualityAudioLabel { get { return ResourceLoader.GetString("NowPlayingHighQualityAudioLabel/Text"); } }

        /// <summary>
        /// Gets the Recient tracks header on now playing
        /// </summary>
        public static string NowPlayingRecentlyPlayedHeader { get { return ResourceLoader.GetString("NowPlayingRecentlyPlayedHeader/Text"); } }

        /// <summary>
        /// Gets the when limit reached
        /// </summary>
        public static string NowPlayingSkipLimitReachedMessage { get { return ResourceLoader.GetString("NowPlayingSkipLimitReachedMessage/Text"); } }

        /// <summary>
        /// Gets the TextSmallerThenTheDescriptionBelow2
        /// </summary>
        public static string NowPlayingStandardQualityAudioLabel { get { return ResourceLoader.GetString("NowPlayingStandardQualityAudioLabel/Text"); } }

        /// <summary>
        /// Gets the NowPlayingTitle
        /// </summary>
        public static string NowPlayingTitle { get { return ResourceLoader.GetString("NowPlayingTitle/Text"); } }

        /// <summary>
        /// Gets the NPSCommentBoxLabel
        /// </summary>
        public static string NPSCommentBoxLabel { get { return ResourceLoader.GetString("NPSCommentBoxLabel/Text"); } }

        /// <summary>
        /// Gets the Aria and visual label
        /// </summary>
        public static string NPSEmailBoxLabel { get { return ResourceLoader.GetString("NPSEmailBoxLabel/Text"); } }

        /// <summary>
        /// Gets the email address to contact Nokia with
        /// </summary>
        public static string NPSEmailContact { get { return ResourceLoader.GetString("NPSEmailContact/Text"); } }

        /// <summary>
        /// Gets the NPSNagDialogContent
        /// </summary>
        public static string NPSNagDialogContent { get { return ResourceLoader.GetString("NPSNagDialogContent/Text"); } }

        /// <summary>
        /// Gets the NPSNagDialogTitle
        /// </summary>
        public static string NPSNagDialogTitle { get { return ResourceLoader.GetString("NPSNagDialogTitle/Text"); } }

        /// <summary>
        /// Gets the NPSPageSubTile
        /// </summary>
        public static string NPSPageSubTile { get { return ResourceLoader.GetString("NPSPageSubTile/Text"); } }

        /// <summary>
        /// Gets the NPSPrivacy
        /// </summary>
        public static string NPSPrivacy { get { return ResourceLoader.GetString("NPSPrivacy/Text"); } }

        /// <summary>
        /// Gets the rating slider label
        /// </summary>
        public static string NPSRatingSliderLabel { get { return ResourceLoader.GetString("NPSRatingSliderLabel/Text"); } }

        /// <summary>
        /// Gets the word not, as in not likely, For rating something 0-10
        /// </summary>
        public static string NPSRatingSliderNotLikely { get { return ResourceLoader.GetString("NPSRatingSliderNotLikely/Text"); } }

        /// <summary>
        /// Gets the word Likely, as in very likely, For rating something 0-10
        /// </summary>
        public static string NPSRatingSliderVeryLikely { get { return ResourceLoader.GetString("NPSRatingSliderVeryLikely/Text"); } }

        /// <summary>
        /// Gets the The message for how to tap over message
        /// </summary>
        public static string NPSTapMessage { get { return ResourceLoader.GetString("NPSTapMessage/Text"); } }

        /// <summary>
        /// Gets the NPSThanksBody
        /// </summary>
        public static string NPSThanksBody { get { return ResourceLoader.GetString("NPSThanksBody/Text"); } }

        /// <summary>
        /// Gets the NPSThanksPageTitle
        /// </summary>
        public static string NPSThanksPageTitle { get { return ResourceLoader.GetString("NPSThanksPageTitle/Text"); } }

        /// <summary>
        /// Gets the AddCardMessageAppBar
        /// </summary>
        public static string OPEAddCardButton { get { return ResourceLoader.GetString("OPEAddCardButton/Text"); } }

        /// <summary>
        /// Gets the Header displayed while adding your a new address
        /// </summary>
        public static string OPEAddingAddressAddNewAddress { get { return ResourceLoader.GetString("OPEAddingAddressAddNewAddress/Text"); } }

        /// <summary>
        /// Gets the Error text for card address line 1
        /// </summary>
        public static string OPEAddingCardCardAddressLine1Error { get { return ResourceLoader.GetString("OPEAddingCardCardAddressLine1Error/Text"); } }

        /// <summary>
        /// Gets the The title label for card address line 1
        /// </summary>
        public static string OPEAddingCardCardAddressLine1Title { get { return ResourceLoader.GetString("OPEAddingCardCardAddressLine1Title/Text"); } }

        /// <summary>
        /// Gets the The title label for card address line 2
        /// </summary>
        public static string OPEAddingCardCardAddressLine2Title { get { return ResourceLoader.GetString("OPEAddingCardCardAddressLine2Title/Text"); } }

        /// <summary>
        /// Gets the Error text for card card city
        /// </summary>
        public static string OPEAddingCardCardCityError { get { return ResourceLoader.GetString("OPEAddingCardCardCityError/Text"); } }

        /// <summary>
        /// Gets the The title label for card card city
        /// </summary>
        public static string OPEAddingCardCardCityTitle { get { return ResourceLoader.GetString("OPEAddingCardCardCityTitle/Text"); } }

        /// <summary>
        /// Gets the The title label for card country Brazil
        /// </summary>
        public static string OPEAddingCardCardCountryBrazilTitle { get { return ResourceLoader.GetString("OPEAddingCardCardCountryBrazilTitle/Text"); } }

        /// <summary>
        /// Gets the The title label for card card country
        /// </summary>
        public static string OPEAddingCardCardCountryTitle { get { return ResourceLoader.GetString("OPEAddingCardCardCountryTitle/Text"); } }

        /// <summary>
        /// Gets the The title label for card country USA
        /// </summary>
        public static string OPEAddingCardCardCountryUSATitle { get { return ResourceLoader.GetString("OPEAddingCardCardCountryUSATitle/Text"); } }

        /// <summary>
        /// Gets the Error text for card expiration invalid
        /// </summary>
        public static string OPEAddingCardCardDateErrorInvalid { get { return ResourceLoader.GetString("OPEAddingCardCardDateErrorInvalid/Text"); } }

        /// <summary>
        /// Gets the Error text for card card holder name
        /// </summary>
        public static string OPEAddingCardCardHolderNameError { get { return ResourceLoader.GetString("OPEAddingCardCardHolderNameError/Text"); } }

        /// <summary>
        /// Gets the Error text for card card number empty
        /// </summary>
        public static string OPEAddingCardCardNumberErrorEmpty { get { return ResourceLoader.GetString("OPEAddingCardCardNumberErrorEmpty/Text"); } }

        /// <summary>
        /// Gets the Error text for card card number invalid
        /// </summary>
        public static string OPEAddingCardCardNumberErrorInvalid { get { return ResourceLoader.GetString("OPEAddingCardCardNumberErrorInvalid/Text"); } }

        /// <summary>
        /// Gets the Error text for card card number wrong digits
        /// </summary>
        public static string OPEAddingCardCardNumberErrorWrongNumberDigits { get { return ResourceLoader.GetString("OPEAddingCardCardNumberErrorWrongNumberDigits/Text"); } }

        /// <summary>
        /// Gets the The title label for card number
        /// </summary>
        public static string OPEAddingCardCardNumberTitle { get { return ResourceLoader.GetString("OPEAddingCardCardNumberTitle/Text"); } }

        /// <summary>
        /// Gets the Error text for card card state
        /// </summary>
        public static string OPEAddingCardCardStateError { get { return ResourceLoader.GetString("OPEAddingCardCardStateError/Text"); } }

        /// <summary>
        /// Gets the The title label for card card state
        /// </summary>
        public static string OPEAddingCardCardStateTitle { get { return ResourceLoader.GetString("OPEAddingCardCardStateTitle/Text"); } }

        /// <summary>
        /// Gets the Error text for card card tax i d
        /// </summary>
        public static string OPEAddingCardCardTaxIDError { get { return ResourceLoader.GetString("OPEAddingCardCardTaxIDError/Text"); } }

        /// <summary>
        /// Gets the The title label for card card tax i d
        /// </summary>
        public static string OPEAddingCardCardTaxIDTitle { get { return ResourceLoader.GetString("OPEAddingCardCardTaxIDTitle/Text"); } }

        /// <summary>
        /// Gets the Error text for card card zip code
        /// </summary>
        public static string OPEAddingCardCardZipCodeError { get { return ResourceLoader.GetString("OPEAddingCardCardZipCodeError/Text"); } }

        /// <summary>
        /// Gets the The title label for card card zip code
        /// </summary>
        public static string OPEAddingCardCardZipCodeTitle { get { return ResourceLoader.GetString("OPEAddingCardCardZipCodeTitle/Text"); } }

        /// <summary>
        /// Gets the Error message for sending the wrong value, I.e. numbers for country that only accets letters, etc
        /// </summary>
        public static string OPEAddingCardCscError { get { return ResourceLoader.GetString("OPEAddingCardCscError/Text"); } }

        /// <summary>
        /// Gets the card error
        /// </summary>
        public static string OPEAddingCardErrorFatalBody { get { return ResourceLoader.GetString("OPEAddingCardErrorFatalBody/Text"); } }

        /// <summary>
        /// Gets the heading that shows on that screen
        /// </summary>
        public static string OPEAddingCardErrorFatalHeading { get { return ResourceLoader.GetString("OPEAddingCardErrorFatalHeading/Text"); } }

        /// <summary>
        /// Gets the errors general message
        /// </summary>
        public static string OPEAddingCardErrorTryAnotherBody { get { return ResourceLoader.GetString("OPEAddingCardErrorTryAnotherBody/Text"); } }

        /// <summary>
        /// Gets the Errors heading
        /// </summary>
        public static string OPEAddingCardErrorTryAnotherHeading { get { return ResourceLoader.GetString("OPEAddingCardErrorTryAnotherHeading/Text"); } }

        /// <summary>
        /// Gets the Sub title label for expiry date month
        /// </summary>
        public static string OPEAddingCardExpiryDateMonthLabel { get { return ResourceLoader.GetString("OPEAddingCardExpiryDateMonthLabel/Text"); } }

        /// <summary>
        /// Gets the The title label for expiry date
        /// </summary>
        public static string OPEAddingCardExpiryDateTitle { get { return ResourceLoader.GetString("OPEAddingCardExpiryDateTitle/Text"); } }

        /// <summary>
        /// Gets the Sub title label for expiry date year
        /// </summary>
        public static string OPEAddingCardExpiryDateYearLabel { get { return ResourceLoader.GetString("OPEAddingCardExpiryDateYearLabel/Text"); } }

        /// <summary>
        /// Gets the The title label for name on card
        /// </summary>
        public static string OPEAddingCardNameOnCardTitle { get { return ResourceLoader.GetString("OPEAddingCardNameOnCardTitle/Text"); } }

        /// <summary>
        /// Gets the Save my card checkbox copy
        /// </summary>
        public static string OPEAddingCardSaveCardCheckLabel { get { return ResourceLoader.GetString("OPEAddingCardSaveCardCheckLabel/Text"); } }

        /// <summary>
        /// Gets the Security code on the back of your card - message label
        /// </summary>
        public static string OPEAddingCardSecurityCodeOnBackMessage { get { return ResourceLoader.GetString("OPEAddingCardSecurityCodeOnBackMessage/Text"); } }

        /// <summary>
        /// Gets the Security code on the front of your card - message label
        /// </summary>
        public static string OPEAddingCardSecurityCodeOnFrontMessage { get { return ResourceLoader.GetString("OPEAddingCardSecurityCodeOnFrontMessage/Text"); } }

        /// <summary>
        /// Gets the Global NMP Foundation Security Code Title
        /// </summary>
        public static string OPEAddingCardSecurityCodeTitle { get { return ResourceLoader.GetString("OPEAddingCardSecurityCodeTitle/Text"); } }

        /// <summary>
        /// Gets the AlreadyPurchasedBodyMessage
        /// </summary>
        public static string OPEAlreadyPurchasedBody { get { return ResourceLoader.GetString("OPEAlreadyPurchasedBody/Text"); } }

        /// <summary>
        /// Gets the AlreadyPurchasedDownload
        /// </summary>
        public static string OPEAlreadyPurchasedDownloadButton { get { return ResourceLoader.GetString("OPEAlreadyPurchasedDownloadButton/Text"); } }

        /// <summary>
        /// Gets the AlreadyPurchasedHeading
        /// </summary>
        public static string OPEAlreadyPurchasedHeading { get { return ResourceLoader.GetString("OPEAlreadyPurchasedHeading/Text"); } }

        /// <summary>
        /// Gets the Message to be shown on a progress indicator
        /// </summary>
        public static string OPECheckingPaymentDetailsProgMessage { get { return ResourceLoader.GetString("OPECheckingPaymentDetailsProgMessage/Text"); } }

        /// <summary>
        /// Gets the Choose another payment method button on the preview screen
        /// </summary>
        public static string OPEChooseAnotherPayment { get { return ResourceLoader.GetString("OPEChooseAnotherPayment/Text"); } }

        /// <summary>
        /// Gets the ConfirmExitMessageBody
        /// </summary>
        public static string OPEConfirmExitMessageBody { get { return ResourceLoader.GetString("OPEConfirmExitMessageBody/Text"); } }

        /// <summary>
        /// Gets the ConfirmExitMessageBoxTitle
        /// </summary>
        public static string OPEConfirmExitMessageHeading { get { return ResourceLoader.GetString("OPEConfirmExitMessageHeading/Text"); } }

        /// <summary>
        /// Gets the NokiaPaymentHeadingCurBal
        /// </summary>
        public static string OPECreditBalance { get { return ResourceLoader.GetString("OPECreditBalance/Text"); } }

        /// <summary>
        /// Gets the PurchaseConfirmationBodyMessage
        /// </summary>
        public static string OPECreditPurchaseConfirmationBody { get { return ResourceLoader.GetString("OPECreditPurchaseConfirmationBody/Text"); } }

        /// <summary>
        /// Gets the Label displayed on text box dialog
        /// </summary>
        public static string OPEEnoughtCredit { get { return ResourceLoader.GetString("OPEEnoughtCredit/Text"); } }

        /// <summary>
        /// Gets the ExistingCardConfirmMessage
        /// </summary>
        public static string OPEExistingCardConfirmMessage { get { return ResourceLoader.GetString("OPEExistingCardConfirmMessage/Text"); } }

        /// <summary>
        /// Gets the ExistingCardConfirmSecCodeMessage
        /// </summary>
        public static string OPEExistingCardConfirmSecCodeMessage { get { return ResourceLoader.GetString("OPEExistingCardConfirmSecCodeMessage/Text"); } }

        /// <summary>
        /// Gets the Pay with a new card link: [UseDifferentPaymentMethod]
        /// </summary>
        public static string OPEExistingCardPayWithNewCardLink { get { return ResourceLoader.GetString("OPEExistingCardPayWithNewCardLink/Content"); } }

        /// <summary>
        /// Gets the Global NMP Security Code Title
        /// </summary>
        public static string OPEExistingCardSecCardLabel { get { return ResourceLoader.GetString("OPEExistingCardSecCardLabel/Text"); } }

        /// <summary>
        /// Gets the Error message that indicates the security code is wrong
        /// </summary>
        public static string OPEExistingCardSecurityCodeWrongErrorMessage { get { return ResourceLoader.GetString("OPEExistingCardSecurityCodeWrongErrorMessage/Text"); } }

        /// <summary>
        /// Gets the String for a payment button on OPE
        /// </summary>
        public static string OPEMakePaymentButton { get { return ResourceLoader.GetString("OPEMakePaymentButton/Text"); } }

        /// <summary>
        /// Gets the MakingYourPaymentProgMessage
        /// </summary>
        public static string OPEMakingYourPaymentProgMessage { get { return ResourceLoader.GetString("OPEMakingYourPaymentProgMessage/Text"); } }

        /// <summary>
        /// Gets the NokiaPaymentHeading
        /// </summary>
        public static string OPENokiaPaymentHeading { get { return ResourceLoader.GetString("OPENokiaPaymentHeading/Text"); } }

        /// <summary>
        /// Gets the NotEnoughCreditBodyMessage
        /// </summary>
        public static string OPENotEnoughCreditErrorBody { get { return ResourceLoader.GetString("OPENotEnoughCreditErrorBody/Text"); } }

        /// <summary>
        /// Gets the NotEnoughCreditBody2Message
        /// </summary>
        public static string OPENotEnoughCreditErrorBody2 { get { return ResourceLoader.GetString("OPENotEnoughCreditErrorBody2/Text"); } }

        /// <summary>
        /// Gets the NotEnoughCreditHeading
        /// </summary>
        public static string OPENotEnoughCreditErrorHeading { get { return ResourceLoader.GetString("OPENotEnoughCreditErrorHeading/Text"); } }

        /// <summary>
        /// Gets the message body confirm network connection and is sign into phone with a Nokia account.
        /// </summary>
        public static string OPEPaymentErrorFatalNoInternetBody { get { return ResourceLoader.GetString("OPEPaymentErrorFatalNoInternetBody/Text"); } }

        /// <summary>
        /// Gets the heading shown when there is no internet connection
        /// </summary>
        public static string OPEPaymentErrorFatalNoInternetHeading { get { return ResourceLoader.GetString("OPEPaymentErrorFatalNoInternetHeading/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyAddressDoesNotMatch
        /// </summary>
        public static string OPEPaymentProblemBodyAddressDoesNotMatch { get { return ResourceLoader.GetString("OPEPaymentProblemBodyAddressDoesNotMatch/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyAuthorisationFailure
        /// </summary>
        public static string OPEPaymentProblemBodyAuthorisationFailure { get { return ResourceLoader.GetString("OPEPaymentProblemBodyAuthorisationFailure/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyGeneralError
        /// </summary>
        public static string OPEPaymentProblemBodyGeneralError { get { return ResourceLoader.GetString("OPEPaymentProblemBodyGeneralError/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyInsuffientFunds
        /// </summary>
        public static string OPEPaymentProblemBodyInsuffientFunds { get { return ResourceLoader.GetString("OPEPaymentProblemBodyInsuffientFunds/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyInvalidCardNumber
        /// </summary>
        public static string OPEPaymentProblemBodyInvalidCardNumber { get { return ResourceLoader.GetString("OPEPaymentProblemBodyInvalidCardNumber/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyInvalidSecurityCode
        /// </summary>
        public static string OPEPaymentProblemBodyInvalidSecurityCode { get { return ResourceLoader.GetString("OPEPaymentProblemBodyInvalidSecurityCode/Text"); } }

        /// <summary>
        /// Gets the Body of the error message when a Tax ID number is invalid / incorrect
        /// </summary>
        public static string OPEPaymentProblemBodyInvalidTaxID { get { return ResourceLoader.GetString("OPEPaymentProblemBodyInvalidTaxID/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemBodyVerificationError
        /// </summary>
        public static string OPEPaymentProblemBodyVerificationError { get { return ResourceLoader.GetString("OPEPaymentProblemBodyVerificationError/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemCardHasBeenRemoved
        /// </summary>
        public static string OPEPaymentProblemCardHasBeenRemoved { get { return ResourceLoader.GetString("OPEPaymentProblemCardHasBeenRemoved/Text"); } }

        /// <summary>
        /// Gets the PaymentProblemChoseAnotherPaymentButton
        /// </summary>
        public static string OPEPaymentProblemChoseAnotherPaymentButton { get { return ResourceLoader.GetString("OPEPaymentProblemChoseAnotherPaymentButton/Text"); } }

        /// <summary>
        /// Gets the Problem page 'card' heading
        /// </summary>
        public static string OPEPaymentProblemTitle { get { return ResourceLoader.GetString("OPEPaymentProblemTitle/Text"); } }

        /// <summary>
        /// Gets the Text that follows on from [price] [currency] to show the subscription period, i.e. 'per day'
        /// </summary>
        public static string OPEProductSummaryPerDay { get { return ResourceLoader.GetString("OPEProductSummaryPerDay/Text"); } }

        /// <summary>
        /// Gets the Text that follows on from [price] [currency] to show the subscription period, i.e. 'for 6 days'
        /// </summary>
        public static string OPEProductSummaryPerDays { get { return ResourceLoader.GetString("OPEProductSummaryPerDays/Text"); } }

        /// <summary>
        /// Gets the Text that follows on from [price] [currency] to show the subscription period, i.e. 'for 6 months'
        /// </summary>
        public static string OPEProductSummaryPerMonths { get { return ResourceLoader.GetString("OPEProductSummaryPerMonths/Text"); } }

        /// <summary>
        /// Gets the Label shown on products with VAT
        /// </summary>
        public static string OPEProductSummaryPlusTaxesLabel { get { return ResourceLoader.GetString("OPEProductSummaryPlusTaxesLabel/Text"); } }

        /// <summary>
        /// Gets the The product name. Will be overwritten by product name on Nokia Music data service
        /// </summary>
        public static string OPEProductSummaryTitle { get { return ResourceLoader.GetString("OPEProductSummaryTitle/Text"); } }

        /// <summary>
        /// Gets the Message shown on a progress indicator
        /// </summary>
        public static string OPESettingUpYourSubscriptionProgMessage { get { return ResourceLoader.GetString("OPESettingUpYourSubscriptionProgMessage/Text"); } }

        /// <summary>
        /// Gets the SetupPaymentProgressBarMessage
        /// </summary>
        public static string OPESetupPaymentProgMessage { get { return ResourceLoader.GetString("OPESetupPaymentProgMessage/Text"); } }

        /// <summary>
        /// Gets the SubscriptionFailBodyMessage
        /// </summary>
        public static string OPESubscriptionFailBody { get { return ResourceLoader.GetString("OPESubscriptionFailBody/Text"); } }

        /// <summary>
        /// Gets the SubscriptionFailMessageBoxTitle
        /// </summary>
        public static string OPESubscriptionFailMessage { get { return ResourceLoader.GetString("OPESubscriptionFailMessage/Text"); } }

        /// <summary>
        /// Gets the Body message for OPE success screen
        /// </summary>
        public static string OPESuccessBody { get { return ResourceLoader.GetString("OPESuccessBody/Text"); } }

        /// <summary>
        /// Gets the 'show me download' button
        /// </summary>
        public static string OPESuccessShowMeButton { get { return ResourceLoader.GetString("OPESuccessShowMeButton/Text"); } }

        /// <summary>
        /// Gets the Heading message for OPE success screen
        /// </summary>
        public static string OPESuccessTitle { get { return ResourceLoader.GetString("OPESuccessTitle/Text"); } }

        /// <summary>
        /// Gets the play me string
        /// </summary>
        public static string PlayMeButton { get { return ResourceLoader.GetString("PlayMeButton/Text"); } }

        /// <summary>
        /// Gets the ThanksForRatingBody
        /// </summary>
        public static string PlayMeFlyoutBody { get { return ResourceLoader.GetString("PlayMeFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the ThanksForRatingHeading
        /// </summary>
        public static string PlayMeFlyoutHeading { get { return ResourceLoader.GetString("PlayMeFlyoutHeading/Text"); } }

        /// <summary>
        /// Gets the thumbs down message
        /// </summary>
        public static string PlayMeThumbsDownFlyoutBody { get { return ResourceLoader.GetString("PlayMeThumbsDownFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the dislike heading
        /// </summary>
        public static string PlayMeThumbsDownFlyoutHeading { get { return ResourceLoader.GetString("PlayMeThumbsDownFlyoutHeading/Text"); } }

        /// <summary>
        /// Gets the thumbs up message
        /// </summary>
        public static string PlayMeThumbsUpFlyoutBody { get { return ResourceLoader.GetString("PlayMeThumbsUpFlyoutBody/Text"); } }

        /// <summary>
        /// Gets the like heading
        /// </summary>
        public static string PlayMeThumbsUpFlyoutHeading { get { return ResourceLoader.GetString("PlayMeThumbsUpFlyoutHeading/Text"); } }

        /// <summary>
        /// Gets the BuyAlbumButton
        /// </summary>
        public static string ProductPageBuyAlbumButton { get { return ResourceLoader.GetString("ProductPageBuyAlbumButton/Text"); } }

        /// <summary>
        /// Gets the BuySongButton
        /// </summary>
        public static string ProductPageBuySongButton { get { return ResourceLoader.GetString("ProductPageBuySongButton/Text"); } }

        /// <summary>
        /// Gets the When there are no more tracks in the queue for a mix raio
        /// </summary>
        public static string QueueEmptyMessage { get { return ResourceLoader.GetString("QueueEmptyMessage/Text"); } }

        /// <summary>
        /// Gets the Message to show when a song cannot be played.
        /// </summary>
        public static string QueueErrorPlayingMessage { get { return ResourceLoader.GetString("QueueErrorPlayingMessage/Text"); } }

        /// <summary>
        /// Gets the Theh eading for the queue page.
        /// </summary>
        public static string QueueHeading { get { return ResourceLoader.GetString("QueueHeading/Text"); } }

        /// <summary>
        /// Gets the Queue time calculation. Expresses duration of all the music left in the queue in hours.
        /// </summary>
        public static string QueueTimeHoursUnit { get { return ResourceLoader.GetString("QueueTimeHoursUnit/Text"); } }

        /// <summary>
        /// Gets the Queue time calculation. Expresses duration of the last hour of music left in the queue.
        /// </summary>
        public static string QueueTimeHourUnit { get { return ResourceLoader.GetString("QueueTimeHourUnit/Text"); } }

        /// <summary>
        /// Gets the Queue time calculation. Expresses duration of last hour or less music left in the queue in minutes.
        /// </summary>
        public static string QueueTimeMinutesUnit { get { return ResourceLoader.GetString("QueueTimeMinutesUnit/Text"); } }

        /// <summary>
        /// Gets the Queue time calculation. Expresses duration of the last minute of music left in the queue.
        /// </summary>
        public static string QueueTimeMinuteUnit { get { return ResourceLoader.GetString("QueueTimeMinuteUnit/Text"); } }

        /// <summary>
        /// Gets the Recent mixes - singular artist mix
        /// </summary>
        public static string RecentMixesHeader { get { return ResourceLoader.GetString("RecentMixesHeader/Text"); } }

        /// <summary>
        /// Gets the the text of the search all button in the search box
        /// </summary>
        public static string SearchAllGroupName { get { return ResourceLoader.GetString("SearchAllGroupName/Text"); } }

        /// <summary>
        /// Gets the WatermarkText
        /// </summary>
        public static string SearchArtistsFlyoutPlaceholderText_WatermarkText { get { return ResourceLoader.GetString("SearchArtistsFlyoutPlaceholderText.WatermarkText"); } }

        /// <summary>
        /// Gets the the search artist button on the search box
        /// </summary>
        public static string SearchArtistsGroupName { get { return ResourceLoader.GetString("SearchArtistsGroupName/Text"); } }

        /// <summary>
        /// Gets the PlaceholderText
        /// </summary>
        public static string SearchBox_PlaceholderText { get { return ResourceLoader.GetString("SearchBox.PlaceholderText"); } }

        /// <summary>
        /// Gets the NoInternet
        /// </summary>
        public static string SearchNoInternet { get { return ResourceLoader.GetString("SearchNoInternet/Text"); } }

        /// <summary>
        /// Gets the NoResults
        /// </summary>
        public static string SearchNoResults { get { return ResourceLoader.GetString("SearchNoResults/Text"); } }

        /// <summary>
        /// Gets the the text for search radio station button on the search box
        /// </summary>
        public static string SearchRadioStationsGroupName { get { return ResourceLoader.GetString("SearchRadioStationsGroupName/Text"); } }

        /// <summary>
        /// Gets the SearchResultsMixesHeading
        /// </summary>
        public static string SearchResultsMixesHeading { get { return ResourceLoader.GetString("SearchResultsMixesHeading/Text"); } }

        /// <summary>
        /// Gets the SearchResultsStoreAlbumLabel
        /// </summary>
        public static string SearchResultsStoreAlbumsHeading { get { return ResourceLoader.GetString("SearchResultsStoreAlbumsHeading/Text"); } }

        /// <summary>
        /// Gets the "Store" panel heading in the search result page.
        /// </summary>
        public static string SearchResultsStoreSongsHeading { get { return ResourceLoader.GetString("SearchResultsStoreSongsHeading/Text"); } }

        /// <summary>
        /// Gets the The title format for the search results page, I.e. title - search
        /// </summary>
        public static string SearchResultsTitleFormat { get { return ResourceLoader.GetString("SearchResultsTitleFormat/Text"); } }

        /// <summary>
        /// Gets the About
        /// </summary>
        public static string SettingsAboutLink { get { return ResourceLoader.GetString("SettingsAboutLink/Text"); } }

        /// <summary>
        /// Gets the Feedback
        /// </summary>
        public static string SettingsFeedbackLink { get { return ResourceLoader.GetString("SettingsFeedbackLink/Text"); } }

        /// <summary>
        /// Gets the Help & Support
        /// </summary>
        public static string SettingsHelpAndSupportLink { get { return ResourceLoader.GetString("SettingsHelpAndSupportLink/Text"); } }

        /// <summary>
        /// Gets the Description of Why favourite artists is needed
        /// </summary>
        public static string SettingsOptionsAddingFavouriteArtistsBody { get { return ResourceLoader.GetString("SettingsOptionsAddingFavouriteArtistsBody/Text"); } }

        /// <summary>
        /// Gets the Heading for user to opt to add favourite artists during FTU
        /// </summary>
        public static string SettingsOptionsAddingFavouriteArtistsHeading { get { return ResourceLoader.GetString("SettingsOptionsAddingFavouriteArtistsHeading/Text"); } }

        /// <summary>
        /// Gets the Artist on hub description
        /// </summary>
        public static string SettingsOptionsArtistImageBody { get { return ResourceLoader.GetString("SettingsOptionsArtistImageBody/Text"); } }

        /// <summary>
        /// Gets the Artist on hub heading
        /// </summary>
        public static string SettingsOptionsArtistImageHeading { get { return ResourceLoader.GetString("SettingsOptionsArtistImageHeading/Text"); } }

        /// <summary>
        /// Gets the Offer description
        /// </summary>
        public static string SettingsOptionsLiveTileNotifyBody { get { return ResourceLoader.GetString("SettingsOptionsLiveTileNotifyBody/Text"); } }

        /// <summary>
        /// Gets the Description heading
        /// </summary>
        public static string SettingsOptionsLiveTileNotifyHeading { get { return ResourceLoader.GetString("SettingsOptionsLiveTileNotifyHeading/Text"); } }

        /// <summary>
        /// Gets the SignedInAs
        /// </summary>
        public static string SettingsSignedInAsLabel { get { return ResourceLoader.GetString("SettingsSignedInAsLabel/Text"); } }

        /// <summary>
        /// Gets the SignIn
        /// </summary>
        public static string SettingsSignInLink { get { return ResourceLoader.GetString("SettingsSignInLink/Text"); } }

        /// <summary>
        /// Gets the ConfirmSignOutMessage
        /// </summary>
        public static string SettingsSignOutConfirmationMessageBody { get { return ResourceLoader.GetString("SettingsSignOutConfirmationMessageBody/Text"); } }

        /// <summary>
        /// Gets the SignOutConfirmSignOutBtn
        /// </summary>
        public static string SettingsSignOutConfirmationMessageConfirmButton { get { return ResourceLoader.GetString("SettingsSignOutConfirmationMessageConfirmButton/Text"); } }

        /// <summary>
        /// Gets the usage data section heading
        /// </summary>
        public static string SettingsUsageData { get { return ResourceLoader.GetString("SettingsUsageData/Text"); } }

        /// <summary>
        /// Gets the Usage Data description body
        /// </summary>
        public static string SettingsUsageDataCollectInfoBody { get { return ResourceLoader.GetString("SettingsUsageDataCollectInfoBody/Text"); } }

        /// <summary>
        /// Gets the ask nokia header
        /// </summary>
        public static string SettingsUsageDataCollectInfoHeader { get { return ResourceLoader.GetString("SettingsUsageDataCollectInfoHeader/Text"); } }

        /// <summary>
        /// Gets the more info link for usage data collection
        /// </summary>
        public static string SettingsUsageDataCollectInfoMoreInfoLink { get { return ResourceLoader.GetString("SettingsUsageDataCollectInfoMoreInfoLink/Content"); } }

        /// <summary>
        /// Gets the Text shown at the start of a message begining with:[message (song title) (artist name)]
        /// </summary>
        public static string SharingDescription { get { return ResourceLoader.GetString("SharingDescription/Text"); } }

        /// <summary>
        /// Gets the Text shown at the start of a message, e.g. "[I'm Listening To] (song title) (artist name)..."
        /// </summary>
        public static string SharingImListeningTo { get { return ResourceLoader.GetString("SharingImListeningTo/Text"); } }

        /// <summary>
        /// Gets the Suffix placed after artist name ("Something by Something Else") if no information on the song available (e.g. artwork, song name, url, album id)
        /// </summary>
        public static string SharingMissingArtistMetaPlaceholder { get { return ResourceLoader.GetString("SharingMissingArtistMetaPlaceholder/Text"); } }

        /// <summary>
        /// Gets the Placed after artist name if song title for the song is missing. E.g. "Something by Somebody"
        /// </summary>
        public static string SharingMissingSongMetaPlaceholder { get { return ResourceLoader.GetString("SharingMissingSongMetaPlaceholder/Text"); } }

        /// <summary>
        /// Gets the Text shown when an attempt to share a listening sesssion when source of audion is unknown or we are not otherwise in a state to share
        /// </summary>
        public static string SharingNotListeningErrorMessage { get { return ResourceLoader.GetString("SharingNotListeningErrorMessage/Text"); } }

        /// <summary>
        /// Gets the Heading shown on nokia sharehub messages
        /// </summary>
        public static string SharingTitle { get { return ResourceLoader.GetString("SharingTitle/Text"); } }

        /// <summary>
        /// Gets the This is the message available in hVGA locale language in response to a request to change location (to 'us')
        /// </summary>
        public static string TerritoryChangeDetectedAllDoneRestartMessage { get { return ResourceLoader.GetString("TerritoryChangeDetectedAllDoneRestartMessage/Text"); } }

        /// <summary>
        /// Gets the This is the text shown in the link to change the user's nokia account location
        /// </summary>
        public static string TerritoryChangeDetectedChangeNokiaAccountLocationLink { get { return ResourceLoader.GetString("TerritoryChangeDetectedChangeNokiaAccountLocationLink/Text"); } }

        /// <summary>
        /// Gets the This is an locale language aware message, explaining that the change process can take some time
        /// </summary>
        public static string TerritoryChangeDetectedChangingProgressMessage { get { return ResourceLoader.GetString("TerritoryChangeDetectedChangingProgressMessage/Text"); } }

        /// <summary>
        /// Gets the This is the message available in hVGA locale language explaining about switch & delete to the user.
        /// </summary>
        public static string TerritoryChangeDetectedDeleteConfirmMessage { get { return ResourceLoader.GetString("TerritoryChangeDetectedDeleteConfirmMessage/Text"); } }

        /// <summary>
        /// Gets the This is the text shown for 'switch and delete' button
        /// </summary>
        public static string TerritoryChangeDetectedSwitchAndDeleteButton { get { return ResourceLoader.GetString("TerritoryChangeDetectedSwitchAndDeleteButton/Text"); } }

        /// <summary>
        /// Gets the This message informs users that they cannot use Territory NokiaMusicPlus/Music+ and therefore the personalisation is not functional.
        /// </summary>
        public static string TerritoryChangeDetectedWrongTerritoryForNMPlusMessage { get { return ResourceLoader.GetString("TerritoryChangeDetectedWrongTerritoryForNMPlusMessage/Text"); } }

        /// <summary>
        /// Gets the Message Translated message informing that the Nokia account location linked with phone is different from actual derived location
        /// </summary>
        public static string TerritoryChangeDetectedWrongTerritoryMessage { get { return ResourceLoader.GetString("TerritoryChangeDetectedWrongTerritoryMessage/Text"); } }

        /// <summary>
        /// Gets the The string for button to sign out.
        /// </summary>
        public static string TerritoryChangeSignOutButton { get { return ResourceLoader.GetString("TerritoryChangeSignOutButton/Text"); } }

        /// <summary>
        /// Gets the Translation for message displayed when the what's new page is empty.
        /// </summary>
        public static string WhatsNewEmptyViewMessage { get { return ResourceLoader.GetString("WhatsNewEmptyViewMessage"); } }

        /// <summary>
        /// Gets the "items"
        /// </summary>
        public static string WhatsNewNumberOfItemsPlural { get { return ResourceLoader.GetString("WhatsNewNumberOfItemsPlural/Text"); } }

        /// <summary>
        /// Gets the "item"
        /// </summary>
        public static string WhatsNewNumberOfItemsSingular { get { return ResourceLoader.GetString("WhatsNewNumberOfItemsSingular/Text"); } }
    }
}
