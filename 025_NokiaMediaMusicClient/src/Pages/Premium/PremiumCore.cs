/*
 * Gives the premium page its view model by returning the locator's premium view model from the
 * base class's override.
 */
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Media.MusicClient.Pages.Premium
{
    using DependencyInjection;
    using ViewModels.Premium;

    [CoverageExcludeAttribute]
    public class PremiumCore : MusicPageBase<PremiumViewModel>
    {
        protected override PremiumViewModel GetViewModel()
        {
            return ViewModelLocator.PremiumViewModel;
        }
    }
}
