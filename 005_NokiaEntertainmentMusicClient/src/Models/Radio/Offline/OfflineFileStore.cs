using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    /// <summary>
    /// The files of the offline mixes, in the "Offline" folder of the app's local data: track
    /// audio (stored encrypted, ".enc"), album, artist and station artwork (".jpg"). Files are
    /// named from ids so a file is found again from the station and track alone; the player
    /// reaches them through ms-appdata:///local/Offline/ URIs.
    /// </summary>
    internal sealed class OfflineFileStore : InitialisableLockBase, IOfflineFileStore
    {
        internal const string FolderName = "Offline";
        internal const string EncryptedExtension = ".enc";
        private const string ResourcePrefix = "ms-appdata:///local/" + FolderName + "/";

        public OfflineFileStore(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public ICryptoProvider CryptoProvider { private get; set; }

        [Inject]
        public IRadioDataContext RadioDataContext { private get; set; }

        public StorageFolder OfflineFolder { get; private set; }

        protected override async Task<bool> InitialiseCore()
        {
            OfflineFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(FolderName, CreationCollisionOption.OpenIfExists);
            return true;
        }

        public string BuildOfflineTrackFilename(RadioStation radioStation, RadioTrack track)
        {
            return string.Format(CultureInfo.InvariantCulture, "track_{0}_{1}{2}", radioStation.Id, Safe(track.TrackId), EncryptedExtension);
        }

        public string BuildOfflineStationArtworkFilename(RadioStation radioStation)
        {
            return string.Format(CultureInfo.InvariantCulture, "station_{0}.jpg", radioStation.Id);
        }

        public string BuildOfflineArtistArtworkFilename(string artistId, string artistName)
        {
            return "artist_" + Safe(string.IsNullOrEmpty(artistId) ? artistName : artistId) + ".jpg";
        }

        public string BuildOfflineArtworkFilename(RadioTrack track)
        {
            return "album_" + Safe(string.IsNullOrEmpty(track.AlbumId) ? track.TrackId : track.AlbumId) + ".jpg";
        }

        public string FilenameToResourcePath(string filename)
        {
            return ResourcePrefix + filename;
        }

        /// <summary>
        /// Opens a file of the store named by its ms-appdata URI: track audio is decrypted into
        /// memory, artwork opened as it is. Null when the URI is not the store's or the file is
        /// gone.
        /// </summary>
        public async Task<IRandomAccessStream> TryGetStream(Uri applicationUri)
        {
            if (applicationUri == null || !applicationUri.OriginalString.StartsWith(ResourcePrefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            await InitialiseAsync();
            string filename = Uri.UnescapeDataString(applicationUri.OriginalString.Substring(ResourcePrefix.Length));
            try
            {
                var file = await OfflineFolder.GetFileAsync(filename);
                if (filename.EndsWith(EncryptedExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return await CryptoProvider.DecryptToRandomAccessStreamAsync(file);
                }

                return await file.OpenReadAsync();
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Offline file '{0}' not readable: {1}", filename, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Keeps letters, digits, '-' and '_' of an id or name (others become '_'), so it is safe
        /// in a file name.
        /// </summary>
        private static string Safe(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "unknown";
            }

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                builder.Append(char.IsLetterOrDigit(c) || c == '-' || c == '_' ? c : '_');
            }

            return builder.ToString();
        }
    }
}
