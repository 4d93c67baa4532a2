namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    using System.Threading.Tasks;

    public sealed class PragmaController
    {
        private readonly SQLite.SQLiteAsyncConnection _asyncConnection;

        public PragmaController(SQLite.SQLiteAsyncConnection asyncConnection)
        {
            this._asyncConnection = asyncConnection;
        }

        /// <summary>
        /// Callers should await this before running other work on the connection, so that both
        /// settings are in place.
        /// </summary>
        public async Task ConfigurePragmasAsync()
        {
            await SetSynchronous();
            await SetJournalModeOff();
        }

        private async Task SetJournalModeOff()
        {
            await _asyncConnection.ExecuteScalarAsync<string>("PRAGMA journal_mode = OFF");
        }

        private async Task SetSynchronous()
        {
            // OFF lets SQLite pass writes to the operating system without waiting for them to
            // reach disk.
            await _asyncConnection.ExecuteScalarAsync<string>("PRAGMA synchronous=OFF");
        }
    }
}
