/*
 * Non-generic MusicPageBase over MoreFromArtistViewModel that serves as the base of the
 * ArtistDetails page.
 */
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;

    internal abstract class ArtistDetailsTypeDef : MusicPageBase<MoreFromArtistViewModel>
    {
    }
}
