/*
 * Non-generic MusicPageBase over MainViewModel, so a XAML page can derive from it.
 */
namespace Nokia.Entertainment.Music.Client.Views
{
    using Nokia.Entertainment.Music.Client.ViewModels;

    internal abstract class MainPageTypeDef : MusicPageBase<MainViewModel>
    {
    }
}
