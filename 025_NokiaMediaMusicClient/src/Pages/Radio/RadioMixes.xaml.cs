namespace Nokia.Media.MusicClient.Pages.Radio
{
    /// <summary>
    /// The RadioMixes page; what it shows and does is its view model's (see RadioMixesCore).
    /// </summary>
    [CoverageExclude]
    public partial class RadioMixes
    {
        public RadioMixes()
        {
            InitializeComponent();
        }
    }
}
