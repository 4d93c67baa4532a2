using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using GarvaTo.Strings;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// A user playlist kept on the device: its identity here (DatabaseId) and at the service (Id,
    /// ETag), its track count and length (from its items), and which changes still wait to be sent.
    /// </summary>
    public class Playlist : IPlaylist, INotifyPropertyChanged
    {
        private string _name;
        private string _tileArt;
        private int _trackCount;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local key, given when the playlist is made (a loaded playlist gets its stored one),
        /// so a playlist and its items can be saved before the service knows it.
        /// </summary>
        public string DatabaseId { get; set; } = Guid.NewGuid().ToString("N");

        public string Id { get; set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        public string ETag { get; set; }

        public string TileArt
        {
            get { return _tileArt; }
            set { _tileArt = value; OnPropertyChanged("TileArt"); }
        }

        public int TrackCount
        {
            get { return _trackCount; }
            set { _trackCount = value; OnPropertyChanged("TrackCount"); OnPropertyChanged("InfoString"); }
        }

        public TimeSpan TotalDuration { get; set; }

        public DateTime LastModified { get; set; }

        public int NextTrackIndex { get; set; }

        public bool PendingWriteSync { get; set; }

        public bool PendingCreateSync { get; set; }

        public bool PendingDeleteSync { get; set; }

        /// <summary>
        /// Gets or sets the ids of taken-down tracks the user was told about, comma-joined.
        /// </summary>
        public string AcknowledgedTakedowns { get; set; }

        public string[] AcknowledgedTakedownsList
        {
            get
            {
                return string.IsNullOrEmpty(AcknowledgedTakedowns)
                    ? new string[0]
                    : AcknowledgedTakedowns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public int ServiceRetryCount { get; set; }

        /// <summary>
        /// Gets the "n tracks" line shown under the playlist's name.
        /// </summary>
        public string InfoString
        {
            get
            {
                string format = TrackCount == 1 ? Translation.C_AlbumPageTrackCountSingular : Translation.C_AlbumPageTrackCountPlural;
                return string.Format(CultureInfo.CurrentCulture, format ?? "{0}", TrackCount);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
