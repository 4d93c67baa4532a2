/*
 * Read-only description of the current playing item: song, album, artist and genre ids and names,
 * artwork, duration, play position, playlist, streaming, loaded and advisory flags, sound quality,
 * advert and product. PlayPositionChanged reports position changes. Clone returns another
 * IPlayerDetailsBase instance.
 */
using System;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising.Vast;
using Nokia.Music.Types;

namespace GarvaTo.Features.Player
{
	public interface IPlayerDetailsBase
	{
		event EventHandler<PlayerDetailsPostionEventArgs> PlayPositionChanged;
		
		string AlbumId { get; }

		string AlbumName { get; }

		string ArtistId { get; }

		string ArtistName { get; }

		Uri Artwork { get; }

		TimeSpan Duration { get; }

		string GenreName { get; }

		bool IsLoaded { get; }

		bool IsPlayMe { get; }

		bool IsStreaming { get; }

		bool ParentalAdvisory { get; }

		TimeSpan PlayPosition { get; }

		string PlaylistName { get; }

		string SongId { get; }

		string SongName { get; }

		VastAd Advert { get; }

		Product Product { get; }

		SoundQuality Quality { get; }

		IPlayerDetailsBase Clone();
	}
}
