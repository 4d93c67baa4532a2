using Nokia.Media.MusicClient.ViewModels;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    /// <summary>
    /// The exceptions log page: the exceptions the app logged, newest first, and the details of the one picked.
    /// </summary>
    [CoverageExclude]
    public class ExceptionsLogCore : MusicPageBase<ExceptionLogViewModel>
    {
        protected override ExceptionLogViewModel GetViewModel()
        {
            return DependencyInjection.Kernel_ExceptionLogViewModel.Get();
        }
    }
}
