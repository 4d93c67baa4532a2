#pragma warning disable 1591

namespace Nokia.Entertainment.Music.Client.Nokia_Entertainment_Music_Client_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
    private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
    {
      global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
      XamlUserType userType;
      string typeName = _typeNameTable[typeIndex];
      global::System.Type type = _typeTable[typeIndex];
	  switch(typeIndex)
	  {
	    case 0:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_0_SongCountConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 1:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 2:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_2_EnumToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 3:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_3_DurationConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 4:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_4_GarvaToCountConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 5:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_5_BooleanToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 6:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_6_BooleanToEnabledOpacityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 7:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_7_StringFormatConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 8:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_8_StringToFontStyleConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 9:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_9_LowercaseConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 10:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_10_InvertedBooleanToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 11:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_11_CountToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 12:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_12_InvertedCountToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 13:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_13_NullToVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 14:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_14_NullToBoolConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 15:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_15_CommandCanExecuteToVisibilityConveter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 16:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_16_PercentageConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 17:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_17_ReleaseYearConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 18:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_18_InvertedBooleanConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 19:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_19_TimespanToDurationStringConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 20:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_20_CountToBooleanConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 21:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_21_MultiplicationConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 22:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_22_BooleanToSelectionModeConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 23:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_23_SubscriptionTransactionStateToBooleanConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 24:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_24_PaymentTemplateConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 25:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_25_DayConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 26:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_26_BooleanToScrollModeConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 27:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_27_PaymentPriceFormatConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 28:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_28_DownloadStatusConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 29:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_29_PaymentHeaderTemplateConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 30:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_30_ThumbnailsConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 31:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_31_ProductMedadataConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 32:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_32_ParentalAdvisoryVisibilityConverter;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 33:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		userType.AddMemberName("A");
		userType.AddMemberName("B");
		userType.AddMemberName("G");
		userType.AddMemberName("R");
		xamlType = userType;
		break;
	    case 34:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		xamlType = userType;
		break;
	    case 35:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 36:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_36_ProductPopup;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 37:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 38:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 39:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_39_StaticNotifications;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 40:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_40_PaymentControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 41:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_41_MiniPlayer;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 42:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_42_NokiaMusicPlusUpsellBar;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 43:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.Activator = Activate_43_ApplicationProgressControl;
		userType.AddMemberName("IsBusy");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 44:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 45:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_45_ImageFader;
		userType.AddMemberName("Source");
		userType.AddMemberName("DefaultSource");
		userType.AddMemberName("MaxOpacity");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 46:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 47:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 48:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.TextBox"));
		userType.Activator = Activate_48_ExtendedTextBox;
		userType.AddMemberName("Text");
		userType.AddMemberName("ImmediateUpdates");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 49:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 50:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 51:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Button"));
		userType.Activator = Activate_51_ConfirmButton;
		userType.AddMemberName("ConfirmBodyKey");
		userType.AddMemberName("ConfirmCommand");
		userType.AddMemberName("ConfirmNoKey");
		userType.AddMemberName("ConfirmTitleKey");
		userType.AddMemberName("ConfirmYesKey");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 52:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 53:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 54:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ComboBox"));
		userType.Activator = Activate_54_ExtendedComboBox;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 55:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 56:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 57:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_57_PaymentAddressTemplateSelector;
		userType.AddMemberName("AddAddressTemplate");
		userType.AddMemberName("DefaultTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 58:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 59:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 60:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageFader"));
		userType.Activator = Activate_60_PlaylistItemImage;
		userType.AddMemberName("PlaylistItem");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 61:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.AppBar"));
		userType.Activator = Activate_61_ApplicationBar;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 62:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 63:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_63_FavouriteArtistForPlayMeTemplateSelector;
		userType.AddMemberName("DefaultFavouriteArtistTemplate");
		userType.AddMemberName("AddPlayMeTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 64:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_64_AddFavouritesForPlayMeControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 65:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_65_ThumbPopupMessageControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 66:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_66_ThumbsControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 67:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.Favourites.AddFavouritesForPlayMeViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 68:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 69:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 70:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Favourites.AddFavouritesForPlayMeViewTypeDef"));
		userType.Activator = Activate_70_AddFavouritesForPlayMeForPlayMeView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 71:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.TextBox"));
		userType.Activator = Activate_71_WatermarkTextBox;
		userType.AddMemberName("WatermarkText");
		userType.AddMemberName("Watermark");
		userType.AddMemberName("WatermarkTextStyle");
		xamlType = userType;
		break;
	    case 72:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 73:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.Activator = Activate_73_ArtistPicker;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 74:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_74_FavouriteControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 75:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Flyout"));
		userType.Activator = Activate_75_FavouriteArtistAdded;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 76:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 77:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Flyout"));
		userType.Activator = Activate_77_FavouriteArtistRemoved;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 78:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_78_FavouriteArtistTemplateSelector;
		userType.AddMemberName("DefaultFavouriteArtistTemplate");
		userType.AddMemberName("AddFavouriteArtistTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 79:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_79_FavouriteArtistsPanel;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 80:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.Inbox.InboxViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 81:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 82:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_82_InboxItemTemplateSelector;
		userType.AddMemberName("InboxItemGigReadTemplate");
		userType.AddMemberName("InboxItemGigUnreadTemplate");
		userType.AddMemberName("InboxItemGigsReadTemplate");
		userType.AddMemberName("InboxItemGigsUnreadTemplate");
		userType.AddMemberName("InboxItemAlbumReadTemplate");
		userType.AddMemberName("InboxItemAlbumUnreadTemplate");
		userType.AddMemberName("InboxItemMiscReadTemplate");
		userType.AddMemberName("InboxItemMiscUnreadTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 83:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxViewTypeDef"));
		userType.Activator = Activate_83_InboxView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 84:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_84_Gigs;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 85:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Button"));
		userType.Activator = Activate_85_SmartButton;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 86:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.Activator = Activate_86_GalleryThumbnail;
		userType.AddMemberName("Images");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 87:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.CollectionAdd = VectorAdd_87_List;
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 88:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.AddMemberName("AbsolutePath");
		userType.AddMemberName("AbsoluteUri");
		userType.AddMemberName("Authority");
		userType.AddMemberName("DnsSafeHost");
		userType.AddMemberName("Fragment");
		userType.AddMemberName("Host");
		userType.AddMemberName("HostNameType");
		userType.AddMemberName("IsAbsoluteUri");
		userType.AddMemberName("IsDefaultPort");
		userType.AddMemberName("IsFile");
		userType.AddMemberName("IsLoopback");
		userType.AddMemberName("IsUnc");
		userType.AddMemberName("LocalPath");
		userType.AddMemberName("OriginalString");
		userType.AddMemberName("PathAndQuery");
		userType.AddMemberName("Port");
		userType.AddMemberName("Query");
		userType.AddMemberName("Scheme");
		userType.AddMemberName("Segments");
		userType.AddMemberName("UserEscaped");
		userType.AddMemberName("UserInfo");
		xamlType = userType;
		break;
	    case 89:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
		userType.AddEnumValue("Unknown",  global::System.UriHostNameType.Unknown);
		userType.AddEnumValue("Basic",  global::System.UriHostNameType.Basic);
		userType.AddEnumValue("Dns",  global::System.UriHostNameType.Dns);
		userType.AddEnumValue("IPv4",  global::System.UriHostNameType.IPv4);
		userType.AddEnumValue("IPv6",  global::System.UriHostNameType.IPv6);
		xamlType = userType;
		break;
	    case 90:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		xamlType = userType;
		break;
	    case 91:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 92:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Array"));
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 93:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		xamlType = userType;
		break;
	    case 94:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_94_ArtistBio;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 95:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
		userType.Activator = Activate_95_WrapPanel;
		userType.AddMemberName("ItemHeight");
		userType.AddMemberName("ItemWidth");
		userType.AddMemberName("Orientation");
		xamlType = userType;
		break;
	    case 96:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 97:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 98:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_98_Mixes;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 99:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_99_Tweets;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 100:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.FTU.FtuViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 101:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 102:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Startup.FtuViewTypeDef"));
		userType.Activator = Activate_102_FtuView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 103:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase"));
		userType.Activator = Activate_103_MyMusicAlbumByName;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 104:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.AddMemberName("Index");
		userType.AddMemberName("Album");
		userType.AddMemberName("Artist");
		userType.AddMemberName("Genre");
		userType.AddMemberName("SongCount");
		userType.AddMemberName("ReleaseYear");
		userType.AddMemberName("Songs");
		userType.AddMemberName("ReadIndex");
		userType.AddMemberName("IsIndexCard");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 105:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 106:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong>"));
		userType.CollectionAdd = VectorAdd_106_ObservableCollection;
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 107:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_107_Collection;
		userType.CollectionAdd = VectorAdd_107_Collection;
		xamlType = userType;
		break;
	    case 108:
		userType = new XamlUserType(this, typeName, type,null);
		userType.AddMemberName("Id");
		userType.AddMemberName("Path");
		userType.AddMemberName("Name");
		userType.AddMemberName("Index");
		userType.AddMemberName("Duration");
		userType.AddMemberName("ReleaseYear");
		userType.AddMemberName("IsDrm");
		userType.AddMemberName("LastPlayed");
		userType.AddMemberName("MediaSource");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 109:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 110:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 111:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 112:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
		userType.AddEnumValue("LocalLibrary",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource.LocalLibrary);
		userType.AddEnumValue("Network",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource.Network);
		userType.AddEnumValue("Cloud",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource.Cloud);
		userType.AddEnumValue("LocalFileLaunch",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource.LocalFileLaunch);
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 113:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase"));
		userType.Activator = Activate_113_MyMusicAlbumByGenre;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 114:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase"));
		userType.Activator = Activate_114_MyMusicAlbumByArtist;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 115:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_115_MyMusicSongMinimal;
		userType.AddMemberName("Id");
		userType.AddMemberName("Name");
		userType.AddMemberName("Artist");
		userType.AddMemberName("Album");
		userType.AddMemberName("Genre");
		userType.AddMemberName("IsIndexCard");
		userType.AddMemberName("ReleaseYear");
		userType.AddMemberName("ReadIndex");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 116:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal"));
		userType.Activator = Activate_116_MyMusicSong;
		userType.AddMemberName("Index");
		userType.AddMemberName("Duration");
		userType.AddMemberName("IsDrm");
		userType.AddMemberName("Path");
		userType.AddMemberName("LastPlayed");
		userType.AddMemberName("MediaSource");
		userType.AddMemberName("ThumbnailMissing");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 117:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase"));
		userType.Activator = Activate_117_MyMusicAlbumByArtistGroup;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 118:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.AddMemberName("IsActive");
		userType.AddMemberName("ReadIndex");
		userType.AddMemberName("Key");
		userType.AddMemberName("Album");
		userType.AddMemberName("Artist");
		userType.AddMemberName("Genre");
		userType.AddMemberName("IsIndexCard");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 119:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase"));
		userType.Activator = Activate_119_MyMusicAlbumByGenreGroup;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 120:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase"));
		userType.Activator = Activate_120_MyMusicRecentAlbum;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 121:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_121_MyMusicImageFader;
		userType.AddMemberName("FadeDuration");
		userType.AddMemberName("Media");
		userType.AddMemberName("DefaultSource");
		userType.AddMemberName("Fill");
		userType.AddMemberName("BackgroundOpacity");
		userType.AddMemberName("Mode");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 122:
		userType = new XamlUserType(this, typeName, type,null);
		userType.SetIsReturnTypeStub();
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 123:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 124:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
		userType.AddEnumValue("Album",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail.ThumbnailCacheMode.Album);
		userType.AddEnumValue("Artist",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail.ThumbnailCacheMode.Artist);
		userType.AddEnumValue("Genre",  global::Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail.ThumbnailCacheMode.Genre);
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 125:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_125_StaticNotificationTemplateSelector;
		userType.AddMemberName("InternetConnectionTemplate");
		userType.AddMemberName("StoreDownloadTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 126:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.Activator = Activate_126_DelayedLoadControl;
		userType.AddMemberName("Delay");
		userType.AddMemberName("ContentTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 127:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 128:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_128_ArtistImageFader;
		userType.AddMemberName("DefaultSource");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 129:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_129_ImageSlideshow;
		userType.AddMemberName("DefaultSource");
		userType.AddMemberName("Source");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 130:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.ObservableCollection`1<System.Uri>"));
		userType.CollectionAdd = VectorAdd_130_OptimisedObservableCollection;
		userType.SetIsReturnTypeStub();
		xamlType = userType;
		break;
	    case 131:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<System.Uri>"));
		userType.Activator = Activate_131_ObservableCollection;
		userType.CollectionAdd = VectorAdd_131_ObservableCollection;
		xamlType = userType;
		break;
	    case 132:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_132_Collection;
		userType.CollectionAdd = VectorAdd_132_Collection;
		xamlType = userType;
		break;
	    case 133:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_133_MyMusicAlbumPopup;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 134:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		userType.Activator = Activate_134_VisualStateSetter;
		userType.AddMemberName("State");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 135:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 136:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
		userType.Activator = Activate_136_TransitioningContentControl;
		userType.AddMemberName("Transition");
		userType.AddMemberName("IsTransitioning");
		userType.AddMemberName("RestartTransitionOnContentChange");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 137:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.Downloads.DownloadViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 138:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 139:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Downloads.DownloadTypeDef"));
		userType.Activator = Activate_139_Download;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 140:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Grid"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 141:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 142:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_142_LyricTemplateSelector;
		userType.AddMemberName("DefaultLyricTemplate");
		userType.AddMemberName("FirstLyricTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 143:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ListView"));
		userType.Activator = Activate_143_LyricListView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 144:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 145:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_145_Lyrics;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 146:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist.MoreFromArtistViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 147:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 148:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ArtistDetailsTypeDef"));
		userType.Activator = Activate_148_ArtistDetails;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 149:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist.PictureGalleryViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 150:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 151:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ImageGalleryTypeDef"));
		userType.Activator = Activate_151_PictureGallery;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 152:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_152_MyMusicTemplateSelector;
		userType.AddMemberName("DefaultMyMusicTemplate");
		userType.AddMemberName("GoToMyMusicTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 153:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_153_MyMusicPanel;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 154:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.MyMusic.MyMusicViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 155:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 156:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_156_ActiveToBackgroundTemplateSelector;
		userType.AddMemberName("ActiveTemplate");
		userType.AddMemberName("InactiveTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 157:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_157_IndexCardTemplateSelector;
		userType.AddMemberName("IndexCardTemplate");
		userType.AddMemberName("NormalTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 158:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MyMusic.MyMusicViewTypeDef"));
		userType.Activator = Activate_158_MyMusicView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 159:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_159_PlayerQueue;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 160:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Slider"));
		userType.Activator = Activate_160_PlayerSlider;
		userType.AddMemberName("Position");
		userType.AddMemberName("SeekContext");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 161:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 162:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_162_PlayerTransportControls;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 163:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_163_RadioHistory;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 164:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_164_TrackDetails;
		userType.AddMemberName("Player");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 165:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Music.Features.Utilities.NotifyPropertyChangedBase"));
		userType.SetIsReturnTypeStub();
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 166:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
		xamlType = userType;
		break;
	    case 167:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.SettingsFlyout"));
		userType.Activator = Activate_167_AboutView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 168:
		xamlType = new XamlSystemBaseType(typeName, type);
		break;
	    case 169:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.MainViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 170:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 171:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
		userType.Activator = Activate_171_SearchControl;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 172:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_172_RadioCreateView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 173:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_173_ApplicationUpdate;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 174:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_174_RadioOfflineStation;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 175:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_175_RadioCreatePanel;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 176:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_176_RadioTopStations;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 177:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_177_RadioRecentMixes;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 178:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MusicUserControl"));
		userType.Activator = Activate_178_Player;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 179:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MainPageTypeDef"));
		userType.Activator = Activate_179_MainPage;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 180:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.SettingsFlyout"));
		userType.Activator = Activate_180_NetPromoterScoreEntry;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 181:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_181_DefaultStationArtworkTemplateSelector;
		userType.AddMemberName("ArtistTemplate");
		userType.AddMemberName("CuratedTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 182:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_182_ArtistMixTemplateSelector;
		userType.AddMemberName("DefaultTemplate");
		userType.AddMemberName("CreateArtistMixButtonTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 183:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.DefaultStationArtworkTemplateSelector"));
		userType.Activator = Activate_183_RecentMixTemplateSelector;
		userType.AddMemberName("RecentMixPlayMeTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 184:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.Radio.RadioStationsViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 185:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 186:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Radio.RadioStationsTypeDef"));
		userType.Activator = Activate_186_RadioStations;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 187:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.SettingsFlyout"));
		userType.Activator = Activate_187_LicenseView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 188:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.SettingsFlyout"));
		userType.Activator = Activate_188_NokiaMusicPlus;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 189:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.SettingsFlyout"));
		userType.Activator = Activate_189_Options;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 190:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.MusicPageBase`1<Nokia.Entertainment.Music.Client.ViewModels.Store.SearchResultsViewModel>"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 191:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 192:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
		userType.Activator = Activate_192_SearchResultTemplateSelector;
		userType.AddMemberName("DefaultTemplate");
		userType.AddMemberName("AlbumTemplate");
		userType.AddMemberName("SongTemplate");
		userType.AddMemberName("ArtistTemplate");
		userType.AddMemberName("RadioTemplate");
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    case 193:
		userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Search.SearchResultsViewTypeDef"));
		userType.Activator = Activate_193_SearchResultsView;
		userType.SetIsLocalType();
		xamlType = userType;
		break;
	    }
	  return xamlType;
    }
    }
}

#pragma warning restore 1591
