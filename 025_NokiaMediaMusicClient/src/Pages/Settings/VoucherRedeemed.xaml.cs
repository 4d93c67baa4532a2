/*
 * Confirmation page whose OK button navigates forward to the main page with a new navigation
 * instead of going back.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Nokia.Media.MusicClient.Pages.Settings
{
    public partial class VoucherRedeemed
    {
        public VoucherRedeemed()
        {
            InitializeComponent();
        }

        private void OnOkButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/Main/MainPage.xaml", UriKind.RelativeOrAbsolute));
        }
    }
}
