using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    /// <summary>
    /// The licence agreements flyout, opened from the about flyout.
    /// </summary>
    internal sealed partial class LicenseView
    {
        public LicenseView()
        {
            InitializeComponent();
            LicenseText.Text = Translation.AboutLicenseText;
        }
    }
}
