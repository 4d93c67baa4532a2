/*
 * Redirect destinations from Unknown at zero to ShowPlaylist at 21, followed by alias names that
 * share those values.
 */
namespace GarvaTo.Features.Protocol
{
    public enum RedirectType
    {
        Unknown,
        Search,
        ArtistDetails,
        ShowGig,
        ShowGigs,
        ShowArtistGigs,
        SearchGigs,
        ShowGenres,
        ShowThemes,
        ShowPlayer,
        ShowMain,
        PlayMix,
        PlayArtistMix,
        PlaySharedMix,
        PlayMe,
        ShowProduct,
        AcquireProduct,
        RedeemVoucher,
        ShowSubscriptions,
        ShowTasteProfileBuilder,
        PlayPlaylist,
        ShowPlaylist,
        // Members the callers name that this enum lacked, added after the existing ones.
        FtuGenres = ShowTasteProfileBuilder,
        /// <summary>
        /// Aliases equal their targets, so Main == ShowMain (10) and None == Unknown ==
        /// default(RedirectType). A switch cannot list both names of one value.
        /// </summary>
        Main = ShowMain,
        MixesByGenreList = ShowGenres,
        MixesByThemeList = ShowThemes,
        None = Unknown,
        Payment = ShowSubscriptions,
        Player = ShowPlayer
    }
}
