/*
 * Three types back settings and playlist screens. LocationAuthorisationViewModel waits for the
 * device location service to initialise, then listens for authorisation changes. On each change it
 * records the location choice, initialises motion monitoring, records that result and re-raises
 * the change to its own subscribers. HQAudioSetting is a toggle whose Title picks the application
 * setting it reads and writes. DragableListItem is a playlist row that sends deletes back to its
 * PlaylistDetailsViewModel using its current Position.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.Features.MotionMonitor;
using GarvaTo.ViewModels;

namespace GarvaTo
{
	/// <summary>
	/// View model for the location authorisation page.
	/// </summary>
	public class LocationAuthorisationViewModel : BaseViewModel
    {
        private readonly IDeviceLocation _deviceLocation;

        private readonly IMotionMonitor _motionMonitor;

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.LocationConsent;
            }
        }

        public LocationAuthorisationViewModel(IDeviceLocation deviceLocation, IMotionMonitor motionMonitor)
        {
            this._deviceLocation = deviceLocation;
            this._motionMonitor = motionMonitor;
        }

        /// <summary>
        /// The handler is attached only after initialisation finishes, so no authorisation change
        /// raised before then reaches this view model. Each call adds another subscription.
        /// </summary>
        public async Task InitalizeLocation()
        {
            await this._deviceLocation.InitialiseAsync();
            this._deviceLocation.AuthorisationChanged += new EventHandler<DeviceLocationAuthorisationEnum>(this.OnDeviceLocationAuthorisationChanged);
        }

        /// <summary>
        /// Motion monitoring starts only after the location choice is recorded. Subscribers hear
        /// about the change only after the motion monitor's InitialiseAsync has completed.
        /// </summary>
        private async void OnDeviceLocationAuthorisationChanged(object sender, DeviceLocationAuthorisationEnum e)
        {
            this.NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.AccessLocationSharing);
            // Any value other than Enabled is recorded as a decline.
            this.NavigationAnalyticsCollector.RegisterControl((e == DeviceLocationAuthorisationEnum.Enabled) ? NavigationControl.Accept : NavigationControl.Decline);
            this.NavigationAnalyticsCollector.RegisterEndPoint();
            bool initialised = await this._motionMonitor.InitialiseAsync();
            base.NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.AccessMotionMonitoring);
            base.NavigationAnalyticsCollector.RegisterControl(initialised ? NavigationControl.Accept : NavigationControl.Decline);
            base.NavigationAnalyticsCollector.RegisterEndPoint();

            if (this.DeviceLocationAuthorisationChanged != null)
            {
                this.DeviceLocationAuthorisationChanged(this, e);
            }
        }

        public event EventHandler<DeviceLocationAuthorisationEnum> DeviceLocationAuthorisationChanged;
    }

    /// <summary>
    /// Title decides the backing setting, so the same class serves both the mobile data row and the
    /// WiFi row.
    /// </summary>
    public class HQAudioSetting : INotifyPropertyChanged
    {
        private IApplicationSettings _appSettings;
        private INavigationAnalyticsCollector _navigationAnalyticsCollector;

        public string Title { get; private set; }
        public bool Value
        {
            get
            {
                // A title matching the mobile data label reads the cellular setting; every other
                // title, including unknown ones, reads the WiFi setting.
                if (Title == Translation.IOS_HQAudioClusterMobileDataToggleLabel)
                    return _appSettings.UseHighQualityOverCellular;
                else
                    return _appSettings.UseHighQualityOverWiFi;
            }
            private set
            {
                // Unlike the getter, a title matching neither label writes nothing and records no
                // analytics, but still raises the change notification.
                if (Title == Translation.IOS_HQAudioClusterMobileDataToggleLabel)
                {
                    _appSettings.UseHighQualityOverCellular = value;
                    SubmitAnalytics(NavigationControl.MobiledataToggle, value);
                }
                else if (Title == Translation.IOS_HQAudioClusterWIFIToggleLabel)
                {
                    _appSettings.UseHighQualityOverWiFi = value;
                    SubmitAnalytics(NavigationControl.WiFiToggle, value);
                }

                OnPropertyChanged("Value");
            }
        }

        public HQAudioSetting(IApplicationSettings appSettings, INavigationAnalyticsCollector navigationAnalyticsCollector, string title)
        {
            _appSettings = appSettings;
            _navigationAnalyticsCollector = navigationAnalyticsCollector;
            Title = title;
        }

        #region Notify Property Changes

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Analytics

        /// <summary>
        /// For example, switching WiFi on records WiFiToggle with source tag "True", then closes
        /// the entry with an end point.
        /// </summary>
        private void SubmitAnalytics(NavigationControl navigationControl, bool value)
        {
            
            _navigationAnalyticsCollector.RegisterControl(navigationControl);
            _navigationAnalyticsCollector.RegisterSourceTag(value.ToString());
            _navigationAnalyticsCollector.RegisterEndPoint();
        }

        #endregion
    }

    /// <summary>
    /// The constructor is private, so rows are built through Create.
    /// </summary>
    public class DragableListItem : IDragableListItem
    {
        private PlaylistDetailsViewModel _viewModel;

        private DragableListItem(PlaylistDetailsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public IPlaylistSong Song
        {
            get;
            set;
        }

        public int Position
        {
            get;
            set;
        }

        /// <summary>
        /// A new command is built on every read. Position is read when the command runs, not when
        /// it is built, so a row moved after binding deletes at its updated position.
        /// </summary>
        public IMvxCommand DeleteTrackClickCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _viewModel.DoDeleteTrack(Position);
                });
            }
        }

        public bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Rows are visible unless isVisible is passed as false.
        /// </summary>
        public static DragableListItem Create(PlaylistDetailsViewModel viewModel, IPlaylistSong song, int position, bool isVisible = true)
        {
            return new DragableListItem(viewModel) { Song = song, Position = position, IsVisible = isVisible };
        }
    }
}
