/*
 * Records a share of the current mix as a Submit event on the Mix target and passes it to the
 * analytics engine. The mix details, play position, play session and link id are filled in only
 * while a radio playable is current; otherwise the linkId argument is not recorded. The product
 * comes from the player's current song id in both cases.
 */
using System;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class MixShareAnalyticsCollector : IMixShareAnalyticsCollector
	{
        private IAnalyticsEngine _analyticsEngine;
        private IPlayer _player;

		public MixShareAnalyticsCollector(IAnalyticsEngine analyticsEngine, IPlayer player)
		{
		    _analyticsEngine = analyticsEngine;
		    _player = player;
		}

		public void Submit(string linkId, string shareApplicationName = null)
		{
            var userEvent = new UserEvent
            {
                Action = UserEventAction.Submit,
                Target = UserEventTarget.Mix,
            };

		    // The type test keeps the cast below from failing for playables that are not radio.
		    if (_player.CurrentPlayable is Features.Playables.RadioPlayable)
		    {
                var currentMix = (Features.Playables.RadioPlayable)_player.CurrentPlayable;
                userEvent.Mix = currentMix.ToMixAnalytics();
                // TotalMilliseconds is the whole position, not only the 0 to 999 component
                // of the position.
                userEvent.Offset = (int?)_player.PlayerDetails.PlayPosition.TotalMilliseconds;
                userEvent.PlaySessionId = _player.PlayerDetails.PlaySessionId;
                userEvent.LinkId = linkId;
		    }
			
            // Set whether or not radio is playing, using the player's current song id.
            userEvent.Product = Product.FromRadioMetadata(_player.PlayerDetails.SongId);
            _analyticsEngine.Process(userEvent);
		}
	}
}
