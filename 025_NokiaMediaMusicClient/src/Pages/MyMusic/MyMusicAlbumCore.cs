/*
 * Ties the album page base to its view model by overriding GetViewModel to return the
 * MyMusicAlbumViewModel exposed by ViewModelLocator.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.MyMusic;
    using Nokia.Media.MusicClient.Pages;

    [CoverageExcludeAttribute]
    public class MyMusicAlbumCore : MusicPageBase<MyMusicAlbumViewModel>
    {
        protected override MyMusicAlbumViewModel GetViewModel()
        {
            return ViewModelLocator.MyMusicAlbumViewModel;
        }
    }
}
