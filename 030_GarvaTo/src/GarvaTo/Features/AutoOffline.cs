/*
 * Takes the user's personal mix offline automatically once a taste profile exists, but only on
 * Wi-Fi and only if no mix has been offlined yet. Initialisation either runs the attempt straight
 * away or waits for the taste-profile-created event. Each attempt first detaches that handler, so
 * later profile creations do not retrigger it. A semaphore serialises the eligibility check, and
 * the download itself runs after the semaphore is released. HTC One devices are excluded by
 * manufacturer and model name.
 */
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Taste;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using Nokia.Music.Types;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    public class AutoOffline : InitialisableLockBase
    {
        private readonly ISetTasteProfile _tasteProfile;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IOfflineMixesModel _offlineMixesModel;
        private readonly IDispatcher _dispatcher;
        private readonly IAccount _account;

        /// <summary>
        /// Single-slot semaphore used as an async lock around the eligibility check.
        /// </summary>
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        private bool CanAutoOffline
        {
            get { return _tasteProfile.HasProfile && _deviceDetails.IsWiFiEnabled && !_offlineMixesModel.HasOfflinedAMix; }
        }

        private const string Htc = "HTC";
        private const string HtcOne = "HTC One";

        public AutoOffline(ISetTasteProfile tasteProfile, IDeviceDetails deviceDetails, IOfflineMixesModel offlineMixesModel, IDispatcher dispatcher, IAccount account)
            : base(dispatcher)
        {
            _account = account;
            _tasteProfile = tasteProfile;
            _deviceDetails = deviceDetails;
            _offlineMixesModel = offlineMixesModel;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Returns true in both branches; when no profile exists yet, the work is deferred to
        /// OnTasteProfileCreated.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            if (_tasteProfile.HasProfile)
            {
                await StartAutoOfflineAsync();
            }
            else
            {
                _tasteProfile.TasteProfileCreated += OnTasteProfileCreated;
            }

            return true;
        }

        private async Task StartAutoOfflineAsync()
        {
            _tasteProfile.TasteProfileCreated -= OnTasteProfileCreated;

            // Records an early release so the finally block does not release a second time, which
            // would raise the semaphore's count above one.
            bool released = false;
            try
            {
                await _semaphore.WaitAsync();

                if (CanAutoOffline && !BannedDevice)
                {
                    // Released before awaiting the download, so the lock is not held for the whole
                    // download.
                    _semaphore.Release();
                    released = true;
                    await _offlineMixesModel.TakeMixOffline(new Mix { Name = Translation.C_PlayMeButton, Seeds = new SeedCollection(new[] { Seed.FromUserId(_account.Id) }) }, true, true);
                }
            }
            finally
            {
                if (!released)
                {
                    _semaphore.Release();
                }
            }
        }

        private bool BannedDevice
        {
            get { return (_deviceDetails.ManufacturerName == Htc && _deviceDetails.ModelName == HtcOne); }
        }

        private async void OnTasteProfileCreated(object sender, EventArgs e)
        {
            await StartAutoOfflineAsync();
        }
    }
}
