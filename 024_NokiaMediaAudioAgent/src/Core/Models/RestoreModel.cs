/*
 * Saves the current track under one fixed serialiser key and later rebuilds a playable track from
 * it after a recoverable radio error. StoreCurrentTrackInfo writes the snapshot, TryDoRestore
 * reads it back and marks its tag as Restored, and Clear deletes it. The three methods share only
 * that stored key, and a restore can succeed only after a store whose track had both a source and
 * a tag.
 */
using System;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class RestoreModel : IRestoreModel
    {
        /// <summary>
        /// The single storage key used by store, restore and clear, so only the latest snapshot
        /// exists at any time.
        /// </summary>
        private const string StashedTag = "StashedTrackTag";

        private readonly ISerialiser _serialiser;

        public RestoreModel(ISerialiser serialiser)
        {
            _serialiser = serialiser;
        }

        /// <summary>
        /// Set by property injection rather than by the constructor, and used only in the catch
        /// block of StoreCurrentTrackInfo.
        /// </summary>
        [Inject]
        public IMusicClientLogger MusicClientLogger { get; set; }

        public void Clear()
        {
            _serialiser.Destroy(StashedTag);
        }

        /// <summary>
        /// A track that lacks a source or a tag is not saved, and any earlier snapshot is left in
        /// place. Failures while building or writing the snapshot are logged and not rethrown.
        /// </summary>
        public void StoreCurrentTrackInfo(IAudioTrack currentTrack, TimeSpan? progress)
        {
            try
            {
                if (currentTrack != null
                    && currentTrack.Source != null
                    && currentTrack.Tag != null)
                {
                    var info = new RestoreInfo
                    {
                        Tag = currentTrack.Tag,
                        Source = currentTrack.Source.ToString(),
                        Artist = currentTrack.Artist,
                        Title = currentTrack.Title,
                        Album = currentTrack.Album,
                        AlbumArt = currentTrack.AlbumArt != null ? currentTrack.AlbumArt.ToString() : string.Empty,
                        Progress = progress,
                        Duration = currentTrack.Duration,
                        Controls = (long)currentTrack.PlayerControls
                    };

                    _serialiser.Serialise(StashedTag, info);
                }
            }
            catch (Exception ex)
            {
                MusicClientLogger.LogAsync(ex, ClientLogCategory.KnownException);
            }
        }

        /// <summary>
        /// Returns true only when a track was rebuilt. If the error is not recoverable, the
        /// snapshot is neither read nor deleted. A valid snapshot is kept after a restore, so it
        /// can be restored again until Clear is called.
        /// </summary>
        public bool TryDoRestore(RadioError error, out IAudioTrack restoredTrack, out TimeSpan? progress)
        {
            restoredTrack = null;
            progress = null;
            if (_serialiser.Exists(StashedTag)
                && error.IsRecoverable())
            {
                var storedInfo = _serialiser.Deserialize<RestoreInfo>(StashedTag);
                if (storedInfo != null
                    && storedInfo.Source != null
                    && storedInfo.Tag != null)
                {
                    // The deserialised tag is changed in place, so the rebuilt track reports
                    // TrackType.Restored.
                    storedInfo.Tag.TrackType = TrackType.Restored;
                    restoredTrack = new NokiaAudioTrack
                    { 
                        Source = new Uri(storedInfo.Source, UriKind.RelativeOrAbsolute), 
                        Tag = storedInfo.Tag,
                        Album = storedInfo.Album,
                        AlbumArt = string.IsNullOrEmpty(storedInfo.AlbumArt) ? null : new Uri(storedInfo.AlbumArt, UriKind.RelativeOrAbsolute),
                        Artist = storedInfo.Artist,
                        Duration = storedInfo.Duration,
                        Title = storedInfo.Title,
                        PlayerControls = (Microsoft.Phone.BackgroundAudio.EnabledPlayerControls)storedInfo.Controls
                    };

                    progress = storedInfo.Progress;
                }
                else
                {
                    // A snapshot missing its source or tag can never be restored, so it is
                    // deleted.
                    _serialiser.Destroy(StashedTag);
                }
            }
            return restoredTrack != null;
        }
    }
}
