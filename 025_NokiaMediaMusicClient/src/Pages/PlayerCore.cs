/*
 * Gives MusicPageBase its view model: the GetViewModel override returns the PlayerViewModel held
 * on ViewModelLocator.
 */
namespace Nokia.Media.MusicClient.Pages
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Player;

    [CoverageExcludeAttribute]
    public class PlayerCore : MusicPageBase<PlayerViewModel>
    {
        protected override PlayerViewModel GetViewModel()
        {
            return ViewModelLocator.PlayerViewModel;
        }
    }
}
