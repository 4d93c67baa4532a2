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

        /// <summary>
        /// The mix group to show comes in the page's query (categoryId, categoryName; see PageUri.RadioDrilldown).
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string categoryId;
            string categoryName;
            NavigationContext.QueryString.TryGetValue("categoryId", out categoryId);
            NavigationContext.QueryString.TryGetValue("categoryName", out categoryName);
            ViewModel.RadioStationGroupName = categoryName;
            ViewModel.RadioStationGroupId = categoryId;
        }
    }
}
