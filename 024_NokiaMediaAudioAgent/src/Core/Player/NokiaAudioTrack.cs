/*
 * Holds one track's display metadata, its source and a parsed TagData. It is built from a platform
 * AudioTrack by an explicit cast, and flattened into a RadioTrackData.
 */
using System;
using System.Runtime.InteropServices;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Media.AudioAgent.Core.Extensions;
using Microsoft.Phone.BackgroundAudio;

namespace Nokia.Media.AudioAgent.Core.Player
{
	public class NokiaAudioTrack : IAudioTrack
	{
		public string Album { get; set; }
		public Uri AlbumArt { get; set; }
		public string Artist { get; set; }
		public TimeSpan Duration { get; set; }
		public EnabledPlayerControls PlayerControls { get; set; }
		public Uri Source { get; set; }
		public TagData Tag { get; set; }
		public string Title { get; set; }

		/// <summary>
		/// The caller's tag object is changed in place, because its TrackType is set to Normal. The
		/// track only has Pause enabled and gets no title, artist or duration.
		/// </summary>
		public static NokiaAudioTrack CreateDummyTrack(TagData tag, Uri source)
		{
			tag.TrackType = TrackType.Normal;
			return new NokiaAudioTrack
			{
				Source = source,
				Tag = tag,
				PlayerControls = EnabledPlayerControls.Pause
			};
		}

		/// <summary>
		/// When the track is null or has no Source, the result is an empty wrapper. A COMException
		/// thrown while reading the platform properties is swallowed, so the empty wrapper made
		/// first is returned.
		/// </summary>
		public static explicit operator NokiaAudioTrack(AudioTrack track)
		{
			NokiaAudioTrack nokiaTrack = new NokiaAudioTrack();
			try
			{
				if (((track != null) && (track.Source == null)) || (track == null))
				{
					nokiaTrack = new NokiaAudioTrack();
				}
				else
				{
					nokiaTrack = new NokiaAudioTrack
					{
						AlbumArt = track.AlbumArt,
						PlayerControls = track.PlayerControls,
						Title = track.Title,
						Tag = TagData.FromString(track.Tag),
						Artist = track.Artist,
						Duration = track.Duration,
						Source = track.Source,
						Album = track.Album
					};
				}
			}
			catch (COMException)
			{
			}
			return nokiaTrack;
		}

		public RadioTrackData ToRadioTrackData()
		{
			// Tag must be non-null, because it is dereferenced for StationId and several other
			// fields.
			return new RadioTrackData
			{
				RadioInstanceId = Tag.StationId,
				Name = Title,
				AlbumName = Album,
				ArtistName = Artist,
				Artwork = AlbumArt,
				EntityId = Tag.EntityId,
				Duration = (int)Duration.TotalSeconds,
				Source = Tag.HighQuality ? null : Source,
				HighQualitySource = Tag.HighQuality ? Source : null,
				PlayIndex = Tag.TrackIndex,
				ParentalAdvisory = Tag.ParentalAdvisory
			};
		}
	}
}
