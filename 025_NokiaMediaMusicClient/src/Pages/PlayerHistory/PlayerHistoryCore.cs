/*
 * Ties the player history page to its view model: the base class is typed on that view model, and
 * the override returns the locator's instance.
 */
using Nokia.Media.MusicClient.Converters;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Nokia.Media.MusicClient.ViewModels.PlayerHistory;
using Nokia.Media.MusicClient.DependencyInjection;

namespace Nokia.Media.MusicClient.Pages.PlayerHistory
{
    [CoverageExcludeAttribute]
    public class PlayerHistoryCore : MusicPageBase<PlayerHistoryViewModel>
    {
        protected override PlayerHistoryViewModel GetViewModel()
        {
            return ViewModelLocator.PlayerHistoryViewModel;
        }
    }
}
