/*
 * Wraps an artist used as a radio seed for display, exposing its name and an image URL that
 * arrives later. When the artist has a non-blank display name, the constructor starts a background
 * task that fetches a 200 by 200 image, writes the URL back onto the artist and sets Source, which
 * raises a change notification. Equality compares name and image source ordinally.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Types;
using Nokia.Utilities;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;
using Nokia.Media.MusicClient.Models.Radio.Artist;
using Nokia.Media.MusicClient.Models.Artist;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public sealed class ArtistRadioViewModelEntry : PropertyChangedRaisingBase
    {
        /// <summary>
        /// Passed as the cache age argument of the image lookup.
        /// </summary>
        private const int ArtistCacheAgeDays = 365;

        private string _source;

        public ArtistRadioViewModelEntry(IRadioArtist radioartist, IArtistToImage artistToImageUrl,
            IApplicationDispatcherService dispatcherService)
        {
            if (radioartist == null)
            {
                throw new ArgumentNullException("radioartist");
            }
            RadioArtist = radioartist;

            if (dispatcherService == null)
            {
                throw new ArgumentNullException("dispatcherService");
            }
            ApplicationDispatcher = dispatcherService;

            if (artistToImageUrl == null)
            {
                throw new ArgumentNullException("artistToImageUrl");
            }

            // A blank name skips the lookup, so Source stays null for that entry.
            if (!string.IsNullOrWhiteSpace(radioartist.DisplayName))
            {
                // The lookup runs on the thread pool, so Source is set off the UI thread some time
                // after the constructor returns and reads as null until then.
                Task.Run(async () =>
                {
                    var imageUrl = await artistToImageUrl.GetArtistImageAsync(null, RadioArtist.DisplayName, 200, 200, ArtistCacheAgeDays);
                    RadioArtist.DisplayImageUrl = imageUrl;
                    Source = RadioArtist.DisplayImageUrl;
                });
            }
        }

        public string Name
        {
            get
            {
                return RadioArtist.DisplayName;
            }
        }

        public IRadioArtist RadioArtist { get; private set; }

        public string Source
        {
            get
            {
                return _source;
            }
            private set
            {
                if (value != _source)
                {
                    _source = value;
                    RaisePropertyChanged("Source");
                }
            }
        }

        public override bool Equals(object obj)
        {
            var entry = obj as ArtistRadioViewModelEntry;
            if (entry == null)
            {
                return false;
            }

            // Both name and Source must match ordinally, so an entry whose image has not loaded
            // yet is not equal to one for the same artist whose image has.
            if (!string.Equals(Name, entry.Name, StringComparison.Ordinal))
            {
                return false;
            }

            if (!string.Equals(Source, entry.Source, StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
