/*
 * Debug menu page base. It always returns null from GetViewModel, so no DebugViewModel instance is
 * supplied to the page.
 */
using Nokia.Utilities.Phone;
using Nokia.Media.MusicClient.ViewModels.Debugging;
using System.Windows;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    [CoverageExclude]
    public class DebugMenuPageCore : MusicPageBase<DebugViewModel>
    {
        protected override DebugViewModel GetViewModel()
        {
            return null;
        }
    }
}
