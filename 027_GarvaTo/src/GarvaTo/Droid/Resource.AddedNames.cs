// Resource names the app's code, layouts and menus use that no Resource designer piece has, with ids after the
// highest id of each kind (generated from those uses; names keep their ids once given).
#pragma warning disable 1591
namespace GarvaTo.Droid
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int StaticFadeOutFade = 2130968586;
            public const int fade_in = 2130968587;
            public const int fade_out = 2130968588;
            public const int slide_down_miniplayer = 2130968589;
            public const int slide_up_miniplayer = 2130968590;
        }

        public partial class Color
        {
            public const int cellhighlight = 2131296256;
            public const int task_switcher_background = 2131296257;
        }

        public partial class Dimension
        {
            public const int auto_hide_sensistivity = 2131427462;
            public const int home_item_placeholder_animation_amount = 2131427463;
            public const int mixes_item_spacing = 2131427464;
            public const int mixes_top_padding = 2131427465;
            public const int player_panel_and_pin_size = 2131427466;
            public const int status_bar_and_player_margin = 2131427467;
        }

        public partial class Drawable
        {
            public const int Icon = 2130838053;
            public const int LargeSplash = 2130838054;
            public const int PlaceholderBackground = 2130838055;
            public const int PromotionalImage0 = 2130838056;
            public const int PromotionalImage1 = 2130838057;
            public const int PromotionalImage2 = 2130838058;
            public const int PromotionalImage3 = 2130838059;
            public const int PromotionalImage4 = 2130838060;
            public const int PromotionalImage5 = 2130838061;
            public const int actionbutton_background = 2130838062;
            public const int album_1 = 2130838063;
            public const int album_2 = 2130838064;
            public const int album_3 = 2130838065;
            public const int album_4 = 2130838066;
            public const int bell = 2130838067;
            public const int bolt = 2130838068;
            public const int christmasTree = 2130838069;
            public const int ic_login_provider_icon_facebook = 2130838070;
            public const int ic_login_provider_icon_garvato = 2130838071;
            public const int ic_login_provider_icon_google = 2130838072;
            public const int ic_login_provider_icon_live = 2130838073;
            public const int ic_login_provider_icon_unknown = 2130838074;
            public const int ic_login_provider_icon_weibo = 2130838075;
            public const int ic_taskswitchlogo = 2130838076;
            public const int icon = 2130838077;
            public const int icon_award = 2130838078;
            public const int icon_checkbox_recommendation = 2130838079;
            public const int icon_clear_annotation = 2130838080;
            public const int icon_exclusive = 2130838081;
            public const int icon_new = 2130838082;
            public const int icon_popup = 2130838083;
            public const int icon_premium = 2130838084;
            public const int icon_publishable = 2130838085;
            public const int icon_published = 2130838086;
            public const int icon_remix = 2130838087;
            public const int icon_repeat = 2130838088;
            public const int icon_retry = 2130838089;
            public const int icon_ring = 2130838090;
            public const int icon_shuffle = 2130838091;
            public const int icon_store = 2130838092;
            public const int icon_unpublishable = 2130838093;
            public const int message_toast_background = 2130838094;
            public const int nav_home = 2130838095;
            public const int nav_mylibrary = 2130838096;
            public const int nav_offline = 2130838097;
            public const int nav_playlist = 2130838098;
            public const int nav_search = 2130838099;
            public const int nav_settings = 2130838100;
            public const int no_image = 2130838101;
            public const int placeholder_image = 2130838102;
            public const int videoBackground = 2130838103;
            public const int videofallbackThree = 2130838104;
            public const int videofallbackTwo = 2130838105;
        }

        public partial class Id
        {
            public const int AcquireFreeTrialTextView = 2131493391;
            public const int AcquireSubscriptionTextView = 2131493392;
            public const int ActionsBackground = 2131493393;
            public const int ActionsContainer = 2131493394;
            public const int ActionsOrientation = 2131493395;
            public const int ActionsSubgroup1 = 2131493396;
            public const int ActionsSubgroup2 = 2131493397;
            public const int AdLayout = 2131493398;
            public const int AddTracksChoosePlaylistView_AvailablePlaylists = 2131493399;
            public const int AddTracksChoosePlaylistView_NewPlaylist = 2131493400;
            public const int AddTracksNewPlaylist_Save = 2131493401;
            public const int AlbumName = 2131493402;
            public const int BottomLayer = 2131493403;
            public const int CancelSubscriptionTextView = 2131493404;
            public const int ContentText = 2131493405;
            public const int CountDown = 2131493406;
            public const int CountDownCircle = 2131493407;
            public const int CreateContainer_Indicator = 2131493408;
            public const int CreateContainer_Pager = 2131493409;
            public const int CreateContainer_Tabs_Header = 2131493410;
            public const int CreateNewPlaylist_playlistName = 2131493411;
            public const int DialogBottomMessage = 2131493412;
            public const int DialogButton1 = 2131493413;
            public const int DialogButton2 = 2131493414;
            public const int DialogButtonHolder = 2131493415;
            public const int DialogContent = 2131493416;
            public const int DialogFooter = 2131493417;
            public const int DialogIcon = 2131493418;
            public const int DialogMessage = 2131493419;
            public const int DialogTitle = 2131493420;
            public const int DownArrow = 2131493421;
            public const int DrawerLayout = 2131493422;
            public const int EmptyLibraryView = 2131493423;
            public const int FocusChange = 2131493424;
            public const int FreeSubWebView = 2131493425;
            public const int GetVoucherButton = 2131493426;
            public const int HowToLabel = 2131493427;
            public const int IntroLabel = 2131493428;
            public const int LearnMoreLabel = 2131493429;
            public const int LibraryItemsRecyclerView = 2131493430;
            public const int LlSearchProduct = 2131493431;
            public const int LoadingIndicator = 2131493432;
            public const int MainActivity_BottomTranslucentSpace = 2131493433;
            public const int MainContainer = 2131493434;
            public const int MixesList = 2131493435;
            public const int MoreFromArtistButton = 2131493436;
            public const int NPSEmailSwitch = 2131493437;
            public const int NPSEmptySeekBarText = 2131493438;
            public const int NPSImageLayout = 2131493439;
            public const int NPSRatingText = 2131493440;
            public const int NPSSeekBar = 2131493441;
            public const int NPSSendButton = 2131493442;
            public const int NavigationDrawer = 2131493443;
            public const int NavigationDrawerDebugFooter = 2131493444;
            public const int NavigationDrawerFeedbackLink = 2131493445;
            public const int NavigationDrawerHeaderSignedIn = 2131493446;
            public const int NavigationDrawerHeaderSignedOut = 2131493447;
            public const int NavigationDrawerHelpLink = 2131493448;
            public const int NavigationDrawerLoginProviderIconImage = 2131493449;
            public const int NavigationDrawerProfileImage = 2131493450;
            public const int NavigationDrawerSettingsButton = 2131493451;
            public const int NavigationDrawerUserNameText = 2131493452;
            public const int NavigationList = 2131493453;
            public const int OfflineMixes = 2131493454;
            public const int OpenSource_ApacheLicensePage = 2131493455;
            public const int OpenSource_ApacheLicensePageAgain = 2131493456;
            public const int OperatorBillingWebView = 2131493457;
            public const int PanelControlProgressBar = 2131493458;
            public const int PlayAlbumButton = 2131493459;
            public const int PlayAlbumButtonWrapper = 2131493460;
            public const int PlaylistDetailsView_AddTracks = 2131493461;
            public const int PlaylistDetailsView_Image_View = 2131493462;
            public const int PlaylistDetailsView_List_Footer = 2131493463;
            public const int PlaylistDetailsView_RenamePlaylist = 2131493464;
            public const int PlaylistListFragment = 2131493465;
            public const int PlaylistsFragmentButton = 2131493466;
            public const int PlaylistsFragmentFABButton = 2131493467;
            public const int PlaylistsFragmentPlusImage = 2131493468;
            public const int PlaylistsFragmentTextLabel = 2131493469;
            public const int PlaylistsFragmentTitleLabel = 2131493470;
            public const int PremierUpsellingSubscribeButtonGrey = 2131493471;
            public const int PremierUpsellingSubscribeButtonPink = 2131493472;
            public const int PremierUpsellingSubtitle = 2131493473;
            public const int PremierUpsellingText = 2131493474;
            public const int PremierUpsellingTitle = 2131493475;
            public const int PremierUpsellingTrialButton = 2131493476;
            public const int ProgressBar = 2131493477;
            public const int RlSearchProductMainContainer = 2131493478;
            public const int RlSearchProductMenu = 2131493479;
            public const int RootView = 2131493480;
            public const int ScrollViewOffline = 2131493481;
            public const int SettingsList = 2131493482;
            public const int ShufflePlayButton = 2131493483;
            public const int ShufflePlayButtonWrapper = 2131493484;
            public const int SignInButton = 2131493485;
            public const int SignInLayout = 2131493486;
            public const int SigningInInProgress = 2131493487;
            public const int SlideViewContent = 2131493488;
            public const int SnackbarContainerView = 2131493489;
            public const int SubscriptionRenewsTextView = 2131493490;
            public const int SubscriptionTypeTextView = 2131493491;
            public const int TabLayout = 2131493492;
            public const int TakeMixOfflineButton = 2131493493;
            public const int TakeOfflineButton = 2131493494;
            public const int TakeOfflineButtonWrapper = 2131493495;
            public const int Toolbar = 2131493496;
            public const int ToolbarLogo = 2131493497;
            public const int ToolbarMain = 2131493498;
            public const int TracksList = 2131493499;
            public const int TryAgainButton = 2131493500;
            public const int TvBtnSearchAddToPlaylist = 2131493501;
            public const int TvBtnSearchAddToQueue = 2131493502;
            public const int TvBtnSearchFollow = 2131493503;
            public const int UpsellingView_AboutUnlimitedButton = 2131493504;
            public const int UpsellingView_ListTextAds = 2131493505;
            public const int UpsellingView_ListTextNoCreditCard = 2131493506;
            public const int UpsellingView_ListTextOffline = 2131493507;
            public const int UpsellingView_ListTextOndemand = 2131493508;
            public const int UpsellingView_ListTextSkip = 2131493509;
            public const int UpsellingView_SubscribeButton = 2131493510;
            public const int UpsellingView_Subtitle = 2131493511;
            public const int UpsellingView_Title = 2131493512;
            public const int UpsellingView_TrialButton = 2131493513;
            public const int UpsellingView_UnlimitedSubtitle = 2131493514;
            public const int UpsellingView_UnlimitedText = 2131493515;
            public const int Views_Base_ToolBar = 2131493516;
            public const int VoucherCode = 2131493517;
            public const int VoucherLayout = 2131493518;
            public const int VoucherProgress = 2131493519;
            public const int aboutLicensesTextView = 2131493520;
            public const int aboutPrivacyPolicyTextView = 2131493521;
            public const int aboutServiceTermsTextView = 2131493522;
            public const int actionButton = 2131493523;
            public const int actionButtonIconImageView = 2131493524;
            public const int actionButtonPendingProgressBar = 2131493525;
            public const int actionButtonProgressBar = 2131493526;
            public const int actionButtonTextView = 2131493527;
            public const int actionButtonTouchMaskForegroundFrameLayout = 2131493528;
            public const int action_report_bugs = 2131493529;
            public const int actionbar = 2131493530;
            public const int advert_image = 2131493531;
            public const int advert_name = 2131493532;
            public const int albums_count_button = 2131493533;
            public const int artistItemsList = 2131493534;
            public const int artist_count_button = 2131493535;
            public const int artist_name = 2131493536;
            public const int buttonHolder = 2131493537;
            public const int createMixButton = 2131493538;
            public const int createMixFloatingActionButton = 2131493539;
            public const int createMixLabel = 2131493540;
            public const int create_a_mix_title = 2131493541;
            public const int customWebview = 2131493542;
            public const int debug_send_logs_button = 2131493543;
            public const int default_toolbar = 2131493544;
            public const int downloads_scroll_view_tabs = 2131493545;
            public const int expanded_menu_first = 2131493546;
            public const int expanded_menu_fourth = 2131493547;
            public const int expanded_menu_second = 2131493548;
            public const int expanded_menu_third = 2131493549;
            public const int featuredArtists = 2131493550;
            public const int fragAdLayout = 2131493551;
            public const int fragStaticAdImageView = 2131493552;
            public const int ftuViewPager = 2131493553;
            public const int genreList = 2131493554;
            public const int group_name = 2131493555;
            public const int ib_row_cancel = 2131493556;
            public const int ib_row_navigation = 2131493557;
            public const int ignore_song_button = 2131493558;
            public const int image_overlay = 2131493559;
            public const int indicator = 2131493560;
            public const int loadingTextStrip = 2131493561;
            public const int miniPlayerFooter = 2131493562;
            public const int miniPlayerProgress = 2131493563;
            public const int miniPlayerWave1 = 2131493564;
            public const int miniPlayerWave2 = 2131493565;
            public const int miniPlayerWave3 = 2131493566;
            public const int miniTrackInfo = 2131493567;
            public const int miniplayer = 2131493568;
            public const int miniplayer_advert_detail = 2131493569;
            public const int miniplayer_placeholder = 2131493570;
            public const int miniplayer_song_detail = 2131493571;
            public const int miniplayer_subarea = 2131493572;
            public const int mix_background_image_blurred = 2131493573;
            public const int mix_background_image_clear = 2131493574;
            public const int mix_description = 2131493575;
            public const int mix_name = 2131493576;
            public const int mixesItemButtonsLayout = 2131493577;
            public const int mixes_header = 2131493578;
            public const int mixes_page_indicator = 2131493579;
            public const int mixes_pager = 2131493580;
            public const int mixes_recycler_view = 2131493581;
            public const int mnu_search = 2131493582;
            public const int myMixesListView = 2131493583;
            public const int playMixButton = 2131493584;
            public const int playerMinimize = 2131493585;
            public const int playerPause = 2131493586;
            public const int playerPlay = 2131493587;
            public const int playerSkipback = 2131493588;
            public const int playerSkipforward = 2131493589;
            public const int player_skip_layout = 2131493590;
            public const int player_skips_left = 2131493591;
            public const int row_error_button = 2131493592;
            public const int rvDataList = 2131493593;
            public const int searchView = 2131493594;
            public const int search_browse_search_menu_item = 2131493595;
            public const int search_placeholder = 2131493596;
            public const int search_results = 2131493597;
            public const int search_tabs = 2131493598;
            public const int see_all = 2131493599;
            public const int signInButton = 2131493600;
            public const int signInTransitionLayout = 2131493601;
            public const int signInViewLayoutVideoWrapper = 2131493602;
            public const int signInViewSendLogsButton = 2131493603;
            public const int signInWrapperLayout = 2131493604;
            public const int signUpButton = 2131493605;
            public const int signUpContBtn = 2131493606;
            public const int signUpTermsTxt = 2131493607;
            public const int slideLayout = 2131493608;
            public const int song_image = 2131493609;
            public const int song_name = 2131493610;
            public const int startupPrivacyPolicyLink = 2131493611;
            public const int startupServiceTermsLink = 2131493612;
            public const int subscriptionOptions = 2131493613;
            public const int switchCellular = 2131493614;
            public const int switchEnhanceLogging = 2131493615;
            public const int switchWifi = 2131493616;
            public const int tab_image_view = 2131493617;
            public const int textShortcut = 2131493618;
            public const int textViewHolder = 2131493619;
            public const int themeList = 2131493620;
            public const int toolbar_title = 2131493621;
            public const int track_count_button = 2131493622;
            public const int track_saved_title = 2131493623;
            public const int tracks_list_search = 2131493624;
            public const int transparentLayout = 2131493625;
            public const int videoBackgroundVideoView = 2131493626;
            public const int viewpager = 2131493627;
            public const int webView = 2131493628;
        }

        public partial class Layout
        {
            public const int AboutView = 2130903246;
            public const int AdAudioCompanionFragmentLayout = 2130903247;
            public const int AdBannerFragmentLayout = 2130903248;
            public const int AdOverlayFragmentLayout = 2130903249;
            public const int AddTracksChoosePlaylistView = 2130903250;
            public const int AddTracksNewPlaylistView = 2130903251;
            public const int AlbumDetailsView = 2130903252;
            public const int AppStartup = 2130903253;
            public const int AudioQualityView = 2130903254;
            public const int BaseMenuFooter = 2130903255;
            public const int CreateContainerView = 2130903256;
            public const int DebugView = 2130903257;
            public const int Dialog = 2130903258;
            public const int DialogUpsell = 2130903259;
            public const int FTUFeaturedMixesView = 2130903260;
            public const int FooterOfflineRadio = 2130903261;
            public const int HomescreenView = 2130903262;
            public const int Item = 2130903263;
            public const int ItemMiniplayer = 2130903264;
            public const int ItemTracks = 2130903265;
            public const int LastMixInfo = 2130903266;
            public const int LibraryContainerView = 2130903267;
            public const int LibraryView = 2130903268;
            public const int ListFooterView = 2130903269;
            public const int ListItemOfflineMix = 2130903270;
            public const int ListItemOfflineMixWithAddSong = 2130903271;
            public const int ListViewPlayLibraryFooter = 2130903272;
            public const int LoadingFooterItem = 2130903273;
            public const int MainContainerView = 2130903274;
            public const int MandatoryUpgradeView_Content = 2130903275;
            public const int MessageBoxView = 2130903276;
            public const int MixInfoView = 2130903277;
            public const int MixesItemListView = 2130903278;
            public const int NavigationView = 2130903279;
            public const int NpsView_Content = 2130903280;
            public const int OfflineRadioHelpView_Content = 2130903281;
            public const int OpenSourceView = 2130903282;
            public const int OperatorBilling = 2130903283;
            public const int PaymentView = 2130903284;
            public const int PlayMeFragment = 2130903285;
            public const int PlayerMenu = 2130903286;
            public const int PlaylistDetailsView = 2130903287;
            public const int PlaylistsHomeView = 2130903288;
            public const int PurchaseCompletedView = 2130903289;
            public const int PurchaseFailedView = 2130903290;
            public const int RadioGroupDrilldownView = 2130903291;
            public const int SettingsLayout = 2130903292;
            public const int SettingsListItemLayout = 2130903293;
            public const int SignInRequiredView = 2130903294;
            public const int SplashScreenView = 2130903295;
            public const int SubscribeCompleted = 2130903296;
            public const int SubscriptionPackage = 2130903297;
            public const int TabOfflineRadio = 2130903298;
            public const int Themes_View = 2130903299;
            public const int TrackInfoLayout = 2130903300;
            public const int UnlimitedSubscriptionView = 2130903301;
            public const int UpsellingView = 2130903302;
            public const int VariousItems = 2130903303;
            public const int Voucher = 2130903304;
            public const int WeAreSorry = 2130903305;
            public const int accountPaymentFooter = 2130903306;
            public const int actionbutton_layout = 2130903307;
            public const int create_new_mix_fragment = 2130903308;
            public const int empty_footer = 2130903309;
            public const int ftu = 2130903310;
            public const int item_subscriptionoffer = 2130903311;
            public const int item_subscriptionoffer_currentsub = 2130903312;
            public const int item_subscriptionoffer_variant = 2130903313;
            public const int list_item_home = 2130903314;
            public const int list_item_home_missing_favourites = 2130903315;
            public const int list_item_home_placeholder = 2130903316;
            public const int list_item_home_some_favourites = 2130903317;
            public const int list_item_library_album = 2130903318;
            public const int list_item_library_artist = 2130903319;
            public const int list_item_library_song = 2130903320;
            public const int list_item_suggestion = 2130903321;
            public const int listitem_recentmix = 2130903322;
            public const int miniPlayer = 2130903323;
            public const int mixes_container_view = 2130903324;
            public const int mixes_group = 2130903325;
            public const int mixes_group_view = 2130903326;
            public const int mixes_included_title = 2130903327;
            public const int mixes_mix = 2130903328;
            public const int playme_view = 2130903329;
            public const int radioGenres = 2130903330;
            public const int radioMixFooter = 2130903331;
            public const int radioMixItems = 2130903332;
            public const int radioThemes = 2130903333;
            public const int search_browse_view = 2130903334;
            public const int search_list_view_item_album = 2130903335;
            public const int search_list_view_item_artist = 2130903336;
            public const int search_list_view_item_track = 2130903337;
            public const int see_more_footer = 2130903338;
            public const int subScriptionPageMain = 2130903339;
            public const int subscriptionPageHeader = 2130903340;
            public const int subscriptionPageHeaderWithActiveSub = 2130903341;
            public const int webview_activity = 2130903342;
        }

        public partial class Menu
        {
            public const int AddTracksNewPlaylist = 2131623945;
            public const int actionbar_menu = 2131623946;
            public const int add_to_collection_menu = 2131623947;
            public const int main_container = 2131623948;
            public const int mixes_menu = 2131623949;
            public const int search_browse_toolbar_menu = 2131623950;
        }

        public partial class Raw
        {
            public const int ftuVideo = 2131099650;
        }

        public partial class String
        {
            public const int CommonPlayMeFirstLogLine = 2131165958;
            public const int CommonPlayMeSecondLogLine = 2131165959;
            public const int CommonPlayMeThirdLogLine = 2131165960;
            public const int FtuChartsSubTitle = 2131165961;
            public const int FtuChartsTitle = 2131165962;
            public const int FtuFeaturingSubTitle = 2131165963;
            public const int FtuFeaturingTitle = 2131165964;
            public const int FtuJustForYouSubTitle = 2131165965;
            public const int FtuJustForYouTitle = 2131165966;
            public const int Generic_MyMix = 2131165967;
            public const int SmallPlayer_Minimize_Transition = 2131165968;
        }

        public partial class Style
        {
            public const int AniWindow = 2131362142;
            public const int Connect_Dialog = 2131362143;
            public const int DialogMenu = 2131362144;
            public const int DialogWindowAnimationMenu = 2131362145;
        }
    }
}
#pragma warning restore 1591
