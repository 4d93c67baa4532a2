// Generated part of Views/Downloads/Download.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Downloads
{
    partial class Download : global::Nokia.Entertainment.Music.Client.Views.Downloads.DownloadTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.AppBar DownloadAppBar;
        internal global::Windows.UI.Xaml.Controls.Button RetryAllButton;
        internal global::Windows.UI.Xaml.Controls.Button GetSupportButton;
        internal global::Windows.UI.Xaml.Controls.TextBlock Title;
        internal global::Windows.UI.Xaml.Controls.ListView DownloadList;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Downloads/Download.xaml"));
            DownloadAppBar = (global::Windows.UI.Xaml.Controls.AppBar)this.FindName("DownloadAppBar");
            RetryAllButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("RetryAllButton");
            GetSupportButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("GetSupportButton");
            Title = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("Title");
            DownloadList = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("DownloadList");
        }
    }
}
