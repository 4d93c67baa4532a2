/*
 * Converts local media track data into two track shapes: an IAudioTrack for the player and an
 * IRadioTrackData record. ToAudioTrack tolerates a missing source or missing artwork by leaving
 * that Uri null. ToRadioTrack instead logs an error and returns null when either one is missing.
 */
using System;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using ZMedia;

namespace Nokia.Media.AudioAgent.Core.Types
{
    public static class LocalMediaTrackDataExtensions
    {
        public static IAudioTrack ToAudioTrack(this LocalMediaTrackData track, EnabledPlayerControls enabledPlayerControls, ISerialiser serialiser)
        {
            // Duration is in whole seconds, so new TimeSpan(0, 0, 245) gives 4:05. The tag marks
            // the track as LocalMedia and keeps its play index.
            var tagData = new TagData
            {
                ParentalAdvisory = track.ParentalAdvisory,
                Duration = new TimeSpan(0, 0, track.Duration),
                TrackIndex = track.PlayIndex,
                Type = MusicSourceType.LocalMedia
            };

            // Artwork becomes a Uri only when it is set and the serialiser reports that the path
            // exists; otherwise AlbumArt is null.
            Uri artUrl = track.Artwork != null && serialiser.Exists(track.Artwork) ? new Uri(track.Artwork, UriKind.RelativeOrAbsolute) : null;
            // A null or empty source leaves Source null; a null string passed to the Uri
            // constructor would throw.
            Uri trackSource = String.IsNullOrEmpty(track.TrackSource) ? null : new Uri(track.TrackSource, UriKind.RelativeOrAbsolute);
            return new NokiaAudioTrack
            {
                Source = trackSource,
                Title = track.Name,
                Artist = track.ArtistName,
                Album = track.AlbumName,
                AlbumArt = artUrl,
                Tag = tagData,
                PlayerControls = enabledPlayerControls
            };
        }

        public static IRadioTrackData ToRadioTrack(this LocalMediaTrackData track)
        {
            // Unlike ToAudioTrack, a missing source or missing artwork makes the whole conversion
            // return null, so callers must check the result.
            if (track.TrackSource == null)
            {
                Logger.Error("LocalMediaTrackDataExtensions", "ToRadioTrack: track.TrackSource is null");
                return null;
            }

            if (track.Artwork == null)
            {
                Logger.Error("LocalMediaTrackDataExtensions", "ToRadioTrack: track.Artwork is null");
                return null;
            }

            // Duration keeps the raw seconds value here instead of becoming a TimeSpan.
            return new RadioTrackData
            {
                Name = track.Name,
                ArtistName = track.ArtistName,
                Artwork = new Uri(track.Artwork, UriKind.RelativeOrAbsolute),
                Duration = track.Duration,
                AlbumName = track.AlbumName,
                ParentalAdvisory = track.ParentalAdvisory,
                PlayIndex = track.PlayIndex,
                Source = new Uri(track.TrackSource, UriKind.RelativeOrAbsolute)
            };

        }
    }
}
