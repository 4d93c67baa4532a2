/*
 * Code-behind for the About view. On load it fills the first legal notice with the year from
 * System.ServerTime.UtcNow. A licence click forwards to the view model's command.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Settings;

using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    internal sealed partial class AboutView
    {
        private readonly AboutViewModel _viewModel;

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            AboutLegalNotice1.Text = string.Format(Translation.AboutLegalNotice1, System.ServerTime.UtcNow.Year);
        }

        private void OnLicenseClick(object sender, RoutedEventArgs e)
        {
            // The command is executed with a null parameter.
            _viewModel.ShowLicenceCommand.Execute(null);
        }

    }
}
