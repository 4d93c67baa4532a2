namespace Nokia.Music.ViewModels.Settings
{
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// The About screen of the settings: its content and links are the view's own, so the view
    /// model only reports the page.
    /// </summary>
    public class AboutViewModel : BaseViewModel
    {
        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Settingsabout; }
        }
    }
}
