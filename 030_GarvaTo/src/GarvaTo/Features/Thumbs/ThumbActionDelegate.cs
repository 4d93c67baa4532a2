/*
 * Callback signature for a thumb action taken on the player at a given time.
 */
using System;
using GarvaTo.Features.Player;

namespace GarvaTo.Features.Thumbs
{
    public delegate void ThumbActionDelegate(IPlayerDetails playerDetails, TimeSpan time, ThumbAction thumbAction);
}
