// Generated part of Views/MoreFromArtist/PictureGallery.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    partial class PictureGallery : global::Nokia.Entertainment.Music.Client.Views.MoreFromArtist.ImageGalleryTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.Grid layoutRoot;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition FirstColumn;
        internal global::Windows.UI.Xaml.VisualStateGroup AppBarStates;
        internal global::Windows.UI.Xaml.VisualState FullScreenLandscape;
        internal global::Windows.UI.Xaml.VisualState Filled;
        internal global::Windows.UI.Xaml.VisualState FullScreenPortrait;
        internal global::Windows.UI.Xaml.VisualState AppBarClosed;
        internal global::Windows.UI.Xaml.VisualState AppBarOpened;
        internal global::Windows.UI.Xaml.Controls.Grid BackgroundImages;
        internal global::Windows.UI.Xaml.Controls.Grid BackButton;
        internal global::Windows.UI.Xaml.Controls.Grid Filmstrip;
        internal global::Windows.UI.Xaml.Media.TranslateTransform FilmstripTransform;
        internal global::Windows.UI.Xaml.Controls.ListView ImageThumbnails;
        internal global::Windows.UI.Xaml.Controls.ScrollViewer ScreenScrollViewer;
        internal global::Windows.UI.Xaml.Controls.StackPanel StackScreenImages;
        internal global::Windows.UI.Xaml.Controls.AppBar AppBarGallery;
        internal global::Windows.UI.Xaml.Controls.StackPanel AppBarButtons;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/MoreFromArtist/PictureGallery.xaml"));
            layoutRoot = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("layoutRoot");
            FirstColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("FirstColumn");
            AppBarStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("AppBarStates");
            FullScreenLandscape = (global::Windows.UI.Xaml.VisualState)this.FindName("FullScreenLandscape");
            Filled = (global::Windows.UI.Xaml.VisualState)this.FindName("Filled");
            FullScreenPortrait = (global::Windows.UI.Xaml.VisualState)this.FindName("FullScreenPortrait");
            AppBarClosed = (global::Windows.UI.Xaml.VisualState)this.FindName("AppBarClosed");
            AppBarOpened = (global::Windows.UI.Xaml.VisualState)this.FindName("AppBarOpened");
            BackgroundImages = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("BackgroundImages");
            BackButton = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("BackButton");
            Filmstrip = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("Filmstrip");
            FilmstripTransform = (global::Windows.UI.Xaml.Media.TranslateTransform)this.FindName("FilmstripTransform");
            ImageThumbnails = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ImageThumbnails");
            ScreenScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("ScreenScrollViewer");
            StackScreenImages = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("StackScreenImages");
            AppBarGallery = (global::Windows.UI.Xaml.Controls.AppBar)this.FindName("AppBarGallery");
            AppBarButtons = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("AppBarButtons");
        }
    }
}
