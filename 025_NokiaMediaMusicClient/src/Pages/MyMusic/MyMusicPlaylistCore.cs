/*
 * Gives MusicPageBase its view model: the GetViewModel override returns the
 * MyMusicPlaylistViewModel held on ViewModelLocator, adding no other behaviour.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
	using Nokia.Media.MusicClient.DependencyInjection;
	using Nokia.Media.MusicClient.ViewModels.MyMusic;

    [CoverageExcludeAttribute]
	public class MyMusicPlaylistCore : MusicPageBase<MyMusicPlaylistViewModel>
	{
		protected override MyMusicPlaylistViewModel GetViewModel()
		{
			return ViewModelLocator.MyMusicPlaylistViewModel;
		}
	}
}
