namespace Nokia.Media.AudioAgent.Core.Data
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone.LiveTiles;
    using Nokia.Utilities.Serialisation;

    /// <summary>
    /// A factory that creates a new <see cref="RadioDataContext"/> object on demand.
    /// </summary>
    public class RadioDataContextFactory: IRadioDataContextFactory
    {
        private readonly IMusicClientLogger _clientLogger;
        private readonly ILiveTileManager _liveTileManager;
        private readonly ISerialiser _serialiser;

        public RadioDataContextFactory(IMusicClientLogger clientLogger, ILiveTileManager liveTileManager, ISerialiser serialiser)
        {
            _clientLogger = clientLogger;
            _liveTileManager = liveTileManager;
            _serialiser = serialiser;
        }

        /// <summary>
        /// Creates a new <see cref="RadioDataContext"/> object on demand.
        /// </summary>
        /// <param name="dataLoadOptions">The data load options.</param>
        /// <returns>A new <see cref="RadioDataContext"/> object.</returns>
        public RadioDataContext Create(DataLoadOptions dataLoadOptions = null)
        {
            // Assumes the files are numbered from zero up with no gaps; the count minus one is
            // taken as the newest index, so two files open number 1.
            var fileCount = _serialiser
                .FilesMatching("audioagentdatacontext*.*")
                .Count();

            // With no files this is -1, which selects the unnumbered file name.
            var latestIndex = fileCount - 1;

            return new RadioDataContext(latestIndex, dataLoadOptions);
        }

        /// <summary>
        /// Ensures the database is valid, creating one if non existent.
        /// If the database is corrupt, create a new database.
        /// </summary>
        public void EnsureCorrectDatabaseVersionExists()
        {
            var validDatabaseUsed = false;

            using (var currentContext = Create())
            {
                try
                {
                    // Attempt to fix any database issues (e.g. schema version mismatch).
                    RadioDataUpgrader.EnsureCorrectDatabaseVersionExists(currentContext, 
                        _clientLogger, _liveTileManager);
                    validDatabaseUsed = true;
                }
                catch (System.Data.Common.DbException ex)
                {
                    Logger.Error(this, "EnsureCorrectDatabaseVersionExists: database file {0} left in unusable state, creating new database...", currentContext.Filename);
                    this._clientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                }
            }

            // A database exception leaves the old file in place, so a new file numbered by the
            // current count is created and becomes the newest for later Create calls.
            if (!validDatabaseUsed)
            {
                var files = this._serialiser.FilesMatching("audioagentdatacontext*.*");
                var fileCount = files.Count();
                Logger.Info(this, "EnsureCorrectDatabaseVersionExists: new database file is audioagentdatacontext{0}.sdf", fileCount);
                using (var newContext = new RadioDataContext(fileCount, null))
                {
                    RadioDataUpgrader.EnsureCorrectDatabaseVersionExists(newContext, 
                        this._clientLogger, this._liveTileManager);
                }
            }
        }
    }
}
