namespace Nokia.Music.Features.UserHistory.Schema
{
    /// <summary>
    /// This enum describes the phase of an event
    /// </summary>
    public enum EventPhases
    {
        /// <summary>
        /// Unknown is zero so that an unset value reads as unknown. Complete follows Start
        /// implicitly, so its value is 2.
        /// </summary>
        Unknown = 0,
        Start = 1,
        Complete,
    };

    /// <summary>
    /// This enum describes a control in the application software
    /// </summary>
    public enum NavigationControl
    {
        /// <summary>
        /// Only Unknown and Aboutlink have explicit values. Each later member is one more than the
        /// one before, which makes the numbering depend on the order of the members. Inserting,
        /// removing or reordering a member changes every code after it, and codes that have already
        /// been recorded would then be read as the wrong control. New members are safest added at
        /// the end.
        /// </summary>
        Unknown = 0,
        Aboutlink = 1,
        Accountlink,
        Addbutton,
        Addmore,
        Advertlink,
        Artistlink,
        Artistmixaddlink,
        Artistmixlink,
        Artistmixplay,
        Artistplaymix,
        Back,
        Cancelbutton,
        Cancelsubscriptionlink,
        Categorieslink,
        Closebutton,
        Continuebutton,
        Countryselectorlink,
        Createmixplay,
        Deletebutton,
        Downloadhistorylink,
        Editbutton,
        Facebookbutton,
        Favouriteartistbutton,
        Favouritelink,
        Featuredlink,
        Feedbacklink,
        Finishbutton,
        Forcedsigninbutton,
        Forcedsignupbutton,
        Forward,
        Gettrialbutton,
        Genreslink,
        Googlebutton,
        Helpbutton,
        Helplink,
        Hideplayerbutton,
        Languagechosenbutton,
        Languageslink,
        Locationbutton,
        Locationlink,
        /// <summary>
        /// Makeoffline comes before Livebutton, out of alphabetical order. Sorting the list would
        /// renumber the members from here onward.
        /// </summary>
        Makeoffline,
        Livebutton,
        Mixeslink,
        Mixgrouplink,
        Mixmenu,
        Mixplay,
        Morelink,
        Musicprivacylink,
        Mymixbutton,
        Mymixemptybutton,
        Navmenubutton,
        Nextbutton,
        Nokiabutton,
        Notnowbutton,
        Offlinehelplink,
        Offlinelink,
        Offlinemixplay,
        Okbutton,
        Optionslink,
        Passwordrecoverylink,
        Pausebutton,
        Permissionslink,
        Pintostartbutton,
        Playbackmode,
        Playbutton,
        Playerbuyproductlink,
        Playerdownloadbutton,
        Playermenubutton,
        Playermenubuttonclose,
        Playermenubuttonopen,
        Playermenuswipe,
        Playermenuswipeclose,
        Playermenuswipeopen,
        Playmeaddlink,
        Playmebutton,
        Playmeplay,
        Privacypolicylink,
        Productlinkimg,
        Productlinktxt,
        /// <summary>
        /// Previousbutton sits after the Product entries, not in alphabetical order. Its position
        /// fixes its value, so it must stay where it is.
        /// </summary>
        Previousbutton,
        Recentmixplay,
        Redeemvoucherlink,
        Refreshbutton,
        Refreshmixbutton,
        Removebutton,
        Searchbox,
        Searchpredictiveresultbutton,
        Seealllink,
        Sendbutton,
        Servicetermslink,
        Settingslink,
        Settingsmenubutton,
        Shareappbutton,
        Sharebutton,
        Sharelink,
        Signinbutton,
        Signinlink,
        Signoutlink,
        Signupbutton,
        Signuplink,
        Skipbutton,
        Skipforwardbutton,
        Songdislikebutton,
        Songlikebutton,
        Takemixofflinebutton,
        Tohome,
        Toplayer,
        Tryagainbutton,
        Weibobutton,
        Whyadvertslink,
        /// <summary>
        /// The Get entries and everything after them come out of alphabetical order. They rely on
        /// their place in the list for their values.
        /// </summary>
        Getchrome,
        Getfirefox,
        Getexplorer,
        Getgarvato,
        Getwindows,
        Getharman,
        Getsmartrun,
        Uservoicelink,
        Formfieldname,
        Formfieldemail,
        Formfieldpassword,
        Formfieldmonthofbirth,
        Formfieldyearofbirth,
        Formfieldgender,
        Formtickboxcrm,
        Formfieldpostcode,
        Artistlikebutton,
        Artistdislikebutton,
        Wikipedialink,
        Wikipediaattributionlink,
        // Names the Nokia.Music view models (033) report; new values go at the end (see above).
        AddMixScreenDeleteAndReaddCancel,
        AddMixScreenDeleteAndReaddOk,
        AddMixScreenLimitReachedOk,
        BackButton,
        Cancel,
        CreateAMix,
        CreateAMixDeleteSeedsArtistButton,
        CreateAMixDeleteSeedsArtistButtonBackButton,
        DeleteCreatedMix,
        DeleteMix,
        DialogOk,
        DialogSettings,
        Dislike,
        MiniPlayer,
        OfflineMixDetail,
        OfflineRadioLearnMoreTap,
        OkButton = Okbutton,
        PlayMix = 163, // values of their own, past the numbered names below (the alias above restarts the count)
        PlayerMixOffline,
        RefreshMixFromError,
        TrackCartBuy,
        AppNavBarRetry,
        ManualSignIn,
        UserRegisteredStartListeningButton,
        // Members the callers name that this enum lacked, added after the existing ones.
        ArtistMixGoButton = 147,
        ArtistSearchBox = 148,
        ArtistSearchListItem = 149,
        ExploreAboutMusicPrivacyPolicyExternalLink = 150,
        ExploreAboutPrivacyPolicyExternalLink = 151,
        ExploreAboutTermsOfUseExternalLink = 152,
        GarvaToMixGroup = 153,
        NoData = 154,
        NoMusicAvailablePage_LearnMoreLink = 155,
        None = Unknown,
        Rate = 156,
        SearchClose = 157,
        TopHeaderTimeElapsed = 158,
        TourNextControlButton = 159,
        TourSkipControlButton = 160,
        // Members the callers name that this enum lacked, added after the existing ones.
        PlayMeIgnoreSong = 161,
        PlayMePlayPause = 162,
    };

    // Enum to indicate when the item was played from (from top menu, search or deep link from another app)
    public enum StartContexts
    {
        /// <summary>
        /// Only Unknown has an explicit value, so the others are numbered 1 to 5 by their order.
        /// </summary>
        Unknown = 0,
        Deeplink,       // For use behind the scenes when a URL starts music
        File,
        Launch,         // For use behind the scenes when the app is launched by a user action
        PinnedTile,     // Which 'pinned' tile was used to start the app
        Search,         // The user search term
    };

    /// <summary>
    /// This enum describes a page in the application software
    /// </summary>
    public enum NavigationPage
    {
        /// <summary>
        /// Unknown is 0 and About is 1, and each page after that takes the next number in order.
        /// The order of the list therefore fixes the page codes. Moving or removing an entry
        /// changes the code of every page after it, so new pages belong at the end. The comment on
        /// Appstartup requires it to stay above Mainpage in this list.
        /// </summary>
        Unknown  = 0,               // Used for indicating the navigation page couldn't be determined
        About    = 1,               // (Page) All music about items
        Albumndownload,             // (Page) Album&Download provisioning page
        Appstartup,                 // (Page) Page which the app must use at start up, *MUST* be above the Mainpage
        Artistmain,                 // (Page) Artist page, replacing the artist mix page ightbox
        Artistmixflow,              // (Page) Artist Mix ightbox
        Artistmixemptymain,         // (Page) Welcome user to their new mixes page
        Artistmixmain,              // (Page) Your mixes page
        Audioadvertnooverlay,       // (Page) Audio advert no overlay
        Audioadvertwithoverlay,     // (Page) Audio advert with overlay
        Createamix,                 // (Page) Create a mix page
        Downloadhistory,            // (Page) Download history (all downloaded content, not just mixes)
        Favouritemain,              // (Page) Favourites collection page
        Feedback,                   // (Page) Feedback page
        Forcedsigninmain,           // (Page) Forced sign in
        Ftutour,                    // (Page) First Time Use Tour
        Lookingforprofile,          // (Page) Looking for profile loading page
        Mainpage,                   // (Page) The landing page of app
        Mandatoryupdate,            // (Page) Mandatory Update prompt
        Mixcategories,              // (Page) Radio Categories
        Mixesmain,                  // (Page) mixes hub
        Mixfeatured,                // (Page) Featured Radio
        Mixgenres,                  // (Page) Radio Genres
        Mixlist,                    // (Page) A page which lists the mixes.
        Mymix,                      // (Page) For Artists(dynamic) and managed mixes
        Mymixprofilecreateartists,  // (Page) Create profile artist page
        Mymixprofilecreategenres,   // (Page) Create Profile genre page
        Mymixprofilepage,           // (Page) Page used for both phases of Create Profile user experience
        Offer,                      // (Page) Page for specific offers given to users
        Offlinehelp,                // (Page) Offline help page i.e. How to get offline mixes and playlist (no details on why or how's)
        Offlinemixes,               // (Page) Lets the user manage their downloaded (offline) mixes
        Player,                     // (Page) Music Player
        Playmeartistsearch,         // (Page) Create Playme starting artist search screen
        Playmebuildprofile,         // (Page) Create Playme Mix experience
        Scannerdownload,            // (Page) Scanner download page
        Settingsabout,              // (Page) Page to let the user see some details about the garvato software, e.g. videos and checking for updates.
        Settingsfeedback,           // (Page) Page to let the user leave feedback about the Music app.
        Settingslanguages,          // (Page) Page to let users change their languages.
        Settingslocation,           // (Page) Page to let users change their location / LAS
        Settingsmain,               // (Page) Page to manage the user's app-specific preferences.
        Settingssubscription,       // (Page) When the users app system settings launches a browser, where they can manage their cloud subscription.
        Settingsvoucherredeem,      // (Page) Voucher Redemption page
        Shareto,                    // (Page) Share app to services available at the client
        Signinmain,                 // (Page) Sign in page
        Signupmain,                 // (Page) Sign up page
        Storeproduct,               // (Page) Store product page
        Terms,                      // (Page) Terms of service page
        Welcome,                    // (Page) Upsell page for unsubscribed users
        /// <summary>
        /// Overview and the pages after it break the alphabetical order. They must keep their
        /// positions to keep their values.
        /// </summary>
        Overview,                   // (Page) Mixes Hub education flow (page 1 - 4)
        Unsupportedbrowser,         // (Page) Displayed when an unsupported browser is detected in the system settings
        Getgarvato,                // (Page) Displayed within the browser (system settings) for altId telehone numbers
        /// <summary>
        /// This is the last member, so new pages can be added after it without changing any
        /// existing code.
        /// </summary>
        Mixinfomain,
        // Names the Nokia.Music view models (033) report; new values go at the end (see above).
        ArtistView,
        ArtistsPage,
        CreateAMixHome,
        CreateAMixHomeWithMixesList,
        CreateAMixPage,
        FTUArtist,
        LanguageSelectionView,
        MixDetails,
        None = Unknown,
        OfflineRadio = 67, // values of their own, past the numbered names below (the alias above restarts the count)
        OfflineRadioHelp,
        PlayMe,
        SettingsPage,
        ShowTermsAndConditions,
        SignInRequiredPage,
        Startup,
        // Members the callers name that this enum lacked, added after the existing ones.
        CreateAMixAll = 60,
        ForYouHome = 61,
        FtuTourView = 62,
        Mix = 63,
        MixesCategories = 64,
        MixesGenres = 65,
        PlayMeHome = 66,
    };

    /// <summary>
    /// This enum describes a subpage, a modal or element in the application software
    /// </summary>
    public enum NavigationSubPage
    {
        /// <summary>
        /// Unknown is 0 and Accountmenu is 1, and the later members are numbered by their order.
        /// Several names also appear in NavigationPage, such as Artistmixmain, Mixesmain, Mixlist,
        /// Offlinemixes and Player. They are separate enums with different numbers, so a value must
        /// not be cast from one to the other.
        /// </summary>
        Unknown = 0,                        // Used for indicating the navigation page couldn't be determined
        Accountmenu = 1,                    // (Modal) Modal menu showing sign out option
        Artistbar,                          // (Element) Artist bar containing name, picture, wiki info and album/songs
        Artistmixmain,                      // (Element) Artist mix option
        Artistmixemptymain,                 // (Element) Artist mix empty blade given welcome message, help link and close button
        Artistmixflow,                      // (Element) Flow showing the artist images, and showing the 'buzz' (with the next before and ready buttons)
        Authorisationerror,                 // (Element) Inform the user that they don't have a correct subscription
        Createmixcontextmenu,               // (Modal) Create Mix Context Menu
        Datawarning,                        // (Modal) A warning about the expenses incurred with mobile usage of data (when it wasn't mean to initiate a stream).
        Deleteofflinemix,                   // (Modal) Modal asking offline mix one more "delete it?" question.
        Deleteofflinemixconfirmation,       // (Modal) Modal warning the offline mix will be deleted.
        Dislikesong,                        // (Element) Dislike song button i.e. recommend not this song
        Downloadcontextmenu,                // (Modal) Download context menu.  For cancel,sync,restart downloading.
        Downloaderrordiskfull,              // (Element) Error message when download failed due to disk full
        Downloaderrormixfailed,             // (Element) Error message when download failed
        Downloaderrormixneedspower,         // (Element) Error message when download failed due to low battery
        Downloaderrorpowerorresources,      // (Element) Error message when download failed due to power and/or memory usage
        /// <summary>
        /// This member has no description, but its position still fixes the value of every member
        /// after it.
        /// </summary>
        Downloadstateneedswifi,
        Ftutermsandconditions,              // (Element/page) First time use terms and conditions element/page (may be a page or element depending on how TNC interactions are implemented)
        Likesong,                           // (Element) Like song button i.e. thumbs up this song
        Lowdiskspaceerror,                  // (Element) Disk space is low on device.  Unable to refresh offline mix appropriately as there is not enough space
        Miniplayer,                         // (Element) The miniplayer is visible
        Mixcontextmenu,                     // (Modal) Mix context menu.  Primarily for downloading mixes (offline playlist).
        Mixeshub,                           // (Element) The sections shown in the three pivots "Your mixes", "Featured" and "Genres"
        Mixesmain,                          // (Page) mixes hub
        Mixgrouplist,                       // (Element) the list of featured mixes and stations
        Mixlist,                            // (Page) A page which lists the mixes.
        Mixunavailable,                     // (Element/Page) Mix is not available in selected country.  This message is shown on a page in the hub if it is featured - if in the list then it is shows as a page of its own.
        Navigationmenu,                     // (Element) The top area that shows the profile that can be clicked to get to settings and current playing mix
        Networkissueerror,                  // (Element) error thrown when data connectivity issues when sw is not in operation
        Networkunavailableerror,            // (Element) No network connection error
        Notenoughartistsmessage,            // (Element) When the user has selected less than the magic number of favourite artists.
        Offlinecontextmenu,                 // (Modal) Offline mix (Offline Mixes option on user menu) context menu.  Manages offline mixes - Like, delete or refresh.
        Offlinediskfullerror,               // (Element) Offline mix download failed due to disk full
        Offlinelimitreached,                // (Element) Message invite listener to make space in their offline mix (to download the new selected mix).
        Offlinemixes,                       // (Page) list of off line mixes
        Offlinerefreshrequired,             // (Element) Offline mix refresh required
        Optionalupdate,                     // (Modal) Optional Update prompt
        Overlayadvert,                      // (Modal) Overlay advert
        Overview1,                          // (Element) "Hello this is your new Mixes Hub page 1 of 4
        Overview2,                          // (Element) Hello this is your new Mixes Hub page 2 of 4.
        Overview3,                          // (Element) Hello this is your new Mixes Hub page 3 of 4.
        Overview4,                          // (Element) Hello this was your new Mixes Hub page 4 of 4.
        Player,                             // (Element) Player
        Playermenu,                         // (Element) The menu above the player
        Playmemain,                         // (Page) Create Playme Mix starting point
        Privacylink,                        // (Element/link) Privacy Policy Link
        Reasonsforadverts,                  // (Element) Welcome to GarvaTo reasons why it's free
        Refreshmix,                         // (Element) Refresh mix
        Searchpredictiveview,               // (Element) Search predictive view
        Serviceerror,                       // (Element) Service is inaccessible due to some technical problems
        Secureconnectionerror,              // (Element/Page) SSL connection error
        Skiplimit,                          // (Element) When the skip limit has been reached (this message is not visible in the editorial report)
        Termsdialogue,                      // (Element) First time use, terms and conditions modal dialogue/element.
        Titlebar,                           // (Element) Titlebar in player in the bottom left.
        Userhub,                            // (Element) Hub containing the user's mixes
        Unexpectederror,                    // (Element) An error nobody intended
        Welcome,                            // (Element) message shown to user when all skips are consumed
        /// <summary>
        /// The members from here on come out of alphabetical order. Their values depend on staying
        /// at the end of the list.
        /// </summary>
        Unsupportedbrowser,                 // (Element)
        Getgarvato,                        // (Element)
        Ageauthenticationerror,             // (Element)
        Mixinfopeek,                        // (Element)
        Likeartist,
        /// <summary>
        /// This is the last member, so it is the safe place to add new ones after.
        /// </summary>
        Dislikeartist,
        // Names the Nokia.Music view models (033) report; new values go at the end (see above).
        AddMix,
        ArtistDislikedPage,
        ArtistPage,
        OfflineDeleteDialog,
        OfflineMixExpiredDialog,
        OfflineMixes = Offlinemixes,
        PageErrorAuthenticationFailed = 77, // values of their own, past the numbered names below (the alias above restarts the count)
        PageErrorDownloadDiskFull,
        PageErrorInvalidMix,
        PageErrorNetworkIssue,
        PageErrorNetworkUnavailable,
        PageErrorServiceError,
        PageErrorUnexpected,
        SettingsAccountDetailsPage,
        SkipDialog,
        ThumbsControlModalInfoTipDown,
        ThumbsControlModalInfoTipUp,
        WhyAdverts,
        DateTimeOutOfDate,
        KillSwitch,
        MeteredNetwork,
        NoNetwork,
        TechnicalIssues,
        // Members the callers name that this enum lacked, added after the existing ones.
        CreateAMixRecentMix = 69,
        FtuTourDiscover = 70,
        FtuTourDream = 71,
        FtuTourFollow = 72,
        ListeningDetails = 73,
        NoData = 74,
        None = Unknown,
        OfflineMixContextPage = 75,
        Tabs_NotApplicable = 76,
    };
}
