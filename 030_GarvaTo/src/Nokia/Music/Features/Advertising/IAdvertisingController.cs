using Nokia.Music.Features.Player;
using Nokia.Music.Private.Types.Advertising;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Advertising
{
    /// <summary>
    /// Decides when overlay and banner adverts show and keeps their current state.
    /// </summary>
    public interface IAdvertisingController
    {
        /// <summary>
        /// Get the next available advert based on type and trigger event.
        /// </summary>
        Task<IAdvert> GetNextAd(AdType adType, AdTriggerType trigger);

        bool IsAdvertisingEnabledForThisDevice { get; }

        bool ShouldShowOverlayAds { get; }

        bool ShouldShowBannerAds { get; }

        bool AdOverlayIsActive { get; set; }

        bool AdBannerIsActive { get; set; }

        bool AdOverlayPending { get; set; }
        
        IAdvert CurrentAdOverlay { get; set; }

        IAdvert CurrentAdBanner { get; set; }

        /// <summary>
        /// Banner refresh interval.
        /// </summary>
        int BannerRefreshPeriod { get; }

        int OverlayAutoDismissPeriod { get; }

        int OverlayDelayPeriod { get; }

        /// <summary>
        /// Time of the last banner impression.
        /// </summary>
        DateTime LastBannerImpression { get; set; }

        Task<AdParams> GetAdParams();

        /// <summary>
        /// Reports whether a new overlay advert is needed for the given player details.
        /// </summary>
        bool NewOverlayAdRequired(IPlayerDetails playerDetails);

        /// <summary>
        /// If overlay is showing this will pause the player.
        /// </summary>
        void PlayerProcessPlayStateChanged(IPlayerDetailsBase playerDetails, PlayerState playerState, bool pausedByUser);

        /// <summary>
        /// Where there is media playing GetPlayPosition can be provided to get play position info/
        /// </summary>
        void RegisterPlayPostionMethod(Func<double> playPostion);
    }
}
