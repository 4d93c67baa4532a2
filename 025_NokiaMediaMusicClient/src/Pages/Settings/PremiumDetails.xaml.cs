namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The PremiumDetails page; what it shows and does is its view model's (see PremiumDetailsCore).
    /// </summary>
    [CoverageExclude]
    public partial class PremiumDetails
    {
        public PremiumDetails()
        {
            InitializeComponent();
        }
    }
}
