using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// Common state of the library's songs, albums and artists: identity, name, sort name and the
    /// availability and now-playing flags the lists show.
    /// </summary>
    public abstract class LibraryItemBase : ILibraryItem, INotifyPropertyChanged
    {
        private bool _isAvailable = true;
        private bool _isPlaying;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        public string SortName { get; set; }

        public string Thumb50Uri { get; set; }

        public string Thumb100Uri { get; set; }

        public string Thumb200Uri { get; set; }

        public string Thumb320Uri { get; set; }

        public string Thumb640Uri { get; set; }

        public float ThumbFocalPointY { get; set; } = -1;

        public bool IsAvailable
        {
            get { return _isAvailable; }
            set { SetProperty(ref _isAvailable, value); }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value); }
        }

        public Nokia.Music.Types.ThumbnailSet ThumbnailSet
        {
            get { return LibraryThumbnails.ToSet(Thumb50Uri, Thumb100Uri, Thumb200Uri, Thumb320Uri, Thumb640Uri, ThumbFocalPointY); }
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
