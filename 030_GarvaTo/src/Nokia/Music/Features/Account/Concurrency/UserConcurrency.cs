namespace Nokia.Music.Features.Account.Concurrency
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Music.Private.Types;

    /// <summary>
    /// Processes user concurrency counter
    /// </summary>
    public sealed class UserConcurrency : IUserConcurrency
    {
        private readonly IMusicClient _musicClient;
        private readonly DeviceType _deviceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserConcurrency" /> class.
        /// </summary>
        /// 
        /// <param name="musicClient">
        /// The client to be used
        /// </param>
        /// <param name="deviceType">
        /// The saved type of device used
        /// </param>
        public UserConcurrency(IMusicClient musicClient, DeviceType deviceType)
        {
            // deviceType is an enum value and needs no check; only the client is validated, so
            // CheckConcurrentSession can call it without a null test.
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            this._musicClient = musicClient;
            this._deviceType = deviceType;
        }

        /// <summary>
        /// Checks whether there are any concurrent sessions in the request.
        /// </summary>
        /// <remarks>
        /// A concurrent session is recorded and timed out by the remote service. If an exception
        /// is thrown when attempting to connect to the remote service, this exception will be bubbled up
        /// to the caller, as would be expected when making any request.
        /// </remarks>
        /// <returns>
        /// A boolean to return whether there were concurrent sessions in the request. Returns true if there
        /// are.
        /// </returns>
        public async Task<bool> CheckConcurrentSession()
        {
            // Passing default(CancellationToken?) means the request cannot be cancelled from here.
            var response = await this._musicClient.LogUserSessionAsync(this._deviceType, default(CancellationToken?));

            // An unsuccessful response is reported as a concurrent session, so a service error
            // blocks the user rather than letting the session through; only a successful response
            // with a false result returns false.
            return !response.Succeeded || response.Result;
        }
    }
}
