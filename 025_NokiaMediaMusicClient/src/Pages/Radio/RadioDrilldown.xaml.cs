namespace Nokia.Media.MusicClient.Pages.Radio
{
    /// <summary>
    /// The RadioDrilldown page; what it shows and does is its view model's (see RadioDrilldownCore).
    /// </summary>
    [CoverageExclude]
    public partial class RadioDrilldown
    {
        public RadioDrilldown()
        {
            InitializeComponent();
        }
    }
}
