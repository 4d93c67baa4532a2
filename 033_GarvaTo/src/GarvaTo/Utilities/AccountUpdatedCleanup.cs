/*
 * Watches the account for updates, and on each one drops cached favourites and the stored
 * taste-profile flag. When an update leaves the user signed out, it also stops playback, resets
 * app initialisation and returns to the startup screen. Initialise must be called for any of this
 * to happen.
 */
using System.Threading;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Player;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.ViewModels;

namespace GarvaTo.Utilities
{
    /// <summary>
    /// Subscribes to logged in events and clears favourites cache
    /// </summary>
    public class AccountUpdatedCleanup : MvxNavigatingObject, IAccountUpdatedCleanup
    {
        /// <summary>
        /// Single-slot semaphore guarding the event subscription in Initialise.
        /// </summary>
        private readonly SemaphoreSlim _initialisationLock;
        private readonly IAccount _account;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IFavouritiZer _favouritiZer;
        private readonly IAppInitialisation _appInitialisation;
        private readonly IPlayer _player;

        private bool _isInitialised;

        public AccountUpdatedCleanup(IAccount account,
            IApplicationSettings applicationSettings,
            IFavouritiZer favouritiZer,
            IAppInitialisation appInitialisation,
            IPlayer player)
        {
            _account = account;
            _applicationSettings = applicationSettings;
            _favouritiZer = favouritiZer;
            _appInitialisation = appInitialisation;
            _player = player;
            // Create but don't set initialise yet
            _initialisationLock = new SemaphoreSlim(1);
        }

        public bool Initialise()
        {
            // Later calls return here without subscribing again.
            if (_isInitialised)
                return true;

            try
            {
                _initialisationLock.Wait();
                _account.UserAccountUpdated += OnUserAccountUpdated;
                _isInitialised = true;
                return _isInitialised;
            }
            finally
            {
                // Released in finally, so the lock is freed even if subscribing throws.
                _initialisationLock.Release();
            }
        }

        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            _favouritiZer.Clear();
            // Null marks the taste-profile status as unknown for the updated account.
            _applicationSettings.HasTasteProfile = null;

            Logger.Info(this, "+++ OnUserAccountUpdated.  AccountState: {0}", _account.AccountState);

            // Only a sign-out tears down playback and initialisation; other state changes leave
            // the user where they are.
            if (_account.AccountState == AccountState.NotSignedIn)
            {
                _player.Stop();
                _appInitialisation.Reset();
                this.ShowViewModel<AppStartupViewModel>();
            }
        }
    }
}
