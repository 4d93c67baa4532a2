/*
 * Kinds of destination a redirect can lead to, ranging from search and artist details through
 * gigs, mixes and play-me to product display, acquisition and voucher redemption. Unknown has the
 * value zero.
 */
namespace Nokia.Music.Features.Protocol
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
        ShowMixes,
        PlayMix,
        PlayArtistMix,
        PlaySharedMix,
        PlayMe,
        ShowProduct,
        AcquireProduct,
        RedeemVoucher
    }
}
