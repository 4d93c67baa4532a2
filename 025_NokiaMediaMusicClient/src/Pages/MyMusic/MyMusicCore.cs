/*
 * Gives MusicPageBase its view model: the GetViewModel override returns the MyMusicViewModel held
 * on ViewModelLocator, with no other page logic here.
 */
namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.MyMusic;

    [CoverageExcludeAttribute]
    public class MyMusicCore : MusicPageBase<MyMusicViewModel>
	{
		protected override MyMusicViewModel GetViewModel()
		{
			return ViewModelLocator.MyMusicViewModel;
		}
	}
}
