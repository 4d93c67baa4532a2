/*
 * Gives MusicPageBase its view model: the GetViewModel override returns the MyMusicGenreViewModel
 * held on ViewModelLocator.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
	using Nokia.Media.MusicClient.DependencyInjection;
	using Nokia.Media.MusicClient.ViewModels.MyMusic;

    [CoverageExcludeAttribute]
	public class MyMusicGenreCore : MusicPageBase<MyMusicGenreViewModel>
	{
		protected override MyMusicGenreViewModel GetViewModel()
		{
			return ViewModelLocator.MyMusicGenreViewModel;
		}
	}
}
