namespace GarvaTo.Features.TermsAndConditions
{
    using GarvaTo.Features.Utilities;
    using System;
    using System.Threading.Tasks;
    using Nokia.Music;

    /// <summary>
    /// Manager for Terms and Conditions.
    /// </summary>
    public class TermsAndConditionsManager : ITermsAndConditionsManager, IInitialisable
    {
        /// <summary>
        /// Application Settings access.
        /// </summary>
        private IApplicationSettings _applicationSettings;

        /// <summary>
        /// Api client.
        /// </summary>
        private IMusicClient _musicClient;

        /// <summary>
        /// Real-time indicator as to whether a new Terms and Conditions
        /// version is available.
        /// </summary>
        public bool IsNewTermsAndConditionsAvailable
        {
            get
            {
                DateTime? timestampAcceptedAt = _applicationSettings.TermsAndConditionsAcceptedTimestamp;
                DateTime? timestampLatestReceived = _applicationSettings.TermsAndConditionsLatestIssuedTimestamp;

                // With either timestamp missing, no new version is reported. This covers the state
                // before InitialiseAsync has fetched the issued date.
                if (timestampAcceptedAt == null || timestampLatestReceived == null)
                {
                    return false;
                }

                // A new version exists only when the accepted time is strictly earlier than the
                // issued time. Equal times count as accepted.
                return (DateTime)timestampAcceptedAt < (DateTime)timestampLatestReceived;
            }
        }

        /// <summary>
        /// Returns whether the manager has been initialised.
        /// </summary>
        public bool IsInitialised { get; private set; }

        /// <summary>
        /// Constructs a new instance of the TermsAndConditionsManager class.
        /// </summary>
        /// <param name="musicClient">Music client to call the service.</param>
        /// <param name="applicationSettings">Application Settings access.</param>
        public TermsAndConditionsManager(IMusicClient musicClient, IApplicationSettings applicationSettings)
        {
            _musicClient = musicClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Initialisation fired after construction.
        /// </summary>
        public async Task<bool> InitialiseAsync()
        {
            // Set the acceptTimestamp to the current time if the not already set (typically on new install).
            DateTime? acceptTimestamp = _applicationSettings.TermsAndConditionsAcceptedTimestamp;
            // Stamping a first install with the current time means any terms issued before install
            // are treated as already accepted.
            if (acceptTimestamp == null)
            {
                _applicationSettings.TermsAndConditionsAcceptedTimestamp = DateTime.UtcNow;
            }

            // Get the latest timestamp and update.
            var response = await _musicClient.GetTsAndCsAsync();
            if (response.Succeeded)
            {
                // A successful response with a null Result stores null. That clears the issued
                // time and suppresses the new-version flag.
                _applicationSettings.TermsAndConditionsLatestIssuedTimestamp = response.Result?.Date.ToUniversalTime();
                IsInitialised = true;
            }

            // On failure the previously stored issued time is kept unchanged.
            return response.Succeeded;
        }

        /// <summary>
        /// Indicate that the user has accepted the T&amp;Cs
        /// </summary>
        public void AcceptTermsAndConditions()
        {
            // Copies the issued time rather than the current time, so equality makes
            // IsNewTermsAndConditionsAvailable false. If no issued time is stored, the accepted
            // time becomes null.
            _applicationSettings.TermsAndConditionsAcceptedTimestamp = _applicationSettings.TermsAndConditionsLatestIssuedTimestamp;
        }
    }
}
