#pragma warning disable 1591

namespace Nokia.Music.Client.Droid
{
	public partial class Resource
	{
		
		public partial class Layout
		{
			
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
			public const int abc_activity_chooser_view_include = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_activity_chooser_view_list_item = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_expanded_menu_layout = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_list_menu_item_checkbox = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_list_menu_item_icon = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_radio = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_popup_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_screen_content_include = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_screen_simple = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_screen_simple_overlay_action_mode = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_toolbar = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_search_dropdown_item_icons_2line = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_search_view = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_simple_dropdown_hint = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int dialog_achievements = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int dialog_boolfieldleft = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int dialog_boolfieldright = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int dialog_boolfieldsubleft = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int dialog_boolfieldsubright = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int dialog_button = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int dialog_datefield = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int dialog_fieldsetlabel = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int dialog_floatimage = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int dialog_html = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int dialog_labeldisclosure = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int dialog_labelfieldbelow = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int dialog_labelfieldright = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int Dialog_MessageBox = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int dialog_multiline_labelfieldbelow = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int dialog_onofffieldright = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int dialog_panel = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int dialog_root = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int dialog_selectlist = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int dialog_selectlistfield = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int dialog_textarea = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int dialog_textfieldbelow = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int dialog_textfieldright = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int Fragment_AdAudioCompanion = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int Fragment_AdBanner = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Fragment_AdOverlay = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int Fragment_PlayerMenu = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Item_ArtistSearch = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int Item_ArtistSeed = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int Item_ArtistSelection = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Item_ArtistSuggestion = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int Item_Language = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int Item_Mix = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int Item_MixesLabel = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int Item_MixHeader = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int Item_Notification = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int Item_Notification_Compact = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int Item_OfflineRadioStation = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int Item_PlayMeBackground = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int Item_RadioGenre = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Item_RadioGenreList = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int Item_RadioStation = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int Item_RadioStationDrillDown = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int Item_RecentMix = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int Item_TabView = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int LanguageSelectionHeader = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int mr_media_route_chooser_dialog = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int mr_media_route_controller_dialog = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int mr_media_route_list_item = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int PlayerHeader = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int slidingmenumain = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int Snippet_Advert_Audio_Banner = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int Snippet_Advert_Audio_Companion = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int Snippet_Advert_Audio_Player_Controls = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int Snippet_Advert_Banner = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int Snippet_Advert_Overlay = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int Snippet_Artist_Seeds = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int Snippet_Global_NowPlaying = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int Snippet_Home_ErrorStates = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int Snippet_MixesList = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int Snippet_Player_Artist = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int Snippet_Player_Background = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int Snippet_Player_Controls = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int Snippet_Player_Menu = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int Snippet_Player_Metadata = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int Snippet_Player_Progress = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int Snippet_PlayMe_ArtistWall = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int support_simple_spinner_dropdown_item = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int Toolbar = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int TourPlayMe = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int View_About = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int View_AppStartup = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int View_ArtistDetails = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int View_ArtistSearch = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int View_ArtistSelection = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int View_Authentication = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int View_CreateAMix = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int View_CreateAMixHome = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int View_FTUFeaturedMixes = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int View_FtuTour = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int View_GenreSelection = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int View_LanguageSelection = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int View_MainContainer = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int View_MandatoryUpgrade = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int View_MixesContainer = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int View_MixesGroup = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int View_MixInfo = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int View_Nps = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int View_OfflineRadio = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int View_OfflineRadioHelp = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int View_Player = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int View_PlayMe = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int View_RadioGroupDrilldown = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int View_Settings = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int View_SignInRequired = 2130903157;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f070000
			public const int ArtistSeedItemContextMenu = 2131623936;
			
			// aapt resource value: 0x7f070001
			public const int BaseMenu = 2131623937;
			
			// aapt resource value: 0x7f070002
			public const int BaseMenuNoPlayerProgress = 2131623938;
			
			// aapt resource value: 0x7f070003
			public const int CreateHistoryItemContextMenu = 2131623939;
			
			// aapt resource value: 0x7f070004
			public const int MainContainerMenu = 2131623940;
			
			// aapt resource value: 0x7f070005
			public const int OfflineRadioItemContextMenu = 2131623941;
			
			// aapt resource value: 0x7f070006
			public const int OfflineRadioItemDownloadingContextMenu = 2131623942;
			
			// aapt resource value: 0x7f070007
			public const int OfflineRadioItemErrorContextMenu = 2131623943;
			
			// aapt resource value: 0x7f070008
			public const int OnlinePlayerDownloadContextMenu = 2131623944;
			
			// aapt resource value: 0x7f070009
			public const int PlayerMenu = 2131623945;
			
			// aapt resource value: 0x7f07000a
			public const int PlayMeArtistSelectionMenu = 2131623946;
			
			// aapt resource value: 0x7f07000b
			public const int RadioItemContextMenu = 2131623947;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7f050000
			public const int gtm_analytics = 2131099648;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
