#pragma warning disable 1591

namespace Nokia.Music.Droid.Backgroundaudio {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public class Animation {
			// aapt resource value: 0x7f040000
			public static int abc_fade_in = 2130968576;
			// aapt resource value: 0x7f040001
			public static int abc_fade_out = 2130968577;
			// aapt resource value: 0x7f040002
			public static int abc_slide_in_bottom = 2130968578;
			// aapt resource value: 0x7f040003
			public static int abc_slide_in_top = 2130968579;
			// aapt resource value: 0x7f040004
			public static int abc_slide_out_bottom = 2130968580;
			// aapt resource value: 0x7f040005
			public static int abc_slide_out_top = 2130968581;
			
			static Animation() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Animation() {}
		}
		public class Attribute {
			// aapt resource value: 0x7f01005f
			public static int actionBarDivider = 2130772063;
			// aapt resource value: 0x7f010060
			public static int actionBarItemBackground = 2130772064;
			// aapt resource value: 0x7f010059
			public static int actionBarPopupTheme = 2130772057;
			// aapt resource value: 0x7f01005e
			public static int actionBarSize = 2130772062;
			// aapt resource value: 0x7f01005b
			public static int actionBarSplitStyle = 2130772059;
			// aapt resource value: 0x7f01005a
			public static int actionBarStyle = 2130772058;
			// aapt resource value: 0x7f010055
			public static int actionBarTabBarStyle = 2130772053;
			// aapt resource value: 0x7f010054
			public static int actionBarTabStyle = 2130772052;
			// aapt resource value: 0x7f010056
			public static int actionBarTabTextStyle = 2130772054;
			// aapt resource value: 0x7f01005c
			public static int actionBarTheme = 2130772060;
			// aapt resource value: 0x7f01005d
			public static int actionBarWidgetTheme = 2130772061;
			// aapt resource value: 0x7f010077
			public static int actionButtonStyle = 2130772087;
			// aapt resource value: 0x7f010072
			public static int actionDropDownStyle = 2130772082;
			// aapt resource value: 0x7f010031
			public static int actionLayout = 2130772017;
			// aapt resource value: 0x7f010061
			public static int actionMenuTextAppearance = 2130772065;
			// aapt resource value: 0x7f010062
			public static int actionMenuTextColor = 2130772066;
			// aapt resource value: 0x7f010065
			public static int actionModeBackground = 2130772069;
			// aapt resource value: 0x7f010064
			public static int actionModeCloseButtonStyle = 2130772068;
			// aapt resource value: 0x7f010067
			public static int actionModeCloseDrawable = 2130772071;
			// aapt resource value: 0x7f010069
			public static int actionModeCopyDrawable = 2130772073;
			// aapt resource value: 0x7f010068
			public static int actionModeCutDrawable = 2130772072;
			// aapt resource value: 0x7f01006d
			public static int actionModeFindDrawable = 2130772077;
			// aapt resource value: 0x7f01006a
			public static int actionModePasteDrawable = 2130772074;
			// aapt resource value: 0x7f01006f
			public static int actionModePopupWindowStyle = 2130772079;
			// aapt resource value: 0x7f01006b
			public static int actionModeSelectAllDrawable = 2130772075;
			// aapt resource value: 0x7f01006c
			public static int actionModeShareDrawable = 2130772076;
			// aapt resource value: 0x7f010066
			public static int actionModeSplitBackground = 2130772070;
			// aapt resource value: 0x7f010063
			public static int actionModeStyle = 2130772067;
			// aapt resource value: 0x7f01006e
			public static int actionModeWebSearchDrawable = 2130772078;
			// aapt resource value: 0x7f010057
			public static int actionOverflowButtonStyle = 2130772055;
			// aapt resource value: 0x7f010058
			public static int actionOverflowMenuStyle = 2130772056;
			// aapt resource value: 0x7f010033
			public static int actionProviderClass = 2130772019;
			// aapt resource value: 0x7f010032
			public static int actionViewClass = 2130772018;
			// aapt resource value: 0x7f01007e
			public static int activityChooserViewStyle = 2130772094;
			// aapt resource value: 0x7f0100ae
			public static int adSize = 2130772142;
			// aapt resource value: 0x7f0100af
			public static int adSizes = 2130772143;
			// aapt resource value: 0x7f0100b0
			public static int adUnitId = 2130772144;
			// aapt resource value: 0x7f0100c4
			public static int appTheme = 2130772164;
			// aapt resource value: 0x7f010011
			public static int background = 2130771985;
			// aapt resource value: 0x7f010013
			public static int backgroundSplit = 2130771987;
			// aapt resource value: 0x7f010012
			public static int backgroundStacked = 2130771986;
			// aapt resource value: 0x7f01002b
			public static int barSize = 2130772011;
			// aapt resource value: 0x7f010079
			public static int buttonBarButtonStyle = 2130772089;
			// aapt resource value: 0x7f010078
			public static int buttonBarStyle = 2130772088;
			// aapt resource value: 0x7f0100cb
			public static int buyButtonAppearance = 2130772171;
			// aapt resource value: 0x7f0100c8
			public static int buyButtonHeight = 2130772168;
			// aapt resource value: 0x7f0100ca
			public static int buyButtonText = 2130772170;
			// aapt resource value: 0x7f0100c9
			public static int buyButtonWidth = 2130772169;
			// aapt resource value: 0x7f0100b5
			public static int cameraBearing = 2130772149;
			// aapt resource value: 0x7f0100b6
			public static int cameraTargetLat = 2130772150;
			// aapt resource value: 0x7f0100b7
			public static int cameraTargetLng = 2130772151;
			// aapt resource value: 0x7f0100b8
			public static int cameraTilt = 2130772152;
			// aapt resource value: 0x7f0100b9
			public static int cameraZoom = 2130772153;
			// aapt resource value: 0x7f0100b3
			public static int circleCrop = 2130772147;
			// aapt resource value: 0x7f01003a
			public static int closeIcon = 2130772026;
			// aapt resource value: 0x7f010021
			public static int closeItemLayout = 2130772001;
			// aapt resource value: 0x7f0100a9
			public static int collapseContentDescription = 2130772137;
			// aapt resource value: 0x7f0100a8
			public static int collapseIcon = 2130772136;
			// aapt resource value: 0x7f010025
			public static int color = 2130772005;
			// aapt resource value: 0x7f010099
			public static int colorAccent = 2130772121;
			// aapt resource value: 0x7f01009d
			public static int colorButtonNormal = 2130772125;
			// aapt resource value: 0x7f01009b
			public static int colorControlActivated = 2130772123;
			// aapt resource value: 0x7f01009c
			public static int colorControlHighlight = 2130772124;
			// aapt resource value: 0x7f01009a
			public static int colorControlNormal = 2130772122;
			// aapt resource value: 0x7f010097
			public static int colorPrimary = 2130772119;
			// aapt resource value: 0x7f010098
			public static int colorPrimaryDark = 2130772120;
			// aapt resource value: 0x7f01009e
			public static int colorSwitchThumbNormal = 2130772126;
			// aapt resource value: 0x7f01003e
			public static int commitIcon = 2130772030;
			// aapt resource value: 0x7f01001c
			public static int contentInsetEnd = 2130771996;
			// aapt resource value: 0x7f01001d
			public static int contentInsetLeft = 2130771997;
			// aapt resource value: 0x7f01001e
			public static int contentInsetRight = 2130771998;
			// aapt resource value: 0x7f01001b
			public static int contentInsetStart = 2130771995;
			// aapt resource value: 0x7f010014
			public static int customNavigationLayout = 2130771988;
			// aapt resource value: 0x7f010045
			public static int disableChildrenWhenDisabled = 2130772037;
			// aapt resource value: 0x7f01000a
			public static int displayOptions = 2130771978;
			// aapt resource value: 0x7f010010
			public static int divider = 2130771984;
			// aapt resource value: 0x7f01007d
			public static int dividerHorizontal = 2130772093;
			// aapt resource value: 0x7f01002f
			public static int dividerPadding = 2130772015;
			// aapt resource value: 0x7f01007c
			public static int dividerVertical = 2130772092;
			// aapt resource value: 0x7f010027
			public static int drawableSize = 2130772007;
			// aapt resource value: 0x7f010005
			public static int drawerArrowStyle = 2130771973;
			// aapt resource value: 0x7f01008f
			public static int dropDownListViewStyle = 2130772111;
			// aapt resource value: 0x7f010073
			public static int dropdownListPreferredItemHeight = 2130772083;
			// aapt resource value: 0x7f010084
			public static int editTextBackground = 2130772100;
			// aapt resource value: 0x7f010083
			public static int editTextColor = 2130772099;
			// aapt resource value: 0x7f01001f
			public static int elevation = 2130771999;
			// aapt resource value: 0x7f0100c5
			public static int environment = 2130772165;
			// aapt resource value: 0x7f010023
			public static int expandActivityOverflowButtonDrawable = 2130772003;
			// aapt resource value: 0x7f010004
			public static int externalRouteEnabledDrawable = 2130771972;
			// aapt resource value: 0x7f0100c7
			public static int fragmentMode = 2130772167;
			// aapt resource value: 0x7f0100c6
			public static int fragmentStyle = 2130772166;
			// aapt resource value: 0x7f010028
			public static int gapBetweenBars = 2130772008;
			// aapt resource value: 0x7f01003b
			public static int goIcon = 2130772027;
			// aapt resource value: 0x7f010006
			public static int height = 2130771974;
			// aapt resource value: 0x7f01001a
			public static int hideOnContentScroll = 2130771994;
			// aapt resource value: 0x7f010076
			public static int homeAsUpIndicator = 2130772086;
			// aapt resource value: 0x7f010015
			public static int homeLayout = 2130771989;
			// aapt resource value: 0x7f01000e
			public static int icon = 2130771982;
			// aapt resource value: 0x7f010038
			public static int iconifiedByDefault = 2130772024;
			// aapt resource value: 0x7f0100b2
			public static int imageAspectRatio = 2130772146;
			// aapt resource value: 0x7f0100b1
			public static int imageAspectRatioAdjust = 2130772145;
			// aapt resource value: 0x7f010017
			public static int indeterminateProgressStyle = 2130771991;
			// aapt resource value: 0x7f010022
			public static int initialActivityCount = 2130772002;
			// aapt resource value: 0x7f010007
			public static int isLightTheme = 2130771975;
			// aapt resource value: 0x7f010019
			public static int itemPadding = 2130771993;
			// aapt resource value: 0x7f010037
			public static int layout = 2130772023;
			// aapt resource value: 0x7f010096
			public static int listChoiceBackgroundIndicator = 2130772118;
			// aapt resource value: 0x7f010090
			public static int listPopupWindowStyle = 2130772112;
			// aapt resource value: 0x7f01008a
			public static int listPreferredItemHeight = 2130772106;
			// aapt resource value: 0x7f01008c
			public static int listPreferredItemHeightLarge = 2130772108;
			// aapt resource value: 0x7f01008b
			public static int listPreferredItemHeightSmall = 2130772107;
			// aapt resource value: 0x7f01008d
			public static int listPreferredItemPaddingLeft = 2130772109;
			// aapt resource value: 0x7f01008e
			public static int listPreferredItemPaddingRight = 2130772110;
			// aapt resource value: 0x7f0100ba
			public static int liteMode = 2130772154;
			// aapt resource value: 0x7f01000f
			public static int logo = 2130771983;
			// aapt resource value: 0x7f0100b4
			public static int mapType = 2130772148;
			// aapt resource value: 0x7f0100ce
			public static int maskedWalletDetailsBackground = 2130772174;
			// aapt resource value: 0x7f0100d0
			public static int maskedWalletDetailsButtonBackground = 2130772176;
			// aapt resource value: 0x7f0100cf
			public static int maskedWalletDetailsButtonTextAppearance = 2130772175;
			// aapt resource value: 0x7f0100cd
			public static int maskedWalletDetailsHeaderTextAppearance = 2130772173;
			// aapt resource value: 0x7f0100d2
			public static int maskedWalletDetailsLogoImageType = 2130772178;
			// aapt resource value: 0x7f0100d1
			public static int maskedWalletDetailsLogoTextColor = 2130772177;
			// aapt resource value: 0x7f0100cc
			public static int maskedWalletDetailsTextAppearance = 2130772172;
			// aapt resource value: 0x7f0100a6
			public static int maxButtonHeight = 2130772134;
			// aapt resource value: 0x7f01002d
			public static int measureWithLargestChild = 2130772013;
			// aapt resource value: 0x7f010000
			public static int mediaRouteButtonStyle = 2130771968;
			// aapt resource value: 0x7f010001
			public static int mediaRouteConnectingDrawable = 2130771969;
			// aapt resource value: 0x7f010002
			public static int mediaRouteOffDrawable = 2130771970;
			// aapt resource value: 0x7f010003
			public static int mediaRouteOnDrawable = 2130771971;
			// aapt resource value: 0x7f01002a
			public static int middleBarArrowSize = 2130772010;
			// aapt resource value: 0x7f0100ab
			public static int navigationContentDescription = 2130772139;
			// aapt resource value: 0x7f0100aa
			public static int navigationIcon = 2130772138;
			// aapt resource value: 0x7f010009
			public static int navigationMode = 2130771977;
			// aapt resource value: 0x7f010035
			public static int overlapAnchor = 2130772021;
			// aapt resource value: 0x7f0100ad
			public static int paddingEnd = 2130772141;
			// aapt resource value: 0x7f0100ac
			public static int paddingStart = 2130772140;
			// aapt resource value: 0x7f010093
			public static int panelBackground = 2130772115;
			// aapt resource value: 0x7f010095
			public static int panelMenuListTheme = 2130772117;
			// aapt resource value: 0x7f010094
			public static int panelMenuListWidth = 2130772116;
			// aapt resource value: 0x7f010081
			public static int popupMenuStyle = 2130772097;
			// aapt resource value: 0x7f010044
			public static int popupPromptView = 2130772036;
			// aapt resource value: 0x7f010020
			public static int popupTheme = 2130772000;
			// aapt resource value: 0x7f010082
			public static int popupWindowStyle = 2130772098;
			// aapt resource value: 0x7f010034
			public static int preserveIconSpacing = 2130772020;
			// aapt resource value: 0x7f010018
			public static int progressBarPadding = 2130771992;
			// aapt resource value: 0x7f010016
			public static int progressBarStyle = 2130771990;
			// aapt resource value: 0x7f010042
			public static int prompt = 2130772034;
			// aapt resource value: 0x7f010040
			public static int queryBackground = 2130772032;
			// aapt resource value: 0x7f010039
			public static int queryHint = 2130772025;
			// aapt resource value: 0x7f01003c
			public static int searchIcon = 2130772028;
			// aapt resource value: 0x7f010089
			public static int searchViewStyle = 2130772105;
			// aapt resource value: 0x7f01007a
			public static int selectableItemBackground = 2130772090;
			// aapt resource value: 0x7f01007b
			public static int selectableItemBackgroundBorderless = 2130772091;
			// aapt resource value: 0x7f010030
			public static int showAsAction = 2130772016;
			// aapt resource value: 0x7f01002e
			public static int showDividers = 2130772014;
			// aapt resource value: 0x7f01004c
			public static int showText = 2130772044;
			// aapt resource value: 0x7f010026
			public static int spinBars = 2130772006;
			// aapt resource value: 0x7f010075
			public static int spinnerDropDownItemStyle = 2130772085;
			// aapt resource value: 0x7f010043
			public static int spinnerMode = 2130772035;
			// aapt resource value: 0x7f010074
			public static int spinnerStyle = 2130772084;
			// aapt resource value: 0x7f01004b
			public static int splitTrack = 2130772043;
			// aapt resource value: 0x7f010036
			public static int state_above_anchor = 2130772022;
			// aapt resource value: 0x7f010041
			public static int submitBackground = 2130772033;
			// aapt resource value: 0x7f01000b
			public static int subtitle = 2130771979;
			// aapt resource value: 0x7f0100a0
			public static int subtitleTextAppearance = 2130772128;
			// aapt resource value: 0x7f01000d
			public static int subtitleTextStyle = 2130771981;
			// aapt resource value: 0x7f01003f
			public static int suggestionRowLayout = 2130772031;
			// aapt resource value: 0x7f010049
			public static int switchMinWidth = 2130772041;
			// aapt resource value: 0x7f01004a
			public static int switchPadding = 2130772042;
			// aapt resource value: 0x7f010085
			public static int switchStyle = 2130772101;
			// aapt resource value: 0x7f010048
			public static int switchTextAppearance = 2130772040;
			// aapt resource value: 0x7f010024
			public static int textAllCaps = 2130772004;
			// aapt resource value: 0x7f010070
			public static int textAppearanceLargePopupMenu = 2130772080;
			// aapt resource value: 0x7f010091
			public static int textAppearanceListItem = 2130772113;
			// aapt resource value: 0x7f010092
			public static int textAppearanceListItemSmall = 2130772114;
			// aapt resource value: 0x7f010087
			public static int textAppearanceSearchResultSubtitle = 2130772103;
			// aapt resource value: 0x7f010086
			public static int textAppearanceSearchResultTitle = 2130772102;
			// aapt resource value: 0x7f010071
			public static int textAppearanceSmallPopupMenu = 2130772081;
			// aapt resource value: 0x7f010088
			public static int textColorSearchUrl = 2130772104;
			// aapt resource value: 0x7f0100a7
			public static int theme = 2130772135;
			// aapt resource value: 0x7f01002c
			public static int thickness = 2130772012;
			// aapt resource value: 0x7f010047
			public static int thumbTextPadding = 2130772039;
			// aapt resource value: 0x7f010008
			public static int title = 2130771976;
			// aapt resource value: 0x7f0100a5
			public static int titleMarginBottom = 2130772133;
			// aapt resource value: 0x7f0100a3
			public static int titleMarginEnd = 2130772131;
			// aapt resource value: 0x7f0100a2
			public static int titleMarginStart = 2130772130;
			// aapt resource value: 0x7f0100a4
			public static int titleMarginTop = 2130772132;
			// aapt resource value: 0x7f0100a1
			public static int titleMargins = 2130772129;
			// aapt resource value: 0x7f01009f
			public static int titleTextAppearance = 2130772127;
			// aapt resource value: 0x7f01000c
			public static int titleTextStyle = 2130771980;
			// aapt resource value: 0x7f010080
			public static int toolbarNavigationButtonStyle = 2130772096;
			// aapt resource value: 0x7f01007f
			public static int toolbarStyle = 2130772095;
			// aapt resource value: 0x7f010029
			public static int topBottomBarArrowSize = 2130772009;
			// aapt resource value: 0x7f010046
			public static int track = 2130772038;
			// aapt resource value: 0x7f0100bb
			public static int uiCompass = 2130772155;
			// aapt resource value: 0x7f0100c3
			public static int uiMapToolbar = 2130772163;
			// aapt resource value: 0x7f0100bc
			public static int uiRotateGestures = 2130772156;
			// aapt resource value: 0x7f0100bd
			public static int uiScrollGestures = 2130772157;
			// aapt resource value: 0x7f0100be
			public static int uiTiltGestures = 2130772158;
			// aapt resource value: 0x7f0100bf
			public static int uiZoomControls = 2130772159;
			// aapt resource value: 0x7f0100c0
			public static int uiZoomGestures = 2130772160;
			// aapt resource value: 0x7f0100c1
			public static int useViewLifecycle = 2130772161;
			// aapt resource value: 0x7f01003d
			public static int voiceIcon = 2130772029;
			// aapt resource value: 0x7f01004d
			public static int windowActionBar = 2130772045;
			// aapt resource value: 0x7f01004e
			public static int windowActionBarOverlay = 2130772046;
			// aapt resource value: 0x7f01004f
			public static int windowActionModeOverlay = 2130772047;
			// aapt resource value: 0x7f010053
			public static int windowFixedHeightMajor = 2130772051;
			// aapt resource value: 0x7f010051
			public static int windowFixedHeightMinor = 2130772049;
			// aapt resource value: 0x7f010050
			public static int windowFixedWidthMajor = 2130772048;
			// aapt resource value: 0x7f010052
			public static int windowFixedWidthMinor = 2130772050;
			// aapt resource value: 0x7f0100c2
			public static int zOrderOnTop = 2130772162;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute() {}
		}
		public class Boolean {
			
			// aapt resource value: 0x7f080000
			public static int abc_action_bar_embed_tabs = 2131230720;
			
			// aapt resource value: 0x7f080001
			public static int abc_action_bar_embed_tabs_pre_jb = 2131230721;
			
			// aapt resource value: 0x7f080002
			public static int abc_action_bar_expanded_action_views_exclusive = 2131230722;
			
			// aapt resource value: 0x7f080003
			public static int abc_config_actionMenuItemAllCaps = 2131230723;
			
			// aapt resource value: 0x7f080004
			public static int abc_config_allowActionMenuItemTextWithIcon = 2131230724;
			
			// aapt resource value: 0x7f080005
			public static int abc_config_showMenuShortcutsWhenKeyboardPresent = 2131230725;
			
			static Boolean() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Boolean() {}
		}
		public class Color {
			// aapt resource value: 0x7f09004b
			public static int abc_background_cache_hint_selector_material_dark = 2131296331;
			// aapt resource value: 0x7f09004c
			public static int abc_background_cache_hint_selector_material_light = 2131296332;
			// aapt resource value: 0x7f090000
			public static int abc_input_method_navigation_guard = 2131296256;
			// aapt resource value: 0x7f09004d
			public static int abc_primary_text_disable_only_material_dark = 2131296333;
			// aapt resource value: 0x7f09004e
			public static int abc_primary_text_disable_only_material_light = 2131296334;
			// aapt resource value: 0x7f09004f
			public static int abc_primary_text_material_dark = 2131296335;
			// aapt resource value: 0x7f090050
			public static int abc_primary_text_material_light = 2131296336;
			// aapt resource value: 0x7f090051
			public static int abc_search_url_text = 2131296337;
			// aapt resource value: 0x7f090001
			public static int abc_search_url_text_normal = 2131296257;
			// aapt resource value: 0x7f090002
			public static int abc_search_url_text_pressed = 2131296258;
			// aapt resource value: 0x7f090003
			public static int abc_search_url_text_selected = 2131296259;
			// aapt resource value: 0x7f090052
			public static int abc_secondary_text_material_dark = 2131296338;
			// aapt resource value: 0x7f090053
			public static int abc_secondary_text_material_light = 2131296339;
			// aapt resource value: 0x7f090004
			public static int accent_material_dark = 2131296260;
			// aapt resource value: 0x7f090005
			public static int accent_material_light = 2131296261;
			// aapt resource value: 0x7f090006
			public static int background_floating_material_dark = 2131296262;
			// aapt resource value: 0x7f090007
			public static int background_floating_material_light = 2131296263;
			// aapt resource value: 0x7f090008
			public static int background_material_dark = 2131296264;
			// aapt resource value: 0x7f090009
			public static int background_material_light = 2131296265;
			// aapt resource value: 0x7f09000a
			public static int bright_foreground_disabled_material_dark = 2131296266;
			// aapt resource value: 0x7f09000b
			public static int bright_foreground_disabled_material_light = 2131296267;
			// aapt resource value: 0x7f09000c
			public static int bright_foreground_inverse_material_dark = 2131296268;
			// aapt resource value: 0x7f09000d
			public static int bright_foreground_inverse_material_light = 2131296269;
			// aapt resource value: 0x7f09000e
			public static int bright_foreground_material_dark = 2131296270;
			// aapt resource value: 0x7f09000f
			public static int bright_foreground_material_light = 2131296271;
			// aapt resource value: 0x7f090010
			public static int button_material_dark = 2131296272;
			// aapt resource value: 0x7f090011
			public static int button_material_light = 2131296273;
			// aapt resource value: 0x7f09003a
			public static int common_action_bar_splitter = 2131296314;
			// aapt resource value: 0x7f090031
			public static int common_signin_btn_dark_text_default = 2131296305;
			// aapt resource value: 0x7f090033
			public static int common_signin_btn_dark_text_disabled = 2131296307;
			// aapt resource value: 0x7f090034
			public static int common_signin_btn_dark_text_focused = 2131296308;
			// aapt resource value: 0x7f090032
			public static int common_signin_btn_dark_text_pressed = 2131296306;
			// aapt resource value: 0x7f090039
			public static int common_signin_btn_default_background = 2131296313;
			// aapt resource value: 0x7f090035
			public static int common_signin_btn_light_text_default = 2131296309;
			// aapt resource value: 0x7f090037
			public static int common_signin_btn_light_text_disabled = 2131296311;
			// aapt resource value: 0x7f090038
			public static int common_signin_btn_light_text_focused = 2131296312;
			// aapt resource value: 0x7f090036
			public static int common_signin_btn_light_text_pressed = 2131296310;
			// aapt resource value: 0x7f090054
			public static int common_signin_btn_text_dark = 2131296340;
			// aapt resource value: 0x7f090055
			public static int common_signin_btn_text_light = 2131296341;
			// aapt resource value: 0x7f090012
			public static int dim_foreground_disabled_material_dark = 2131296274;
			// aapt resource value: 0x7f090013
			public static int dim_foreground_disabled_material_light = 2131296275;
			// aapt resource value: 0x7f090014
			public static int dim_foreground_material_dark = 2131296276;
			// aapt resource value: 0x7f090015
			public static int dim_foreground_material_light = 2131296277;
			// aapt resource value: 0x7f090016
			public static int highlighted_text_material_dark = 2131296278;
			// aapt resource value: 0x7f090017
			public static int highlighted_text_material_light = 2131296279;
			// aapt resource value: 0x7f090018
			public static int hint_foreground_material_dark = 2131296280;
			// aapt resource value: 0x7f090019
			public static int hint_foreground_material_light = 2131296281;
			// aapt resource value: 0x7f09001a
			public static int link_text_material_dark = 2131296282;
			// aapt resource value: 0x7f09001b
			public static int link_text_material_light = 2131296283;
			// aapt resource value: 0x7f09001c
			public static int material_blue_grey_800 = 2131296284;
			// aapt resource value: 0x7f09001d
			public static int material_blue_grey_900 = 2131296285;
			// aapt resource value: 0x7f09001e
			public static int material_blue_grey_950 = 2131296286;
			// aapt resource value: 0x7f09001f
			public static int material_deep_teal_200 = 2131296287;
			// aapt resource value: 0x7f090020
			public static int material_deep_teal_500 = 2131296288;
			// aapt resource value: 0x7f09004a
			public static int notification_background = 2131296330;
			// aapt resource value: 0x7f090048
			public static int pink_accent = 2131296328;
			// aapt resource value: 0x7f090021
			public static int primary_dark_material_dark = 2131296289;
			// aapt resource value: 0x7f090022
			public static int primary_dark_material_light = 2131296290;
			// aapt resource value: 0x7f090023
			public static int primary_material_dark = 2131296291;
			// aapt resource value: 0x7f090024
			public static int primary_material_light = 2131296292;
			// aapt resource value: 0x7f090025
			public static int primary_text_default_material_dark = 2131296293;
			// aapt resource value: 0x7f090026
			public static int primary_text_default_material_light = 2131296294;
			// aapt resource value: 0x7f090027
			public static int primary_text_disabled_material_dark = 2131296295;
			// aapt resource value: 0x7f090028
			public static int primary_text_disabled_material_light = 2131296296;
			// aapt resource value: 0x7f090029
			public static int ripple_material_dark = 2131296297;
			// aapt resource value: 0x7f09002a
			public static int ripple_material_light = 2131296298;
			// aapt resource value: 0x7f09002b
			public static int secondary_text_default_material_dark = 2131296299;
			// aapt resource value: 0x7f09002c
			public static int secondary_text_default_material_light = 2131296300;
			// aapt resource value: 0x7f09002d
			public static int secondary_text_disabled_material_dark = 2131296301;
			// aapt resource value: 0x7f09002e
			public static int secondary_text_disabled_material_light = 2131296302;
			// aapt resource value: 0x7f09002f
			public static int switch_thumb_normal_material_dark = 2131296303;
			// aapt resource value: 0x7f090030
			public static int switch_thumb_normal_material_light = 2131296304;
			// aapt resource value: 0x7f090049
			public static int transparent = 2131296329;
			// aapt resource value: 0x7f090040
			public static int wallet_bright_foreground_disabled_holo_light = 2131296320;
			// aapt resource value: 0x7f09003b
			public static int wallet_bright_foreground_holo_dark = 2131296315;
			// aapt resource value: 0x7f090041
			public static int wallet_bright_foreground_holo_light = 2131296321;
			// aapt resource value: 0x7f09003d
			public static int wallet_dim_foreground_disabled_holo_dark = 2131296317;
			// aapt resource value: 0x7f09003c
			public static int wallet_dim_foreground_holo_dark = 2131296316;
			// aapt resource value: 0x7f09003f
			public static int wallet_dim_foreground_inverse_disabled_holo_dark = 2131296319;
			// aapt resource value: 0x7f09003e
			public static int wallet_dim_foreground_inverse_holo_dark = 2131296318;
			// aapt resource value: 0x7f090045
			public static int wallet_highlighted_text_holo_dark = 2131296325;
			// aapt resource value: 0x7f090044
			public static int wallet_highlighted_text_holo_light = 2131296324;
			// aapt resource value: 0x7f090043
			public static int wallet_hint_foreground_holo_dark = 2131296323;
			// aapt resource value: 0x7f090042
			public static int wallet_hint_foreground_holo_light = 2131296322;
			// aapt resource value: 0x7f090046
			public static int wallet_holo_blue_light = 2131296326;
			// aapt resource value: 0x7f090047
			public static int wallet_link_text_light = 2131296327;
			// aapt resource value: 0x7f090056
			public static int wallet_primary_text_holo_light = 2131296342;
			// aapt resource value: 0x7f090057
			public static int wallet_secondary_text_holo_dark = 2131296343;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Color() {}
		}
		public class Dimension {
			
			// aapt resource value: 0x7f0a002b
			public static int ButtonSpacing = 2131361835;
			
			// aapt resource value: 0x7f0a002e
			public static int DefaultInnerMargin = 2131361838;
			
			// aapt resource value: 0x7f0a002d
			public static int DefaultOuterMargin = 2131361837;
			
			// aapt resource value: 0x7f0a002f
			public static int HalfDefaultInnerMargin = 2131361839;
			
			// aapt resource value: 0x7f0a0031
			public static int LockScreenArtworkHeight = 2131361841;
			
			// aapt resource value: 0x7f0a0030
			public static int LockScreenArtworkWidth = 2131361840;
			
			// aapt resource value: 0x7f0a002c
			public static int ParagraphSpacing = 2131361836;
			
			// aapt resource value: 0x7f0a0000
			public static int abc_action_bar_default_height_material = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public static int abc_action_bar_default_padding_material = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public static int abc_action_bar_icon_vertical_padding_material = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public static int abc_action_bar_progress_bar_size = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public static int abc_action_bar_stacked_max_height = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public static int abc_action_bar_stacked_tab_max_width = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public static int abc_action_bar_subtitle_bottom_margin_material = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public static int abc_action_bar_subtitle_top_margin_material = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public static int abc_action_button_min_height_material = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public static int abc_action_button_min_width_material = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public static int abc_action_button_min_width_overflow_material = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public static int abc_config_prefDialogWidth = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public static int abc_control_inset_material = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public static int abc_control_padding_material = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public static int abc_dropdownitem_icon_width = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public static int abc_dropdownitem_text_padding_left = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public static int abc_dropdownitem_text_padding_right = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public static int abc_panel_menu_list_width = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public static int abc_search_view_preferred_width = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public static int abc_search_view_text_min_width = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public static int abc_text_size_body_1_material = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public static int abc_text_size_body_2_material = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public static int abc_text_size_button_material = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public static int abc_text_size_caption_material = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public static int abc_text_size_display_1_material = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public static int abc_text_size_display_2_material = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public static int abc_text_size_display_3_material = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public static int abc_text_size_display_4_material = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public static int abc_text_size_headline_material = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public static int abc_text_size_large_material = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public static int abc_text_size_medium_material = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public static int abc_text_size_menu_material = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public static int abc_text_size_small_material = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public static int abc_text_size_subhead_material = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public static int abc_text_size_subtitle_material_toolbar = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public static int abc_text_size_title_material = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public static int abc_text_size_title_material_toolbar = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public static int dialog_fixed_height_major = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public static int dialog_fixed_height_minor = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public static int dialog_fixed_width_major = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public static int dialog_fixed_width_minor = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public static int disabled_alpha_material_dark = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public static int disabled_alpha_material_light = 2131361834;
			
			// aapt resource value: 0x7f0a0032
			public static int smallArtworkDimension = 2131361842;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Dimension() {}
		}
		public class Drawable {
			// aapt resource value: 0x7f020000
			public static int abc_ab_share_pack_holo_dark = 2130837504;
			// aapt resource value: 0x7f020001
			public static int abc_ab_share_pack_holo_light = 2130837505;
			// aapt resource value: 0x7f020002
			public static int abc_btn_check_material = 2130837506;
			// aapt resource value: 0x7f020003
			public static int abc_btn_check_to_on_mtrl_000 = 2130837507;
			// aapt resource value: 0x7f020004
			public static int abc_btn_check_to_on_mtrl_015 = 2130837508;
			// aapt resource value: 0x7f020005
			public static int abc_btn_radio_material = 2130837509;
			// aapt resource value: 0x7f020006
			public static int abc_btn_radio_to_on_mtrl_000 = 2130837510;
			// aapt resource value: 0x7f020007
			public static int abc_btn_radio_to_on_mtrl_015 = 2130837511;
			// aapt resource value: 0x7f020008
			public static int abc_btn_switch_to_on_mtrl_00001 = 2130837512;
			// aapt resource value: 0x7f020009
			public static int abc_btn_switch_to_on_mtrl_00012 = 2130837513;
			// aapt resource value: 0x7f02000a
			public static int abc_cab_background_internal_bg = 2130837514;
			// aapt resource value: 0x7f02000b
			public static int abc_cab_background_top_material = 2130837515;
			// aapt resource value: 0x7f02000c
			public static int abc_cab_background_top_mtrl_alpha = 2130837516;
			// aapt resource value: 0x7f02000d
			public static int abc_edit_text_material = 2130837517;
			// aapt resource value: 0x7f02000e
			public static int abc_ic_ab_back_mtrl_am_alpha = 2130837518;
			// aapt resource value: 0x7f02000f
			public static int abc_ic_clear_mtrl_alpha = 2130837519;
			// aapt resource value: 0x7f020010
			public static int abc_ic_commit_search_api_mtrl_alpha = 2130837520;
			// aapt resource value: 0x7f020011
			public static int abc_ic_go_search_api_mtrl_alpha = 2130837521;
			// aapt resource value: 0x7f020012
			public static int abc_ic_menu_copy_mtrl_am_alpha = 2130837522;
			// aapt resource value: 0x7f020013
			public static int abc_ic_menu_cut_mtrl_alpha = 2130837523;
			// aapt resource value: 0x7f020014
			public static int abc_ic_menu_moreoverflow_mtrl_alpha = 2130837524;
			// aapt resource value: 0x7f020015
			public static int abc_ic_menu_paste_mtrl_am_alpha = 2130837525;
			// aapt resource value: 0x7f020016
			public static int abc_ic_menu_selectall_mtrl_alpha = 2130837526;
			// aapt resource value: 0x7f020017
			public static int abc_ic_menu_share_mtrl_alpha = 2130837527;
			// aapt resource value: 0x7f020018
			public static int abc_ic_search_api_mtrl_alpha = 2130837528;
			// aapt resource value: 0x7f020019
			public static int abc_ic_voice_search_api_mtrl_alpha = 2130837529;
			// aapt resource value: 0x7f02001a
			public static int abc_item_background_holo_dark = 2130837530;
			// aapt resource value: 0x7f02001b
			public static int abc_item_background_holo_light = 2130837531;
			// aapt resource value: 0x7f02001c
			public static int abc_list_divider_mtrl_alpha = 2130837532;
			// aapt resource value: 0x7f02001d
			public static int abc_list_focused_holo = 2130837533;
			// aapt resource value: 0x7f02001e
			public static int abc_list_longpressed_holo = 2130837534;
			// aapt resource value: 0x7f02001f
			public static int abc_list_pressed_holo_dark = 2130837535;
			// aapt resource value: 0x7f020020
			public static int abc_list_pressed_holo_light = 2130837536;
			// aapt resource value: 0x7f020021
			public static int abc_list_selector_background_transition_holo_dark = 2130837537;
			// aapt resource value: 0x7f020022
			public static int abc_list_selector_background_transition_holo_light = 2130837538;
			// aapt resource value: 0x7f020023
			public static int abc_list_selector_disabled_holo_dark = 2130837539;
			// aapt resource value: 0x7f020024
			public static int abc_list_selector_disabled_holo_light = 2130837540;
			// aapt resource value: 0x7f020025
			public static int abc_list_selector_holo_dark = 2130837541;
			// aapt resource value: 0x7f020026
			public static int abc_list_selector_holo_light = 2130837542;
			// aapt resource value: 0x7f020027
			public static int abc_menu_hardkey_panel_mtrl_mult = 2130837543;
			// aapt resource value: 0x7f020028
			public static int abc_popup_background_mtrl_mult = 2130837544;
			// aapt resource value: 0x7f020029
			public static int abc_spinner_mtrl_am_alpha = 2130837545;
			// aapt resource value: 0x7f02002a
			public static int abc_switch_thumb_material = 2130837546;
			// aapt resource value: 0x7f02002b
			public static int abc_switch_track_mtrl_alpha = 2130837547;
			// aapt resource value: 0x7f02002c
			public static int abc_tab_indicator_material = 2130837548;
			// aapt resource value: 0x7f02002d
			public static int abc_tab_indicator_mtrl_alpha = 2130837549;
			// aapt resource value: 0x7f02002e
			public static int abc_textfield_activated_mtrl_alpha = 2130837550;
			// aapt resource value: 0x7f02002f
			public static int abc_textfield_default_mtrl_alpha = 2130837551;
			// aapt resource value: 0x7f020030
			public static int abc_textfield_search_activated_mtrl_alpha = 2130837552;
			// aapt resource value: 0x7f020031
			public static int abc_textfield_search_default_mtrl_alpha = 2130837553;
			// aapt resource value: 0x7f020032
			public static int abc_textfield_search_material = 2130837554;
			// aapt resource value: 0x7f020033
			public static int common_full_open_on_phone = 2130837555;
			// aapt resource value: 0x7f020034
			public static int common_ic_googleplayservices = 2130837556;
			// aapt resource value: 0x7f020035
			public static int common_signin_btn_icon_dark = 2130837557;
			// aapt resource value: 0x7f020036
			public static int common_signin_btn_icon_disabled_dark = 2130837558;
			// aapt resource value: 0x7f020037
			public static int common_signin_btn_icon_disabled_focus_dark = 2130837559;
			// aapt resource value: 0x7f020038
			public static int common_signin_btn_icon_disabled_focus_light = 2130837560;
			// aapt resource value: 0x7f020039
			public static int common_signin_btn_icon_disabled_light = 2130837561;
			// aapt resource value: 0x7f02003a
			public static int common_signin_btn_icon_focus_dark = 2130837562;
			// aapt resource value: 0x7f02003b
			public static int common_signin_btn_icon_focus_light = 2130837563;
			// aapt resource value: 0x7f02003c
			public static int common_signin_btn_icon_light = 2130837564;
			// aapt resource value: 0x7f02003d
			public static int common_signin_btn_icon_normal_dark = 2130837565;
			// aapt resource value: 0x7f02003e
			public static int common_signin_btn_icon_normal_light = 2130837566;
			// aapt resource value: 0x7f02003f
			public static int common_signin_btn_icon_pressed_dark = 2130837567;
			// aapt resource value: 0x7f020040
			public static int common_signin_btn_icon_pressed_light = 2130837568;
			// aapt resource value: 0x7f020041
			public static int common_signin_btn_text_dark = 2130837569;
			// aapt resource value: 0x7f020042
			public static int common_signin_btn_text_disabled_dark = 2130837570;
			// aapt resource value: 0x7f020043
			public static int common_signin_btn_text_disabled_focus_dark = 2130837571;
			// aapt resource value: 0x7f020044
			public static int common_signin_btn_text_disabled_focus_light = 2130837572;
			// aapt resource value: 0x7f020045
			public static int common_signin_btn_text_disabled_light = 2130837573;
			// aapt resource value: 0x7f020046
			public static int common_signin_btn_text_focus_dark = 2130837574;
			// aapt resource value: 0x7f020047
			public static int common_signin_btn_text_focus_light = 2130837575;
			// aapt resource value: 0x7f020048
			public static int common_signin_btn_text_light = 2130837576;
			// aapt resource value: 0x7f020049
			public static int common_signin_btn_text_normal_dark = 2130837577;
			// aapt resource value: 0x7f02004a
			public static int common_signin_btn_text_normal_light = 2130837578;
			// aapt resource value: 0x7f02004b
			public static int common_signin_btn_text_pressed_dark = 2130837579;
			// aapt resource value: 0x7f02004c
			public static int common_signin_btn_text_pressed_light = 2130837580;
			// aapt resource value: 0x7f02004d
			public static int ic_plusone_medium_off_client = 2130837581;
			// aapt resource value: 0x7f02004e
			public static int ic_plusone_small_off_client = 2130837582;
			// aapt resource value: 0x7f02004f
			public static int ic_plusone_standard_off_client = 2130837583;
			// aapt resource value: 0x7f020050
			public static int ic_plusone_tall_off_client = 2130837584;
			// aapt resource value: 0x7f020051
			public static int icon_close_notification = 2130837585;
			// aapt resource value: 0x7f020052
			public static int icon_close_notification_pressed = 2130837586;
			// aapt resource value: 0x7f020053
			public static int icon_next_notification = 2130837587;
			// aapt resource value: 0x7f020054
			public static int icon_next_notification_pressed = 2130837588;
			// aapt resource value: 0x7f020055
			public static int icon_notification = 2130837589;
			// aapt resource value: 0x7f020056
			public static int icon_notification_advertising = 2130837590;
			// aapt resource value: 0x7f020057
			public static int icon_notification_advertising_big = 2130837591;
			// aapt resource value: 0x7f020058
			public static int icon_notification_exclamation = 2130837592;
			// aapt resource value: 0x7f020059
			public static int icon_notification_exclamation_pink = 2130837593;
			// aapt resource value: 0x7f02005a
			public static int icon_pause_notification = 2130837594;
			// aapt resource value: 0x7f02005b
			public static int icon_pause_notification_pressed = 2130837595;
			// aapt resource value: 0x7f02005c
			public static int icon_play_notification = 2130837596;
			// aapt resource value: 0x7f02005d
			public static int icon_play_notification_pressed = 2130837597;
			// aapt resource value: 0x7f02005e
			public static int mr_ic_audio_vol = 2130837598;
			// aapt resource value: 0x7f02005f
			public static int mr_ic_media_route_connecting_holo_dark = 2130837599;
			// aapt resource value: 0x7f020060
			public static int mr_ic_media_route_connecting_holo_light = 2130837600;
			// aapt resource value: 0x7f020061
			public static int mr_ic_media_route_disabled_holo_dark = 2130837601;
			// aapt resource value: 0x7f020062
			public static int mr_ic_media_route_disabled_holo_light = 2130837602;
			// aapt resource value: 0x7f020063
			public static int mr_ic_media_route_holo_dark = 2130837603;
			// aapt resource value: 0x7f020064
			public static int mr_ic_media_route_holo_light = 2130837604;
			// aapt resource value: 0x7f020065
			public static int mr_ic_media_route_off_holo_dark = 2130837605;
			// aapt resource value: 0x7f020066
			public static int mr_ic_media_route_off_holo_light = 2130837606;
			// aapt resource value: 0x7f020067
			public static int mr_ic_media_route_on_0_holo_dark = 2130837607;
			// aapt resource value: 0x7f020068
			public static int mr_ic_media_route_on_0_holo_light = 2130837608;
			// aapt resource value: 0x7f020069
			public static int mr_ic_media_route_on_1_holo_dark = 2130837609;
			// aapt resource value: 0x7f02006a
			public static int mr_ic_media_route_on_1_holo_light = 2130837610;
			// aapt resource value: 0x7f02006b
			public static int mr_ic_media_route_on_2_holo_dark = 2130837611;
			// aapt resource value: 0x7f02006c
			public static int mr_ic_media_route_on_2_holo_light = 2130837612;
			// aapt resource value: 0x7f02006d
			public static int mr_ic_media_route_on_holo_dark = 2130837613;
			// aapt resource value: 0x7f02006e
			public static int mr_ic_media_route_on_holo_light = 2130837614;
			// aapt resource value: 0x7f02006f
			public static int powered_by_google_dark = 2130837615;
			// aapt resource value: 0x7f020070
			public static int powered_by_google_light = 2130837616;
			// aapt resource value: 0x7f020071
			public static int selector_icon_close_fastlane = 2130837617;
			// aapt resource value: 0x7f020072
			public static int selector_icon_next_fastlane = 2130837618;
			// aapt resource value: 0x7f020073
			public static int selector_icon_pause_fastlane = 2130837619;
			// aapt resource value: 0x7f020074
			public static int selector_icon_play_fastlane = 2130837620;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Drawable() {}
		}
		public class Id {
			// aapt resource value: 0x7f0b0045
			public static int action_bar = 2131427397;
			// aapt resource value: 0x7f0b0000
			public static int action_bar_activity_content = 2131427328;
			// aapt resource value: 0x7f0b0044
			public static int action_bar_container = 2131427396;
			// aapt resource value: 0x7f0b0040
			public static int action_bar_root = 2131427392;
			// aapt resource value: 0x7f0b0001
			public static int action_bar_spinner = 2131427329;
			// aapt resource value: 0x7f0b0033
			public static int action_bar_subtitle = 2131427379;
			// aapt resource value: 0x7f0b0032
			public static int action_bar_title = 2131427378;
			// aapt resource value: 0x7f0b0046
			public static int action_context_bar = 2131427398;
			// aapt resource value: 0x7f0b0002
			public static int action_menu_divider = 2131427330;
			// aapt resource value: 0x7f0b0003
			public static int action_menu_presenter = 2131427331;
			// aapt resource value: 0x7f0b0042
			public static int action_mode_bar = 2131427394;
			// aapt resource value: 0x7f0b0041
			public static int action_mode_bar_stub = 2131427393;
			// aapt resource value: 0x7f0b0034
			public static int action_mode_close_button = 2131427380;
			// aapt resource value: 0x7f0b0035
			public static int activity_chooser_view_content = 2131427381;
			// aapt resource value: 0x7f0b001e
			public static int adjust_height = 2131427358;
			// aapt resource value: 0x7f0b001f
			public static int adjust_width = 2131427359;
			// aapt resource value: 0x7f0b0016
			public static int always = 2131427350;
			// aapt resource value: 0x7f0b0058
			public static int artistName = 2131427416;
			// aapt resource value: 0x7f0b0013
			public static int beginning = 2131427347;
			// aapt resource value: 0x7f0b002b
			public static int book_now = 2131427371;
			// aapt resource value: 0x7f0b0028
			public static int buyButton = 2131427368;
			// aapt resource value: 0x7f0b002c
			public static int buy_now = 2131427372;
			// aapt resource value: 0x7f0b002d
			public static int buy_with_google = 2131427373;
			// aapt resource value: 0x7f0b003d
			public static int checkbox = 2131427389;
			// aapt resource value: 0x7f0b002f
			public static int classic = 2131427375;
			// aapt resource value: 0x7f0b0017
			public static int collapseActionView = 2131427351;
			// aapt resource value: 0x7f0b0043
			public static int decor_content_parent = 2131427395;
			// aapt resource value: 0x7f0b0038
			public static int default_activity_button = 2131427384;
			// aapt resource value: 0x7f0b001b
			public static int dialog = 2131427355;
			// aapt resource value: 0x7f0b000c
			public static int disableHome = 2131427340;
			// aapt resource value: 0x7f0b002e
			public static int donate_with_google = 2131427374;
			// aapt resource value: 0x7f0b001c
			public static int dropdown = 2131427356;
			// aapt resource value: 0x7f0b0047
			public static int edit_query = 2131427399;
			// aapt resource value: 0x7f0b0014
			public static int end = 2131427348;
			// aapt resource value: 0x7f0b0036
			public static int expand_activities_button = 2131427382;
			// aapt resource value: 0x7f0b003c
			public static int expanded_menu = 2131427388;
			// aapt resource value: 0x7f0b0030
			public static int grayscale = 2131427376;
			// aapt resource value: 0x7f0b0023
			public static int holo_dark = 2131427363;
			// aapt resource value: 0x7f0b0024
			public static int holo_light = 2131427364;
			// aapt resource value: 0x7f0b0004
			public static int home = 2131427332;
			// aapt resource value: 0x7f0b000d
			public static int homeAsUp = 2131427341;
			// aapt resource value: 0x7f0b0020
			public static int hybrid = 2131427360;
			// aapt resource value: 0x7f0b003a
			public static int icon = 2131427386;
			// aapt resource value: 0x7f0b0018
			public static int ifRoom = 2131427352;
			// aapt resource value: 0x7f0b0037
			public static int image = 2131427383;
			// aapt resource value: 0x7f0b0009
			public static int listMode = 2131427337;
			// aapt resource value: 0x7f0b0039
			public static int list_item = 2131427385;
			// aapt resource value: 0x7f0b002a
			public static int match_parent = 2131427370;
			// aapt resource value: 0x7f0b005f
			public static int media_route_control_frame = 2131427423;
			// aapt resource value: 0x7f0b0060
			public static int media_route_disconnect_button = 2131427424;
			// aapt resource value: 0x7f0b005c
			public static int media_route_list = 2131427420;
			// aapt resource value: 0x7f0b005d
			public static int media_route_volume_layout = 2131427421;
			// aapt resource value: 0x7f0b005e
			public static int media_route_volume_slider = 2131427422;
			// aapt resource value: 0x7f0b0015
			public static int middle = 2131427349;
			// aapt resource value: 0x7f0b0059
			public static int mixName = 2131427417;
			// aapt resource value: 0x7f0b0031
			public static int monochrome = 2131427377;
			// aapt resource value: 0x7f0b0019
			public static int never = 2131427353;
			// aapt resource value: 0x7f0b000e
			public static int none = 2131427342;
			// aapt resource value: 0x7f0b000a
			public static int normal = 2131427338;
			// aapt resource value: 0x7f0b0054
			public static int notificationArtwork = 2131427412;
			// aapt resource value: 0x7f0b0057
			public static int notificationCloseButton = 2131427415;
			// aapt resource value: 0x7f0b0055
			public static int notificationDetails = 2131427413;
			// aapt resource value: 0x7f0b005b
			public static int notificationNextButton = 2131427419;
			// aapt resource value: 0x7f0b005a
			public static int notificationPlayPauseButton = 2131427418;
			// aapt resource value: 0x7f0b0025
			public static int production = 2131427365;
			// aapt resource value: 0x7f0b0005
			public static int progress_circular = 2131427333;
			// aapt resource value: 0x7f0b0006
			public static int progress_horizontal = 2131427334;
			// aapt resource value: 0x7f0b003f
			public static int radio = 2131427391;
			// aapt resource value: 0x7f0b0026
			public static int sandbox = 2131427366;
			// aapt resource value: 0x7f0b0021
			public static int satellite = 2131427361;
			// aapt resource value: 0x7f0b0049
			public static int search_badge = 2131427401;
			// aapt resource value: 0x7f0b0048
			public static int search_bar = 2131427400;
			// aapt resource value: 0x7f0b004a
			public static int search_button = 2131427402;
			// aapt resource value: 0x7f0b004f
			public static int search_close_btn = 2131427407;
			// aapt resource value: 0x7f0b004b
			public static int search_edit_frame = 2131427403;
			// aapt resource value: 0x7f0b0051
			public static int search_go_btn = 2131427409;
			// aapt resource value: 0x7f0b004c
			public static int search_mag_icon = 2131427404;
			// aapt resource value: 0x7f0b004d
			public static int search_plate = 2131427405;
			// aapt resource value: 0x7f0b004e
			public static int search_src_text = 2131427406;
			// aapt resource value: 0x7f0b0052
			public static int search_voice_btn = 2131427410;
			// aapt resource value: 0x7f0b0029
			public static int selectionDetails = 2131427369;
			// aapt resource value: 0x7f0b003e
			public static int shortcut = 2131427390;
			// aapt resource value: 0x7f0b000f
			public static int showCustom = 2131427343;
			// aapt resource value: 0x7f0b0010
			public static int showHome = 2131427344;
			// aapt resource value: 0x7f0b0011
			public static int showTitle = 2131427345;
			// aapt resource value: 0x7f0b0007
			public static int split_action_bar = 2131427335;
			// aapt resource value: 0x7f0b0027
			public static int strict_sandbox = 2131427367;
			// aapt resource value: 0x7f0b0050
			public static int submit_area = 2131427408;
			// aapt resource value: 0x7f0b000b
			public static int tabMode = 2131427339;
			// aapt resource value: 0x7f0b0022
			public static int terrain = 2131427362;
			// aapt resource value: 0x7f0b003b
			public static int title = 2131427387;
			// aapt resource value: 0x7f0b0053
			public static int trackInfo = 2131427411;
			// aapt resource value: 0x7f0b0056
			public static int trackName = 2131427414;
			// aapt resource value: 0x7f0b0008
			public static int up = 2131427336;
			// aapt resource value: 0x7f0b0012
			public static int useLogo = 2131427346;
			// aapt resource value: 0x7f0b001a
			public static int withText = 2131427354;
			// aapt resource value: 0x7f0b001d
			public static int wrap_content = 2131427357;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Id() {}
		}
		public class Integer {
			
			// aapt resource value: 0x7f0c0000
			public static int abc_max_action_buttons = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public static int google_play_services_version = 2131492865;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Integer() {}
		}
		public class Layout {
			// aapt resource value: 0x7f030000
			public static int abc_action_bar_title_item = 2130903040;
			// aapt resource value: 0x7f030001
			public static int abc_action_bar_up_container = 2130903041;
			// aapt resource value: 0x7f030002
			public static int abc_action_bar_view_list_nav_layout = 2130903042;
			// aapt resource value: 0x7f030003
			public static int abc_action_menu_item_layout = 2130903043;
			// aapt resource value: 0x7f030004
			public static int abc_action_menu_layout = 2130903044;
			// aapt resource value: 0x7f030005
			public static int abc_action_mode_bar = 2130903045;
			// aapt resource value: 0x7f030006
			public static int abc_action_mode_close_item_material = 2130903046;
			// aapt resource value: 0x7f030007
			public static int abc_activity_chooser_view = 2130903047;
			// aapt resource value: 0x7f030008
			public static int abc_activity_chooser_view_include = 2130903048;
			// aapt resource value: 0x7f030009
			public static int abc_activity_chooser_view_list_item = 2130903049;
			// aapt resource value: 0x7f03000a
			public static int abc_expanded_menu_layout = 2130903050;
			// aapt resource value: 0x7f03000b
			public static int abc_list_menu_item_checkbox = 2130903051;
			// aapt resource value: 0x7f03000c
			public static int abc_list_menu_item_icon = 2130903052;
			// aapt resource value: 0x7f03000d
			public static int abc_list_menu_item_layout = 2130903053;
			// aapt resource value: 0x7f03000e
			public static int abc_list_menu_item_radio = 2130903054;
			// aapt resource value: 0x7f03000f
			public static int abc_popup_menu_item_layout = 2130903055;
			// aapt resource value: 0x7f030010
			public static int abc_screen_content_include = 2130903056;
			// aapt resource value: 0x7f030011
			public static int abc_screen_simple = 2130903057;
			// aapt resource value: 0x7f030012
			public static int abc_screen_simple_overlay_action_mode = 2130903058;
			// aapt resource value: 0x7f030013
			public static int abc_screen_toolbar = 2130903059;
			// aapt resource value: 0x7f030014
			public static int abc_search_dropdown_item_icons_2line = 2130903060;
			// aapt resource value: 0x7f030015
			public static int abc_search_view = 2130903061;
			// aapt resource value: 0x7f030016
			public static int abc_simple_dropdown_hint = 2130903062;
			// aapt resource value: 0x7f030017
			public static int Item_Notification = 2130903063;
			// aapt resource value: 0x7f030018
			public static int Item_Notification_Compact = 2130903064;
			// aapt resource value: 0x7f030019
			public static int mr_media_route_chooser_dialog = 2130903065;
			// aapt resource value: 0x7f03001a
			public static int mr_media_route_controller_dialog = 2130903066;
			// aapt resource value: 0x7f03001b
			public static int mr_media_route_list_item = 2130903067;
			// aapt resource value: 0x7f03001c
			public static int support_simple_spinner_dropdown_item = 2130903068;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Layout() {}
		}
		public class Raw {
			// aapt resource value: 0x7f050000
			public static int gtm_analytics = 2131034112;
			static Raw() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Raw() {}
		}
		public class String {
			// aapt resource value: 0x7f06003a
			public static int ApplicationName = 2131099706;
			// aapt resource value: 0x7f06003c
			public static int C_AdvertHeader = 2131099708;
			// aapt resource value: 0x7f06003d
			public static int C_MixSharePlayerTitle = 2131099709;
			// aapt resource value: 0x7f06003e
			public static int C_PlayMeButton = 2131099710;
			// aapt resource value: 0x7f06003f
			public static int C_SkipLimitDialogBody = 2131099711;
			// aapt resource value: 0x7f060040
			public static int C_SkipLimitDialogTitle = 2131099712;
			// aapt resource value: 0x7f060039
			public static int Hello = 2131099705;
			// aapt resource value: 0x7f060006
			public static int abc_action_bar_home_description = 2131099654;
			// aapt resource value: 0x7f060007
			public static int abc_action_bar_home_description_format = 2131099655;
			// aapt resource value: 0x7f060008
			public static int abc_action_bar_home_subtitle_description_format = 2131099656;
			// aapt resource value: 0x7f060009
			public static int abc_action_bar_up_description = 2131099657;
			// aapt resource value: 0x7f06000a
			public static int abc_action_menu_overflow_description = 2131099658;
			// aapt resource value: 0x7f06000b
			public static int abc_action_mode_done = 2131099659;
			// aapt resource value: 0x7f06000c
			public static int abc_activity_chooser_view_see_all = 2131099660;
			// aapt resource value: 0x7f06000d
			public static int abc_activitychooserview_choose_application = 2131099661;
			// aapt resource value: 0x7f06000e
			public static int abc_searchview_description_clear = 2131099662;
			// aapt resource value: 0x7f06000f
			public static int abc_searchview_description_query = 2131099663;
			// aapt resource value: 0x7f060010
			public static int abc_searchview_description_search = 2131099664;
			// aapt resource value: 0x7f060011
			public static int abc_searchview_description_submit = 2131099665;
			// aapt resource value: 0x7f060012
			public static int abc_searchview_description_voice = 2131099666;
			// aapt resource value: 0x7f060013
			public static int abc_shareactionprovider_share_with = 2131099667;
			// aapt resource value: 0x7f060014
			public static int abc_shareactionprovider_share_with_application = 2131099668;
			// aapt resource value: 0x7f060015
			public static int abc_toolbar_collapse_description = 2131099669;
			// aapt resource value: 0x7f060018
			public static int accept = 2131099672;
			// aapt resource value: 0x7f06001f
			public static int common_android_wear_notification_needs_update_text = 2131099679;
			// aapt resource value: 0x7f06002c
			public static int common_android_wear_update_text = 2131099692;
			// aapt resource value: 0x7f06002a
			public static int common_android_wear_update_title = 2131099690;
			// aapt resource value: 0x7f060028
			public static int common_google_play_services_enable_button = 2131099688;
			// aapt resource value: 0x7f060027
			public static int common_google_play_services_enable_text = 2131099687;
			// aapt resource value: 0x7f060026
			public static int common_google_play_services_enable_title = 2131099686;
			// aapt resource value: 0x7f060021
			public static int common_google_play_services_error_notification_requested_by_msg = 2131099681;
			// aapt resource value: 0x7f060025
			public static int common_google_play_services_install_button = 2131099685;
			// aapt resource value: 0x7f060023
			public static int common_google_play_services_install_text_phone = 2131099683;
			// aapt resource value: 0x7f060024
			public static int common_google_play_services_install_text_tablet = 2131099684;
			// aapt resource value: 0x7f060022
			public static int common_google_play_services_install_title = 2131099682;
			// aapt resource value: 0x7f060030
			public static int common_google_play_services_invalid_account_text = 2131099696;
			// aapt resource value: 0x7f06002f
			public static int common_google_play_services_invalid_account_title = 2131099695;
			// aapt resource value: 0x7f060020
			public static int common_google_play_services_needs_enabling_title = 2131099680;
			// aapt resource value: 0x7f06002e
			public static int common_google_play_services_network_error_text = 2131099694;
			// aapt resource value: 0x7f06002d
			public static int common_google_play_services_network_error_title = 2131099693;
			// aapt resource value: 0x7f06001d
			public static int common_google_play_services_notification_needs_installation_title = 2131099677;
			// aapt resource value: 0x7f06001e
			public static int common_google_play_services_notification_needs_update_title = 2131099678;
			// aapt resource value: 0x7f06001c
			public static int common_google_play_services_notification_ticker = 2131099676;
			// aapt resource value: 0x7f060031
			public static int common_google_play_services_unknown_issue = 2131099697;
			// aapt resource value: 0x7f060033
			public static int common_google_play_services_unsupported_text = 2131099699;
			// aapt resource value: 0x7f060032
			public static int common_google_play_services_unsupported_title = 2131099698;
			// aapt resource value: 0x7f060034
			public static int common_google_play_services_update_button = 2131099700;
			// aapt resource value: 0x7f06002b
			public static int common_google_play_services_update_text = 2131099691;
			// aapt resource value: 0x7f060029
			public static int common_google_play_services_update_title = 2131099689;
			// aapt resource value: 0x7f060037
			public static int common_open_on_phone = 2131099703;
			// aapt resource value: 0x7f060035
			public static int common_signin_button_text = 2131099701;
			// aapt resource value: 0x7f060036
			public static int common_signin_button_text_long = 2131099702;
			// aapt resource value: 0x7f06001b
			public static int create_calendar_message = 2131099675;
			// aapt resource value: 0x7f06001a
			public static int create_calendar_title = 2131099674;
			// aapt resource value: 0x7f060019
			public static int decline = 2131099673;
			// aapt resource value: 0x7f06003b
			public static int library_name = 2131099707;
			// aapt resource value: 0x7f060000
			public static int mr_media_route_button_content_description = 2131099648;
			// aapt resource value: 0x7f060001
			public static int mr_media_route_chooser_searching = 2131099649;
			// aapt resource value: 0x7f060002
			public static int mr_media_route_chooser_title = 2131099650;
			// aapt resource value: 0x7f060003
			public static int mr_media_route_controller_disconnect = 2131099651;
			// aapt resource value: 0x7f060004
			public static int mr_system_route_name = 2131099652;
			// aapt resource value: 0x7f060005
			public static int mr_user_route_category_name = 2131099653;
			// aapt resource value: 0x7f060017
			public static int store_picture_message = 2131099671;
			// aapt resource value: 0x7f060016
			public static int store_picture_title = 2131099670;
			// aapt resource value: 0x7f060038
			public static int wallet_buy_button_place_holder = 2131099704;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private String() {}
		}
		public class Style {
			// aapt resource value: 0x7f070004
			public static int Base_TextAppearance_AppCompat = 2131165188;
			// aapt resource value: 0x7f070005
			public static int Base_TextAppearance_AppCompat_Body1 = 2131165189;
			// aapt resource value: 0x7f070006
			public static int Base_TextAppearance_AppCompat_Body2 = 2131165190;
			// aapt resource value: 0x7f070007
			public static int Base_TextAppearance_AppCompat_Button = 2131165191;
			// aapt resource value: 0x7f070008
			public static int Base_TextAppearance_AppCompat_Caption = 2131165192;
			// aapt resource value: 0x7f070009
			public static int Base_TextAppearance_AppCompat_Display1 = 2131165193;
			// aapt resource value: 0x7f07000a
			public static int Base_TextAppearance_AppCompat_Display2 = 2131165194;
			// aapt resource value: 0x7f07000b
			public static int Base_TextAppearance_AppCompat_Display3 = 2131165195;
			// aapt resource value: 0x7f07000c
			public static int Base_TextAppearance_AppCompat_Display4 = 2131165196;
			// aapt resource value: 0x7f07000d
			public static int Base_TextAppearance_AppCompat_Headline = 2131165197;
			// aapt resource value: 0x7f07000e
			public static int Base_TextAppearance_AppCompat_Inverse = 2131165198;
			// aapt resource value: 0x7f07000f
			public static int Base_TextAppearance_AppCompat_Large = 2131165199;
			// aapt resource value: 0x7f070010
			public static int Base_TextAppearance_AppCompat_Large_Inverse = 2131165200;
			// aapt resource value: 0x7f070011
			public static int Base_TextAppearance_AppCompat_Light_Widget_PopupMenu_Large = 2131165201;
			// aapt resource value: 0x7f070012
			public static int Base_TextAppearance_AppCompat_Light_Widget_PopupMenu_Small = 2131165202;
			// aapt resource value: 0x7f070013
			public static int Base_TextAppearance_AppCompat_Medium = 2131165203;
			// aapt resource value: 0x7f070014
			public static int Base_TextAppearance_AppCompat_Medium_Inverse = 2131165204;
			// aapt resource value: 0x7f070015
			public static int Base_TextAppearance_AppCompat_Menu = 2131165205;
			// aapt resource value: 0x7f070016
			public static int Base_TextAppearance_AppCompat_SearchResult = 2131165206;
			// aapt resource value: 0x7f070017
			public static int Base_TextAppearance_AppCompat_SearchResult_Subtitle = 2131165207;
			// aapt resource value: 0x7f070018
			public static int Base_TextAppearance_AppCompat_SearchResult_Title = 2131165208;
			// aapt resource value: 0x7f070019
			public static int Base_TextAppearance_AppCompat_Small = 2131165209;
			// aapt resource value: 0x7f07001a
			public static int Base_TextAppearance_AppCompat_Small_Inverse = 2131165210;
			// aapt resource value: 0x7f07001b
			public static int Base_TextAppearance_AppCompat_Subhead = 2131165211;
			// aapt resource value: 0x7f07001c
			public static int Base_TextAppearance_AppCompat_Subhead_Inverse = 2131165212;
			// aapt resource value: 0x7f07001d
			public static int Base_TextAppearance_AppCompat_Title = 2131165213;
			// aapt resource value: 0x7f07001e
			public static int Base_TextAppearance_AppCompat_Title_Inverse = 2131165214;
			// aapt resource value: 0x7f07001f
			public static int Base_TextAppearance_AppCompat_Widget_ActionBar_Menu = 2131165215;
			// aapt resource value: 0x7f070020
			public static int Base_TextAppearance_AppCompat_Widget_ActionBar_Subtitle = 2131165216;
			// aapt resource value: 0x7f070021
			public static int Base_TextAppearance_AppCompat_Widget_ActionBar_Subtitle_Inverse = 2131165217;
			// aapt resource value: 0x7f070022
			public static int Base_TextAppearance_AppCompat_Widget_ActionBar_Title = 2131165218;
			// aapt resource value: 0x7f070023
			public static int Base_TextAppearance_AppCompat_Widget_ActionBar_Title_Inverse = 2131165219;
			// aapt resource value: 0x7f070024
			public static int Base_TextAppearance_AppCompat_Widget_ActionMode_Subtitle = 2131165220;
			// aapt resource value: 0x7f070025
			public static int Base_TextAppearance_AppCompat_Widget_ActionMode_Title = 2131165221;
			// aapt resource value: 0x7f070026
			public static int Base_TextAppearance_AppCompat_Widget_DropDownItem = 2131165222;
			// aapt resource value: 0x7f070027
			public static int Base_TextAppearance_AppCompat_Widget_PopupMenu_Large = 2131165223;
			// aapt resource value: 0x7f070028
			public static int Base_TextAppearance_AppCompat_Widget_PopupMenu_Small = 2131165224;
			// aapt resource value: 0x7f070029
			public static int Base_TextAppearance_AppCompat_Widget_Switch = 2131165225;
			// aapt resource value: 0x7f07002a
			public static int Base_TextAppearance_Widget_AppCompat_ExpandedMenu_Item = 2131165226;
			// aapt resource value: 0x7f07002b
			public static int Base_TextAppearance_Widget_AppCompat_Toolbar_Subtitle = 2131165227;
			// aapt resource value: 0x7f07002c
			public static int Base_TextAppearance_Widget_AppCompat_Toolbar_Title = 2131165228;
			// aapt resource value: 0x7f07002d
			public static int Base_Theme_AppCompat = 2131165229;
			// aapt resource value: 0x7f07002e
			public static int Base_Theme_AppCompat_CompactMenu = 2131165230;
			// aapt resource value: 0x7f07002f
			public static int Base_Theme_AppCompat_Dialog = 2131165231;
			// aapt resource value: 0x7f070030
			public static int Base_Theme_AppCompat_Dialog_FixedSize = 2131165232;
			// aapt resource value: 0x7f070031
			public static int Base_Theme_AppCompat_DialogWhenLarge = 2131165233;
			// aapt resource value: 0x7f070032
			public static int Base_Theme_AppCompat_Light = 2131165234;
			// aapt resource value: 0x7f070033
			public static int Base_Theme_AppCompat_Light_DarkActionBar = 2131165235;
			// aapt resource value: 0x7f070034
			public static int Base_Theme_AppCompat_Light_Dialog = 2131165236;
			// aapt resource value: 0x7f070035
			public static int Base_Theme_AppCompat_Light_Dialog_FixedSize = 2131165237;
			// aapt resource value: 0x7f070036
			public static int Base_Theme_AppCompat_Light_DialogWhenLarge = 2131165238;
			// aapt resource value: 0x7f070037
			public static int Base_ThemeOverlay_AppCompat = 2131165239;
			// aapt resource value: 0x7f070038
			public static int Base_ThemeOverlay_AppCompat_ActionBar = 2131165240;
			// aapt resource value: 0x7f070039
			public static int Base_ThemeOverlay_AppCompat_Dark = 2131165241;
			// aapt resource value: 0x7f07003a
			public static int Base_ThemeOverlay_AppCompat_Dark_ActionBar = 2131165242;
			// aapt resource value: 0x7f07003b
			public static int Base_ThemeOverlay_AppCompat_Light = 2131165243;
			// aapt resource value: 0x7f0700e3
			public static int Base_V11_Theme_AppCompat = 2131165411;
			// aapt resource value: 0x7f0700e4
			public static int Base_V11_Theme_AppCompat_Dialog = 2131165412;
			// aapt resource value: 0x7f0700e5
			public static int Base_V11_Theme_AppCompat_Light = 2131165413;
			// aapt resource value: 0x7f0700e6
			public static int Base_V11_Theme_AppCompat_Light_Dialog = 2131165414;
			// aapt resource value: 0x7f0700e7
			public static int Base_V14_Theme_AppCompat = 2131165415;
			// aapt resource value: 0x7f0700e8
			public static int Base_V14_Theme_AppCompat_Dialog = 2131165416;
			// aapt resource value: 0x7f0700e9
			public static int Base_V14_Theme_AppCompat_Light = 2131165417;
			// aapt resource value: 0x7f0700ea
			public static int Base_V14_Theme_AppCompat_Light_Dialog = 2131165418;
			// aapt resource value: 0x7f0700eb
			public static int Base_V21_Theme_AppCompat = 2131165419;
			// aapt resource value: 0x7f0700ec
			public static int Base_V21_Theme_AppCompat_Dialog = 2131165420;
			// aapt resource value: 0x7f0700ed
			public static int Base_V21_Theme_AppCompat_Light = 2131165421;
			// aapt resource value: 0x7f0700ee
			public static int Base_V21_Theme_AppCompat_Light_Dialog = 2131165422;
			// aapt resource value: 0x7f07003c
			public static int Base_V7_Theme_AppCompat = 2131165244;
			// aapt resource value: 0x7f07003d
			public static int Base_V7_Theme_AppCompat_Dialog = 2131165245;
			// aapt resource value: 0x7f07003e
			public static int Base_V7_Theme_AppCompat_Light = 2131165246;
			// aapt resource value: 0x7f07003f
			public static int Base_Widget_AppCompat_ActionBar = 2131165247;
			// aapt resource value: 0x7f070040
			public static int Base_Widget_AppCompat_ActionBar_Solid = 2131165248;
			// aapt resource value: 0x7f070041
			public static int Base_Widget_AppCompat_ActionBar_TabBar = 2131165249;
			// aapt resource value: 0x7f070042
			public static int Base_Widget_AppCompat_ActionBar_TabText = 2131165250;
			// aapt resource value: 0x7f070043
			public static int Base_Widget_AppCompat_ActionBar_TabView = 2131165251;
			// aapt resource value: 0x7f070044
			public static int Base_Widget_AppCompat_ActionButton = 2131165252;
			// aapt resource value: 0x7f070045
			public static int Base_Widget_AppCompat_ActionButton_CloseMode = 2131165253;
			// aapt resource value: 0x7f070046
			public static int Base_Widget_AppCompat_ActionButton_Overflow = 2131165254;
			// aapt resource value: 0x7f070047
			public static int Base_Widget_AppCompat_ActionMode = 2131165255;
			// aapt resource value: 0x7f070048
			public static int Base_Widget_AppCompat_ActivityChooserView = 2131165256;
			// aapt resource value: 0x7f070049
			public static int Base_Widget_AppCompat_AutoCompleteTextView = 2131165257;
			// aapt resource value: 0x7f07004a
			public static int Base_Widget_AppCompat_CompoundButton_Switch = 2131165258;
			// aapt resource value: 0x7f07004b
			public static int Base_Widget_AppCompat_DrawerArrowToggle = 2131165259;
			// aapt resource value: 0x7f07004c
			public static int Base_Widget_AppCompat_DropDownItem_Spinner = 2131165260;
			// aapt resource value: 0x7f07004d
			public static int Base_Widget_AppCompat_EditText = 2131165261;
			// aapt resource value: 0x7f07004e
			public static int Base_Widget_AppCompat_Light_ActionBar = 2131165262;
			// aapt resource value: 0x7f07004f
			public static int Base_Widget_AppCompat_Light_ActionBar_Solid = 2131165263;
			// aapt resource value: 0x7f070050
			public static int Base_Widget_AppCompat_Light_ActionBar_TabBar = 2131165264;
			// aapt resource value: 0x7f070051
			public static int Base_Widget_AppCompat_Light_ActionBar_TabText = 2131165265;
			// aapt resource value: 0x7f070052
			public static int Base_Widget_AppCompat_Light_ActionBar_TabText_Inverse = 2131165266;
			// aapt resource value: 0x7f070053
			public static int Base_Widget_AppCompat_Light_ActionBar_TabView = 2131165267;
			// aapt resource value: 0x7f070054
			public static int Base_Widget_AppCompat_Light_ActivityChooserView = 2131165268;
			// aapt resource value: 0x7f070055
			public static int Base_Widget_AppCompat_Light_AutoCompleteTextView = 2131165269;
			// aapt resource value: 0x7f070056
			public static int Base_Widget_AppCompat_Light_PopupMenu = 2131165270;
			// aapt resource value: 0x7f070057
			public static int Base_Widget_AppCompat_Light_PopupMenu_Overflow = 2131165271;
			// aapt resource value: 0x7f070058
			public static int Base_Widget_AppCompat_ListPopupWindow = 2131165272;
			// aapt resource value: 0x7f070059
			public static int Base_Widget_AppCompat_ListView_DropDown = 2131165273;
			// aapt resource value: 0x7f07005a
			public static int Base_Widget_AppCompat_ListView_Menu = 2131165274;
			// aapt resource value: 0x7f07005b
			public static int Base_Widget_AppCompat_PopupMenu = 2131165275;
			// aapt resource value: 0x7f07005c
			public static int Base_Widget_AppCompat_PopupMenu_Overflow = 2131165276;
			// aapt resource value: 0x7f07005d
			public static int Base_Widget_AppCompat_PopupWindow = 2131165277;
			// aapt resource value: 0x7f07005e
			public static int Base_Widget_AppCompat_ProgressBar = 2131165278;
			// aapt resource value: 0x7f07005f
			public static int Base_Widget_AppCompat_ProgressBar_Horizontal = 2131165279;
			// aapt resource value: 0x7f070060
			public static int Base_Widget_AppCompat_SearchView = 2131165280;
			// aapt resource value: 0x7f070061
			public static int Base_Widget_AppCompat_Spinner = 2131165281;
			// aapt resource value: 0x7f070062
			public static int Base_Widget_AppCompat_Spinner_DropDown_ActionBar = 2131165282;
			// aapt resource value: 0x7f070063
			public static int Base_Widget_AppCompat_Toolbar = 2131165283;
			// aapt resource value: 0x7f070064
			public static int Base_Widget_AppCompat_Toolbar_Button_Navigation = 2131165284;
			// aapt resource value: 0x7f0700fb
			public static int CompactNotificationPlayerIconButton = 2131165435;
			// aapt resource value: 0x7f0700f9
			public static int LargeBoldText = 2131165433;
			// aapt resource value: 0x7f0700f8
			public static int LargeText = 2131165432;
			// aapt resource value: 0x7f0700f7
			public static int MediumBoldText = 2131165431;
			// aapt resource value: 0x7f0700f6
			public static int MediumText = 2131165430;
			// aapt resource value: 0x7f0700fa
			public static int NotificationPlayerIconButton = 2131165434;
			// aapt resource value: 0x7f070065
			public static int Platform_AppCompat = 2131165285;
			// aapt resource value: 0x7f070066
			public static int Platform_AppCompat_Dialog = 2131165286;
			// aapt resource value: 0x7f070067
			public static int Platform_AppCompat_Light = 2131165287;
			// aapt resource value: 0x7f070068
			public static int Platform_AppCompat_Light_Dialog = 2131165288;
			// aapt resource value: 0x7f070069
			public static int RtlOverlay_Widget_AppCompat_ActionBar_TitleItem = 2131165289;
			// aapt resource value: 0x7f07006a
			public static int RtlOverlay_Widget_AppCompat_ActionButton_CloseMode = 2131165290;
			// aapt resource value: 0x7f07006b
			public static int RtlOverlay_Widget_AppCompat_ActionButton_Overflow = 2131165291;
			// aapt resource value: 0x7f07006c
			public static int RtlOverlay_Widget_AppCompat_PopupMenuItem = 2131165292;
			// aapt resource value: 0x7f07006d
			public static int RtlOverlay_Widget_AppCompat_PopupMenuItem_InternalGroup = 2131165293;
			// aapt resource value: 0x7f07006e
			public static int RtlOverlay_Widget_AppCompat_PopupMenuItem_Text = 2131165294;
			// aapt resource value: 0x7f07006f
			public static int RtlOverlay_Widget_AppCompat_Search_DropDown = 2131165295;
			// aapt resource value: 0x7f070070
			public static int RtlOverlay_Widget_AppCompat_Search_DropDown_Icon1 = 2131165296;
			// aapt resource value: 0x7f070071
			public static int RtlOverlay_Widget_AppCompat_Search_DropDown_Icon2 = 2131165297;
			// aapt resource value: 0x7f070072
			public static int RtlOverlay_Widget_AppCompat_Search_DropDown_Query = 2131165298;
			// aapt resource value: 0x7f070073
			public static int RtlOverlay_Widget_AppCompat_Search_DropDown_Text = 2131165299;
			// aapt resource value: 0x7f070074
			public static int RtlOverlay_Widget_AppCompat_SearchView_MagIcon = 2131165300;
			// aapt resource value: 0x7f0700f5
			public static int SmallText = 2131165429;
			// aapt resource value: 0x7f070075
			public static int TextAppearance_AppCompat = 2131165301;
			// aapt resource value: 0x7f070076
			public static int TextAppearance_AppCompat_Body1 = 2131165302;
			// aapt resource value: 0x7f070077
			public static int TextAppearance_AppCompat_Body2 = 2131165303;
			// aapt resource value: 0x7f070078
			public static int TextAppearance_AppCompat_Button = 2131165304;
			// aapt resource value: 0x7f070079
			public static int TextAppearance_AppCompat_Caption = 2131165305;
			// aapt resource value: 0x7f07007a
			public static int TextAppearance_AppCompat_Display1 = 2131165306;
			// aapt resource value: 0x7f07007b
			public static int TextAppearance_AppCompat_Display2 = 2131165307;
			// aapt resource value: 0x7f07007c
			public static int TextAppearance_AppCompat_Display3 = 2131165308;
			// aapt resource value: 0x7f07007d
			public static int TextAppearance_AppCompat_Display4 = 2131165309;
			// aapt resource value: 0x7f07007e
			public static int TextAppearance_AppCompat_Headline = 2131165310;
			// aapt resource value: 0x7f07007f
			public static int TextAppearance_AppCompat_Inverse = 2131165311;
			// aapt resource value: 0x7f070080
			public static int TextAppearance_AppCompat_Large = 2131165312;
			// aapt resource value: 0x7f070081
			public static int TextAppearance_AppCompat_Large_Inverse = 2131165313;
			// aapt resource value: 0x7f070082
			public static int TextAppearance_AppCompat_Light_SearchResult_Subtitle = 2131165314;
			// aapt resource value: 0x7f070083
			public static int TextAppearance_AppCompat_Light_SearchResult_Title = 2131165315;
			// aapt resource value: 0x7f070084
			public static int TextAppearance_AppCompat_Light_Widget_PopupMenu_Large = 2131165316;
			// aapt resource value: 0x7f070085
			public static int TextAppearance_AppCompat_Light_Widget_PopupMenu_Small = 2131165317;
			// aapt resource value: 0x7f070086
			public static int TextAppearance_AppCompat_Medium = 2131165318;
			// aapt resource value: 0x7f070087
			public static int TextAppearance_AppCompat_Medium_Inverse = 2131165319;
			// aapt resource value: 0x7f070088
			public static int TextAppearance_AppCompat_Menu = 2131165320;
			// aapt resource value: 0x7f070089
			public static int TextAppearance_AppCompat_SearchResult_Subtitle = 2131165321;
			// aapt resource value: 0x7f07008a
			public static int TextAppearance_AppCompat_SearchResult_Title = 2131165322;
			// aapt resource value: 0x7f07008b
			public static int TextAppearance_AppCompat_Small = 2131165323;
			// aapt resource value: 0x7f07008c
			public static int TextAppearance_AppCompat_Small_Inverse = 2131165324;
			// aapt resource value: 0x7f07008d
			public static int TextAppearance_AppCompat_Subhead = 2131165325;
			// aapt resource value: 0x7f07008e
			public static int TextAppearance_AppCompat_Subhead_Inverse = 2131165326;
			// aapt resource value: 0x7f07008f
			public static int TextAppearance_AppCompat_Title = 2131165327;
			// aapt resource value: 0x7f070090
			public static int TextAppearance_AppCompat_Title_Inverse = 2131165328;
			// aapt resource value: 0x7f070091
			public static int TextAppearance_AppCompat_Widget_ActionBar_Menu = 2131165329;
			// aapt resource value: 0x7f070092
			public static int TextAppearance_AppCompat_Widget_ActionBar_Subtitle = 2131165330;
			// aapt resource value: 0x7f070093
			public static int TextAppearance_AppCompat_Widget_ActionBar_Subtitle_Inverse = 2131165331;
			// aapt resource value: 0x7f070094
			public static int TextAppearance_AppCompat_Widget_ActionBar_Title = 2131165332;
			// aapt resource value: 0x7f070095
			public static int TextAppearance_AppCompat_Widget_ActionBar_Title_Inverse = 2131165333;
			// aapt resource value: 0x7f070096
			public static int TextAppearance_AppCompat_Widget_ActionMode_Subtitle = 2131165334;
			// aapt resource value: 0x7f070097
			public static int TextAppearance_AppCompat_Widget_ActionMode_Subtitle_Inverse = 2131165335;
			// aapt resource value: 0x7f070098
			public static int TextAppearance_AppCompat_Widget_ActionMode_Title = 2131165336;
			// aapt resource value: 0x7f070099
			public static int TextAppearance_AppCompat_Widget_ActionMode_Title_Inverse = 2131165337;
			// aapt resource value: 0x7f07009a
			public static int TextAppearance_AppCompat_Widget_DropDownItem = 2131165338;
			// aapt resource value: 0x7f07009b
			public static int TextAppearance_AppCompat_Widget_PopupMenu_Large = 2131165339;
			// aapt resource value: 0x7f07009c
			public static int TextAppearance_AppCompat_Widget_PopupMenu_Small = 2131165340;
			// aapt resource value: 0x7f07009d
			public static int TextAppearance_AppCompat_Widget_Switch = 2131165341;
			// aapt resource value: 0x7f07009e
			public static int TextAppearance_Widget_AppCompat_ExpandedMenu_Item = 2131165342;
			// aapt resource value: 0x7f07009f
			public static int TextAppearance_Widget_AppCompat_Toolbar_Subtitle = 2131165343;
			// aapt resource value: 0x7f0700a0
			public static int TextAppearance_Widget_AppCompat_Toolbar_Title = 2131165344;
			// aapt resource value: 0x7f0700f4
			public static int TextBase = 2131165428;
			// aapt resource value: 0x7f0700a1
			public static int Theme_AppCompat = 2131165345;
			// aapt resource value: 0x7f0700a2
			public static int Theme_AppCompat_CompactMenu = 2131165346;
			// aapt resource value: 0x7f0700a3
			public static int Theme_AppCompat_Dialog = 2131165347;
			// aapt resource value: 0x7f0700a4
			public static int Theme_AppCompat_DialogWhenLarge = 2131165348;
			// aapt resource value: 0x7f0700a5
			public static int Theme_AppCompat_Light = 2131165349;
			// aapt resource value: 0x7f0700a6
			public static int Theme_AppCompat_Light_DarkActionBar = 2131165350;
			// aapt resource value: 0x7f0700a7
			public static int Theme_AppCompat_Light_Dialog = 2131165351;
			// aapt resource value: 0x7f0700a8
			public static int Theme_AppCompat_Light_DialogWhenLarge = 2131165352;
			// aapt resource value: 0x7f0700a9
			public static int Theme_AppCompat_Light_NoActionBar = 2131165353;
			// aapt resource value: 0x7f0700aa
			public static int Theme_AppCompat_NoActionBar = 2131165354;
			// aapt resource value: 0x7f0700ef
			public static int Theme_IAPTheme = 2131165423;
			// aapt resource value: 0x7f070000
			public static int Theme_MediaRouter = 2131165184;
			// aapt resource value: 0x7f070001
			public static int Theme_MediaRouter_Light = 2131165185;
			// aapt resource value: 0x7f0700ab
			public static int ThemeOverlay_AppCompat = 2131165355;
			// aapt resource value: 0x7f0700ac
			public static int ThemeOverlay_AppCompat_ActionBar = 2131165356;
			// aapt resource value: 0x7f0700ad
			public static int ThemeOverlay_AppCompat_Dark = 2131165357;
			// aapt resource value: 0x7f0700ae
			public static int ThemeOverlay_AppCompat_Dark_ActionBar = 2131165358;
			// aapt resource value: 0x7f0700af
			public static int ThemeOverlay_AppCompat_Light = 2131165359;
			// aapt resource value: 0x7f0700f2
			public static int WalletFragmentDefaultButtonTextAppearance = 2131165426;
			// aapt resource value: 0x7f0700f1
			public static int WalletFragmentDefaultDetailsHeaderTextAppearance = 2131165425;
			// aapt resource value: 0x7f0700f0
			public static int WalletFragmentDefaultDetailsTextAppearance = 2131165424;
			// aapt resource value: 0x7f0700f3
			public static int WalletFragmentDefaultStyle = 2131165427;
			// aapt resource value: 0x7f0700b0
			public static int Widget_AppCompat_ActionBar = 2131165360;
			// aapt resource value: 0x7f0700b1
			public static int Widget_AppCompat_ActionBar_Solid = 2131165361;
			// aapt resource value: 0x7f0700b2
			public static int Widget_AppCompat_ActionBar_TabBar = 2131165362;
			// aapt resource value: 0x7f0700b3
			public static int Widget_AppCompat_ActionBar_TabText = 2131165363;
			// aapt resource value: 0x7f0700b4
			public static int Widget_AppCompat_ActionBar_TabView = 2131165364;
			// aapt resource value: 0x7f0700b5
			public static int Widget_AppCompat_ActionButton = 2131165365;
			// aapt resource value: 0x7f0700b6
			public static int Widget_AppCompat_ActionButton_CloseMode = 2131165366;
			// aapt resource value: 0x7f0700b7
			public static int Widget_AppCompat_ActionButton_Overflow = 2131165367;
			// aapt resource value: 0x7f0700b8
			public static int Widget_AppCompat_ActionMode = 2131165368;
			// aapt resource value: 0x7f0700b9
			public static int Widget_AppCompat_ActivityChooserView = 2131165369;
			// aapt resource value: 0x7f0700ba
			public static int Widget_AppCompat_AutoCompleteTextView = 2131165370;
			// aapt resource value: 0x7f0700bb
			public static int Widget_AppCompat_CompoundButton_Switch = 2131165371;
			// aapt resource value: 0x7f0700bc
			public static int Widget_AppCompat_DrawerArrowToggle = 2131165372;
			// aapt resource value: 0x7f0700bd
			public static int Widget_AppCompat_DropDownItem_Spinner = 2131165373;
			// aapt resource value: 0x7f0700be
			public static int Widget_AppCompat_EditText = 2131165374;
			// aapt resource value: 0x7f0700bf
			public static int Widget_AppCompat_Light_ActionBar = 2131165375;
			// aapt resource value: 0x7f0700c0
			public static int Widget_AppCompat_Light_ActionBar_Solid = 2131165376;
			// aapt resource value: 0x7f0700c1
			public static int Widget_AppCompat_Light_ActionBar_Solid_Inverse = 2131165377;
			// aapt resource value: 0x7f0700c2
			public static int Widget_AppCompat_Light_ActionBar_TabBar = 2131165378;
			// aapt resource value: 0x7f0700c3
			public static int Widget_AppCompat_Light_ActionBar_TabBar_Inverse = 2131165379;
			// aapt resource value: 0x7f0700c4
			public static int Widget_AppCompat_Light_ActionBar_TabText = 2131165380;
			// aapt resource value: 0x7f0700c5
			public static int Widget_AppCompat_Light_ActionBar_TabText_Inverse = 2131165381;
			// aapt resource value: 0x7f0700c6
			public static int Widget_AppCompat_Light_ActionBar_TabView = 2131165382;
			// aapt resource value: 0x7f0700c7
			public static int Widget_AppCompat_Light_ActionBar_TabView_Inverse = 2131165383;
			// aapt resource value: 0x7f0700c8
			public static int Widget_AppCompat_Light_ActionButton = 2131165384;
			// aapt resource value: 0x7f0700c9
			public static int Widget_AppCompat_Light_ActionButton_CloseMode = 2131165385;
			// aapt resource value: 0x7f0700ca
			public static int Widget_AppCompat_Light_ActionButton_Overflow = 2131165386;
			// aapt resource value: 0x7f0700cb
			public static int Widget_AppCompat_Light_ActionMode_Inverse = 2131165387;
			// aapt resource value: 0x7f0700cc
			public static int Widget_AppCompat_Light_ActivityChooserView = 2131165388;
			// aapt resource value: 0x7f0700cd
			public static int Widget_AppCompat_Light_AutoCompleteTextView = 2131165389;
			// aapt resource value: 0x7f0700ce
			public static int Widget_AppCompat_Light_DropDownItem_Spinner = 2131165390;
			// aapt resource value: 0x7f0700cf
			public static int Widget_AppCompat_Light_ListPopupWindow = 2131165391;
			// aapt resource value: 0x7f0700d0
			public static int Widget_AppCompat_Light_ListView_DropDown = 2131165392;
			// aapt resource value: 0x7f0700d1
			public static int Widget_AppCompat_Light_PopupMenu = 2131165393;
			// aapt resource value: 0x7f0700d2
			public static int Widget_AppCompat_Light_PopupMenu_Overflow = 2131165394;
			// aapt resource value: 0x7f0700d3
			public static int Widget_AppCompat_Light_SearchView = 2131165395;
			// aapt resource value: 0x7f0700d4
			public static int Widget_AppCompat_Light_Spinner_DropDown_ActionBar = 2131165396;
			// aapt resource value: 0x7f0700d5
			public static int Widget_AppCompat_ListPopupWindow = 2131165397;
			// aapt resource value: 0x7f0700d6
			public static int Widget_AppCompat_ListView_DropDown = 2131165398;
			// aapt resource value: 0x7f0700d7
			public static int Widget_AppCompat_ListView_Menu = 2131165399;
			// aapt resource value: 0x7f0700d8
			public static int Widget_AppCompat_PopupMenu = 2131165400;
			// aapt resource value: 0x7f0700d9
			public static int Widget_AppCompat_PopupMenu_Overflow = 2131165401;
			// aapt resource value: 0x7f0700da
			public static int Widget_AppCompat_PopupWindow = 2131165402;
			// aapt resource value: 0x7f0700db
			public static int Widget_AppCompat_ProgressBar = 2131165403;
			// aapt resource value: 0x7f0700dc
			public static int Widget_AppCompat_ProgressBar_Horizontal = 2131165404;
			// aapt resource value: 0x7f0700dd
			public static int Widget_AppCompat_SearchView = 2131165405;
			// aapt resource value: 0x7f0700de
			public static int Widget_AppCompat_Spinner = 2131165406;
			// aapt resource value: 0x7f0700df
			public static int Widget_AppCompat_Spinner_DropDown = 2131165407;
			// aapt resource value: 0x7f0700e0
			public static int Widget_AppCompat_Spinner_DropDown_ActionBar = 2131165408;
			// aapt resource value: 0x7f0700e1
			public static int Widget_AppCompat_Toolbar = 2131165409;
			// aapt resource value: 0x7f0700e2
			public static int Widget_AppCompat_Toolbar_Button_Navigation = 2131165410;
			// aapt resource value: 0x7f070002
			public static int Widget_MediaRouter_Light_MediaRouteButton = 2131165186;
			// aapt resource value: 0x7f070003
			public static int Widget_MediaRouter_MediaRouteButton = 2131165187;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Style() {}
		}
		
		public class Styleable {
			
			// aapt resource value: Styleable.ActionBar
			public static int[] ActionBar = new int[] {
				2130771974,
				2130771976,
				2130771977,
				2130771978,
				2130771979,
				2130771980,
				2130771981,
				2130771982,
				2130771983,
				2130771984,
				2130771985,
				2130771986,
				2130771987,
				2130771988,
				2130771989,
				2130771990,
				2130771991,
				2130771992,
				2130771993,
				2130771994,
				2130771995,
				2130771996,
				2130771997,
				2130771998,
				2130771999,
				2130772000,
				2130772086};
			
			// aapt resource value: 10
			public static int ActionBar_background = 10;
			
			// aapt resource value: 12
			public static int ActionBar_backgroundSplit = 12;
			
			// aapt resource value: 11
			public static int ActionBar_backgroundStacked = 11;
			
			// aapt resource value: 21
			public static int ActionBar_contentInsetEnd = 21;
			
			// aapt resource value: 22
			public static int ActionBar_contentInsetLeft = 22;
			
			// aapt resource value: 23
			public static int ActionBar_contentInsetRight = 23;
			
			// aapt resource value: 20
			public static int ActionBar_contentInsetStart = 20;
			
			// aapt resource value: 13
			public static int ActionBar_customNavigationLayout = 13;
			
			// aapt resource value: 3
			public static int ActionBar_displayOptions = 3;
			
			// aapt resource value: 9
			public static int ActionBar_divider = 9;
			
			// aapt resource value: 24
			public static int ActionBar_elevation = 24;
			
			// aapt resource value: 0
			public static int ActionBar_height = 0;
			
			// aapt resource value: 19
			public static int ActionBar_hideOnContentScroll = 19;
			
			// aapt resource value: 26
			public static int ActionBar_homeAsUpIndicator = 26;
			
			// aapt resource value: 14
			public static int ActionBar_homeLayout = 14;
			
			// aapt resource value: 7
			public static int ActionBar_icon = 7;
			
			// aapt resource value: 16
			public static int ActionBar_indeterminateProgressStyle = 16;
			
			// aapt resource value: 18
			public static int ActionBar_itemPadding = 18;
			
			// aapt resource value: 8
			public static int ActionBar_logo = 8;
			
			// aapt resource value: 2
			public static int ActionBar_navigationMode = 2;
			
			// aapt resource value: 25
			public static int ActionBar_popupTheme = 25;
			
			// aapt resource value: 17
			public static int ActionBar_progressBarPadding = 17;
			
			// aapt resource value: 15
			public static int ActionBar_progressBarStyle = 15;
			
			// aapt resource value: 4
			public static int ActionBar_subtitle = 4;
			
			// aapt resource value: 6
			public static int ActionBar_subtitleTextStyle = 6;
			
			// aapt resource value: 1
			public static int ActionBar_title = 1;
			
			// aapt resource value: 5
			public static int ActionBar_titleTextStyle = 5;
			
			// aapt resource value: Styleable.ActionBarLayout
			public static int[] ActionBarLayout = new int[] {
				16842931};
			
			// aapt resource value: 0
			public static int ActionBarLayout_android_layout_gravity = 0;
			
			// aapt resource value: Styleable.ActionMenuItemView
			public static int[] ActionMenuItemView = new int[] {
				16843071};
			
			// aapt resource value: 0
			public static int ActionMenuItemView_android_minWidth = 0;
			
			// aapt resource value: Styleable.ActionMenuView
			public static int[] ActionMenuView;
			
			// aapt resource value: Styleable.ActionMode
			public static int[] ActionMode = new int[] {
				2130771974,
				2130771980,
				2130771981,
				2130771985,
				2130771987,
				2130772001};
			
			// aapt resource value: 3
			public static int ActionMode_background = 3;
			
			// aapt resource value: 4
			public static int ActionMode_backgroundSplit = 4;
			
			// aapt resource value: 5
			public static int ActionMode_closeItemLayout = 5;
			
			// aapt resource value: 0
			public static int ActionMode_height = 0;
			
			// aapt resource value: 2
			public static int ActionMode_subtitleTextStyle = 2;
			
			// aapt resource value: 1
			public static int ActionMode_titleTextStyle = 1;
			
			// aapt resource value: Styleable.ActivityChooserView
			public static int[] ActivityChooserView = new int[] {
				2130772002,
				2130772003};
			
			// aapt resource value: 1
			public static int ActivityChooserView_expandActivityOverflowButtonDrawable = 1;
			
			// aapt resource value: 0
			public static int ActivityChooserView_initialActivityCount = 0;
			
			// aapt resource value: Styleable.AdsAttrs
			public static int[] AdsAttrs = new int[] {
				2130772142,
				2130772143,
				2130772144};
			
			// aapt resource value: 0
			public static int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public static int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public static int AdsAttrs_adUnitId = 2;
			
			// aapt resource value: Styleable.CompatTextView
			public static int[] CompatTextView = new int[] {
				2130772004};
			
			// aapt resource value: 0
			public static int CompatTextView_textAllCaps = 0;
			
			// aapt resource value: Styleable.DrawerArrowToggle
			public static int[] DrawerArrowToggle = new int[] {
				2130772005,
				2130772006,
				2130772007,
				2130772008,
				2130772009,
				2130772010,
				2130772011,
				2130772012};
			
			// aapt resource value: 6
			public static int DrawerArrowToggle_barSize = 6;
			
			// aapt resource value: 0
			public static int DrawerArrowToggle_color = 0;
			
			// aapt resource value: 2
			public static int DrawerArrowToggle_drawableSize = 2;
			
			// aapt resource value: 3
			public static int DrawerArrowToggle_gapBetweenBars = 3;
			
			// aapt resource value: 5
			public static int DrawerArrowToggle_middleBarArrowSize = 5;
			
			// aapt resource value: 1
			public static int DrawerArrowToggle_spinBars = 1;
			
			// aapt resource value: 7
			public static int DrawerArrowToggle_thickness = 7;
			
			// aapt resource value: 4
			public static int DrawerArrowToggle_topBottomBarArrowSize = 4;
			
			// aapt resource value: Styleable.LinearLayoutCompat
			public static int[] LinearLayoutCompat = new int[] {
				16842927,
				16842948,
				16843046,
				16843047,
				16843048,
				2130771984,
				2130772013,
				2130772014,
				2130772015};
			
			// aapt resource value: 2
			public static int LinearLayoutCompat_android_baselineAligned = 2;
			
			// aapt resource value: 3
			public static int LinearLayoutCompat_android_baselineAlignedChildIndex = 3;
			
			// aapt resource value: 0
			public static int LinearLayoutCompat_android_gravity = 0;
			
			// aapt resource value: 1
			public static int LinearLayoutCompat_android_orientation = 1;
			
			// aapt resource value: 4
			public static int LinearLayoutCompat_android_weightSum = 4;
			
			// aapt resource value: 5
			public static int LinearLayoutCompat_divider = 5;
			
			// aapt resource value: 8
			public static int LinearLayoutCompat_dividerPadding = 8;
			
			// aapt resource value: 6
			public static int LinearLayoutCompat_measureWithLargestChild = 6;
			
			// aapt resource value: 7
			public static int LinearLayoutCompat_showDividers = 7;
			
			// aapt resource value: Styleable.LinearLayoutCompat_Layout
			public static int[] LinearLayoutCompat_Layout = new int[] {
				16842931,
				16842996,
				16842997,
				16843137};
			
			// aapt resource value: 0
			public static int LinearLayoutCompat_Layout_android_layout_gravity = 0;
			
			// aapt resource value: 2
			public static int LinearLayoutCompat_Layout_android_layout_height = 2;
			
			// aapt resource value: 3
			public static int LinearLayoutCompat_Layout_android_layout_weight = 3;
			
			// aapt resource value: 1
			public static int LinearLayoutCompat_Layout_android_layout_width = 1;
			
			// aapt resource value: Styleable.ListPopupWindow
			public static int[] ListPopupWindow = new int[] {
				16843436,
				16843437};
			
			// aapt resource value: 0
			public static int ListPopupWindow_android_dropDownHorizontalOffset = 0;
			
			// aapt resource value: 1
			public static int ListPopupWindow_android_dropDownVerticalOffset = 1;
			
			// aapt resource value: Styleable.LoadingImageView
			public static int[] LoadingImageView = new int[] {
				2130772145,
				2130772146,
				2130772147};
			
			// aapt resource value: 2
			public static int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public static int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public static int LoadingImageView_imageAspectRatioAdjust = 0;
			
			// aapt resource value: Styleable.MapAttrs
			public static int[] MapAttrs = new int[] {
				2130772148,
				2130772149,
				2130772150,
				2130772151,
				2130772152,
				2130772153,
				2130772154,
				2130772155,
				2130772156,
				2130772157,
				2130772158,
				2130772159,
				2130772160,
				2130772161,
				2130772162,
				2130772163};
			
			// aapt resource value: 1
			public static int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public static int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public static int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public static int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public static int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public static int MapAttrs_liteMode = 6;
			
			// aapt resource value: 0
			public static int MapAttrs_mapType = 0;
			
			// aapt resource value: 7
			public static int MapAttrs_uiCompass = 7;
			
			// aapt resource value: 15
			public static int MapAttrs_uiMapToolbar = 15;
			
			// aapt resource value: 8
			public static int MapAttrs_uiRotateGestures = 8;
			
			// aapt resource value: 9
			public static int MapAttrs_uiScrollGestures = 9;
			
			// aapt resource value: 10
			public static int MapAttrs_uiTiltGestures = 10;
			
			// aapt resource value: 11
			public static int MapAttrs_uiZoomControls = 11;
			
			// aapt resource value: 12
			public static int MapAttrs_uiZoomGestures = 12;
			
			// aapt resource value: 13
			public static int MapAttrs_useViewLifecycle = 13;
			
			// aapt resource value: 14
			public static int MapAttrs_zOrderOnTop = 14;
			
			// aapt resource value: Styleable.MediaRouteButton
			public static int[] MediaRouteButton = new int[] {
				16843071,
				16843072,
				2130771972};
			
			// aapt resource value: 1
			public static int MediaRouteButton_android_minHeight = 1;
			
			// aapt resource value: 0
			public static int MediaRouteButton_android_minWidth = 0;
			
			// aapt resource value: 2
			public static int MediaRouteButton_externalRouteEnabledDrawable = 2;
			
			// aapt resource value: Styleable.MenuGroup
			public static int[] MenuGroup = new int[] {
				16842766,
				16842960,
				16843156,
				16843230,
				16843231,
				16843232};
			
			// aapt resource value: 5
			public static int MenuGroup_android_checkableBehavior = 5;
			
			// aapt resource value: 0
			public static int MenuGroup_android_enabled = 0;
			
			// aapt resource value: 1
			public static int MenuGroup_android_id = 1;
			
			// aapt resource value: 3
			public static int MenuGroup_android_menuCategory = 3;
			
			// aapt resource value: 4
			public static int MenuGroup_android_orderInCategory = 4;
			
			// aapt resource value: 2
			public static int MenuGroup_android_visible = 2;
			
			// aapt resource value: Styleable.MenuItem
			public static int[] MenuItem = new int[] {
				16842754,
				16842766,
				16842960,
				16843014,
				16843156,
				16843230,
				16843231,
				16843233,
				16843234,
				16843235,
				16843236,
				16843237,
				16843375,
				2130772016,
				2130772017,
				2130772018,
				2130772019};
			
			// aapt resource value: 14
			public static int MenuItem_actionLayout = 14;
			
			// aapt resource value: 16
			public static int MenuItem_actionProviderClass = 16;
			
			// aapt resource value: 15
			public static int MenuItem_actionViewClass = 15;
			
			// aapt resource value: 9
			public static int MenuItem_android_alphabeticShortcut = 9;
			
			// aapt resource value: 11
			public static int MenuItem_android_checkable = 11;
			
			// aapt resource value: 3
			public static int MenuItem_android_checked = 3;
			
			// aapt resource value: 1
			public static int MenuItem_android_enabled = 1;
			
			// aapt resource value: 0
			public static int MenuItem_android_icon = 0;
			
			// aapt resource value: 2
			public static int MenuItem_android_id = 2;
			
			// aapt resource value: 5
			public static int MenuItem_android_menuCategory = 5;
			
			// aapt resource value: 10
			public static int MenuItem_android_numericShortcut = 10;
			
			// aapt resource value: 12
			public static int MenuItem_android_onClick = 12;
			
			// aapt resource value: 6
			public static int MenuItem_android_orderInCategory = 6;
			
			// aapt resource value: 7
			public static int MenuItem_android_title = 7;
			
			// aapt resource value: 8
			public static int MenuItem_android_titleCondensed = 8;
			
			// aapt resource value: 4
			public static int MenuItem_android_visible = 4;
			
			// aapt resource value: 13
			public static int MenuItem_showAsAction = 13;
			
			// aapt resource value: Styleable.MenuView
			public static int[] MenuView = new int[] {
				16842926,
				16843052,
				16843053,
				16843054,
				16843055,
				16843056,
				16843057,
				2130772020};
			
			// aapt resource value: 4
			public static int MenuView_android_headerBackground = 4;
			
			// aapt resource value: 2
			public static int MenuView_android_horizontalDivider = 2;
			
			// aapt resource value: 5
			public static int MenuView_android_itemBackground = 5;
			
			// aapt resource value: 6
			public static int MenuView_android_itemIconDisabledAlpha = 6;
			
			// aapt resource value: 1
			public static int MenuView_android_itemTextAppearance = 1;
			
			// aapt resource value: 3
			public static int MenuView_android_verticalDivider = 3;
			
			// aapt resource value: 0
			public static int MenuView_android_windowAnimationStyle = 0;
			
			// aapt resource value: 7
			public static int MenuView_preserveIconSpacing = 7;
			
			// aapt resource value: Styleable.PopupWindow
			public static int[] PopupWindow = new int[] {
				16843126,
				2130772021};
			
			// aapt resource value: 0
			public static int PopupWindow_android_popupBackground = 0;
			
			// aapt resource value: 1
			public static int PopupWindow_overlapAnchor = 1;
			
			// aapt resource value: Styleable.PopupWindowBackgroundState
			public static int[] PopupWindowBackgroundState = new int[] {
				2130772022};
			
			// aapt resource value: 0
			public static int PopupWindowBackgroundState_state_above_anchor = 0;
			
			// aapt resource value: Styleable.SearchView
			public static int[] SearchView = new int[] {
				16842970,
				16843039,
				16843296,
				16843364,
				2130772023,
				2130772024,
				2130772025,
				2130772026,
				2130772027,
				2130772028,
				2130772029,
				2130772030,
				2130772031,
				2130772032,
				2130772033};
			
			// aapt resource value: 0
			public static int SearchView_android_focusable = 0;
			
			// aapt resource value: 3
			public static int SearchView_android_imeOptions = 3;
			
			// aapt resource value: 2
			public static int SearchView_android_inputType = 2;
			
			// aapt resource value: 1
			public static int SearchView_android_maxWidth = 1;
			
			// aapt resource value: 7
			public static int SearchView_closeIcon = 7;
			
			// aapt resource value: 11
			public static int SearchView_commitIcon = 11;
			
			// aapt resource value: 8
			public static int SearchView_goIcon = 8;
			
			// aapt resource value: 5
			public static int SearchView_iconifiedByDefault = 5;
			
			// aapt resource value: 4
			public static int SearchView_layout = 4;
			
			// aapt resource value: 13
			public static int SearchView_queryBackground = 13;
			
			// aapt resource value: 6
			public static int SearchView_queryHint = 6;
			
			// aapt resource value: 9
			public static int SearchView_searchIcon = 9;
			
			// aapt resource value: 14
			public static int SearchView_submitBackground = 14;
			
			// aapt resource value: 12
			public static int SearchView_suggestionRowLayout = 12;
			
			// aapt resource value: 10
			public static int SearchView_voiceIcon = 10;
			
			// aapt resource value: Styleable.Spinner
			public static int[] Spinner = new int[] {
				16842927,
				16842964,
				16843125,
				16843126,
				16843362,
				16843436,
				16843437,
				2130772034,
				2130772035,
				2130772036,
				2130772037};
			
			// aapt resource value: 1
			public static int Spinner_android_background = 1;
			
			// aapt resource value: 5
			public static int Spinner_android_dropDownHorizontalOffset = 5;
			
			// aapt resource value: 2
			public static int Spinner_android_dropDownSelector = 2;
			
			// aapt resource value: 6
			public static int Spinner_android_dropDownVerticalOffset = 6;
			
			// aapt resource value: 4
			public static int Spinner_android_dropDownWidth = 4;
			
			// aapt resource value: 0
			public static int Spinner_android_gravity = 0;
			
			// aapt resource value: 3
			public static int Spinner_android_popupBackground = 3;
			
			// aapt resource value: 10
			public static int Spinner_disableChildrenWhenDisabled = 10;
			
			// aapt resource value: 9
			public static int Spinner_popupPromptView = 9;
			
			// aapt resource value: 7
			public static int Spinner_prompt = 7;
			
			// aapt resource value: 8
			public static int Spinner_spinnerMode = 8;
			
			// aapt resource value: Styleable.SwitchCompat
			public static int[] SwitchCompat = new int[] {
				16843044,
				16843045,
				16843074,
				2130772038,
				2130772039,
				2130772040,
				2130772041,
				2130772042,
				2130772043,
				2130772044};
			
			// aapt resource value: 1
			public static int SwitchCompat_android_textOff = 1;
			
			// aapt resource value: 0
			public static int SwitchCompat_android_textOn = 0;
			
			// aapt resource value: 2
			public static int SwitchCompat_android_thumb = 2;
			
			// aapt resource value: 9
			public static int SwitchCompat_showText = 9;
			
			// aapt resource value: 8
			public static int SwitchCompat_splitTrack = 8;
			
			// aapt resource value: 6
			public static int SwitchCompat_switchMinWidth = 6;
			
			// aapt resource value: 7
			public static int SwitchCompat_switchPadding = 7;
			
			// aapt resource value: 5
			public static int SwitchCompat_switchTextAppearance = 5;
			
			// aapt resource value: 4
			public static int SwitchCompat_thumbTextPadding = 4;
			
			// aapt resource value: 3
			public static int SwitchCompat_track = 3;
			
			// aapt resource value: Styleable.Theme
			public static int[] Theme = new int[] {
				16842839,
				2130772045,
				2130772046,
				2130772047,
				2130772048,
				2130772049,
				2130772050,
				2130772051,
				2130772052,
				2130772053,
				2130772054,
				2130772055,
				2130772056,
				2130772057,
				2130772058,
				2130772059,
				2130772060,
				2130772061,
				2130772062,
				2130772063,
				2130772064,
				2130772065,
				2130772066,
				2130772067,
				2130772068,
				2130772069,
				2130772070,
				2130772071,
				2130772072,
				2130772073,
				2130772074,
				2130772075,
				2130772076,
				2130772077,
				2130772078,
				2130772079,
				2130772080,
				2130772081,
				2130772082,
				2130772083,
				2130772084,
				2130772085,
				2130772086,
				2130772087,
				2130772088,
				2130772089,
				2130772090,
				2130772091,
				2130772092,
				2130772093,
				2130772094,
				2130772095,
				2130772096,
				2130772097,
				2130772098,
				2130772099,
				2130772100,
				2130772101,
				2130772102,
				2130772103,
				2130772104,
				2130772105,
				2130772106,
				2130772107,
				2130772108,
				2130772109,
				2130772110,
				2130772111,
				2130772112,
				2130772113,
				2130772114,
				2130772115,
				2130772116,
				2130772117,
				2130772118,
				2130772119,
				2130772120,
				2130772121,
				2130772122,
				2130772123,
				2130772124,
				2130772125,
				2130772126};
			
			// aapt resource value: 19
			public static int Theme_actionBarDivider = 19;
			
			// aapt resource value: 20
			public static int Theme_actionBarItemBackground = 20;
			
			// aapt resource value: 13
			public static int Theme_actionBarPopupTheme = 13;
			
			// aapt resource value: 18
			public static int Theme_actionBarSize = 18;
			
			// aapt resource value: 15
			public static int Theme_actionBarSplitStyle = 15;
			
			// aapt resource value: 14
			public static int Theme_actionBarStyle = 14;
			
			// aapt resource value: 9
			public static int Theme_actionBarTabBarStyle = 9;
			
			// aapt resource value: 8
			public static int Theme_actionBarTabStyle = 8;
			
			// aapt resource value: 10
			public static int Theme_actionBarTabTextStyle = 10;
			
			// aapt resource value: 16
			public static int Theme_actionBarTheme = 16;
			
			// aapt resource value: 17
			public static int Theme_actionBarWidgetTheme = 17;
			
			// aapt resource value: 43
			public static int Theme_actionButtonStyle = 43;
			
			// aapt resource value: 38
			public static int Theme_actionDropDownStyle = 38;
			
			// aapt resource value: 21
			public static int Theme_actionMenuTextAppearance = 21;
			
			// aapt resource value: 22
			public static int Theme_actionMenuTextColor = 22;
			
			// aapt resource value: 25
			public static int Theme_actionModeBackground = 25;
			
			// aapt resource value: 24
			public static int Theme_actionModeCloseButtonStyle = 24;
			
			// aapt resource value: 27
			public static int Theme_actionModeCloseDrawable = 27;
			
			// aapt resource value: 29
			public static int Theme_actionModeCopyDrawable = 29;
			
			// aapt resource value: 28
			public static int Theme_actionModeCutDrawable = 28;
			
			// aapt resource value: 33
			public static int Theme_actionModeFindDrawable = 33;
			
			// aapt resource value: 30
			public static int Theme_actionModePasteDrawable = 30;
			
			// aapt resource value: 35
			public static int Theme_actionModePopupWindowStyle = 35;
			
			// aapt resource value: 31
			public static int Theme_actionModeSelectAllDrawable = 31;
			
			// aapt resource value: 32
			public static int Theme_actionModeShareDrawable = 32;
			
			// aapt resource value: 26
			public static int Theme_actionModeSplitBackground = 26;
			
			// aapt resource value: 23
			public static int Theme_actionModeStyle = 23;
			
			// aapt resource value: 34
			public static int Theme_actionModeWebSearchDrawable = 34;
			
			// aapt resource value: 11
			public static int Theme_actionOverflowButtonStyle = 11;
			
			// aapt resource value: 12
			public static int Theme_actionOverflowMenuStyle = 12;
			
			// aapt resource value: 50
			public static int Theme_activityChooserViewStyle = 50;
			
			// aapt resource value: 0
			public static int Theme_android_windowIsFloating = 0;
			
			// aapt resource value: 45
			public static int Theme_buttonBarButtonStyle = 45;
			
			// aapt resource value: 44
			public static int Theme_buttonBarStyle = 44;
			
			// aapt resource value: 77
			public static int Theme_colorAccent = 77;
			
			// aapt resource value: 81
			public static int Theme_colorButtonNormal = 81;
			
			// aapt resource value: 79
			public static int Theme_colorControlActivated = 79;
			
			// aapt resource value: 80
			public static int Theme_colorControlHighlight = 80;
			
			// aapt resource value: 78
			public static int Theme_colorControlNormal = 78;
			
			// aapt resource value: 75
			public static int Theme_colorPrimary = 75;
			
			// aapt resource value: 76
			public static int Theme_colorPrimaryDark = 76;
			
			// aapt resource value: 82
			public static int Theme_colorSwitchThumbNormal = 82;
			
			// aapt resource value: 49
			public static int Theme_dividerHorizontal = 49;
			
			// aapt resource value: 48
			public static int Theme_dividerVertical = 48;
			
			// aapt resource value: 67
			public static int Theme_dropDownListViewStyle = 67;
			
			// aapt resource value: 39
			public static int Theme_dropdownListPreferredItemHeight = 39;
			
			// aapt resource value: 56
			public static int Theme_editTextBackground = 56;
			
			// aapt resource value: 55
			public static int Theme_editTextColor = 55;
			
			// aapt resource value: 42
			public static int Theme_homeAsUpIndicator = 42;
			
			// aapt resource value: 74
			public static int Theme_listChoiceBackgroundIndicator = 74;
			
			// aapt resource value: 68
			public static int Theme_listPopupWindowStyle = 68;
			
			// aapt resource value: 62
			public static int Theme_listPreferredItemHeight = 62;
			
			// aapt resource value: 64
			public static int Theme_listPreferredItemHeightLarge = 64;
			
			// aapt resource value: 63
			public static int Theme_listPreferredItemHeightSmall = 63;
			
			// aapt resource value: 65
			public static int Theme_listPreferredItemPaddingLeft = 65;
			
			// aapt resource value: 66
			public static int Theme_listPreferredItemPaddingRight = 66;
			
			// aapt resource value: 71
			public static int Theme_panelBackground = 71;
			
			// aapt resource value: 73
			public static int Theme_panelMenuListTheme = 73;
			
			// aapt resource value: 72
			public static int Theme_panelMenuListWidth = 72;
			
			// aapt resource value: 53
			public static int Theme_popupMenuStyle = 53;
			
			// aapt resource value: 54
			public static int Theme_popupWindowStyle = 54;
			
			// aapt resource value: 61
			public static int Theme_searchViewStyle = 61;
			
			// aapt resource value: 46
			public static int Theme_selectableItemBackground = 46;
			
			// aapt resource value: 47
			public static int Theme_selectableItemBackgroundBorderless = 47;
			
			// aapt resource value: 41
			public static int Theme_spinnerDropDownItemStyle = 41;
			
			// aapt resource value: 40
			public static int Theme_spinnerStyle = 40;
			
			// aapt resource value: 57
			public static int Theme_switchStyle = 57;
			
			// aapt resource value: 36
			public static int Theme_textAppearanceLargePopupMenu = 36;
			
			// aapt resource value: 69
			public static int Theme_textAppearanceListItem = 69;
			
			// aapt resource value: 70
			public static int Theme_textAppearanceListItemSmall = 70;
			
			// aapt resource value: 59
			public static int Theme_textAppearanceSearchResultSubtitle = 59;
			
			// aapt resource value: 58
			public static int Theme_textAppearanceSearchResultTitle = 58;
			
			// aapt resource value: 37
			public static int Theme_textAppearanceSmallPopupMenu = 37;
			
			// aapt resource value: 60
			public static int Theme_textColorSearchUrl = 60;
			
			// aapt resource value: 52
			public static int Theme_toolbarNavigationButtonStyle = 52;
			
			// aapt resource value: 51
			public static int Theme_toolbarStyle = 51;
			
			// aapt resource value: 1
			public static int Theme_windowActionBar = 1;
			
			// aapt resource value: 2
			public static int Theme_windowActionBarOverlay = 2;
			
			// aapt resource value: 3
			public static int Theme_windowActionModeOverlay = 3;
			
			// aapt resource value: 7
			public static int Theme_windowFixedHeightMajor = 7;
			
			// aapt resource value: 5
			public static int Theme_windowFixedHeightMinor = 5;
			
			// aapt resource value: 4
			public static int Theme_windowFixedWidthMajor = 4;
			
			// aapt resource value: 6
			public static int Theme_windowFixedWidthMinor = 6;
			
			// aapt resource value: Styleable.Toolbar
			public static int[] Toolbar = new int[] {
				16842927,
				16843072,
				2130771976,
				2130771979,
				2130771995,
				2130771996,
				2130771997,
				2130771998,
				2130772000,
				2130772127,
				2130772128,
				2130772129,
				2130772130,
				2130772131,
				2130772132,
				2130772133,
				2130772134,
				2130772135,
				2130772136,
				2130772137,
				2130772138,
				2130772139};
			
			// aapt resource value: 0
			public static int Toolbar_android_gravity = 0;
			
			// aapt resource value: 1
			public static int Toolbar_android_minHeight = 1;
			
			// aapt resource value: 19
			public static int Toolbar_collapseContentDescription = 19;
			
			// aapt resource value: 18
			public static int Toolbar_collapseIcon = 18;
			
			// aapt resource value: 5
			public static int Toolbar_contentInsetEnd = 5;
			
			// aapt resource value: 6
			public static int Toolbar_contentInsetLeft = 6;
			
			// aapt resource value: 7
			public static int Toolbar_contentInsetRight = 7;
			
			// aapt resource value: 4
			public static int Toolbar_contentInsetStart = 4;
			
			// aapt resource value: 16
			public static int Toolbar_maxButtonHeight = 16;
			
			// aapt resource value: 21
			public static int Toolbar_navigationContentDescription = 21;
			
			// aapt resource value: 20
			public static int Toolbar_navigationIcon = 20;
			
			// aapt resource value: 8
			public static int Toolbar_popupTheme = 8;
			
			// aapt resource value: 3
			public static int Toolbar_subtitle = 3;
			
			// aapt resource value: 10
			public static int Toolbar_subtitleTextAppearance = 10;
			
			// aapt resource value: 17
			public static int Toolbar_theme = 17;
			
			// aapt resource value: 2
			public static int Toolbar_title = 2;
			
			// aapt resource value: 15
			public static int Toolbar_titleMarginBottom = 15;
			
			// aapt resource value: 13
			public static int Toolbar_titleMarginEnd = 13;
			
			// aapt resource value: 12
			public static int Toolbar_titleMarginStart = 12;
			
			// aapt resource value: 14
			public static int Toolbar_titleMarginTop = 14;
			
			// aapt resource value: 11
			public static int Toolbar_titleMargins = 11;
			
			// aapt resource value: 9
			public static int Toolbar_titleTextAppearance = 9;
			
			// aapt resource value: Styleable.View
			public static int[] View = new int[] {
				16842970,
				2130772140,
				2130772141};
			
			// aapt resource value: 0
			public static int View_android_focusable = 0;
			
			// aapt resource value: 2
			public static int View_paddingEnd = 2;
			
			// aapt resource value: 1
			public static int View_paddingStart = 1;
			
			// aapt resource value: Styleable.ViewStubCompat
			public static int[] ViewStubCompat = new int[] {
				16842960,
				16842994,
				16842995};
			
			// aapt resource value: 0
			public static int ViewStubCompat_android_id = 0;
			
			// aapt resource value: 2
			public static int ViewStubCompat_android_inflatedId = 2;
			
			// aapt resource value: 1
			public static int ViewStubCompat_android_layout = 1;
			
			// aapt resource value: Styleable.WalletFragmentOptions
			public static int[] WalletFragmentOptions = new int[] {
				2130772164,
				2130772165,
				2130772166,
				2130772167};
			
			// aapt resource value: 0
			public static int WalletFragmentOptions_appTheme = 0;
			
			// aapt resource value: 1
			public static int WalletFragmentOptions_environment = 1;
			
			// aapt resource value: 3
			public static int WalletFragmentOptions_fragmentMode = 3;
			
			// aapt resource value: 2
			public static int WalletFragmentOptions_fragmentStyle = 2;
			
			// aapt resource value: Styleable.WalletFragmentStyle
			public static int[] WalletFragmentStyle = new int[] {
				2130772168,
				2130772169,
				2130772170,
				2130772171,
				2130772172,
				2130772173,
				2130772174,
				2130772175,
				2130772176,
				2130772177,
				2130772178};
			
			// aapt resource value: 3
			public static int WalletFragmentStyle_buyButtonAppearance = 3;
			
			// aapt resource value: 0
			public static int WalletFragmentStyle_buyButtonHeight = 0;
			
			// aapt resource value: 2
			public static int WalletFragmentStyle_buyButtonText = 2;
			
			// aapt resource value: 1
			public static int WalletFragmentStyle_buyButtonWidth = 1;
			
			// aapt resource value: 6
			public static int WalletFragmentStyle_maskedWalletDetailsBackground = 6;
			
			// aapt resource value: 8
			public static int WalletFragmentStyle_maskedWalletDetailsButtonBackground = 8;
			
			// aapt resource value: 7
			public static int WalletFragmentStyle_maskedWalletDetailsButtonTextAppearance = 7;
			
			// aapt resource value: 5
			public static int WalletFragmentStyle_maskedWalletDetailsHeaderTextAppearance = 5;
			
			// aapt resource value: 10
			public static int WalletFragmentStyle_maskedWalletDetailsLogoImageType = 10;
			
			// aapt resource value: 9
			public static int WalletFragmentStyle_maskedWalletDetailsLogoTextColor = 9;
			
			// aapt resource value: 4
			public static int WalletFragmentStyle_maskedWalletDetailsTextAppearance = 4;
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Styleable() {}
		}
	}
}
