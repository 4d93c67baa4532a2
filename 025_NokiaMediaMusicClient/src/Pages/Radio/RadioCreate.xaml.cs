namespace Nokia.Media.MusicClient.Pages.Radio
{
    /// <summary>
    /// The RadioCreate page; what it shows and does is its view model's (see RadioCreateCore).
    /// </summary>
    [CoverageExclude]
    public partial class RadioCreate
    {
        public RadioCreate()
        {
            InitializeComponent();
        }
    }
}
