#pragma warning disable 1591

namespace Nokia.Entertainment.Music.Client.Nokia_Entertainment_Music_Client_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::Windows.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            XamlMember xamlMember = null;
            global::Windows.UI.Xaml.Markup.IXamlUserType xamlUserType;
            switch (longMemberName)
            {

            case "Windows.UI.Color.A":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new XamlMember(this, "A", "Byte");
                xamlMember.Getter = get_0_Color_A;
                xamlMember.Setter = set_0_Color_A;
                  
                  break;

            case "Windows.UI.Color.B":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new XamlMember(this, "B", "Byte");
                xamlMember.Getter = get_1_Color_B;
                xamlMember.Setter = set_1_Color_B;
                  
                  break;

            case "Windows.UI.Color.G":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new XamlMember(this, "G", "Byte");
                xamlMember.Getter = get_2_Color_G;
                xamlMember.Setter = set_2_Color_G;
                  
                  break;

            case "Windows.UI.Color.R":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new XamlMember(this, "R", "Byte");
                xamlMember.Getter = get_3_Color_R;
                xamlMember.Setter = set_3_Color_R;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ApplicationProgressControl.IsBusy":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ApplicationProgressControl");
                xamlMember = new XamlMember(this, "IsBusy", "Boolean");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_4_ApplicationProgressControl_IsBusy;
                xamlMember.Setter = set_4_ApplicationProgressControl_IsBusy;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ImageFader.Source":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageFader");
                xamlMember = new XamlMember(this, "Source", "Windows.UI.Xaml.Media.ImageSource");
                xamlMember.Getter = get_5_ImageFader_Source;
                xamlMember.Setter = set_5_ImageFader_Source;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ImageFader.DefaultSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageFader");
                xamlMember = new XamlMember(this, "DefaultSource", "Windows.UI.Xaml.Media.ImageSource");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_6_ImageFader_DefaultSource;
                xamlMember.Setter = set_6_ImageFader_DefaultSource;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ImageFader.MaxOpacity":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageFader");
                xamlMember = new XamlMember(this, "MaxOpacity", "Double");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_7_ImageFader_MaxOpacity;
                xamlMember.Setter = set_7_ImageFader_MaxOpacity;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ExtendedTextBox.Text":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ExtendedTextBox");
                xamlMember = new XamlMember(this, "Text", "String");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_8_ExtendedTextBox_Text;
                xamlMember.Setter = set_8_ExtendedTextBox_Text;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ExtendedTextBox.ImmediateUpdates":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ExtendedTextBox");
                xamlMember = new XamlMember(this, "ImmediateUpdates", "Boolean");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_9_ExtendedTextBox_ImmediateUpdates;
                xamlMember.Setter = set_9_ExtendedTextBox_ImmediateUpdates;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ConfirmButton.ConfirmBodyKey":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ConfirmButton");
                xamlMember = new XamlMember(this, "ConfirmBodyKey", "String");
                xamlMember.Getter = get_10_ConfirmButton_ConfirmBodyKey;
                xamlMember.Setter = set_10_ConfirmButton_ConfirmBodyKey;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ConfirmButton.ConfirmCommand":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ConfirmButton");
                xamlMember = new XamlMember(this, "ConfirmCommand", "Object");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_11_ConfirmButton_ConfirmCommand;
                xamlMember.Setter = set_11_ConfirmButton_ConfirmCommand;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ConfirmButton.ConfirmNoKey":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ConfirmButton");
                xamlMember = new XamlMember(this, "ConfirmNoKey", "String");
                xamlMember.Getter = get_12_ConfirmButton_ConfirmNoKey;
                xamlMember.Setter = set_12_ConfirmButton_ConfirmNoKey;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ConfirmButton.ConfirmTitleKey":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ConfirmButton");
                xamlMember = new XamlMember(this, "ConfirmTitleKey", "String");
                xamlMember.Getter = get_13_ConfirmButton_ConfirmTitleKey;
                xamlMember.Setter = set_13_ConfirmButton_ConfirmTitleKey;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ConfirmButton.ConfirmYesKey":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ConfirmButton");
                xamlMember = new XamlMember(this, "ConfirmYesKey", "String");
                xamlMember.Getter = get_14_ConfirmButton_ConfirmYesKey;
                xamlMember.Setter = set_14_ConfirmButton_ConfirmYesKey;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.PaymentAddressTemplateSelector.AddAddressTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.PaymentAddressTemplateSelector");
                xamlMember = new XamlMember(this, "AddAddressTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_15_PaymentAddressTemplateSelector_AddAddressTemplate;
                xamlMember.Setter = set_15_PaymentAddressTemplateSelector_AddAddressTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.PaymentAddressTemplateSelector.DefaultTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.PaymentAddressTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_16_PaymentAddressTemplateSelector_DefaultTemplate;
                xamlMember.Setter = set_16_PaymentAddressTemplateSelector_DefaultTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.PlaylistItemImage.PlaylistItem":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.PlaylistItemImage");
                xamlMember = new XamlMember(this, "PlaylistItem", "Object");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_17_PlaylistItemImage_PlaylistItem;
                xamlMember.Setter = set_17_PlaylistItemImage_PlaylistItem;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistForPlayMeTemplateSelector.DefaultFavouriteArtistTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistForPlayMeTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultFavouriteArtistTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_18_FavouriteArtistForPlayMeTemplateSelector_DefaultFavouriteArtistTemplate;
                xamlMember.Setter = set_18_FavouriteArtistForPlayMeTemplateSelector_DefaultFavouriteArtistTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistForPlayMeTemplateSelector.AddPlayMeTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistForPlayMeTemplateSelector");
                xamlMember = new XamlMember(this, "AddPlayMeTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_19_FavouriteArtistForPlayMeTemplateSelector_AddPlayMeTemplate;
                xamlMember.Setter = set_19_FavouriteArtistForPlayMeTemplateSelector_AddPlayMeTemplate;
                  
                  break;

            case "WinRTXamlToolkit.Controls.WatermarkTextBox.WatermarkText":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WatermarkTextBox");
                xamlMember = new XamlMember(this, "WatermarkText", "String");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_20_WatermarkTextBox_WatermarkText;
                xamlMember.Setter = set_20_WatermarkTextBox_WatermarkText;
                  
                  break;

            case "WinRTXamlToolkit.Controls.WatermarkTextBox.Watermark":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WatermarkTextBox");
                xamlMember = new XamlMember(this, "Watermark", "Object");
                 
                 xamlMember.SetIsDependencyProperty();

                   xamlMember.Getter = get_21_WatermarkTextBox_Watermark;
                xamlMember.Setter = set_21_WatermarkTextBox_Watermark;
                  
                  break;

            case "WinRTXamlToolkit.Controls.WatermarkTextBox.WatermarkTextStyle":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WatermarkTextBox");
                xamlMember = new XamlMember(this, "WatermarkTextStyle", "Windows.UI.Xaml.Style");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_22_WatermarkTextBox_WatermarkTextStyle;
                xamlMember.Setter = set_22_WatermarkTextBox_WatermarkTextStyle;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistTemplateSelector.DefaultFavouriteArtistTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultFavouriteArtistTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_23_FavouriteArtistTemplateSelector_DefaultFavouriteArtistTemplate;
                xamlMember.Setter = set_23_FavouriteArtistTemplateSelector_DefaultFavouriteArtistTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistTemplateSelector.AddFavouriteArtistTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.FavouriteArtistTemplateSelector");
                xamlMember = new XamlMember(this, "AddFavouriteArtistTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_24_FavouriteArtistTemplateSelector_AddFavouriteArtistTemplate;
                xamlMember.Setter = set_24_FavouriteArtistTemplateSelector_AddFavouriteArtistTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemGigReadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemGigReadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_25_InboxItemTemplateSelector_InboxItemGigReadTemplate;
                xamlMember.Setter = set_25_InboxItemTemplateSelector_InboxItemGigReadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemGigUnreadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemGigUnreadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_26_InboxItemTemplateSelector_InboxItemGigUnreadTemplate;
                xamlMember.Setter = set_26_InboxItemTemplateSelector_InboxItemGigUnreadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemGigsReadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemGigsReadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_27_InboxItemTemplateSelector_InboxItemGigsReadTemplate;
                xamlMember.Setter = set_27_InboxItemTemplateSelector_InboxItemGigsReadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemGigsUnreadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemGigsUnreadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_28_InboxItemTemplateSelector_InboxItemGigsUnreadTemplate;
                xamlMember.Setter = set_28_InboxItemTemplateSelector_InboxItemGigsUnreadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemAlbumReadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemAlbumReadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_29_InboxItemTemplateSelector_InboxItemAlbumReadTemplate;
                xamlMember.Setter = set_29_InboxItemTemplateSelector_InboxItemAlbumReadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemAlbumUnreadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemAlbumUnreadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_30_InboxItemTemplateSelector_InboxItemAlbumUnreadTemplate;
                xamlMember.Setter = set_30_InboxItemTemplateSelector_InboxItemAlbumUnreadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemMiscReadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemMiscReadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_31_InboxItemTemplateSelector_InboxItemMiscReadTemplate;
                xamlMember.Setter = set_31_InboxItemTemplateSelector_InboxItemMiscReadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector.InboxItemMiscUnreadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Inbox.InboxItemTemplateSelector");
                xamlMember = new XamlMember(this, "InboxItemMiscUnreadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_32_InboxItemTemplateSelector_InboxItemMiscUnreadTemplate;
                xamlMember.Setter = set_32_InboxItemTemplateSelector_InboxItemMiscUnreadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.GalleryThumbnail.Images":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.GalleryThumbnail");
                xamlMember = new XamlMember(this, "Images", "System.Collections.Generic.List`1<System.Uri>");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_33_GalleryThumbnail_Images;
                xamlMember.Setter = set_33_GalleryThumbnail_Images;
                  
                  break;

            case "System.Uri.AbsolutePath":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "AbsolutePath", "String");
                xamlMember.Getter = get_34_Uri_AbsolutePath;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.AbsoluteUri":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "AbsoluteUri", "String");
                xamlMember.Getter = get_35_Uri_AbsoluteUri;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Authority":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Authority", "String");
                xamlMember.Getter = get_36_Uri_Authority;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.DnsSafeHost":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "DnsSafeHost", "String");
                xamlMember.Getter = get_37_Uri_DnsSafeHost;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Fragment":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Fragment", "String");
                xamlMember.Getter = get_38_Uri_Fragment;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Host":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Host", "String");
                xamlMember.Getter = get_39_Uri_Host;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.HostNameType":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "HostNameType", "System.UriHostNameType");
                xamlMember.Getter = get_40_Uri_HostNameType;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.IsAbsoluteUri":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "IsAbsoluteUri", "Boolean");
                xamlMember.Getter = get_41_Uri_IsAbsoluteUri;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.IsDefaultPort":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "IsDefaultPort", "Boolean");
                xamlMember.Getter = get_42_Uri_IsDefaultPort;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.IsFile":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "IsFile", "Boolean");
                xamlMember.Getter = get_43_Uri_IsFile;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.IsLoopback":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "IsLoopback", "Boolean");
                xamlMember.Getter = get_44_Uri_IsLoopback;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.IsUnc":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "IsUnc", "Boolean");
                xamlMember.Getter = get_45_Uri_IsUnc;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.LocalPath":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "LocalPath", "String");
                xamlMember.Getter = get_46_Uri_LocalPath;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.OriginalString":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "OriginalString", "String");
                xamlMember.Getter = get_47_Uri_OriginalString;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.PathAndQuery":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "PathAndQuery", "String");
                xamlMember.Getter = get_48_Uri_PathAndQuery;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Port":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Port", "Int32");
                xamlMember.Getter = get_49_Uri_Port;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Query":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Query", "String");
                xamlMember.Getter = get_50_Uri_Query;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Scheme":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Scheme", "String");
                xamlMember.Getter = get_51_Uri_Scheme;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.Segments":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "Segments", "String[]");
                xamlMember.Getter = get_52_Uri_Segments;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.UserEscaped":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "UserEscaped", "Boolean");
                xamlMember.Getter = get_53_Uri_UserEscaped;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "System.Uri.UserInfo":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("System.Uri");
                xamlMember = new XamlMember(this, "UserInfo", "String");
                xamlMember.Getter = get_54_Uri_UserInfo;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "WinRTXamlToolkit.Controls.WrapPanel.ItemHeight":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WrapPanel");
                xamlMember = new XamlMember(this, "ItemHeight", "Double");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_55_WrapPanel_ItemHeight;
                xamlMember.Setter = set_55_WrapPanel_ItemHeight;
                  
                  break;

            case "WinRTXamlToolkit.Controls.WrapPanel.ItemWidth":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WrapPanel");
                xamlMember = new XamlMember(this, "ItemWidth", "Double");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_56_WrapPanel_ItemWidth;
                xamlMember.Setter = set_56_WrapPanel_ItemWidth;
                  
                  break;

            case "WinRTXamlToolkit.Controls.WrapPanel.Orientation":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("WinRTXamlToolkit.Controls.WrapPanel");
                xamlMember = new XamlMember(this, "Orientation", "Windows.UI.Xaml.Controls.Orientation");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_57_WrapPanel_Orientation;
                xamlMember.Setter = set_57_WrapPanel_Orientation;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.Index":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "Index", "Int32");
                 
                 
                   xamlMember.Getter = get_58_MyMusicAlbumBase_Index;
                xamlMember.Setter = set_58_MyMusicAlbumBase_Index;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.Album":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "Album", "String");
                 
                 
                   xamlMember.Getter = get_59_MyMusicAlbumBase_Album;
                xamlMember.Setter = set_59_MyMusicAlbumBase_Album;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.Artist":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "Artist", "String");
                 
                 
                   xamlMember.Getter = get_60_MyMusicAlbumBase_Artist;
                xamlMember.Setter = set_60_MyMusicAlbumBase_Artist;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.Genre":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "Genre", "String");
                 
                 
                   xamlMember.Getter = get_61_MyMusicAlbumBase_Genre;
                xamlMember.Setter = set_61_MyMusicAlbumBase_Genre;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.SongCount":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "SongCount", "UInt16");
                 
                 
                   xamlMember.Getter = get_62_MyMusicAlbumBase_SongCount;
                xamlMember.Setter = set_62_MyMusicAlbumBase_SongCount;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.ReleaseYear":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "ReleaseYear", "UInt16");
                 
                 
                   xamlMember.Getter = get_63_MyMusicAlbumBase_ReleaseYear;
                xamlMember.Setter = set_63_MyMusicAlbumBase_ReleaseYear;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.Songs":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "Songs", "System.Collections.ObjectModel.ObservableCollection`1<Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong>");
                xamlMember.Getter = get_64_MyMusicAlbumBase_Songs;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.Id":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "Id", "Int64");
                xamlMember.Getter = get_65_IMyMusicSong_Id;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.Path":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "Path", "String");
                xamlMember.Getter = get_66_IMyMusicSong_Path;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.Name":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "Name", "String");
                xamlMember.Getter = get_67_IMyMusicSong_Name;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.Index":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "Index", "UInt32");
                xamlMember.Getter = get_68_IMyMusicSong_Index;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.Duration":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "Duration", "Int64");
                xamlMember.Getter = get_69_IMyMusicSong_Duration;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.ReleaseYear":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "ReleaseYear", "UInt16");
                xamlMember.Getter = get_70_IMyMusicSong_ReleaseYear;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.IsDrm":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "IsDrm", "Boolean");
                xamlMember.Getter = get_71_IMyMusicSong_IsDrm;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.LastPlayed":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "LastPlayed", "System.DateTime");
                xamlMember.Getter = get_72_IMyMusicSong_LastPlayed;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong.MediaSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.IMyMusicSong");
                xamlMember = new XamlMember(this, "MediaSource", "Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource");
                xamlMember.Getter = get_73_IMyMusicSong_MediaSource;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.ReadIndex":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "ReadIndex", "Int32");
                 
                 
                   xamlMember.Getter = get_74_MyMusicAlbumBase_ReadIndex;
                xamlMember.Setter = set_74_MyMusicAlbumBase_ReadIndex;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase.IsIndexCard":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicAlbumBase");
                xamlMember = new XamlMember(this, "IsIndexCard", "Boolean");
                 
                 
                   xamlMember.Getter = get_75_MyMusicAlbumBase_IsIndexCard;
                xamlMember.Setter = set_75_MyMusicAlbumBase_IsIndexCard;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.Id":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "Id", "Int64");
                 
                 
                   xamlMember.Getter = get_76_MyMusicSongMinimal_Id;
                xamlMember.Setter = set_76_MyMusicSongMinimal_Id;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.Name":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "Name", "String");
                 
                 
                   xamlMember.Getter = get_77_MyMusicSongMinimal_Name;
                xamlMember.Setter = set_77_MyMusicSongMinimal_Name;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.Artist":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "Artist", "String");
                 
                 
                   xamlMember.Getter = get_78_MyMusicSongMinimal_Artist;
                xamlMember.Setter = set_78_MyMusicSongMinimal_Artist;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.Album":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "Album", "String");
                 
                 
                   xamlMember.Getter = get_79_MyMusicSongMinimal_Album;
                xamlMember.Setter = set_79_MyMusicSongMinimal_Album;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.Genre":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "Genre", "String");
                 
                 
                   xamlMember.Getter = get_80_MyMusicSongMinimal_Genre;
                xamlMember.Setter = set_80_MyMusicSongMinimal_Genre;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.IsIndexCard":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "IsIndexCard", "Boolean");
                 
                 
                   xamlMember.Getter = get_81_MyMusicSongMinimal_IsIndexCard;
                xamlMember.Setter = set_81_MyMusicSongMinimal_IsIndexCard;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.ReleaseYear":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "ReleaseYear", "UInt16");
                 
                 
                   xamlMember.Getter = get_82_MyMusicSongMinimal_ReleaseYear;
                xamlMember.Setter = set_82_MyMusicSongMinimal_ReleaseYear;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal.ReadIndex":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSongMinimal");
                xamlMember = new XamlMember(this, "ReadIndex", "Int32");
                 
                 
                   xamlMember.Getter = get_83_MyMusicSongMinimal_ReadIndex;
                xamlMember.Setter = set_83_MyMusicSongMinimal_ReadIndex;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.Index":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "Index", "UInt32");
                 
                 
                   xamlMember.Getter = get_84_MyMusicSong_Index;
                xamlMember.Setter = set_84_MyMusicSong_Index;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.Duration":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "Duration", "Int64");
                 
                 
                   xamlMember.Getter = get_85_MyMusicSong_Duration;
                xamlMember.Setter = set_85_MyMusicSong_Duration;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.IsDrm":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "IsDrm", "Boolean");
                 
                 
                   xamlMember.Getter = get_86_MyMusicSong_IsDrm;
                xamlMember.Setter = set_86_MyMusicSong_IsDrm;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.Path":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "Path", "String");
                 
                 
                   xamlMember.Getter = get_87_MyMusicSong_Path;
                xamlMember.Setter = set_87_MyMusicSong_Path;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.LastPlayed":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "LastPlayed", "System.DateTime");
                 
                 
                   xamlMember.Getter = get_88_MyMusicSong_LastPlayed;
                xamlMember.Setter = set_88_MyMusicSong_LastPlayed;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.MediaSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "MediaSource", "Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicMediaSource");
                 
                 
                   xamlMember.Getter = get_89_MyMusicSong_MediaSource;
                xamlMember.Setter = set_89_MyMusicSong_MediaSource;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong.ThumbnailMissing":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicSong");
                xamlMember = new XamlMember(this, "ThumbnailMissing", "Boolean");
                 
                 
                   xamlMember.Getter = get_90_MyMusicSong_ThumbnailMissing;
                xamlMember.Setter = set_90_MyMusicSong_ThumbnailMissing;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.IsActive":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "IsActive", "Boolean");
                 
                 
                   xamlMember.Getter = get_91_MyMusicGroupBase_IsActive;
                xamlMember.Setter = set_91_MyMusicGroupBase_IsActive;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.ReadIndex":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "ReadIndex", "Int32");
                 
                 
                   xamlMember.Getter = get_92_MyMusicGroupBase_ReadIndex;
                xamlMember.Setter = set_92_MyMusicGroupBase_ReadIndex;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.Key":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "Key", "String");
                 
                 
                   xamlMember.Getter = get_93_MyMusicGroupBase_Key;
                xamlMember.Setter = set_93_MyMusicGroupBase_Key;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.Album":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "Album", "String");
                xamlMember.Getter = get_94_MyMusicGroupBase_Album;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.Artist":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "Artist", "String");
                xamlMember.Getter = get_95_MyMusicGroupBase_Artist;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.Genre":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "Genre", "String");
                xamlMember.Getter = get_96_MyMusicGroupBase_Genre;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase.IsIndexCard":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Models.MyMusic.Database.MyMusicGroupBase");
                xamlMember = new XamlMember(this, "IsIndexCard", "Boolean");
                xamlMember.Getter = get_97_MyMusicGroupBase_IsIndexCard;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.FadeDuration":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "FadeDuration", "Int32");
                 
                 
                   xamlMember.Getter = get_98_MyMusicImageFader_FadeDuration;
                xamlMember.Setter = set_98_MyMusicImageFader_FadeDuration;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.Media":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "Media", "Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison.IMyMusicComparable");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_99_MyMusicImageFader_Media;
                xamlMember.Setter = set_99_MyMusicImageFader_Media;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.DefaultSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "DefaultSource", "Windows.UI.Xaml.Media.ImageSource");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_100_MyMusicImageFader_DefaultSource;
                xamlMember.Setter = set_100_MyMusicImageFader_DefaultSource;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.Fill":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "Fill", "Windows.UI.Xaml.Media.Brush");
                 
                 xamlMember.SetIsDependencyProperty();

                   xamlMember.Getter = get_101_MyMusicImageFader_Fill;
                xamlMember.Setter = set_101_MyMusicImageFader_Fill;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.BackgroundOpacity":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "BackgroundOpacity", "Double");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_102_MyMusicImageFader_BackgroundOpacity;
                xamlMember.Setter = set_102_MyMusicImageFader_BackgroundOpacity;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader.Mode":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.MyMusicImageFader");
                xamlMember = new XamlMember(this, "Mode", "Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail.ThumbnailCacheMode");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_103_MyMusicImageFader_Mode;
                xamlMember.Setter = set_103_MyMusicImageFader_Mode;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector.InternetConnectionTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector");
                xamlMember = new XamlMember(this, "InternetConnectionTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_104_StaticNotificationTemplateSelector_InternetConnectionTemplate;
                xamlMember.Setter = set_104_StaticNotificationTemplateSelector_InternetConnectionTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector.StoreDownloadTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector");
                xamlMember = new XamlMember(this, "StoreDownloadTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_105_StaticNotificationTemplateSelector_StoreDownloadTemplate;
                xamlMember.Setter = set_105_StaticNotificationTemplateSelector_StoreDownloadTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.DelayedLoadControl.Delay":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.DelayedLoadControl");
                xamlMember = new XamlMember(this, "Delay", "TimeSpan");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_106_DelayedLoadControl_Delay;
                xamlMember.Setter = set_106_DelayedLoadControl_Delay;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.DelayedLoadControl.ContentTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.DelayedLoadControl");
                xamlMember = new XamlMember(this, "ContentTemplate", "Windows.UI.Xaml.DataTemplate");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_107_DelayedLoadControl_ContentTemplate;
                xamlMember.Setter = set_107_DelayedLoadControl_ContentTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ArtistImageFader.DefaultSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ArtistImageFader");
                xamlMember = new XamlMember(this, "DefaultSource", "Windows.UI.Xaml.Media.ImageSource");
                 
                 xamlMember.SetIsDependencyProperty();

                   xamlMember.Getter = get_108_ArtistImageFader_DefaultSource;
                xamlMember.Setter = set_108_ArtistImageFader_DefaultSource;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow.DefaultSource":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow");
                xamlMember = new XamlMember(this, "DefaultSource", "Windows.UI.Xaml.Media.ImageSource");
                 
                 xamlMember.SetIsDependencyProperty();

                   xamlMember.Getter = get_109_ImageSlideshow_DefaultSource;
                xamlMember.Setter = set_109_ImageSlideshow_DefaultSource;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow.Source":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.ImageSlideshow");
                xamlMember = new XamlMember(this, "Source", "Nokia.Music.Features.Utilities.Collections.OptimisedObservableCollection`1<System.Uri>");
                 
                 
                   xamlMember.Getter = get_110_ImageSlideshow_Source;
                xamlMember.Setter = set_110_ImageSlideshow_Source;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.VisualStateSetter.State":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.VisualStateSetter");
                xamlMember = new XamlMember(this, "State", "String");
                 
                   xamlMember.SetTargetTypeName("Windows.UI.Xaml.DependencyObject");
                   xamlMember.Getter = get_111_VisualStateSetter_State;
                   xamlMember.Setter = set_111_VisualStateSetter_State;
                   
                   
                   xamlMember.SetIsAttachable();
                   break;

            case "Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl.Transition":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl");
                xamlMember = new XamlMember(this, "Transition", "String");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_112_TransitioningContentControl_Transition;
                xamlMember.Setter = set_112_TransitioningContentControl_Transition;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl.IsTransitioning":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl");
                xamlMember = new XamlMember(this, "IsTransitioning", "Boolean");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_113_TransitioningContentControl_IsTransitioning;
                xamlMember.SetIsReadOnly();
                  
                  break;

            case "Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl.RestartTransitionOnContentChange":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.UserControls.TransitioningContentControl");
                xamlMember = new XamlMember(this, "RestartTransitionOnContentChange", "Boolean");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_114_TransitioningContentControl_RestartTransitionOnContentChange;
                xamlMember.Setter = set_114_TransitioningContentControl_RestartTransitionOnContentChange;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.LyricTemplateSelector.DefaultLyricTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.LyricTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultLyricTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_115_LyricTemplateSelector_DefaultLyricTemplate;
                xamlMember.Setter = set_115_LyricTemplateSelector_DefaultLyricTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.LyricTemplateSelector.FirstLyricTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.LyricTemplateSelector");
                xamlMember = new XamlMember(this, "FirstLyricTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_116_LyricTemplateSelector_FirstLyricTemplate;
                xamlMember.Setter = set_116_LyricTemplateSelector_FirstLyricTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.MyMusicTemplateSelector.DefaultMyMusicTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.MyMusicTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultMyMusicTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_117_MyMusicTemplateSelector_DefaultMyMusicTemplate;
                xamlMember.Setter = set_117_MyMusicTemplateSelector_DefaultMyMusicTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.MyMusicTemplateSelector.GoToMyMusicTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.MyMusicTemplateSelector");
                xamlMember = new XamlMember(this, "GoToMyMusicTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_118_MyMusicTemplateSelector_GoToMyMusicTemplate;
                xamlMember.Setter = set_118_MyMusicTemplateSelector_GoToMyMusicTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.ActiveToBackgroundTemplateSelector.ActiveTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.ActiveToBackgroundTemplateSelector");
                xamlMember = new XamlMember(this, "ActiveTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_119_ActiveToBackgroundTemplateSelector_ActiveTemplate;
                xamlMember.Setter = set_119_ActiveToBackgroundTemplateSelector_ActiveTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.ActiveToBackgroundTemplateSelector.InactiveTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.ActiveToBackgroundTemplateSelector");
                xamlMember = new XamlMember(this, "InactiveTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_120_ActiveToBackgroundTemplateSelector_InactiveTemplate;
                xamlMember.Setter = set_120_ActiveToBackgroundTemplateSelector_InactiveTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.IndexCardTemplateSelector.IndexCardTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.IndexCardTemplateSelector");
                xamlMember = new XamlMember(this, "IndexCardTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_121_IndexCardTemplateSelector_IndexCardTemplate;
                xamlMember.Setter = set_121_IndexCardTemplateSelector_IndexCardTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.IndexCardTemplateSelector.NormalTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.IndexCardTemplateSelector");
                xamlMember = new XamlMember(this, "NormalTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_122_IndexCardTemplateSelector_NormalTemplate;
                xamlMember.Setter = set_122_IndexCardTemplateSelector_NormalTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider.Position":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider");
                xamlMember = new XamlMember(this, "Position", "Double");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_123_PlayerSlider_Position;
                xamlMember.Setter = set_123_PlayerSlider_Position;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider.SeekContext":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Player.PlayerSlider");
                xamlMember = new XamlMember(this, "SeekContext", "Object");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_124_PlayerSlider_SeekContext;
                xamlMember.Setter = set_124_PlayerSlider_SeekContext;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.Views.Player.TrackDetails.Player":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.Views.Player.TrackDetails");
                xamlMember = new XamlMember(this, "Player", "Nokia.Entertainment.Music.Client.Models.Player.PlayerModel");
                 
                   xamlMember.SetIsDependencyProperty();
                   xamlMember.Getter = get_125_TrackDetails_Player;
                xamlMember.Setter = set_125_TrackDetails_Player;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.DefaultStationArtworkTemplateSelector.ArtistTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.DefaultStationArtworkTemplateSelector");
                xamlMember = new XamlMember(this, "ArtistTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_126_DefaultStationArtworkTemplateSelector_ArtistTemplate;
                xamlMember.Setter = set_126_DefaultStationArtworkTemplateSelector_ArtistTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.DefaultStationArtworkTemplateSelector.CuratedTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.DefaultStationArtworkTemplateSelector");
                xamlMember = new XamlMember(this, "CuratedTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_127_DefaultStationArtworkTemplateSelector_CuratedTemplate;
                xamlMember.Setter = set_127_DefaultStationArtworkTemplateSelector_CuratedTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.ArtistMixTemplateSelector.DefaultTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.ArtistMixTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_128_ArtistMixTemplateSelector_DefaultTemplate;
                xamlMember.Setter = set_128_ArtistMixTemplateSelector_DefaultTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.ArtistMixTemplateSelector.CreateArtistMixButtonTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.ArtistMixTemplateSelector");
                xamlMember = new XamlMember(this, "CreateArtistMixButtonTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_129_ArtistMixTemplateSelector_CreateArtistMixButtonTemplate;
                xamlMember.Setter = set_129_ArtistMixTemplateSelector_CreateArtistMixButtonTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.RecentMixTemplateSelector.RecentMixPlayMeTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.RecentMixTemplateSelector");
                xamlMember = new XamlMember(this, "RecentMixPlayMeTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_130_RecentMixTemplateSelector_RecentMixPlayMeTemplate;
                xamlMember.Setter = set_130_RecentMixTemplateSelector_RecentMixPlayMeTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector.DefaultTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector");
                xamlMember = new XamlMember(this, "DefaultTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_131_SearchResultTemplateSelector_DefaultTemplate;
                xamlMember.Setter = set_131_SearchResultTemplateSelector_DefaultTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector.AlbumTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector");
                xamlMember = new XamlMember(this, "AlbumTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_132_SearchResultTemplateSelector_AlbumTemplate;
                xamlMember.Setter = set_132_SearchResultTemplateSelector_AlbumTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector.SongTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector");
                xamlMember = new XamlMember(this, "SongTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_133_SearchResultTemplateSelector_SongTemplate;
                xamlMember.Setter = set_133_SearchResultTemplateSelector_SongTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector.ArtistTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector");
                xamlMember = new XamlMember(this, "ArtistTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_134_SearchResultTemplateSelector_ArtistTemplate;
                xamlMember.Setter = set_134_SearchResultTemplateSelector_ArtistTemplate;
                  
                  break;

            case "Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector.RadioTemplate":
					xamlUserType = (global::Windows.UI.Xaml.Markup.IXamlUserType)GetXamlTypeByName("Nokia.Entertainment.Music.Client.DataTemplateSelectors.SearchResultTemplateSelector");
                xamlMember = new XamlMember(this, "RadioTemplate", "Windows.UI.Xaml.DataTemplate");
                xamlMember.Getter = get_135_SearchResultTemplateSelector_RadioTemplate;
                xamlMember.Setter = set_135_SearchResultTemplateSelector_RadioTemplate;
                  
                  break;

            }

            return xamlMember;
        }
    }
}

#pragma warning restore 1591
