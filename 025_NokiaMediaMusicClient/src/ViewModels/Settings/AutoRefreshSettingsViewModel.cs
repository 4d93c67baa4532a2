/*
 * Binds the offline radio auto-refresh switches for Wi-Fi and cellular, storing both values
 * directly on IOfflineRadio.
 */
using Nokia.Media.MusicClient.Models.Radio.Offline;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public class AutoRefreshSettingsViewModel : MusicViewModelBase
    {
        private readonly IOfflineRadio _radio;

        public AutoRefreshSettingsViewModel(IOfflineRadio radio)
        {
            _radio = radio;
        }

        public bool AutoRefreshOverWIFIEnabled
        {
            get { return _radio.AutoRefreshOverWIFIEnabled; }
            set
            {
                _radio.AutoRefreshOverWIFIEnabled = value;

                // Turning Wi-Fi refresh off also turns cellular refresh off through its setter, so
                // cellular can't stay on by itself; turning Wi-Fi on leaves cellular as it was.
                if (value == false)
                {
                    AutoRefreshOver3GEnabled = value;
                }
                // DisplayAllowOverCellular reads the Wi-Fi value, so visibility of the cellular
                // option follows it.
                RaisePropertyChanged(() => DisplayAllowOverCellular);
            }
        }

        public bool AutoRefreshOver3GEnabled
        {
            get { return _radio.AutoRefreshOver3GEnabled; }
            set
            {
                _radio.AutoRefreshOver3GEnabled = value;
                RaisePropertyChanged("AutoRefreshOver3GEnabled");
            }
        }

        public bool DisplayAllowOverCellular
        {
            get { return AutoRefreshOverWIFIEnabled; }
        }
    }
}
