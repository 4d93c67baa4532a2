/*
 * Defines an Android-client view model that adds no members and takes all its behaviour from
 * MainContainerViewModel.
 */
using Nokia.Music.Features.Advertising;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public class ProtocolIntentViewModel : MainContainerViewModel
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor and does nothing else, so
        /// construction works exactly as in the base class.
        /// </summary>
        public ProtocolIntentViewModel(IApplicationSettings settings,
            BackgroundArtworkViewModel backgroundArtworkViewModel,
            IAdvertisingController advertisingController, IPlayerTimer playerTimer)
            : base(settings, backgroundArtworkViewModel, advertisingController, playerTimer)
        {
        }
    }
}
