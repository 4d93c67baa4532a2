namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// Constructor of <see cref="GalleryThumbnail"/> (missing from the first commit): loads the
    /// XAML and hooks the Loaded/Unloaded handlers its code-behind has (they take the artist view
    /// model, follow it, and pause/resume the image rotation).
    /// </summary>
    internal sealed partial class GalleryThumbnail
    {
        public GalleryThumbnail()
        {
            InitializeComponent();
            Loaded += GalleryThumbnailLoaded;
            Unloaded += GalleryThumbnailUnloaded;
        }
    }
}
