/*
 * Supplies the diagnostics page with its view model by returning the DiagnosticsViewModel property
 * of the dependency-injection ViewModelLocator, without constructing one.
 */
using Nokia.Media.MusicClient.ViewModels.Settings;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    [CoverageExclude]
    public class DiagnosticsCore : MusicPageBase<DiagnosticsViewModel>
    {
        protected override DiagnosticsViewModel GetViewModel()
        {
            return DependencyInjection.ViewModelLocator.DiagnosticsViewModel;
        }
    }
}
