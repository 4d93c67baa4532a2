namespace Nokia.Media.MusicClient.Pages.Settings
{
    public partial class ScanPCHelp
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanPCHelp"/> class.
        /// </summary>
        public ScanPCHelp()
        {
            // The page has no code of its own; everything comes from the markup loaded here.
            InitializeComponent();
        }

        #endregion
    }
}
