namespace Nokia.Media.AudioAgent.Core.Data
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// This is the database context class that is used to load all the data into the database.
    /// </summary>
    /// <remarks>
    /// For use if the schema is updated:
    /// ctx.DeferredLoadingEnabled = false will cause all data to be read and placed in memory.
    /// Setting this property to false before the Dispose() method is called will cause the database file
    /// to unlock, allowing deletion if required (not the behavior that I expected).
    /// </remarks>
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification = "Class is not intended to be serialized.")]
    public sealed class RadioDataContext : DataContext
    {
        /// <summary>
        /// The name for the folder in which stored downloads are placed
        /// </summary>
        public const string OfflineRadioFolder = @"shared/transfers/offlineradio";

        /// <summary>
        /// The {0} slot takes the file index; index 0 or below leaves it empty, giving the
        /// unnumbered first file.
        /// </summary>
        private const string DatabaseFileName = @"audioagentdatacontext{0}.sdf";
        private const string ConnectionStringTemplate = "isostore:/" + DatabaseFileName;

        /// <summary>
        /// version picks which numbered file this context opens; the same index builds both the
        /// connection string and Filename, so they always name the same file.
        /// </summary>
        internal RadioDataContext(int version, DataLoadOptions dataLoadOptions)
            : base(string.Format(ConnectionStringTemplate,
                                       version > 0 ? version.ToString(CultureInfo.InvariantCulture) : null))
        {
         
            // Matches the connection string without the isostore prefix, so it can be used
            // directly with IsolatedStorageFile.
            this.Filename = string.Format(DatabaseFileName, version > 0 ? version.ToString(CultureInfo.InvariantCulture) : null);
            this.LoadOptions = dataLoadOptions;
        }

        /// <summary>
        /// Gets the name of the database.
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="ActiveRadioStationData"/>.</value>
        public Table<ActiveRadioStationData> ActiveRadioStation
        {
            get
            {
                return this.GetTable<ActiveRadioStationData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="FavouriteArtistData"/>.</value>
        public Table<FavouriteArtistData> FavouriteArtists
        {
            get
            {
                return this.GetTable<FavouriteArtistData>();
            }
        }


        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="HighQualityAudioData"/>.</value>
        public Table<RadioHighQualityAudioData> HighQualityAudioData
        {
            get
            {
                return this.GetTable<RadioHighQualityAudioData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="PlaySessions"/>.</value>
        public Table<PlaySessionData> PlaySessions
        {
            get
            {
                return this.GetTable<PlaySessionData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RadioStationData"/>.</value>
        public Table<RadioStationData> RadioStations
        {
            get
            {
                return this.GetTable<RadioStationData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RecentlyPlayedTrackData"/>.</value>
        public Table<RecentlyPlayedTrackData> RecentlyPlayedTracks
        {
            get
            {
                return this.GetTable<RecentlyPlayedTrackData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RadioRequestData"/>.</value>
        public Table<RadioRequestData> RequestData
        {
            get
            {
                return this.GetTable<RadioRequestData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="MixEventData"/>.</value>
        public Table<MixEventData> Mixes
        {
            get
            {
                return this.GetTable<MixEventData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="ProductEventData"/>.</value>
        public Table<ProductEventData> Products
        {
            get
            {
                return this.GetTable<ProductEventData>();
            }
        }


        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RadioSkipData"/>.</value>
        public Table<RadioSkipData> SkipData
        {
            get
            {
                return this.GetTable<RadioSkipData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RadioTrackData"/>.</value>
        public Table<RadioTrackData> Tracks
        {
            get
            {
                return this.GetTable<RadioTrackData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="RadioUsageData"/>.</value>
        public Table<RadioUsageData> Usage
        {
            get
            {
                return this.GetTable<RadioUsageData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="UserHistoryData"/>.</value>
        public Table<UserHistoryData> UserHistory
        {
            get
            {
                return this.GetTable<UserHistoryData>();
            }
        }

        /// <summary>
        /// Gets a typed table to access the data.
        /// </summary>
        /// <value>The <see cref="ArtistData"/>.</value>
        internal Table<ArtistData> ArtistData
        {
            get
            {
                return this.GetTable<ArtistData>();
            }
        }

        /// <summary>
        /// Blocks all other instances of the Radio Engine from accessing the database.
        /// </summary>
        /// <returns>An object that represents the lock.</returns>
        /// <remarks>Make sure that you dispose of the lock properly once you have finished using the database.</remarks>
        public IDisposable BeginLock()
        {
            // Each call takes the named mutex and blocks until it is free; the lock is released
            // only when the returned object is disposed.
            return new RadioDataContextSync();
        }
    }
}
