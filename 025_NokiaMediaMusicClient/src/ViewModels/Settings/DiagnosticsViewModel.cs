namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    using Microsoft.Phone.Shell;
    using Nokia.Media.AudioAgent.Core.Models.Version;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Diagnostics;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Device;
    using Nokia.Utilities.Phone.Input;
    using Nokia.Utilities.Phone.LiveTiles;
    using Nokia.Utilities.Serialisation;
    using System;
    using System.Windows.Input;
    using Nokia.Utilities.Phone.Location;

    /// <summary>
    /// The ViewModel for the <see cref="PhoneView.DiagnosticsPage"/>
    /// </summary>
    public sealed class DiagnosticsViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsViewModel"/> class.
        /// </summary>
        public DiagnosticsViewModel()
        {
            this.DiagnosticsItems = new OptimisedObservableCollection<DiagnosticsItemBase>();
            this.RefreshAllCommand = new DelegateCommand(this.OnRefreshAllCommand);
            this.PinCommand = new DelegateCommand(this.OnPinCommand);
        }

        /// <summary>
        /// Gets or sets the device identifier service.
        /// INJECTED: IDeviceIdentifiers
        /// </summary>
        [Inject]
        public IDeviceIdentifiers DeviceIdentifiers { private get; set; }

        /// <summary>
        /// Gets or sets the geo provider service.
        /// INJECTED: IGeoProvider
        /// </summary>
        [Inject]
        public IGeoProvider GeoProvider { private get; set; }

        /// <summary>
        /// Gets or sets the http webrequest factory service.
        /// INJECTED: IHttpWebRequestFactory
        /// </summary>
        [Inject]
        public IHttpWebRequestFactory HttpWebRequestFactory { private get; set; }

        /// <summary>
        /// Gets or sets the live tile manager.
        /// INJECTED: ILiveTileManager
        /// </summary>
        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        /// <summary>
        /// Gets or sets the NoaInterface service for tokens.
        /// INJECTED: INoaInterface
        /// </summary>
        [Inject]
        public INoaInterface NoaInterface { private get; set; }

        /// <summary>
        /// Gets or sets the serialiser service.
        /// INJECTED: ISerialiser
        /// </summary>
        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Gets or sets the SignInManager.
        /// INJECTED: ISignInManager
        /// </summary>
        [Inject]
        public ISignInManager SignInManager { private get; set; }

        /// <summary>
        /// Gets or sets the StoreSettings service for Territory.
        /// INJECTED: IStoreSettings
        /// </summary>
        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        /// <summary>
        /// Gets or sets the versionModel for the build details.
        /// INJECTED: IVersionModel
        /// </summary>
        [Inject]
        public IVersionModel VersionModel { private get; set; }

        /// <summary>
        /// Gets or sets the list of diagnostics items to display in the diagnostics list.
        /// </summary>
        public OptimisedObservableCollection<DiagnosticsItemBase> DiagnosticsItems { get; private set; }

        /// <summary>
        /// Gets the command to pin the diagnostics page to the start menu.
        /// </summary>
        public ICommand PinCommand { get; private set; }

        /// <summary>
        /// Gets the command raised when the user wants to refresh all diagnostics items.
        /// </summary>
        public ICommand RefreshAllCommand { get; private set; }

        /// <summary>
        /// Performs a refesh of all data, this is typically done when entering the page.
        /// </summary>
        protected override void NavigatedToHook()
        {
            // The items are made on the first visit, each given the dispatcher it reports through.
            if (this.DiagnosticsItems.Count == 0)
            {
                this.DiagnosticsItems.Add(new VersionDiagnosticsItem(this.VersionModel));
                this.DiagnosticsItems.Add(new UserDiagnosticsItem(this.SignInManager, this.StoreSettings));
                this.DiagnosticsItems.Add(new DataConnectionDiagnosticsItem(this.DeviceNetworkInformation));
                this.DiagnosticsItems.Add(new LocationDiagnosticsItem(this.GeoProvider));
                this.DiagnosticsItems.Add(new DeviceIdentifiersDiagnosticsItem(this.DeviceIdentifiers));
                foreach (var item in this.DiagnosticsItems)
                {
                    item.ApplicationDispatcher = this.ApplicationDispatcher;
                }
            }

            // Every visit to the page refreshes all items, not just the first visit.
            this.OnRefreshAllCommand();
        }

        /// <summary>
        /// Called when a live tile is requested.
        /// </summary>
        private void OnPinCommand()
        {
            // A plain tile with an empty back side, using the diagnostics title.
            var tile = new StandardTileData
            {
                BackgroundImage = new Uri(@"/Theme/Resources/Icons/TileIcon.png", UriKind.Relative),
                Title = Translations.Resource.DiagnosticsPageTitle,
                Count = null,
                BackTitle = string.Empty,
                BackContent = string.Empty,
                BackBackgroundImage = null,
            };

            var diagnosticsPageUri = new Uri("/Pages/Settings/Diagnostics.xaml", UriKind.Relative);

            // The tile opens the diagnostics page directly from the start screen.
            this.LiveTileManager.RequestLiveTile(diagnosticsPageUri, tile);
        }

        /// <summary>
        /// Refreshes the data binding of the items in the diagnostic list.
        /// </summary>
        private void OnRefreshAllCommand()
        {
            // Items refresh one at a time in collection order; each item does its own refresh
            // work.
            foreach (var item in this.DiagnosticsItems)
            {
                item.Refresh();
            }
        }
    }
}
