/*
 * Gives MusicPageBase its view model: the GetViewModel override returns the MyMusicArtistViewModel
 * held on ViewModelLocator.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
	using Nokia.Media.MusicClient.DependencyInjection;
	using Nokia.Media.MusicClient.ViewModels.MyMusic;

    [CoverageExcludeAttribute]
	public class MyMusicArtistCore : MusicPageBase<MyMusicArtistViewModel>
	{
		protected override MyMusicArtistViewModel GetViewModel()
		{
			return ViewModelLocator.MyMusicArtistViewModel;
		}
	}
}
