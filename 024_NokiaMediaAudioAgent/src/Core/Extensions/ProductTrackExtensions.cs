using System;
using System.Linq;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    /// <summary>
    /// Turns a mix's catalogue track into what the background player plays and what the radio database stores.
    /// </summary>
    public static class ProductTrackExtensions
    {
        /// <summary>
        /// The track for the background player: the high quality source when the product has one (offline tracks
        /// point at the cached copies by then), else the standard one.
        /// </summary>
        public static IAudioTrack ToAudioTrack(this Product product, EnabledPlayerControls enabledPlayerControls, TagData tag)
        {
            return new NokiaAudioTrack
            {
                Source = product.HighQualitySource ?? product.StandardSource,
                Title = product.Name,
                Artist = product.ArtistName,
                Album = product.TakenFrom != null ? product.TakenFrom.Name : null,
                AlbumArt = product.Thumb200Uri,
                Duration = tag != null ? tag.Duration : TimeSpan.FromSeconds(product.Duration.GetValueOrDefault()),
                Tag = tag,
                PlayerControls = enabledPlayerControls
            };
        }

        /// <summary>
        /// The radio database's record of a mix track at its place in the station (the mix's id names the station
        /// when no instance id is given).
        /// </summary>
        public static IRadioTrackData ToRadioTrackData(this Product product, string radioInstanceId, Mix mix)
        {
            return new RadioTrackData
            {
                RadioInstanceId = radioInstanceId ?? (mix != null ? mix.Id : null),
                Name = product.Name,
                AlbumName = product.TakenFrom != null ? product.TakenFrom.Name : null,
                ArtistName = product.ArtistName,
                ArtistId = product.Performers != null ? product.Performers.Select(p => p.Id).FirstOrDefault() : null,
                Artwork = product.Thumb200Uri,
                EntityId = product.Id,
                Duration = product.Duration.GetValueOrDefault(),
                Source = product.StandardSource,
                HighQualitySource = product.HighQualitySource,
                PlayIndex = product.StationTrackIndex,
                ParentalAdvisory = product.ParentalAdvisory,
                ShareId = mix != null ? mix.ShareId : null
            };
        }
    }
}
