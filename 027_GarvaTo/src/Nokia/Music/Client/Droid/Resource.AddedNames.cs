// Resource names the app's code, layouts and menus use that no Resource designer piece has, with ids after the
// highest id of each kind (generated from those uses; names keep their ids once given).
#pragma warning disable 1591
namespace Nokia.Music.Client.Droid
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int fade_in = 2130968580;
            public const int fade_out = 2130968576;
            public const int none = 2130968577;
            public const int slide_in_bottom = 2130968578;
            public const int slide_out_left = 2130968579;
        }

        public partial class Color
        {
            public const int action_bar_text_color = 2131296256;
            public const int timer_header_tap_color_from = 2131296257;
            public const int timer_header_tap_color_to = 2131296258;
        }

        public partial class Dimension
        {
            public const int auto_hide_sensistivity = 2131361792;
            public const int mixes_item_spacing = 2131361793;
            public const int mixes_top_padding = 2131361794;
        }

        public partial class Drawable
        {
            public const int bg_playme_friend = 2130837797;
            public const int bg_playme_home = 2130837798;
            public const int bg_playme_music = 2130837799;
            public const int ic_logo_nokia_music = 2130837800;
            public const int ic_tab_create = 2130837801;
            public const int ic_tab_create_sel = 2130837802;
            public const int ic_tab_downloaded_music = 2130837803;
            public const int ic_tab_downloaded_music_sel = 2130837804;
            public const int ic_tab_forYou = 2130837805;
            public const int ic_tab_forYou_sel = 2130837806;
            public const int ic_tab_playme = 2130837807;
            public const int ic_tab_playme_sel = 2130837808;
            public const int icon = 2130837809;
            public const int tutorial_favorite = 2130837810;
            public const int tutorial_home = 2130837811;
            public const int tutorial_play = 2130837812;
        }

        public partial class Id
        {
            public const int DialogBottomMessage = 2131493163;
            public const int DialogButton1 = 2131493164;
            public const int DialogButton2 = 2131493165;
            public const int DialogButtonHolder = 2131493166;
            public const int DialogContent = 2131493167;
            public const int DialogFooter = 2131493168;
            public const int DialogIcon = 2131493169;
            public const int DialogMessage = 2131493170;
            public const int DialogTitle = 2131493171;
            public const int FragmentMixesRecycler = 2131493172;
            public const int FtuTourIndicator = 2131493173;
            public const int FtuTourPager = 2131493174;
            public const int MixArtPlaceholder = 2131493175;
            public const int NextControlButton = 2131493176;
            public const int OfflineRadioListView = 2131493177;
            public const int ProgressBar = 2131493233;
            public const int SkipControlButton = 2131493178;
            public const int SnackbarContainerView = 2131493179;
            public const int TabContent = 2131493180;
            public const int Toolbar = 2131493181;
            public const int actionbar = 2131493234;
            public const int adAudioCompanion_textView_countdown = 2131493182;
            public const int addArtistButton = 2131493183;
            public const int artistImage1 = 2131493184;
            public const int artistImage2 = 2131493185;
            public const int artistImage3 = 2131493186;
            public const int artistSeedsGradientLayout = 2131493187;
            public const int autoCompleteTextView_SearchBox = 2131493188;
            public const int btnNext = 2131493189;
            public const int buttonsLayer = 2131493190;
            public const int completeMixName = 2131493191;
            public const int deleteArtistButton = 2131493192;
            public const int delete_permanently_recent_mix = 2131493193;
            public const int delete_recent_mix = 2131493194;
            public const int featuringArtists = 2131493195;
            public const int group_name = 2131493235;
            public const int hub_header = 2131493196;
            public const int hub_tab_page_indicator = 2131493197;
            public const int hub_view_pager = 2131493198;
            public const int ignore_song_button = 2131493236;
            public const int image_overlay = 2131493237;
            public const int imgPlayMeBg = 2131493199;
            public const int imgPlayMeIcon = 2131493200;
            public const int linearLayout_main = 2131493201;
            public const int mainContainer_header_menu_item = 2131493202;
            public const int mainContainer_header_text = 2131493203;
            public const int mainContainer_logging_active_icon = 2131493204;
            public const int mainContainer_settings_menu_item = 2131493205;
            public const int main_toolbar = 2131493206;
            public const int menu_rename_recent_mix = 2131493207;
            public const int mix_menu_delete = 2131493208;
            public const int mix_menu_load_onto_sd = 2131493209;
            public const int mix_menu_play = 2131493210;
            public const int mix_menu_refresh = 2131493211;
            public const int mix_name = 2131493238;
            public const int mnu_search = 2131493212;
            public const int newMixButton = 2131493213;
            public const int noMusicArrowImage = 2131493214;
            public const int noMusicHowToLabel = 2131493215;
            public const int noMusicIntroLabel = 2131493216;
            public const int noMusicLearnMore = 2131493217;
            public const int nps_score_low_high_labels = 2131493218;
            public const int nps_score_seek_bar = 2131493219;
            public const int nps_score_text = 2131493220;
            public const int nps_score_thumb = 2131493221;
            public const int nps_submit_button = 2131493222;
            public const int playMixButton = 2131493223;
            public const int playerMinimize = 2131493239;
            public const int playerPause = 2131493240;
            public const int playerPlay = 2131493241;
            public const int playerSkipback = 2131493242;
            public const int playerSkipforward = 2131493243;
            public const int player_artist_name = 2131493244;
            public const int player_artwork = 2131493245;
            public const int player_dislike = 2131493246;
            public const int player_like = 2131493247;
            public const int player_mix_name = 2131493248;
            public const int player_skips_left = 2131493249;
            public const int player_song_name = 2131493250;
            public const int relativeLayout_main = 2131493224;
            public const int see_all = 2131493251;
            public const int tab_image_view = 2131493225;
            public const int textViewMusicPolicy = 2131493226;
            public const int textViewPrivacyPolicy = 2131493227;
            public const int textViewTerms = 2131493228;
            public const int txtPlayMeControls = 2131493229;
            public const int txtPlayMeMessage = 2131493230;
            public const int txtPlayMeTitle = 2131493231;
            public const int txt_mixesCount = 2131493232;
            public const int webView = 2131493252;
        }

        public partial class Layout
        {
            public const int CreateAMixHomeView = 2130903158;
            public const int CreateAMixTemplateView = 2130903159;
            public const int CreateAMixView = 2130903160;
            public const int Dialog = 2130903161;
            public const int DialogUpsell = 2130903162;
            public const int FTUFeaturedMixes = 2130903163;
            public const int FtuTourView = 2130903164;
            public const int HubV8 = 2130903165;
            public const int MainContainer = 2130903166;
            public const int Mixes = 2130903167;
            public const int OfflineRadioHelp = 2130903168;
            public const int PlayerView = 2130903184;
            public const int Settings_NpsView = 2130903169;
            public const int TabIndicator = 2130903170;
            public const int V_UpgradeMandatory = 2130903171;
            public const int aboutview = 2130903172;
            public const int app_startup_view = 2130903173;
            public const int artist_search_view = 2130903174;
            public const int error_signed_out_view = 2130903175;
            public const int fragment_ad_audio_companion = 2130903176;
            public const int fragment_adbanner = 2130903177;
            public const int fragment_adoverlay = 2130903178;
            public const int fragment_offlineradio = 2130903179;
            public const int fragment_pivot_content = 2130903180;
            public const int mixes_group = 2130903185;
            public const int mixes_included_title = 2130903186;
            public const int mixes_mix = 2130903187;
            public const int playme_item = 2130903181;
            public const int playme_view = 2130903188;
            public const int row_playlistTracks = 2130903182;
            public const int sharepopup = 2130903183;
            public const int webview_activity = 2130903189;
        }

        public partial class Menu
        {
            public const int Action_close = 2131623948;
            public const int MainStub = 2131623949;
            public const int RecentMixViewContextMenu = 2131623950;
            public const int SearchMenu = 2131623951;
            public const int about_view = 2131623952;
            public const int cm_mix_downloaded = 2131623953;
            public const int cm_mix_general = 2131623954;
            public const int cm_mix_missing = 2131623955;
            public const int main = 2131623956;
            public const int mix_context_menu = 2131623957;
            public const int none = 2131623958;
        }

        public partial class String
        {
            public const int ftu_playme_header_1 = 2131165585;
            public const int ftu_playme_header_2 = 2131165586;
            public const int ftu_playme_header_3 = 2131165587;
            public const int ftu_playme_header_msg_1 = 2131165588;
            public const int ftu_playme_header_msg_2 = 2131165589;
            public const int ftu_playme_header_msg_3 = 2131165590;
        }

        public partial class Style
        {
            public const int DialogMenu = 2131230720;
            public const int DialogWindowAnimationMenu = 2131230721;
        }
    }
}
#pragma warning restore 1591
