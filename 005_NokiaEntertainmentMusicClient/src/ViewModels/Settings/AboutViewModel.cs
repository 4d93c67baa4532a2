/*
 * Feeds the About settings page a formatted version, the device serial number and a command that
 * opens the licence flyout, all read from injected services each time they are accessed.
 */
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.Settings
{
    internal class AboutViewModel : ViewModelBase
    {
        #region injections
        [Inject]
        public IVersionModel VersionModel { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }
        #endregion
        public AboutViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // Starts hidden; it is a plain property, so later changes raise no notification.
            DebugSwitchVisible = false;
            ShowLicenceCommand = new DelegateCommand(OnShowLicenceCommand);
        }

        private void OnShowLicenceCommand()
        {
            SettingFlyouts.ShowLicenceFlyout();
        }

        public ICommand ShowLicenceCommand { get; private set; }

        public string Version
        {
            // Formatted at each read from the translated prefix and the package version.
            get { return string.Format(Strings.Translation.AboutVersionPrefix, VersionModel.PackageVersion); }
        }

        public string DeviceId
        {
            get { return DeviceIdentifier.SerialNumber; }
        }

        public bool DebugSwitchVisible { get; set; }
    }
}
