/*
 * Non-generic base that fixes BasePage's view model type to MainViewModel.
 */
namespace Nokia.Entertainment.Music.Client.Views
{
    using Windows.UI.Xaml.Controls;
    using Nokia.Entertainment.Music.Client.ViewModels;

    internal abstract class MainPageTypeDef : BasePage<MainViewModel>
    {
    }
}
