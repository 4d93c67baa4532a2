namespace Nokia.Music.Features.Playlists.Types
{
    using System;
    using System.Linq;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types.Advertising.Vast;

    /// <summary>
    /// An audio advert (a VAST ad) played in a radio session between tracks. It plays the first
    /// media file of the ad's first linear creative; it cannot be sought or bought.
    /// </summary>
    public sealed class VastAdPlaylistItem : IPlaylistItem
    {
        private readonly VastAd _ad;

        private readonly string _name;

        private SoundQuality _quality;

        public VastAdPlaylistItem(VastAd ad, SoundQuality quality, string name)
        {
            this._ad = ad;
            this._quality = quality;
            this._name = name ?? string.Empty;
        }

        public VastAd Ad
        {
            get { return this._ad; }
        }

        public string StoreId
        {
            get { return this._ad == null ? null : this._ad.Id; }
        }

        public string Name
        {
            get { return this._name; }
        }

        public string ArtistId
        {
            get { return string.Empty; }
        }

        public string ArtistName
        {
            get { return string.Empty; }
        }

        public string AlbumId
        {
            get { return string.Empty; }
        }

        public string GenreName
        {
            get { return string.Empty; }
        }

        public string AlbumName
        {
            get { return string.Empty; }
        }

        public bool ParentalAdvisory
        {
            get { return false; }
        }

        public bool CanSeek
        {
            get { return false; }
        }

        public bool CanPurchase
        {
            get { return false; }
        }

        public Uri Artwork
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the media file to play; null when the ad has no linear creative with a media file
        /// (see <see cref="IsValid"/>).
        /// </summary>
        public Uri Source
        {
            get
            {
                MediaFile file = this.LinearMediaFiles().FirstOrDefault();
                return file == null ? null : file.Value;
            }
        }

        public bool IsValid
        {
            get { return this.Source != null; }
        }

        public SoundQuality Quality
        {
            get { return this._quality; }
        }

        /// <summary>
        /// An advert has one media file, so only the reported quality changes.
        /// </summary>
        public void ChangeQuality(SoundQuality desiredQuality)
        {
            this._quality = desiredQuality;
        }

        public override string ToString()
        {
            return "Advert " + this.StoreId;
        }

        private MediaFile[] LinearMediaFiles()
        {
            if (this._ad == null || this._ad.Creatives == null)
            {
                return new MediaFile[0];
            }

            Creative creative = this._ad.Creatives.FirstOrDefault(c => c != null && c.Linear != null && c.Linear.MediaFiles != null && c.Linear.MediaFiles.Length > 0);
            return creative == null ? new MediaFile[0] : creative.Linear.MediaFiles;
        }
    }
}
