namespace Nokia.Media.MusicClient.Pages.FTU
{
    /// <summary>
    /// The mixes offered at the end of the first-time use (when the user picks no artists); what it shows and does
    /// is its view model's (see FTUSelectMixCore).
    /// </summary>
    [CoverageExclude]
    public partial class FTUSelectMix
    {
        public FTUSelectMix()
        {
            InitializeComponent();
        }
    }
}
