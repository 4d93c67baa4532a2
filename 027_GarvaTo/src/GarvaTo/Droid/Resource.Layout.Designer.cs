#pragma warning disable 1591

namespace GarvaTo.Droid {
	public partial class Resource {
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_screen_content_include = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_simple = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple_overlay_action_mode = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_toolbar = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_search_dropdown_item_icons_2line = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_view = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_select_dialog_material = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int com_facebook_activity_layout = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int com_facebook_login_fragment = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int com_facebook_tooltip_bubble = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int Control_ActionButton = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int design_layout_snackbar = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int design_layout_snackbar_include = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int design_layout_tab_icon = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int design_layout_tab_text = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int design_menu_item_action_area = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int design_navigation_item = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int design_navigation_item_header = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int design_navigation_item_separator = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int design_navigation_item_subheader = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int design_navigation_menu = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int design_navigation_menu_item = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int dialog_achievements = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int dialog_boolfieldleft = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int dialog_boolfieldright = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int dialog_boolfieldsubleft = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int dialog_boolfieldsubright = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int dialog_button = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int dialog_datefield = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int dialog_fieldsetlabel = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int dialog_floatimage = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int dialog_html = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int dialog_labeldisclosure = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int dialog_labelfieldbelow = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int dialog_labelfieldright = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int dialog_multiline_labelfieldbelow = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int dialog_onofffieldright = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int dialog_panel = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int dialog_root = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int dialog_selectlist = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int dialog_selectlistfield = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int dialog_textarea = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int dialog_textfieldbelow = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int dialog_textfieldright = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int Fragment_AdAudioCompanion = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Fragment_AdBanner = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int Fragment_AdOverlay = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int Fragment_Dialog = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int Fragment_Dialog_Upsell = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int Fragment_Loading = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int Fragment_MiniPlayer = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int Fragment_PlayerMenu = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int Item_Albums_Track = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int Item_Artists_Album = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int Item_Artists_Track = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int Item_ArtistSelection = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int Item_ChoosePlaylist = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int Item_Footer = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int Item_GenresTheme = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int Item_Home_Loading = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int Item_Home_Mix = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int Item_Home_MyMixEmpty = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int Item_Home_MyMixWithArtists = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int Item_Language = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int Item_Library_Album = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int Item_Library_Artist = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int Item_Library_Song = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int Item_MixDrilldown = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int Item_NavigationList = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int Item_No_Subscription_Header = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int Item_Notification = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int Item_Notification_Compact = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int Item_Offering = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int Item_OfflineMyMix = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int Item_OfflineRadioStation = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int Item_OverriddenSubscription = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int Item_Playlist = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int Item_PlaylistDetailsSongItem = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int Item_PlayMeBackground = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int Item_RadioGenre = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int Item_RadioGenreList = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int Item_RadioStation = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int Item_RecentMix = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int Item_Search_Album = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int Item_Search_Artist = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int Item_Search_Loading = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int Item_Search_Song = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int Item_SettingsList = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int Item_Subscription = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int Item_Subscription_Footer = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int Item_Subscription_Header = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int Item_SubscriptionPackage = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int Item_Suggestion = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int messenger_button_send_blue_large = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int messenger_button_send_blue_round = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int messenger_button_send_blue_small = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int messenger_button_send_white_large = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int messenger_button_send_white_round = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int messenger_button_send_white_small = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int notification_media_action = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int notification_media_cancel_action = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int notification_template_big_media = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int notification_template_big_media_narrow = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int notification_template_lines = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int notification_template_media = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int notification_template_part_chronometer = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int notification_template_part_time = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int Player_Widget = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int PlayerHeader = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int select_dialog_item_material = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int select_dialog_multichoice_material = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int select_dialog_singlechoice_material = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int Snippet_Advert_Audio_Banner = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int Snippet_Advert_Audio_Companion = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int Snippet_Advert_Audio_Player_Controls = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int Snippet_Advert_Banner = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int Snippet_Advert_Overlay = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int Snippet_Artist_Seeds = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int Snippet_Genre_Footer = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int Snippet_Genre_Footer_FTU = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int Snippet_Kebab_Button = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int Snippet_Kebab_Progress = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int Snippet_Main_NavigationDrawer = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int Snippet_MixTile = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int snippet_overflow_with_playlist_extension = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int Snippet_Player_Background = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int Snippet_Player_Controls = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int Snippet_Player_FreeControls = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int Snippet_Player_Metadata = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int Snippet_PlayerMenu_AddToPlaylist = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int Snippet_PlayerMenu_ArtistInfo = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int Snippet_PlayerMenu_BuyTrack = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int Snippet_PlayerMenu_OfflineTrack = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int Snippet_PlayerMenu_ShareMix = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int Snippet_ToastMessage = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int Snippet_Track_List = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int support_simple_spinner_dropdown_item = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int Toolbar = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int Toolbar_MainContainerView = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int Toolbar_Search = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int Toolbar_Spinner = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int TourPlayMe = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int View_About = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int View_AddTracksChoosePlaylist = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int View_AddTracksNewPlaylist = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int View_AlbumDetails = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int View_AppStartup = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int View_ArtistDetails = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int View_ArtistItems = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int View_ArtistSelection = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int View_AudioQuality = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int View_Authentication = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int View_CreateAMix = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int View_CreateAMixHome = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int View_CreateContainer = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int View_Debug = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int View_FTUFeaturedMixes = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int View_FtuTour = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int View_Genres = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int View_GenreSelection = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int View_Homescreen = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int View_LanguageSelection = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int View_LastMixInfo = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int View_Library = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int View_LibraryContainer = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int View_MainContainer = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int View_MandatoryUpgrade = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int View_MixInfo = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int View_Nps = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int View_OfflineRadio = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int View_OfflineRadioHelp = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int View_OpenSource = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int View_OperatorBilling = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int View_Player = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int View_PlaylistDetails = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int View_PlaylistsHome = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int View_PurchaseCompleted = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int View_PurchaseFailed = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int View_RadioGroupDrilldown = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int View_SearchBrowse = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int View_Settings = 2130903238;
			
			// aapt resource value: 0x7f0300c7
			public const int View_SignInRequired = 2130903239;
			
			// aapt resource value: 0x7f0300c8
			public const int View_Splash = 2130903240;
			
			// aapt resource value: 0x7f0300c9
			public const int View_SubscriptionPackages = 2130903241;
			
			// aapt resource value: 0x7f0300ca
			public const int View_Subscriptions = 2130903242;
			
			// aapt resource value: 0x7f0300cb
			public const int View_Themes = 2130903243;
			
			// aapt resource value: 0x7f0300cc
			public const int View_Voucher = 2130903244;
			
			// aapt resource value: 0x7f0300cd
			public const int View_WeAreSorry = 2130903245;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int ArtistSeedItemContextMenu = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int BaseMenu = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int CreateHistoryItemContextMenu = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int Drawer = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int MainContainerMenu = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int NamePlaylistMenu = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public const int OnlinePlayerDownloadContextMenu = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public const int PlayMeArtistSelectionMenu = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public const int RadioItemContextMenu = 2131623944;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f060000
			public const int gtm_analytics = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int VideoFTU = 2131099649;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
	}
}
#pragma warning restore 1591
