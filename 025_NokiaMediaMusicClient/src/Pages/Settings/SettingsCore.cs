namespace Nokia.Media.MusicClient.Pages.Settings
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Media.MusicClient.ViewModels.Settings;

    /// <summary>
    /// Base class for settings page
    /// </summary>
    [CoverageExclude]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Unavoidable class coupling")]
    public class SettingsCore : MusicPageBase<SettingsViewModel>
    {
        /// <summary>
        /// Abstract method to get the view model object from the page
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Returning object")]
        protected override SettingsViewModel GetViewModel()
        {
            // Settings state is read through the locator property, so this page and any other
            // reader of SettingsViewModel go through the same access point.
            return ViewModelLocator.SettingsViewModel;
        }
    }
}
