/*
 * Exposes debug-screen state and actions to data binding: the analytics session id, a switch
 * between debug and error logging, emptying the cached media folders, and starting a subscription
 * purchase. The constructor receives the services and keeps them in read-only fields. The media
 * cleanup instead resolves IFileOperations from the MvvmCross container at each step. Each command
 * property builds a new command around its handler.
 */
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using GarvaTo.Commands;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Utilities.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GarvaTo.Features.Library;
using GarvaTo.Features.UserHistory.Schema;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.ViewModels;
using Cirrious.CrossCore;

namespace GarvaTo {
    public class DebugViewModel : BaseViewModel
    {
        private readonly IAnalyticsProperties _analyticProperties;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly ISubscriptionPurchaseModel _subscriptionPurchase;
        private readonly IClientDetails _clientDetails;
        private readonly ILibraryDataContext _libraryDataContext;

        public DebugViewModel(IAnalyticsProperties analyticProperties, IEnhancedLogging enhancedLogging, ISubscriptionPurchaseModel subscriptionPurchase, IClientDetails clientDetails, ILibraryDataContext libraryDataContext)
        {
            _analyticProperties = analyticProperties;
            _enhancedLogging = enhancedLogging;
            _subscriptionPurchase = subscriptionPurchase;
            _clientDetails = clientDetails;
            _libraryDataContext = libraryDataContext;
        }

        public bool ShowEnhancedLoggingButton { get { return false; } }

        public string AnalyticsSessionId
        {
            get { return _analyticProperties.SessionId; }
        }

        public bool EnhancedLogging
        {
            get
            {
                return _enhancedLogging.IsEnhancedLoggingEnabled;
            }
            set
            {
                // True maps to LogLevel.Debug and false to LogLevel.Error. The getter reads
                // IsEnhancedLoggingEnabled back from the logging service, because no local copy of
                // the value is kept.
                _enhancedLogging.SetConfiguredLogLevelAsync(value ? LogLevel.Debug : LogLevel.Error);
                // Notifies a change on every property so that bound views re-read EnhancedLogging
                // and the other values after the level is set.
                RaiseAllPropertiesChanged();
            }
        }

        public IAsyncMusicCommand ClearStoredMediaCommand
        {
            // Every read of this property returns a new AsyncCommand, so two reads by a binding
            // give different instances.
            get { return new AsyncCommand(async () => { await OnClearStoredMediaCommand(); }); }
        }

        public IAsyncMusicCommand ClearLibraryCommand
        {
            get { return new AsyncCommand(async () => { await OnClearLibraryCommand(); }); }
        }

        private async Task OnClearLibraryCommand()
        {
        }

        /// <summary>
        /// Empties four directories in a fixed order: songs, packshots, tempsongs and
        /// temppackshots. Each step waits for the one before it, so an exception in one step skips
        /// the rest.
        /// </summary>
        public async Task OnClearStoredMediaCommand()
        {
            await
                Mvx.Resolve<IFileOperations>()
                    .CleanDirectoryAsync("media/songs/");
            await
                Mvx.Resolve<IFileOperations>()
                    .CleanDirectoryAsync("media/packshots/");
            await
                Mvx.Resolve<IFileOperations>()
                    .CleanDirectoryAsync("media/tempsongs/");
            await
                Mvx.Resolve<IFileOperations>()
                    .CleanDirectoryAsync("media/temppackshots/");
        }

        public ICommand PurchaseSubscriptionCommand
        {
            // Only the client platform is passed to AcquireSubscriptionAsync. Every other argument
            // is null.
            get { return new MvxCommand(() => { _subscriptionPurchase.AcquireSubscriptionAsync(null, null, _clientDetails.Platform, null, null); }); }
        }


        /// <summary>
        /// Identifies this view model to the base class as the Debug navigation page.
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Debug; }
        }
    }
}
