/*
 * Non-generic MusicPageBase over PictureGalleryViewModel, so a XAML gallery page can derive from
 * it.
 */
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;

    internal abstract class ImageGalleryTypeDef : MusicPageBase<PictureGalleryViewModel>
    {
    }
}
