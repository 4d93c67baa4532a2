/*
 * Shows an update prompt and opens the app's Windows Store page. Assigning UpdateEngine subscribes
 * to its UpdateAvailable event, which switches VisualState from "HiddenState" to "DisplayState".
 * Load dispatches to the background and, only if the engine is not yet initialised, configures it
 * with the first-time-use timestamp and package version before initialising it. PerformUpdate
 * launches a store URI built from the package family name.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.SoftwareUpdate;
using Windows.System;

namespace Nokia.Entertainment.Music.Client.ViewModels.Update
{
    internal sealed class ApplicationUpdateViewModel : ViewModelBase
    {

        private IUpdateEngine _updateEngine;
        /// <summary>
        /// The view stays hidden until an update is reported.
        /// </summary>
        private string _visualState = "HiddenState";

        public ApplicationUpdateViewModel(IDispatcher dispatcher) : base(dispatcher)
        {
            PerformUpdate = new DelegateCommand(OnPerformUpdate);
        }

        [Inject]
        public IFirstTimeUse FirstTimeUse { private get; set; }

        [Inject]
        public IVersionModel VersionModel { get; set; }

        [Inject]
        public IUpdateEngine UpdateEngine
        {
            private get
            {
                return _updateEngine;
            }
            set
            {
                _updateEngine = value;
                // Subscribing in the setter wires the event as soon as injection assigns the
                // engine, before Load runs.
                _updateEngine.UpdateAvailable += OnUpdateAvailable;
            }
        }

        public string VisualState
        {
            get { return _visualState; }
            set { SetProperty(ref _visualState, value); }
        }

        public ICommand PerformUpdate { get; private set; }

        private void OnUpdateAvailable(UpdateResponse updateResponse)
        {
            VisualState = "DisplayState";
        }

        public void Load()
        {
            Dispatch.ToBackground(LoadCore);
        }

        private async Task LoadCore()
        {
            // The guard makes repeated Load calls skip configuration, and Configure must come
            // before InitialiseAsync.
            if (!UpdateEngine.IsInitialised)
            {
                UpdateEngine.Configure(
                    FirstTimeUse.FirstTimeUseTimestamp,
                    VersionModel.PackageVersion.ToString()
                    );
                await UpdateEngine.InitialiseAsync();
            }
        }

        private void OnPerformUpdate()
        {
            LaunchMarketPlace();
        }

        private async void LaunchMarketPlace()
        {
            try
            {
                // PFN carries the package family name that GetClientIdentifier reads from the
                // current package.
                var storeReference = new Uri("ms-windows-store:PDP?PFN=" + GetClientIdentifier());
                // An InvalidOperationException from building the URI or launching it is swallowed,
                // leaving the visual state unchanged.
                await Launcher.LaunchUriAsync(storeReference);                
            }
            catch(InvalidOperationException)
            {
            }


        }

        private string GetClientIdentifier()
        {
            var application = Windows.ApplicationModel.Package.Current;
            var applicationId = application.Id;
            return applicationId.FamilyName;
        }

    }
}
