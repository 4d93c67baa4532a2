/*
 * Mutable snapshot of player state, the current playlist item and track details for a playback
 * notification. Every property is publicly settable, and nothing here validates the values.
 */
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Playback
{
	public class PlaybackNotificationInfo
	{
		public Player.PlayerState State { get; set; }
		public IPlaylistItem PlaylistItem { get; set; }

		public string MixName { get; set; }
		public bool IsSkipBackEnabled { get; set; }
		public double TrackLength { get; set; }
		public double TrackPosition { get; set; }

		public Thumbs.ThumbState PreferenceState { get; set; }
		public bool IsAdvert { get; set; }
		public bool IsSkipRestricted { get; set; }

		public bool LoadArtwork { get; set; }
	}
}
