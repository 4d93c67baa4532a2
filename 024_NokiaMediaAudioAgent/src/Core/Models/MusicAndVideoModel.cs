/*
 * Writes a radio mix into the device media history, either as an acquired item or as a recent
 * play, each with an artwork stream attached. The public methods only choose the image. They take
 * the PlayMe tile icon, the mix's 200px thumbnail fetched through the image cache, or the packaged
 * default artwork. They then hand the stream to a private overload. That overload builds the
 * history item and calls the history API, logging and swallowing the exceptions that API is known
 * to throw. When a thumbnail is fetched, the write happens inside the cache callback, so it
 * finishes after the public method has returned.
 */
using System;
using System.Windows;
using System.Windows.Resources;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.Core.MediaHistory;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class MusicAndVideoModel : IMusicAndVideoModel
    {
        private const string DefaultArtworkPath = "DefaultArt/DefaultArtwork300.png";
        private const string PlayMeArtworkPath = "DefaultArt/PlayMeTileIcon.png";

        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        [Inject]
        public IImageCachePipeline ImageCachePipeline { private get; set; }

        [Inject]
        public IMediaHistory MediaHistory { private get; set; }

        [Inject]
        public IRadioDataRepository RadioDataRepository { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// With a thumbnail URI, the history write is deferred to the image cache callback, so the
        /// item may not be in the history when this returns. Without one, it writes at once with
        /// the default artwork.
        /// </summary>
        public void WriteAcquiredItem(Mix station)
        {
            if (station.Thumb200Uri != null)
            {
                ImageCachePipeline.BeginRequest( 
                    new ImageCacheRequest { Source = station.Thumb200Uri.ToString() },
                    x =>
                    {
                        System.IO.Stream stream = null;
                        // A failed cache request skips reading the cached file. In that case the
                        // stream stays null and the default artwork below is used instead.
                        if (x.Status)
                        {
                            stream = this.Serialiser.CreateMemoryStream(x.IsolatedStoragePath);
                        } 
                        // This also covers a successful request whose cached file could not be
                        // opened, so every history item gets some image.
                        if (stream == null)
                        {
                            StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
                            stream = resourceStream.Stream;
                        }
                        WriteAcquiredItem(station, stream);
                        // The stream is disposed only after the write call has returned, so the
                        // write can still read it.
                        stream.Dispose();
                    });
            }
            else
            {
                StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
                WriteAcquiredItem(station, resourceStream.Stream);
            }
        }

        public void WriteRecentPlay(Mix station)
        {
            // Type() decides this branch. A PlayMe mix always gets the PlayMe tile icon and never
            // goes to the image cache, even when it has a thumbnail URI.
            if (station.Type() == MusicSourceType.PlayMe)
            {
                var resourceStream = Application.GetResourceStream(new Uri(PlayMeArtworkPath, UriKind.Relative));
                System.IO.Stream stream = resourceStream.Stream;
                WriteRecentPlay(station, stream);
                stream.Dispose();
            }
            else if (station.Thumb200Uri != null)
            {
                ImageCachePipeline.BeginRequest(
                    new ImageCacheRequest { Source = station.Thumb200Uri.ToString() },
                    x =>
                    {
                        System.IO.Stream stream = null;
                        if (x.Status)
                        {
                            stream = this.Serialiser.CreateMemoryStream(x.IsolatedStoragePath);
                        }
                        // Same fallback as in WriteAcquiredItem: if the request failed or the
                        // cached file gave no stream, the packaged default artwork is used.
                        if (stream == null)
                        {
                            StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
                            stream = resourceStream.Stream;
                        }
                        WriteRecentPlay(station, stream);
                        stream.Dispose();
                    });
            }
            else
            {
                StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
                WriteRecentPlay(station, resourceStream.Stream);
            }
        }

        /// <summary>
        /// The history item carries the station's name, id, playback type, numeric type and offline
        /// flag as strings under fixed PlayerContext keys. Anything that reads the item back must
        /// use the same keys and formats.
        /// </summary>
        private static MediaHistoryItem CreateRadioMediaHistoryItem(Mix station, System.IO.Stream image)
        {
            var mediaHistoryItem = new MediaHistoryItem
                {
                    Title = station.Name,
                    Source = string.Empty
                };

            string playbackType = GetInitiatePlaybackType(station.Type(), station.IsOffline).ToString();

            mediaHistoryItem.PlayerContext["HistoryPlaybackContainerType"] = playbackType;
            mediaHistoryItem.PlayerContext["HistoryPlaybackItemName"] = station.Name;
            mediaHistoryItem.PlayerContext["HistoryPlaybackRadioStationId"] = station.Id;
            // The "D" format writes the enum's underlying integer as a decimal string rather than
            // its member name.
            mediaHistoryItem.PlayerContext["RadioType"] = station.Type().ToString("D");
            // bool.ToString yields "True" or "False".
            mediaHistoryItem.PlayerContext["IsOffline"] = station.IsOffline.ToString();

            mediaHistoryItem.ImageStream = image;
            return mediaHistoryItem;
        }

        /// <summary>
        /// Only PlayMe distinguishes offline from online. A Simple or artist mix that is offline
        /// still maps to RadioStation, and so does an online PlayMe mix only when the type is not
        /// PlayMe.
        /// </summary>
        private static InitiatePlayback.InitiatePlaybackType GetInitiatePlaybackType(MusicSourceType type, bool isOffline)
        {
            switch (type)
            {
                case MusicSourceType.PlayMe:
                    if (isOffline)
                    {
                        return InitiatePlayback.InitiatePlaybackType.OfflinePlayMe;
                    }
                    else
                    {
                        return InitiatePlayback.InitiatePlaybackType.PlayMe;
                    }
                default:
                    return InitiatePlayback.InitiatePlaybackType.RadioStation;
            }
        }

        /// <summary>
        /// InvalidOperationException and COMException are logged both locally and to the client
        /// logger, then swallowed. Callers, including the cache callback, never see them, while any
        /// other exception propagates.
        /// </summary>
        private void WriteAcquiredItem(Mix station, System.IO.Stream image)
        {
            MediaHistoryItem mediaHistoryItem = CreateRadioMediaHistoryItem(station, image);

            try
            {
                MediaHistory.WriteAcquiredItem(mediaHistoryItem);
            }
            catch (InvalidOperationException ex)
            {
                // we can't write to the history when we are connected to Zune. Just swallow the exception!
                Logger.Warning(
                    this,
                    "Can't write acquired item when connected to Zune: '{0}'",
                    ex);
                this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // we've seen odd exceptions thrown, so log them
                Logger.Error(
                    this,
                    "COMException thrown when calling MediaHistory.WriteAcquiredItem(): '{0}'",
                    ex);
                this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false);
            }      
        }
        
        /// <summary>
        /// Same handling as the acquired-item write, except that ArgumentException is also logged
        /// and swallowed here.
        /// </summary>
        private void WriteRecentPlay(Mix station, System.IO.Stream image)
        {
            MediaHistoryItem mediaHistoryItem = CreateRadioMediaHistoryItem(station, image);

            try
            {
                MediaHistory.WriteRecentPlay(mediaHistoryItem);
            }
            catch (InvalidOperationException e)
            {
                // we can't write to the history when we are connected to Zune. Just swallow the exception!
                Logger.Warning(
                    this,
                    "Can't update history when connected to Zune: '{0}'",
                    e);
                this.ClientLogger.LogAsync(e, ClientLogCategory.KnownException, false);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // we've seen odd exceptions thrown, so log them
                Logger.Error(
                    this,
                    "COMException thrown when calling MediaHistory.WriteRecentPlay(): '{0}'",
                    ex);
                this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(
                    this,
                    "ArgumentException thrown when calling MediaHistory.WriteRecentPlay(): '{0}'",
                    ex);
                this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false);
            }
        }
    }
}
