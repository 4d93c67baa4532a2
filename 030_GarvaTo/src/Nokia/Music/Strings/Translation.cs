/*
 * Exposes the application's user-facing text as static string properties. Each property reads the
 * one shared loader held in a static field and asks it for the entry stored under a fixed key.
 * Almost every key literal repeats the property's own name, so a property and its key must be
 * renamed together. Nothing is cached: each read goes back to the loader, so replacing the loader
 * changes what the next read returns. The loader must be assigned before any property or Get is
 * read, because a null loader makes each getter throw NullReferenceException. Get offers the same
 * lookup for a key chosen at run time.
 */
namespace Nokia.Music.Strings
{
    using Nokia.Music.Features.ClientSpecific;
    
    /// <summary>
    /// The class holds no instance state and every member is static, so all callers in the process
    /// share one loader. The attribute is written with global:: so its name resolves from the
    /// global namespace rather than from a like-named type in the enclosing namespace.
    /// </summary>
    [global::CoverageExclude()]
    public class Translation
    {
        /// <summary>
        /// This is the only state in the class: the loader that every getter reads. It starts null
        /// and stays null until StringLoader is assigned, because no getter ever sets it, so it
        /// must be assigned before any text is read.
        /// </summary>
        private static IStringLoader _stringLoader;
        /// <summary>
        /// This is a plain accessor over _stringLoader with no validation. Assigning null is
        /// accepted and only fails later, at the next text read. Every getter reads this property
        /// afresh, so swapping the loader takes effect on the next property access, while strings
        /// already read keep the values the previous loader gave.
        /// </summary>
        public static IStringLoader StringLoader
        {
            // The getter returns null before the first assignment, so code that needs to know
            // whether a loader is present can test it here before reading any text property.
            get { return _stringLoader; }
            set { _stringLoader = value; }
        }
        /// <summary>
        /// Looks up the key ResourceFlowDirection like any other entry. The value is whatever text
        /// the loader holds; it is not parsed here or checked against any set of directions.
        /// </summary>
        public static string ResourceFlowDirection
        {
            get
            {
                return StringLoader.GetString("ResourceFlowDirection");
            }
        }
        /// <summary>
        /// Returns the loader's ResourceLanguage entry as raw text. No culture object is built from
        /// it, and no fallback is applied if the entry is empty.
        /// </summary>
        public static string ResourceLanguage
        {
            get
            {
                return StringLoader.GetString("ResourceLanguage");
            }
        }
        /// <summary>
        /// Unlike its neighbours, this getter's key is not its own name: it asks for DevTestSting.
        /// Renaming the property leaves the lookup unchanged, and Get called with the property's
        /// name as the key would ask for a different entry.
        /// </summary>
        public static string BenTestSting
        {
            get
            {
                return StringLoader.GetString("DevTestSting");
            }
        }
        /// <summary>
        /// From here on the C_-prefixed getters follow one pattern: read StringLoader, pass the
        /// literal key and return the result untouched. Reading C_AboutViewLegalNotice therefore
        /// yields exactly what Get with the key C_AboutViewLegalNotice would return, because both
        /// end in the same GetString call.
        /// </summary>
        public static string C_AboutViewLegalNotice
        {
            get
            {
                return StringLoader.GetString("C_AboutViewLegalNotice");
            }
        }
        /// <summary>
        /// The version text comes back exactly as stored. This getter inserts no version number, so
        /// any substitution into the text happens wherever the result is used.
        /// </summary>
        public static string C_AboutViewVersionDisplay
        {
            get
            {
                return StringLoader.GetString("C_AboutViewVersionDisplay");
            }
        }
        /// <summary>
        /// Each getter performs a fresh lookup on every read, so reading this property in a loop
        /// costs one loader call per pass rather than one in total.
        /// </summary>
        public static string C_AccountView
        {
            get
            {
                return StringLoader.GetString("C_AccountView");
            }
        }
        public static string C_AdvertHeader
        {
            get
            {
                return StringLoader.GetString("C_AdvertHeader");
            }
        }
        public static string C_AdvertWithoutBannerText
        {
            get
            {
                return StringLoader.GetString("C_AdvertWithoutBannerText");
            }
        }
        public static string C_ApplicationDescription
        {
            get
            {
                return StringLoader.GetString("C_ApplicationDescription");
            }
        }
        /// <summary>
        /// C_ApplicationName and ExternalApplicationName further down are separate keys, so the
        /// loader may return different text for each. Neither getter falls back to the other.
        /// </summary>
        public static string C_ApplicationName
        {
            get
            {
                return StringLoader.GetString("C_ApplicationName");
            }
        }
        public static string C_ArtistBiographyHeading
        {
            get
            {
                return StringLoader.GetString("C_ArtistBiographyHeading");
            }
        }
        /// <summary>
        /// The artist like and dislike texts come as separate button, heading and body keys. This
        /// class does not pair them, so a caller that needs both a heading and a body reads each
        /// getter itself.
        /// </summary>
        public static string C_ArtistDislikeButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistDislikeButton");
            }
        }
        public static string C_ArtistDislikedBody
        {
            get
            {
                return StringLoader.GetString("C_ArtistDislikedBody");
            }
        }
        public static string C_ArtistDislikedHeading
        {
            get
            {
                return StringLoader.GetString("C_ArtistDislikedHeading");
            }
        }
        public static string C_ArtistLikeButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistLikeButton");
            }
        }
        public static string C_ArtistLikedBody
        {
            get
            {
                return StringLoader.GetString("C_ArtistLikedBody");
            }
        }
        public static string C_ArtistLikedHeading
        {
            get
            {
                return StringLoader.GetString("C_ArtistLikedHeading");
            }
        }
        /// <summary>
        /// The C_ArtistMix getters form the largest run of related keys. Like the rest they are
        /// independent lookups with no shared state between them, so each can be renamed or removed
        /// without touching its neighbours.
        /// </summary>
        public static string C_ArtistMixAddAnotherArtistText
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixAddAnotherArtistText");
            }
        }
        public static string C_ArtistMixAddArtistButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixAddArtistButton");
            }
        }
        public static string C_ArtistMixAlsoFeaturing
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixAlsoFeaturing");
            }
        }
        /// <summary>
        /// Two separator keys exist: this one and C_ArtistMixArtistSeparator below. This class only
        /// fetches them and never joins names, so where each separator goes in a list of names is
        /// decided by the code that reads them.
        /// </summary>
        public static string C_ArtistMixArtistLastSeparator
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixArtistLastSeparator");
            }
        }
        public static string C_ArtistMixArtistSearchError
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixArtistSearchError");
            }
        }
        /// <summary>
        /// The separator is returned as stored, including any leading or trailing spaces the entry
        /// holds. No trimming happens here, which matters when the value is placed between names.
        /// </summary>
        public static string C_ArtistMixArtistSeparator
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixArtistSeparator");
            }
        }
        public static string C_ArtistMixBodyText
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixBodyText");
            }
        }
        public static string C_ArtistMixIntroText
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixIntroText");
            }
        }
        public static string C_ArtistMixMixCreatedText
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixMixCreatedText");
            }
        }
        public static string C_ArtistMixNewMixTitle
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixNewMixTitle");
            }
        }
        public static string C_ArtistMixPlayButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixPlayButton");
            }
        }
        /// <summary>
        /// The returned text is fixed per key. This getter inserts no progress value or artist
        /// name.
        /// </summary>
        public static string C_ArtistMixPreparingMessage
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixPreparingMessage");
            }
        }
        public static string C_ArtistMixRecentMixes
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixRecentMixes");
            }
        }
        public static string C_ArtistMixRemoveArtistText
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixRemoveArtistText");
            }
        }
        public static string C_ArtistMixRemoveLastArtistButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixRemoveLastArtistButton");
            }
        }
        public static string C_ArtistMixViewTitle
        {
            get
            {
                return StringLoader.GetString("C_ArtistMixViewTitle");
            }
        }
        public static string C_ArtistPageTitle
        {
            get
            {
                return StringLoader.GetString("C_ArtistPageTitle");
            }
        }
        public static string C_ArtistPlayMixButton
        {
            get
            {
                return StringLoader.GetString("C_ArtistPlayMixButton");
            }
        }
        /// <summary>
        /// The two placeholder keys, this one and C_ArtistSearchFieldPlaceholder, are separate
        /// entries. Which one a search field shows is decided by the code that reads them.
        /// </summary>
        public static string C_ArtistSearchFieldFindPlaceholder
        {
            get
            {
                return StringLoader.GetString("C_ArtistSearchFieldFindPlaceholder");
            }
        }
        public static string C_ArtistSearchFieldPlaceholder
        {
            get
            {
                return StringLoader.GetString("C_ArtistSearchFieldPlaceholder");
            }
        }
        /// <summary>
        /// Failed authentication and authorisation error each have a title key and a text key. The
        /// four getters that follow are unrelated lookups with no shared fallback.
        /// </summary>
        public static string C_AuthenticationFailedText
        {
            get
            {
                return StringLoader.GetString("C_AuthenticationFailedText");
            }
        }
        public static string C_AuthenticationFailedTitle
        {
            get
            {
                return StringLoader.GetString("C_AuthenticationFailedTitle");
            }
        }
        public static string C_AuthorisationErrorText
        {
            get
            {
                return StringLoader.GetString("C_AuthorisationErrorText");
            }
        }
        public static string C_AuthorisationErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_AuthorisationErrorTitle");
            }
        }
        public static string C_BuySongButton
        {
            get
            {
                return StringLoader.GetString("C_BuySongButton");
            }
        }
        /// <summary>
        /// Button and context-menu variants of the same action, such as CancelButton and
        /// CancelContextMenu, use distinct keys, so their wording can differ by placement. Editing
        /// one entry in the loader's data leaves the other as it was.
        /// </summary>
        public static string C_CancelButton
        {
            get
            {
                return StringLoader.GetString("C_CancelButton");
            }
        }
        public static string C_CancelContextMenu
        {
            get
            {
                return StringLoader.GetString("C_CancelContextMenu");
            }
        }
        public static string C_CloseButton
        {
            get
            {
                return StringLoader.GetString("C_CloseButton");
            }
        }
        public static string C_ContinueButton
        {
            get
            {
                return StringLoader.GetString("C_ContinueButton");
            }
        }
        public static string C_DeleteButton
        {
            get
            {
                return StringLoader.GetString("C_DeleteButton");
            }
        }
        public static string C_DeleteContextMenu
        {
            get
            {
                return StringLoader.GetString("C_DeleteContextMenu");
            }
        }
        /// <summary>
        /// The confirmation body and title are fetched separately. Nothing here checks that both
        /// exist before a caller uses them together.
        /// </summary>
        public static string C_DeleteOfflineMixConfirmationBody
        {
            get
            {
                return StringLoader.GetString("C_DeleteOfflineMixConfirmationBody");
            }
        }
        public static string C_DeleteOfflineMixConfirmationTitle
        {
            get
            {
                return StringLoader.GetString("C_DeleteOfflineMixConfirmationTitle");
            }
        }
        /// <summary>
        /// Despite its name, this getter reads no device information. It returns whatever text the
        /// loader stores under the key C_DeviceID, the same way every other getter does.
        /// </summary>
        public static string C_DeviceID
        {
            get
            {
                return StringLoader.GetString("C_DeviceID");
            }
        }
        public static string C_DiskFullErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_DiskFullErrorTitle");
            }
        }
        public static string C_DownloadErrorDiskFullBody
        {
            get
            {
                return StringLoader.GetString("C_DownloadErrorDiskFullBody");
            }
        }
        public static string C_DownloadErrorMixFailedBody
        {
            get
            {
                return StringLoader.GetString("C_DownloadErrorMixFailedBody");
            }
        }
        /// <summary>
        /// The C_DownloadState getters give one text per state name. This class holds no mapping
        /// from a state value to a getter, so adding a state means adding both an entry to the
        /// loader's data and a getter here, or else reading the entry through Get.
        /// </summary>
        public static string C_DownloadStateCancelled
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateCancelled");
            }
        }
        public static string C_DownloadStateComplete
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateComplete");
            }
        }
        public static string C_DownloadStateConnectionError
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateConnectionError");
            }
        }
        public static string C_DownloadStateDiskFull
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateDiskFull");
            }
        }
        public static string C_DownloadStateDownloading
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateDownloading");
            }
        }
        public static string C_DownloadStateFailed
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateFailed");
            }
        }
        public static string C_DownloadStateMixExpired
        {
            get
            {
                return StringLoader.GetString("C_DownloadStateMixExpired");
            }
        }
        public static string C_DownloadStatePaused
        {
            get
            {
                return StringLoader.GetString("C_DownloadStatePaused");
            }
        }
        public static string C_DownloadStatePending
        {
            get
            {
                return StringLoader.GetString("C_DownloadStatePending");
            }
        }
        /// <summary>
        /// The two pending variants, no internet and Wi-Fi needed, are separate keys from plain
        /// pending. Which of them applies is not decided here.
        /// </summary>
        public static string C_DownloadStatePendingNoInternet
        {
            get
            {
                return StringLoader.GetString("C_DownloadStatePendingNoInternet");
            }
        }
        public static string C_DownloadStatePendingWiFiNeeded
        {
            get
            {
                return StringLoader.GetString("C_DownloadStatePendingWiFiNeeded");
            }
        }
        /// <summary>
        /// The empty-view heading and body are independent lookups. They are read at the moment the
        /// property is accessed, not once at startup.
        /// </summary>
        public static string C_EmptyViewCreateAMixBody
        {
            get
            {
                return StringLoader.GetString("C_EmptyViewCreateAMixBody");
            }
        }
        public static string C_EmptyViewCreateAMixHeading
        {
            get
            {
                return StringLoader.GetString("C_EmptyViewCreateAMixHeading");
            }
        }
        public static string C_ExitButton
        {
            get
            {
                return StringLoader.GetString("C_ExitButton");
            }
        }
        public static string C_FeaturedMixesDescription
        {
            get
            {
                return StringLoader.GetString("C_FeaturedMixesDescription");
            }
        }
        public static string C_FeedbackUservoiceHeading
        {
            get
            {
                return StringLoader.GetString("C_FeedbackUservoiceHeading");
            }
        }
        public static string C_FeedbackUservoiceSubHeading
        {
            get
            {
                return StringLoader.GetString("C_FeedbackUservoiceSubHeading");
            }
        }
        /// <summary>
        /// C_FTU_WelcomeHeading carries an underscore after FTU, while the C_FTU getters below do
        /// not. The key literals keep that difference, so a lookup through Get must spell the key
        /// exactly as in these literals to reach the same entry.
        /// </summary>
        public static string C_FTU_WelcomeHeading
        {
            get
            {
                return StringLoader.GetString("C_FTU_WelcomeHeading");
            }
        }
        public static string C_FTU_WelcomeLogInBody
        {
            get
            {
                return StringLoader.GetString("C_FTU_WelcomeLogInBody");
            }
        }
        public static string C_FTUBuildProfileAddArtistText
        {
            get
            {
                return StringLoader.GetString("C_FTUBuildProfileAddArtistText");
            }
        }
        public static string C_FTUBuildProfileArtistAddedConfirmMessage
        {
            get
            {
                return StringLoader.GetString("C_FTUBuildProfileArtistAddedConfirmMessage");
            }
        }
        public static string C_FTUBuildProfilePlayMeExplanationMessage
        {
            get
            {
                return StringLoader.GetString("C_FTUBuildProfilePlayMeExplanationMessage");
            }
        }
        public static string C_FTUBuildProfileViewDescription
        {
            get
            {
                return StringLoader.GetString("C_FTUBuildProfileViewDescription");
            }
        }
        public static string C_FTUBuildProfileViewTitle
        {
            get
            {
                return StringLoader.GetString("C_FTUBuildProfileViewTitle");
            }
        }
        /// <summary>
        /// The FTU error keys split into heading, date-time, limited connection, internet not
        /// working and technical issues. Choosing between them belongs to the caller, not to this
        /// class.
        /// </summary>
        public static string C_FTUErrorDateTime
        {
            get
            {
                return StringLoader.GetString("C_FTUErrorDateTime");
            }
        }
        public static string C_FTUErrorHeading
        {
            get
            {
                return StringLoader.GetString("C_FTUErrorHeading");
            }
        }
        public static string C_FTUErrorInternetLimitedConnection
        {
            get
            {
                return StringLoader.GetString("C_FTUErrorInternetLimitedConnection");
            }
        }
        public static string C_FTUErrorInternetNotWorking
        {
            get
            {
                return StringLoader.GetString("C_FTUErrorInternetNotWorking");
            }
        }
        public static string C_FTUErrorTechnicalIssues
        {
            get
            {
                return StringLoader.GetString("C_FTUErrorTechnicalIssues");
            }
        }
        public static string C_FTUFeaturedMixesViewIntro
        {
            get
            {
                return StringLoader.GetString("C_FTUFeaturedMixesViewIntro");
            }
        }
        public static string C_FTUFeaturedMixesViewTitle
        {
            get
            {
                return StringLoader.GetString("C_FTUFeaturedMixesViewTitle");
            }
        }
        public static string C_FTUMixViewDescription
        {
            get
            {
                return StringLoader.GetString("C_FTUMixViewDescription");
            }
        }
        public static string C_FTUMixViewTitle
        {
            get
            {
                return StringLoader.GetString("C_FTUMixViewTitle");
            }
        }
        public static string C_FTUProfileLoading
        {
            get
            {
                return StringLoader.GetString("C_FTUProfileLoading");
            }
        }
        public static string C_FTUTermsViewText
        {
            get
            {
                return StringLoader.GetString("C_FTUTermsViewText");
            }
        }
        public static string C_FTUTermsViewTitle
        {
            get
            {
                return StringLoader.GetString("C_FTUTermsViewTitle");
            }
        }
        /// <summary>
        /// C_FTUTryAgainButton and C_RetryButton further down are different keys, so the two labels
        /// can differ even though no getter relates them.
        /// </summary>
        public static string C_FTUTryAgainButton
        {
            get
            {
                return StringLoader.GetString("C_FTUTryAgainButton");
            }
        }
        /// <summary>
        /// The home view keys C_HomeFeaturedMixes and C_HomeViewMixes sit alongside
        /// HomeViewMixesPromo further down, which lacks the C_ prefix. Each is a separate entry.
        /// </summary>
        public static string C_HomeFeaturedMixes
        {
            get
            {
                return StringLoader.GetString("C_HomeFeaturedMixes");
            }
        }
        public static string C_HomeViewArtistMix
        {
            get
            {
                return StringLoader.GetString("C_HomeViewArtistMix");
            }
        }
        public static string C_HomeViewArtistMixPromo
        {
            get
            {
                return StringLoader.GetString("C_HomeViewArtistMixPromo");
            }
        }
        public static string C_HomeViewMixes
        {
            get
            {
                return StringLoader.GetString("C_HomeViewMixes");
            }
        }
        public static string C_HomeViewOfflineMixes
        {
            get
            {
                return StringLoader.GetString("C_HomeViewOfflineMixes");
            }
        }
        public static string C_HomeViewOfflinePromo
        {
            get
            {
                return StringLoader.GetString("C_HomeViewOfflinePromo");
            }
        }
        /// <summary>
        /// The agree and don't-agree labels are separate keys. A caller that shows both reads both
        /// getters, because neither is derived from the other.
        /// </summary>
        public static string C_IAgreeButton
        {
            get
            {
                return StringLoader.GetString("C_IAgreeButton");
            }
        }
        public static string C_IDontAgreeButton
        {
            get
            {
                return StringLoader.GetString("C_IDontAgreeButton");
            }
        }
        public static string C_InvalidMixErrorBody
        {
            get
            {
                return StringLoader.GetString("C_InvalidMixErrorBody");
            }
        }
        public static string C_InvalidMixErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_InvalidMixErrorTitle");
            }
        }
        /// <summary>
        /// Link getters such as this one return only the stored text. This class attaches no
        /// address and opens nothing.
        /// </summary>
        public static string C_LicenceAgreementsLink
        {
            get
            {
                return StringLoader.GetString("C_LicenceAgreementsLink");
            }
        }
        /// <summary>
        /// The location permission dialogue has three keys: a body, a body link and a heading. The
        /// link text is its own key, so combining it with the body is left to the caller.
        /// </summary>
        public static string C_LocationPermissionDialogueBody
        {
            get
            {
                return StringLoader.GetString("C_LocationPermissionDialogueBody");
            }
        }
        public static string C_LocationPermissionDialogueBodyLink
        {
            get
            {
                return StringLoader.GetString("C_LocationPermissionDialogueBodyLink");
            }
        }
        public static string C_LocationPermissionDialogueHeading
        {
            get
            {
                return StringLoader.GetString("C_LocationPermissionDialogueHeading");
            }
        }
        public static string C_LocationViewDescription
        {
            get
            {
                return StringLoader.GetString("C_LocationViewDescription");
            }
        }
        public static string C_LocationViewUseLocationToggleTitle
        {
            get
            {
                return StringLoader.GetString("C_LocationViewUseLocationToggleTitle");
            }
        }
        /// <summary>
        /// Low disk space, disk full and offline disk full each have their own keys. This getter
        /// does not look at free space; it only returns text.
        /// </summary>
        public static string C_LowDiskSpaceErrorBody
        {
            get
            {
                return StringLoader.GetString("C_LowDiskSpaceErrorBody");
            }
        }
        public static string C_LowDiskSpaceErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_LowDiskSpaceErrorTitle");
            }
        }
        /// <summary>
        /// Fetching the upgrade title or body has no side effect. Whether an upgrade is required is
        /// not decided in these getters.
        /// </summary>
        public static string C_MandatoryUpgradeBody
        {
            get
            {
                return StringLoader.GetString("C_MandatoryUpgradeBody");
            }
        }
        public static string C_MandatoryUpgradeTitle
        {
            get
            {
                return StringLoader.GetString("C_MandatoryUpgradeTitle");
            }
        }
        public static string C_MixesCategoriesView
        {
            get
            {
                return StringLoader.GetString("C_MixesCategoriesView");
            }
        }
        /// <summary>
        /// Plural and singular forms are separate keys, and neither getter takes a count. Choosing
        /// one by the number being shown, and inserting that number, is left to the code reading
        /// them.
        /// </summary>
        public static string C_MixesCountPlural
        {
            get
            {
                return StringLoader.GetString("C_MixesCountPlural");
            }
        }
        public static string C_MixesCountSingular
        {
            get
            {
                return StringLoader.GetString("C_MixesCountSingular");
            }
        }
        public static string C_MixesFeaturedView
        {
            get
            {
                return StringLoader.GetString("C_MixesFeaturedView");
            }
        }
        public static string C_MixesPickedGroupName
        {
            get
            {
                return StringLoader.GetString("C_MixesPickedGroupName");
            }
        }
        public static string C_MixesViewBody
        {
            get
            {
                return StringLoader.GetString("C_MixesViewBody");
            }
        }
        public static string C_MixesViewTitle
        {
            get
            {
                return StringLoader.GetString("C_MixesViewTitle");
            }
        }
        public static string C_MixGenresView
        {
            get
            {
                return StringLoader.GetString("C_MixGenresView");
            }
        }
        /// <summary>
        /// The mix info getters return fixed text. Featuring lists and button labels are not
        /// combined here.
        /// </summary>
        public static string C_MixInfoFeaturing
        {
            get
            {
                return StringLoader.GetString("C_MixInfoFeaturing");
            }
        }
        public static string C_MixInfoPlayMixButton
        {
            get
            {
                return StringLoader.GetString("C_MixInfoPlayMixButton");
            }
        }
        public static string C_MixInfoTakeMixOfflineButton
        {
            get
            {
                return StringLoader.GetString("C_MixInfoTakeMixOfflineButton");
            }
        }
        public static string C_MixMenuPlayMix
        {
            get
            {
                return StringLoader.GetString("C_MixMenuPlayMix");
            }
        }
        /// <summary>
        /// Sharing uses several separate keys: a general body, a button, an email body, an email
        /// subject and a player title. The email subject and body are fetched independently, so one
        /// can change without the other.
        /// </summary>
        public static string C_MixShareBody
        {
            get
            {
                return StringLoader.GetString("C_MixShareBody");
            }
        }
        public static string C_MixShareButton
        {
            get
            {
                return StringLoader.GetString("C_MixShareButton");
            }
        }
        public static string C_MixShareEmailBody
        {
            get
            {
                return StringLoader.GetString("C_MixShareEmailBody");
            }
        }
        public static string C_MixShareEmailSubject
        {
            get
            {
                return StringLoader.GetString("C_MixShareEmailSubject");
            }
        }
        public static string C_MixSharePlayerTitle
        {
            get
            {
                return StringLoader.GetString("C_MixSharePlayerTitle");
            }
        }
        public static string C_MoreFromArtistLink
        {
            get
            {
                return StringLoader.GetString("C_MoreFromArtistLink");
            }
        }
        public static string C_MusicPrivacyPolicyLink
        {
            get
            {
                return StringLoader.GetString("C_MusicPrivacyPolicyLink");
            }
        }
        /// <summary>
        /// The C_MyMix getters start here. Headings, body text and button labels are each their own
        /// key, looked up on every access.
        /// </summary>
        public static string C_MyMixBodyText
        {
            get
            {
                return StringLoader.GetString("C_MyMixBodyText");
            }
        }
        public static string C_MyMixEditButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixEditButton");
            }
        }
        public static string C_MyMixHeadingText
        {
            get
            {
                return StringLoader.GetString("C_MyMixHeadingText");
            }
        }
        public static string C_MyMixMyFavouritesAddText
        {
            get
            {
                return StringLoader.GetString("C_MyMixMyFavouritesAddText");
            }
        }
        public static string C_MyMixMyFavouritesHelpText
        {
            get
            {
                return StringLoader.GetString("C_MyMixMyFavouritesHelpText");
            }
        }
        /// <summary>
        /// The not-enough-artists warning uses four keys: a heading, a body and two buttons. This
        /// class does not count artists or decide when the warning applies.
        /// </summary>
        public static string C_MyMixNotEnoughArtistsWarningAddMoreButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningAddMoreButton");
            }
        }
        public static string C_MyMixNotEnoughArtistsWarningBody
        {
            get
            {
                return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningBody");
            }
        }
        public static string C_MyMixNotEnoughArtistsWarningContinueAnywayButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningContinueAnywayButton");
            }
        }
        public static string C_MyMixNotEnoughArtistsWarningHeading
        {
            get
            {
                return StringLoader.GetString("C_MyMixNotEnoughArtistsWarningHeading");
            }
        }
        public static string C_MyMixOfflineWarningBody
        {
            get
            {
                return StringLoader.GetString("C_MyMixOfflineWarningBody");
            }
        }
        public static string C_MyMixOfflineWarningHeading
        {
            get
            {
                return StringLoader.GetString("C_MyMixOfflineWarningHeading");
            }
        }
        public static string C_MyMixProfileArtistFinishButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistFinishButton");
            }
        }
        public static string C_MyMixProfileArtistHeadingText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistHeadingText");
            }
        }
        public static string C_MyMixProfileArtistSearchPlaceholderText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistSearchPlaceholderText");
            }
        }
        /// <summary>
        /// Selected-count text for artists and for genres comes as plural and singular keys, four
        /// in all. None of these getters takes a number.
        /// </summary>
        public static string C_MyMixProfileArtistSelectedTextPlural
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistSelectedTextPlural");
            }
        }
        public static string C_MyMixProfileArtistSelectedTextSingular
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistSelectedTextSingular");
            }
        }
        public static string C_MyMixProfileArtistsHelpText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileArtistsHelpText");
            }
        }
        public static string C_MyMixProfileFinishedAddingContinueButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileFinishedAddingContinueButton");
            }
        }
        public static string C_MyMixProfileFinishedAddingText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileFinishedAddingText");
            }
        }
        public static string C_MyMixProfileGenreHeadingText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileGenreHeadingText");
            }
        }
        public static string C_MyMixProfileGenreNextButton
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileGenreNextButton");
            }
        }
        public static string C_MyMixProfileGenreSelectedTextPlural
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileGenreSelectedTextPlural");
            }
        }
        public static string C_MyMixProfileGenreSelectedTextSingular
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileGenreSelectedTextSingular");
            }
        }
        public static string C_MyMixProfileGenresHelpText
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileGenresHelpText");
            }
        }
        public static string C_MyMixProfileHeading
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfileHeading");
            }
        }
        /// <summary>
        /// The six preparing texts differ only by a digit in the key. Get builds no key itself, so
        /// a caller cycling through them can build the key at run time. For example, the string
        /// C_MyMixProfilePreparing plus 3 plus Text gives C_MyMixProfilePreparing3Text, the same
        /// entry this group's third getter reads.
        /// </summary>
        public static string C_MyMixProfilePreparing1Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing1Text");
            }
        }
        public static string C_MyMixProfilePreparing2Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing2Text");
            }
        }
        public static string C_MyMixProfilePreparing3Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing3Text");
            }
        }
        public static string C_MyMixProfilePreparing4Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing4Text");
            }
        }
        public static string C_MyMixProfilePreparing5Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing5Text");
            }
        }
        public static string C_MyMixProfilePreparing6Text
        {
            get
            {
                return StringLoader.GetString("C_MyMixProfilePreparing6Text");
            }
        }
        /// <summary>
        /// Network issue and network unavailable are separate title-and-text pairs. Which condition
        /// applies is not checked here.
        /// </summary>
        public static string C_NetworkIssueErrorText
        {
            get
            {
                return StringLoader.GetString("C_NetworkIssueErrorText");
            }
        }
        public static string C_NetworkIssueErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_NetworkIssueErrorTitle");
            }
        }
        public static string C_NetworkUnavailableErrorText
        {
            get
            {
                return StringLoader.GetString("C_NetworkUnavailableErrorText");
            }
        }
        public static string C_NetworkUnavailableErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_NetworkUnavailableErrorTitle");
            }
        }
        public static string C_NoButton
        {
            get
            {
                return StringLoader.GetString("C_NoButton");
            }
        }
        public static string C_NotNowButton
        {
            get
            {
                return StringLoader.GetString("C_NotNowButton");
            }
        }
        public static string C_NowPlayingEmptyMessage
        {
            get
            {
                return StringLoader.GetString("C_NowPlayingEmptyMessage");
            }
        }
        /// <summary>
        /// The C_NPS getters cover a dialogue and a view with several text fields, each under its
        /// own key. The X_ variants near the end of the class are further separate entries for the
        /// high and low rating texts.
        /// </summary>
        public static string C_NPSDelightfulMomentDialogueBody
        {
            get
            {
                return StringLoader.GetString("C_NPSDelightfulMomentDialogueBody");
            }
        }
        public static string C_NPSDelightfulMomentDialogueHeading
        {
            get
            {
                return StringLoader.GetString("C_NPSDelightfulMomentDialogueHeading");
            }
        }
        public static string C_NPSViewEmailFieldText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewEmailFieldText");
            }
        }
        public static string C_NPSViewEmailText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewEmailText");
            }
        }
        /// <summary>
        /// C_NPSViewHighRatingText and X_NPSViewHighRatingText are different keys. Reading this one
        /// never falls back to the X_ entry, and the X_ getter never falls back to this one.
        /// </summary>
        public static string C_NPSViewHighRatingText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewHighRatingText");
            }
        }
        public static string C_NPSViewIntroText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewIntroText");
            }
        }
        public static string C_NPSViewLegalText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewLegalText");
            }
        }
        public static string C_NPSViewLowRatingText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewLowRatingText");
            }
        }
        public static string C_NPSViewScoreFieldText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewScoreFieldText");
            }
        }
        public static string C_NPSViewScoreText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewScoreText");
            }
        }
        public static string C_NPSViewTapDescriptionText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewTapDescriptionText");
            }
        }
        public static string C_NPSViewThanksText
        {
            get
            {
                return StringLoader.GetString("C_NPSViewThanksText");
            }
        }
        public static string C_OfflineDiskFullErrorBody
        {
            get
            {
                return StringLoader.GetString("C_OfflineDiskFullErrorBody");
            }
        }
        /// <summary>
        /// Offline expiry comes as plural, singular and general text keys. These getters insert no
        /// day count or date.
        /// </summary>
        public static string C_OfflineExpiryPlural
        {
            get
            {
                return StringLoader.GetString("C_OfflineExpiryPlural");
            }
        }
        public static string C_OfflineExpirySingular
        {
            get
            {
                return StringLoader.GetString("C_OfflineExpirySingular");
            }
        }
        public static string C_OfflineExpiryText
        {
            get
            {
                return StringLoader.GetString("C_OfflineExpiryText");
            }
        }
        /// <summary>
        /// C_OfflineHelpBody and W8_OfflineHelpBody are distinct keys, and so are the two
        /// unlimited-body variants. Choosing a variant is not done in this class.
        /// </summary>
        public static string C_OfflineHelpBody
        {
            get
            {
                return StringLoader.GetString("C_OfflineHelpBody");
            }
        }
        public static string C_OfflineHelpLink
        {
            get
            {
                return StringLoader.GetString("C_OfflineHelpLink");
            }
        }
        public static string C_OfflineHelpTitle
        {
            get
            {
                return StringLoader.GetString("C_OfflineHelpTitle");
            }
        }
        public static string C_OfflineHelpUnlimitedBody
        {
            get
            {
                return StringLoader.GetString("C_OfflineHelpUnlimitedBody");
            }
        }
        /// <summary>
        /// The limit-reached and refresh-required texts are plain lookups. These getters do not
        /// read the limit or the refresh state.
        /// </summary>
        public static string C_OfflineLimitReachedBody
        {
            get
            {
                return StringLoader.GetString("C_OfflineLimitReachedBody");
            }
        }
        public static string C_OfflineLimitReachedTitle
        {
            get
            {
                return StringLoader.GetString("C_OfflineLimitReachedTitle");
            }
        }
        public static string C_OfflineRefreshRequiredBody
        {
            get
            {
                return StringLoader.GetString("C_OfflineRefreshRequiredBody");
            }
        }
        public static string C_OfflineRefreshRequiredTitle
        {
            get
            {
                return StringLoader.GetString("C_OfflineRefreshRequiredTitle");
            }
        }
        public static string C_OfflineViewHowTo
        {
            get
            {
                return StringLoader.GetString("C_OfflineViewHowTo");
            }
        }
        public static string C_OfflineViewIntro
        {
            get
            {
                return StringLoader.GetString("C_OfflineViewIntro");
            }
        }
        public static string C_OfflineViewTitle
        {
            get
            {
                return StringLoader.GetString("C_OfflineViewTitle");
            }
        }
        /// <summary>
        /// A widely used label like this one is still a single key, so every reader of C_OkButton
        /// gets the same entry.
        /// </summary>
        public static string C_OkButton
        {
            get
            {
                return StringLoader.GetString("C_OkButton");
            }
        }
        public static string C_OpenSourceLink
        {
            get
            {
                return StringLoader.GetString("C_OpenSourceLink");
            }
        }
        /// <summary>
        /// The overview keys are numbered 1 to 3, each with a body and a title. Like the preparing
        /// texts, a caller can reach them by number through Get; for example, the number 2 gives
        /// the key C_Overview2Title.
        /// </summary>
        public static string C_Overview1Body
        {
            get
            {
                return StringLoader.GetString("C_Overview1Body");
            }
        }
        public static string C_Overview1Title
        {
            get
            {
                return StringLoader.GetString("C_Overview1Title");
            }
        }
        public static string C_Overview2Body
        {
            get
            {
                return StringLoader.GetString("C_Overview2Body");
            }
        }
        public static string C_Overview2Title
        {
            get
            {
                return StringLoader.GetString("C_Overview2Title");
            }
        }
        public static string C_Overview3Body
        {
            get
            {
                return StringLoader.GetString("C_Overview3Body");
            }
        }
        public static string C_Overview3Title
        {
            get
            {
                return StringLoader.GetString("C_Overview3Title");
            }
        }
        /// <summary>
        /// Pin to start has both button and context-menu keys. Cancel, delete, refresh, remove,
        /// retry and take-mix-offline follow the same pattern.
        /// </summary>
        public static string C_PinToStartButton
        {
            get
            {
                return StringLoader.GetString("C_PinToStartButton");
            }
        }
        public static string C_PinToStartContextMenu
        {
            get
            {
                return StringLoader.GetString("C_PinToStartContextMenu");
            }
        }
        public static string C_PlayerBuySongContextMenu
        {
            get
            {
                return StringLoader.GetString("C_PlayerBuySongContextMenu");
            }
        }
        /// <summary>
        /// The high-quality label and its on and off states are three keys. This class does not
        /// know the current setting, so the caller picks the on or the off getter.
        /// </summary>
        public static string C_PlayerKebabHighQuality
        {
            get
            {
                return StringLoader.GetString("C_PlayerKebabHighQuality");
            }
        }
        public static string C_PlayerKebabHighQualityOff
        {
            get
            {
                return StringLoader.GetString("C_PlayerKebabHighQualityOff");
            }
        }
        public static string C_PlayerKebabHighQualityOn
        {
            get
            {
                return StringLoader.GetString("C_PlayerKebabHighQualityOn");
            }
        }
        public static string C_PlayerMenuHeader
        {
            get
            {
                return StringLoader.GetString("C_PlayerMenuHeader");
            }
        }
        /// <summary>
        /// C_PlayMeButton and C_PlayMeNameButton are separate entries. This getter inserts no name
        /// into the second one.
        /// </summary>
        public static string C_PlayMeButton
        {
            get
            {
                return StringLoader.GetString("C_PlayMeButton");
            }
        }
        public static string C_PlayMeNameButton
        {
            get
            {
                return StringLoader.GetString("C_PlayMeNameButton");
            }
        }
        public static string C_PrivacyPolicyLink
        {
            get
            {
                return StringLoader.GetString("C_PrivacyPolicyLink");
            }
        }
        /// <summary>
        /// C_RadioDataChargeWarningBody differs from RadioDataChargeWarningBody1 and
        /// RadioDataChargeWarningBody2 further down, which have no C_ prefix. All three are
        /// separate lookups, and none is built from another.
        /// </summary>
        public static string C_RadioDataChargeWarningBody
        {
            get
            {
                return StringLoader.GetString("C_RadioDataChargeWarningBody");
            }
        }
        public static string C_RadioDataChargeWarningTitle
        {
            get
            {
                return StringLoader.GetString("C_RadioDataChargeWarningTitle");
            }
        }
        public static string C_RecentlyPlayed
        {
            get
            {
                return StringLoader.GetString("C_RecentlyPlayed");
            }
        }
        /// <summary>
        /// The refresh button and context-menu labels are looked up separately, so each can be
        /// translated differently.
        /// </summary>
        public static string C_RefreshButton
        {
            get
            {
                return StringLoader.GetString("C_RefreshButton");
            }
        }
        public static string C_RefreshContextMenu
        {
            get
            {
                return StringLoader.GetString("C_RefreshContextMenu");
            }
        }
        public static string C_RemoveButton
        {
            get
            {
                return StringLoader.GetString("C_RemoveButton");
            }
        }
        public static string C_RemoveContextMenu
        {
            get
            {
                return StringLoader.GetString("C_RemoveContextMenu");
            }
        }
        public static string C_RetryButton
        {
            get
            {
                return StringLoader.GetString("C_RetryButton");
            }
        }
        public static string C_RetryContextMenu
        {
            get
            {
                return StringLoader.GetString("C_RetryContextMenu");
            }
        }
        public static string C_SearchViewNoInternetError
        {
            get
            {
                return StringLoader.GetString("C_SearchViewNoInternetError");
            }
        }
        /// <summary>
        /// The secure connection error title and text are fetched on demand. They are not tied to
        /// any actual connection state.
        /// </summary>
        public static string C_SecureConnectionErrorText
        {
            get
            {
                return StringLoader.GetString("C_SecureConnectionErrorText");
            }
        }
        public static string C_SecureConnectionErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_SecureConnectionErrorTitle");
            }
        }
        /// <summary>
        /// C_SeeAllLink and IOS_SeeAllLink are separate keys. This class does not choose one by
        /// platform, so the caller reads the getter it needs.
        /// </summary>
        public static string C_SeeAllLink
        {
            get
            {
                return StringLoader.GetString("C_SeeAllLink");
            }
        }
        public static string C_SendButton
        {
            get
            {
                return StringLoader.GetString("C_SendButton");
            }
        }
        /// <summary>
        /// Send logs uses four keys: button, title, success body and failed body. The outcome of
        /// sending is not known here.
        /// </summary>
        public static string C_SendLogsButton
        {
            get
            {
                return StringLoader.GetString("C_SendLogsButton");
            }
        }
        public static string C_SendLogsFailedBody
        {
            get
            {
                return StringLoader.GetString("C_SendLogsFailedBody");
            }
        }
        public static string C_SendLogsSuccessBody
        {
            get
            {
                return StringLoader.GetString("C_SendLogsSuccessBody");
            }
        }
        public static string C_SendLogsTitle
        {
            get
            {
                return StringLoader.GetString("C_SendLogsTitle");
            }
        }
        /// <summary>
        /// The service error title and text, like the other error pairs, are independent lookups.
        /// </summary>
        public static string C_ServiceErrorText
        {
            get
            {
                return StringLoader.GetString("C_ServiceErrorText");
            }
        }
        public static string C_ServiceErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_ServiceErrorTitle");
            }
        }
        public static string C_ServiceTermsLink
        {
            get
            {
                return StringLoader.GetString("C_ServiceTermsLink");
            }
        }
        /// <summary>
        /// The audio quality settings use a heading key, a body key and two connection-type keys,
        /// over mobile and over Wi-Fi. No setting value is read.
        /// </summary>
        public static string C_SettingsAudioQualityBody
        {
            get
            {
                return StringLoader.GetString("C_SettingsAudioQualityBody");
            }
        }
        public static string C_SettingsAudioQualityHeading
        {
            get
            {
                return StringLoader.GetString("C_SettingsAudioQualityHeading");
            }
        }
        public static string C_SettingsAudioQualityOverMobile
        {
            get
            {
                return StringLoader.GetString("C_SettingsAudioQualityOverMobile");
            }
        }
        public static string C_SettingsAudioQualityOverWiFi
        {
            get
            {
                return StringLoader.GetString("C_SettingsAudioQualityOverWiFi");
            }
        }
        /// <summary>
        /// The key keeps the lowercase b in C_Settingsbutton, exactly as the property name does. If
        /// the loader matches keys by exact case, spelling it C_SettingsButton through Get would
        /// reach a different entry or none at all.
        /// </summary>
        public static string C_Settingsbutton
        {
            get
            {
                return StringLoader.GetString("C_Settingsbutton");
            }
        }
        public static string C_SettingsLanguagesDescription
        {
            get
            {
                return StringLoader.GetString("C_SettingsLanguagesDescription");
            }
        }
        public static string C_SettingsLanguagesTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsLanguagesTitle");
            }
        }
        public static string C_SettingsMenuItem
        {
            get
            {
                return StringLoader.GetString("C_SettingsMenuItem");
            }
        }
        public static string C_SettingsNewslettersText
        {
            get
            {
                return StringLoader.GetString("C_SettingsNewslettersText");
            }
        }
        public static string C_SettingsNewslettersTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsNewslettersTitle");
            }
        }
        /// <summary>
        /// The C_SettingsView getters supply titles and descriptions for settings sections. Each is
        /// fetched independently on access.
        /// </summary>
        public static string C_SettingsViewAboutTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewAboutTitle");
            }
        }
        public static string C_SettingsViewDataCollectionDescription
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewDataCollectionDescription");
            }
        }
        public static string C_SettingsViewDataCollectionSwitch
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewDataCollectionSwitch");
            }
        }
        public static string C_SettingsViewDataCollectionTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewDataCollectionTitle");
            }
        }
        public static string C_SettingsViewFeedbackTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewFeedbackTitle");
            }
        }
        public static string C_SettingsViewHelpTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewHelpTitle");
            }
        }
        public static string C_SettingsViewLocationTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewLocationTitle");
            }
        }
        public static string C_SettingsViewTitle
        {
            get
            {
                return StringLoader.GetString("C_SettingsViewTitle");
            }
        }
        /// <summary>
        /// Sign in and sign up use link keys, while sign out uses a button key. These suffixes are
        /// part of the key literals and must match the loader's data.
        /// </summary>
        public static string C_SigninLink
        {
            get
            {
                return StringLoader.GetString("C_SigninLink");
            }
        }
        public static string C_SignoutButton
        {
            get
            {
                return StringLoader.GetString("C_SignoutButton");
            }
        }
        public static string C_SignupLink
        {
            get
            {
                return StringLoader.GetString("C_SignupLink");
            }
        }
        public static string C_SkipButton
        {
            get
            {
                return StringLoader.GetString("C_SkipButton");
            }
        }
        /// <summary>
        /// The skip limit title and body carry no skip count. Any number shown with them is added
        /// by the caller.
        /// </summary>
        public static string C_SkipLimitDialogBody
        {
            get
            {
                return StringLoader.GetString("C_SkipLimitDialogBody");
            }
        }
        public static string C_SkipLimitDialogTitle
        {
            get
            {
                return StringLoader.GetString("C_SkipLimitDialogTitle");
            }
        }
        /// <summary>
        /// The store review and terms-changed dialogues each use a heading key and a body key.
        /// </summary>
        public static string C_StoreReviewDialogueBody
        {
            get
            {
                return StringLoader.GetString("C_StoreReviewDialogueBody");
            }
        }
        public static string C_StoreReviewDialogueHeading
        {
            get
            {
                return StringLoader.GetString("C_StoreReviewDialogueHeading");
            }
        }
        public static string C_TakeMixOfflineButton
        {
            get
            {
                return StringLoader.GetString("C_TakeMixOfflineButton");
            }
        }
        public static string C_TakeMixOfflineContextMenu
        {
            get
            {
                return StringLoader.GetString("C_TakeMixOfflineContextMenu");
            }
        }
        public static string C_TermsChangedDialogueBody
        {
            get
            {
                return StringLoader.GetString("C_TermsChangedDialogueBody");
            }
        }
        public static string C_TermsChangedDialogueHeading
        {
            get
            {
                return StringLoader.GetString("C_TermsChangedDialogueHeading");
            }
        }
        /// <summary>
        /// The thumbs-down and thumbs-up dialogs each have a text key and a title key, four in all.
        /// </summary>
        public static string C_ThumbsDownDialogText
        {
            get
            {
                return StringLoader.GetString("C_ThumbsDownDialogText");
            }
        }
        public static string C_ThumbsDownDialogTitle
        {
            get
            {
                return StringLoader.GetString("C_ThumbsDownDialogTitle");
            }
        }
        public static string C_ThumbsUpDialogText
        {
            get
            {
                return StringLoader.GetString("C_ThumbsUpDialogText");
            }
        }
        public static string C_ThumbsUpDialogTitle
        {
            get
            {
                return StringLoader.GetString("C_ThumbsUpDialogTitle");
            }
        }
        public static string C_TourNextButton
        {
            get
            {
                return StringLoader.GetString("C_TourNextButton");
            }
        }
        /// <summary>
        /// C_UnexpectedErrorCode is returned as stored. This getter adds no error code value, so
        /// any code shown beside the text comes from the caller.
        /// </summary>
        public static string C_UnexpectedErrorCode
        {
            get
            {
                return StringLoader.GetString("C_UnexpectedErrorCode");
            }
        }
        public static string C_UnexpectedErrorText
        {
            get
            {
                return StringLoader.GetString("C_UnexpectedErrorText");
            }
        }
        public static string C_UnexpectedErrorTitle
        {
            get
            {
                return StringLoader.GetString("C_UnexpectedErrorTitle");
            }
        }
        /// <summary>
        /// The unsupported device pair and the unsupported territory pair return text only. Neither
        /// getter checks the device or the territory.
        /// </summary>
        public static string C_UnsupportedDeviceBody
        {
            get
            {
                return StringLoader.GetString("C_UnsupportedDeviceBody");
            }
        }
        public static string C_UnsupportedDeviceTitle
        {
            get
            {
                return StringLoader.GetString("C_UnsupportedDeviceTitle");
            }
        }
        public static string C_UnsupportedTerritoryBody
        {
            get
            {
                return StringLoader.GetString("C_UnsupportedTerritoryBody");
            }
        }
        public static string C_UnsupportedTerritoryTitle
        {
            get
            {
                return StringLoader.GetString("C_UnsupportedTerritoryTitle");
            }
        }
        public static string C_UpdateButton
        {
            get
            {
                return StringLoader.GetString("C_UpdateButton");
            }
        }
        /// <summary>
        /// The upgrade dialog has body, checkbox label and title keys. The checkbox state itself is
        /// not stored here.
        /// </summary>
        public static string C_UpgradeDialogBody
        {
            get
            {
                return StringLoader.GetString("C_UpgradeDialogBody");
            }
        }
        public static string C_UpgradeDialogCheckBoxLabel
        {
            get
            {
                return StringLoader.GetString("C_UpgradeDialogCheckBoxLabel");
            }
        }
        public static string C_UpgradeDialogTitle
        {
            get
            {
                return StringLoader.GetString("C_UpgradeDialogTitle");
            }
        }
        /// <summary>
        /// The welcome back heading and body are separate from WelcomeViewBody near the end of the
        /// class.
        /// </summary>
        public static string C_WelcomeBackBody
        {
            get
            {
                return StringLoader.GetString("C_WelcomeBackBody");
            }
        }
        public static string C_WelcomeBackHeading
        {
            get
            {
                return StringLoader.GetString("C_WelcomeBackHeading");
            }
        }
        /// <summary>
        /// The adverts footer and overlay texts end the C_ run. The getters that follow use the
        /// same lookup pattern with keys that lack the prefix.
        /// </summary>
        public static string C_WhyAdvertsFooterText
        {
            get
            {
                return StringLoader.GetString("C_WhyAdvertsFooterText");
            }
        }
        public static string C_WhyAdvertsOverlayText
        {
            get
            {
                return StringLoader.GetString("C_WhyAdvertsOverlayText");
            }
        }
        /// <summary>
        /// Keys from here on have no C_ prefix. The loader's data must hold them under exactly
        /// these names, because no getter adds or strips a prefix.
        /// </summary>
        public static string DownloadingMixNotificationTitle
        {
            get
            {
                return StringLoader.GetString("DownloadingMixNotificationTitle");
            }
        }
        /// <summary>
        /// ExternalApplicationName is distinct from C_ApplicationName, so a change to one entry
        /// does not show up in the other.
        /// </summary>
        public static string ExternalApplicationName
        {
            get
            {
                return StringLoader.GetString("ExternalApplicationName");
            }
        }
        /// <summary>
        /// HomeViewMixesPromo is the only home promo key without the C_ prefix.
        /// C_HomeViewArtistMixPromo and C_HomeViewOfflinePromo are separate entries.
        /// </summary>
        public static string HomeViewMixesPromo
        {
            get
            {
                return StringLoader.GetString("HomeViewMixesPromo");
            }
        }
        /// <summary>
        /// The IOS_ getters begin here. The prefix is part of each key, and the class makes no
        /// platform check, so these getters can be read anywhere the loader is set.
        /// </summary>
        public static string IOS_HideButton
        {
            get
            {
                return StringLoader.GetString("IOS_HideButton");
            }
        }
        public static string IOS_HomeEmptyBody
        {
            get
            {
                return StringLoader.GetString("IOS_HomeEmptyBody");
            }
        }
        public static string IOS_HomeEmptyHeading
        {
            get
            {
                return StringLoader.GetString("IOS_HomeEmptyHeading");
            }
        }
        public static string IOS_HomeHeading
        {
            get
            {
                return StringLoader.GetString("IOS_HomeHeading");
            }
        }
        /// <summary>
        /// IOS_MixesFeaturedView and C_MixesFeaturedView are separate keys, and neither getter
        /// falls back to the other.
        /// </summary>
        public static string IOS_MixesFeaturedView
        {
            get
            {
                return StringLoader.GetString("IOS_MixesFeaturedView");
            }
        }
        public static string IOS_MyMixArtistsBackButton
        {
            get
            {
                return StringLoader.GetString("IOS_MyMixArtistsBackButton");
            }
        }
        public static string IOS_MyMixProfileBackButton
        {
            get
            {
                return StringLoader.GetString("IOS_MyMixProfileBackButton");
            }
        }
        /// <summary>
        /// IOS_NPSViewTapDescriptionText stands beside C_NPSViewTapDescriptionText as a separate
        /// entry in the same way.
        /// </summary>
        public static string IOS_NPSViewTapDescriptionText
        {
            get
            {
                return StringLoader.GetString("IOS_NPSViewTapDescriptionText");
            }
        }
        public static string IOS_OfflineViewLearnMorePageBackTitle
        {
            get
            {
                return StringLoader.GetString("IOS_OfflineViewLearnMorePageBackTitle");
            }
        }
        public static string IOS_SeeAllLink
        {
            get
            {
                return StringLoader.GetString("IOS_SeeAllLink");
            }
        }
        public static string IOS_SettingsViewLocationInstruction
        {
            get
            {
                return StringLoader.GetString("IOS_SettingsViewLocationInstruction");
            }
        }
        /// <summary>
        /// The four tab labels are separate keys: create, downloaded, home label and my mix.
        /// </summary>
        public static string IOS_TabsCreate
        {
            get
            {
                return StringLoader.GetString("IOS_TabsCreate");
            }
        }
        public static string IOS_TabsDownloaded
        {
            get
            {
                return StringLoader.GetString("IOS_TabsDownloaded");
            }
        }
        public static string IOS_TabsHomeLabel
        {
            get
            {
                return StringLoader.GetString("IOS_TabsHomeLabel");
            }
        }
        public static string IOS_TabsMyMix
        {
            get
            {
                return StringLoader.GetString("IOS_TabsMyMix");
            }
        }
        /// <summary>
        /// The store application description keys are numbered 1 to 3 and can be reached through
        /// Get by building the key from the number. They sit next to the keywords, name and default
        /// release-notes keys.
        /// </summary>
        public static string NokiaStoreApplicationDescription1
        {
            get
            {
                return StringLoader.GetString("NokiaStoreApplicationDescription1");
            }
        }
        public static string NokiaStoreApplicationDescription2
        {
            get
            {
                return StringLoader.GetString("NokiaStoreApplicationDescription2");
            }
        }
        public static string NokiaStoreApplicationDescription3
        {
            get
            {
                return StringLoader.GetString("NokiaStoreApplicationDescription3");
            }
        }
        public static string NokiaStoreApplicationKeywords
        {
            get
            {
                return StringLoader.GetString("NokiaStoreApplicationKeywords");
            }
        }
        public static string NokiaStoreApplicationName
        {
            get
            {
                return StringLoader.GetString("NokiaStoreApplicationName");
            }
        }
        public static string NokiaStoreDefaultReleaseNotes
        {
            get
            {
                return StringLoader.GetString("NokiaStoreDefaultReleaseNotes");
            }
        }
        /// <summary>
        /// NowPlayingFormatString comes back unformatted, because this getter applies no
        /// String.Format. Any placeholders the entry holds are filled by the code that reads it, so
        /// a mismatch between placeholders and supplied arguments would surface there.
        /// </summary>
        public static string NowPlayingFormatString
        {
            get
            {
                return StringLoader.GetString("NowPlayingFormatString");
            }
        }
        public static string PlayerDownloadMenuTitle
        {
            get
            {
                return StringLoader.GetString("PlayerDownloadMenuTitle");
            }
        }
        /// <summary>
        /// The radio data charge warning body is split across two numbered keys. This class does
        /// not join them, so combining Body1 and Body2 is up to the caller.
        /// </summary>
        public static string RadioDataChargeWarningBody1
        {
            get
            {
                return StringLoader.GetString("RadioDataChargeWarningBody1");
            }
        }
        public static string RadioDataChargeWarningBody2
        {
            get
            {
                return StringLoader.GetString("RadioDataChargeWarningBody2");
            }
        }
        /// <summary>
        /// RadioDataChargeWarningTitle and C_RadioDataChargeWarningTitle are different keys, even
        /// though their names differ only by the prefix.
        /// </summary>
        public static string RadioDataChargeWarningTitle
        {
            get
            {
                return StringLoader.GetString("RadioDataChargeWarningTitle");
            }
        }
        /// <summary>
        /// The roaming warning title and body are separate from the non-roaming data charge keys.
        /// </summary>
        public static string RadioRoamingDataChargeWarningBody
        {
            get
            {
                return StringLoader.GetString("RadioRoamingDataChargeWarningBody");
            }
        }
        public static string RadioRoamingDataChargeWarningTitle
        {
            get
            {
                return StringLoader.GetString("RadioRoamingDataChargeWarningTitle");
            }
        }
        /// <summary>
        /// The W_ getters, a data limit body and a data limit state, use a prefix of their own. As
        /// with every key, the literal is passed to the loader unchanged.
        /// </summary>
        public static string W_DownloadErrorDataLimitBody
        {
            get
            {
                return StringLoader.GetString("W_DownloadErrorDataLimitBody");
            }
        }
        public static string W_DownloadStateDataLimit
        {
            get
            {
                return StringLoader.GetString("W_DownloadStateDataLimit");
            }
        }
        /// <summary>
        /// The W8_ getters start here. They include offline help bodies and a how-to text that
        /// parallel C_ keys without falling back to them.
        /// </summary>
        public static string W8_LocationViewChangeSettingPrompt
        {
            get
            {
                return StringLoader.GetString("W8_LocationViewChangeSettingPrompt");
            }
        }
        public static string W8_OfflineHelpBody
        {
            get
            {
                return StringLoader.GetString("W8_OfflineHelpBody");
            }
        }
        public static string W8_OfflineHelpUnlimitedBody
        {
            get
            {
                return StringLoader.GetString("W8_OfflineHelpUnlimitedBody");
            }
        }
        public static string W8_OfflineViewHowTo
        {
            get
            {
                return StringLoader.GetString("W8_OfflineViewHowTo");
            }
        }
        public static string W8_SettingsViewOptions
        {
            get
            {
                return StringLoader.GetString("W8_SettingsViewOptions");
            }
        }
        /// <summary>
        /// WelcomeViewBody has no prefix and is independent of C_WelcomeBackBody.
        /// </summary>
        public static string WelcomeViewBody
        {
            get
            {
                return StringLoader.GetString("WelcomeViewBody");
            }
        }
        /// <summary>
        /// The WP_ getters start here. Download errors, download states, toggles, main titles and
        /// settings subtexts each have a separate key.
        /// </summary>
        public static string WP_DownloadErrorMixNeedsPowerBody
        {
            get
            {
                return StringLoader.GetString("WP_DownloadErrorMixNeedsPowerBody");
            }
        }
        public static string WP_DownloadErrorMixNeedsWiFiBody
        {
            get
            {
                return StringLoader.GetString("WP_DownloadErrorMixNeedsWiFiBody");
            }
        }
        public static string WP_DownloadErrorPowerOrResourcesBody
        {
            get
            {
                return StringLoader.GetString("WP_DownloadErrorPowerOrResourcesBody");
            }
        }
        public static string WP_DownloadStateNeedsPower
        {
            get
            {
                return StringLoader.GetString("WP_DownloadStateNeedsPower");
            }
        }
        public static string WP_DownloadStateNeedsWiFi
        {
            get
            {
                return StringLoader.GetString("WP_DownloadStateNeedsWiFi");
            }
        }
        public static string WP_DownloadStatePowerOrResources
        {
            get
            {
                return StringLoader.GetString("WP_DownloadStatePowerOrResources");
            }
        }
        /// <summary>
        /// The location toggle off and on texts are two keys. The current toggle value is not read
        /// here, so the caller chooses which one to show.
        /// </summary>
        public static string WP_LocationViewToggleOff
        {
            get
            {
                return StringLoader.GetString("WP_LocationViewToggleOff");
            }
        }
        public static string WP_LocationViewToggleOn
        {
            get
            {
                return StringLoader.GetString("WP_LocationViewToggleOn");
            }
        }
        public static string WP_MixesMainTitle
        {
            get
            {
                return StringLoader.GetString("WP_MixesMainTitle");
            }
        }
        public static string WP_GarvaToMainTitle
        {
            get
            {
                return StringLoader.GetString("WP_GarvaToMainTitle");
            }
        }
        /// <summary>
        /// The newsletter toggle states follow the same off-and-on pair as the location toggle
        /// above.
        /// </summary>
        public static string WP_NewsletterToggleOff
        {
            get
            {
                return StringLoader.GetString("WP_NewsletterToggleOff");
            }
        }
        public static string WP_NewsletterToggleOn
        {
            get
            {
                return StringLoader.GetString("WP_NewsletterToggleOn");
            }
        }
        public static string WP_OfflineMainTitle
        {
            get
            {
                return StringLoader.GetString("WP_OfflineMainTitle");
            }
        }
        /// <summary>
        /// The four settings subtext keys cover account, feedback, help and version. None of these
        /// getters inserts an account name or a version number.
        /// </summary>
        public static string WP_SettingsViewAccountSubtext
        {
            get
            {
                return StringLoader.GetString("WP_SettingsViewAccountSubtext");
            }
        }
        public static string WP_SettingsViewFeedbackSubtext
        {
            get
            {
                return StringLoader.GetString("WP_SettingsViewFeedbackSubtext");
            }
        }
        public static string WP_SettingsViewHelpSubtext
        {
            get
            {
                return StringLoader.GetString("WP_SettingsViewHelpSubtext");
            }
        }
        public static string WP_SettingsViewVersionSubtext
        {
            get
            {
                return StringLoader.GetString("WP_SettingsViewVersionSubtext");
            }
        }
        /// <summary>
        /// The X_ getters are the last named group. X_LicenceAgreementsBody is a separate entry
        /// from C_LicenceAgreementsLink.
        /// </summary>
        public static string X_LicenceAgreementsBody
        {
            get
            {
                return StringLoader.GetString("X_LicenceAgreementsBody");
            }
        }
        /// <summary>
        /// X_NPSViewHighRatingText and X_NPSViewLowRatingText sit beside their C_ counterparts as
        /// independent entries.
        /// </summary>
        public static string X_NPSViewHighRatingText
        {
            get
            {
                return StringLoader.GetString("X_NPSViewHighRatingText");
            }
        }
        public static string X_NPSViewLowRatingText
        {
            get
            {
                return StringLoader.GetString("X_NPSViewLowRatingText");
            }
        }
        /// <summary>
        /// Get passes any key straight to the loader without checking it, so it reaches every entry
        /// the named getters reach and any others the loader holds. For example, Get with
        /// C_OkButton returns the same as the C_OkButton property. For a key absent from the
        /// loader's data, the caller receives whatever GetString does for it, since nothing here
        /// catches or substitutes. A null key is handed on as is.
        /// </summary>
        public static string Get(string key)
        {
            // Like the property getters, this throws NullReferenceException if no loader has been
            // assigned, because StringLoader is read without a null check.
            return StringLoader.GetString(key);
        }
    }
}
