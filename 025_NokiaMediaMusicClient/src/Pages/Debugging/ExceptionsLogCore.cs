using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    /// <summary>
    /// This page shell always returns null from GetViewModel.
    /// </summary>
    [CoverageExclude]
    public class ExceptionsLogCore : MusicPageBase<ExceptionLogViewModel>
    {
        protected override ExceptionLogViewModel GetViewModel()
        {
            return null;
        }
    }
}
