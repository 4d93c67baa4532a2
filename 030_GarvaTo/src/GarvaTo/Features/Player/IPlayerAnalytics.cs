/*
 * Analytics source exposing a session id and seeds; PlayerActionChanged passes player details,
 * position and action.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.Player
{
	public delegate void PlayerAnalyticsDelegate(IPlayerDetailsBase playerDetails, TimeSpan positionAtEvent, PlayerAction playerAction);

	public interface IPlayerAnalytics
	{
		string SessionId { get; }

		SeedCollection Seeds { get; }

		event PlayerAnalyticsDelegate PlayerActionChanged;
	}
}
