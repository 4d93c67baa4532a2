/*
 * Records a mix share as a UserEvent for the analytics engine. Mix details, play position, session
 * and link are filled in only when the player's current playable is a radio mix.
 */
using System;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Player;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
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

        /// <summary>
        /// The linkId is dropped unless a RadioPlayable is playing. In that case, the event carries
        /// only the action, target and product.
        /// </summary>
        public void Submit(string linkId, string shareApplicationName = null)
        {
            var userEvent = new UserEvent();

            userEvent.Action = UserEventAction.Share;
            userEvent.Target = UserEventTarget.MixShared;

            // The Offset cast truncates, so a position of 12345.6 ms is stored as 12345.
            var radioPlayable = _player.CurrentPlayable as RadioPlayable;
            if (radioPlayable != null)
            {
                userEvent.Mix = radioPlayable.ToMixAnalytics();
                // TotalMilliseconds is the whole position, not just its 0-999 component.
                userEvent.Offset = (int)_player.PlayerDetails.PlayPosition.TotalMilliseconds;
                userEvent.PlaySessionId = _player.PlayerDetails.PlaySessionId;
                userEvent.LinkId = linkId;        
            }

            // The product comes from the player's SongId whatever kind of playable is current.
            userEvent.Product = Product.FromRadioMetadata(_player.PlayerDetails.SongId);
                                                
            _analyticsEngine.Process(userEvent);
        }
    }
}
