/*
 * Callback shape for player actions, carrying the details, the position at the event and the
 * action.
 */
using System;
using Nokia.Music.Features.Player;

namespace Nokia.Music.Features.Player
{
    public delegate void PlayerAnalyticsDelegate(IPlayerDetailsBase playerDetails, TimeSpan positionAtEvent, PlayerAction playerAction);
}
