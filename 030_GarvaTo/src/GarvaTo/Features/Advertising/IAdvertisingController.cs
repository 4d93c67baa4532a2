using System;
using System.Linq;
using Nokia.Music.Private.Types.Advertising;
using System.Threading.Tasks;

namespace GarvaTo.Features.Advertising
{
    /// <summary>
    /// Supplies adverts and the ad timing and visibility settings that the player and views read.
    /// </summary>
    public interface IAdvertisingController
    {
        /// <summary>
        /// Returns a task, so callers must await it before showing anything for the given ad type,
        /// trigger and mix.
        /// </summary>
        Task<IAdvert> GetNextAd( AdType adType, AdTriggerType trigger, string mixId );

        bool IsAdvertisingEnabledForThisDevice
        {
            get;
        }

        bool ShouldShowOverlayAds
        {
            get;
        }

        bool ShouldShowBannerAds
        {
            get;
        }

        /// <summary>
        /// Settable so that both the overlay view and the controller can mark an overlay as showing
        /// or as cleared.
        /// </summary>
        bool AdOverlayIsActive
        {
            get;
            set;
        }

        /// <summary>
        /// Settable flag that stays separate from AdOverlayIsActive, so an overlay can be queued
        /// before it is shown.
        /// </summary>
        bool AdOverlayPending
        {
            get;
            set;
        }

        int BannerRefreshPeriod
        {
            get;
        }

        int OverlayAutoDismissPeriod
        {
            get;
        }

        int OverlayDelayPeriod
        {
            get;
        }

        /// <summary>
        /// Settable by callers so the time of the last banner shown can be recorded from outside
        /// the controller.
        /// </summary>
        DateTime LastBannerImpression
        {
            get;
            set;
        }

        /// <summary>
        /// True if the API does not handle logic for adverts. The advert data is obtained from the API but the client is responsible for:
        /// Enforcing " walk forward at least N tracks since last play"
        /// Enforcing "wait at least N minutes between each overlay ad"
        /// </summary>
        bool UsingGarvaToApi { get; }

        Task<AdParams> GetAdParams();

        bool NewOverlayAdRequired( Player.IPlayerDetails playerDetails );

        void PlayerProcessPlayStateChanged( Player.IPlayerDetails playerDetails, Player.PlayerState playerState, bool pausedByUser );

        /// <summary>
        /// Takes a function rather than a value, so the play position is read at the moment it is
        /// needed.
        /// </summary>
        void RegisterPlayPostionMethod( Func<double> playPostion );
    }
}
