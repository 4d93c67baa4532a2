/*
 * Radio view model for stations related to what the player is currently playing. It tags plays
 * with the related-to-currently-playing source and, among the offline actions, offers only taking
 * stations offline, with delete and refresh hidden.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Groups;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    internal sealed class RadioRelatedToCurrentlyPlayingViewModel : RadioViewModelBase
    {
        public RadioRelatedToCurrentlyPlayingViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
        }

        [Inject]
        public IMixGroupings MixGroupings { private get; set; }
        
        protected override RadioPlaySource RadioSource
        {
            get { return RadioPlaySource.RelatedToCurrentlyPlaying; }
        }

        public override OptimisedObservableCollection<ObservableRadioStation> RadioStations
        {
            // Returns the player-linked collection held by the injected mix groupings as is, so
            // MixGroupings must be injected before this is read.
            get { return MixGroupings.PlayerLinkedStations; }
        }

        public override bool ShowDelete
        {
            get { return false; }
        }

        public override bool ShowOffline
        {
            get { return true; }
        }

        public override bool ShowRefresh
        {
            get { return false; }
        }
    }
}
