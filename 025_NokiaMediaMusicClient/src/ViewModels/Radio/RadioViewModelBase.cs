/*
 * Shared base for the radio view models. It holds the injected radio services (playback start,
 * offline stations, context factory, data-charge warning and enabled state) and a
 * PlayRadioStationCommand that derived classes assign. The warning model has a private getter and
 * is reached only through EnsureDataChargesWarningAcknowledged, which forwards the call.
 */
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.DataChargesWarning;
using Nokia.Media.MusicClient.Models.Radio.Enabled;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public abstract class RadioViewModelBase : MusicViewModelBase
    {
        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { protected get; set; }

        [Inject]
        public Models.Radio.Offline.IOfflineRadio OfflineRadio { protected get; set; }

        [Inject]
        public IRadioContextFactory RadioContextFactory { protected get; set; }

        [Inject]
        public IRadioDataChargesWarningModel RadioDataChargesWarning { private get; set; }

        [Inject]
        public IRadioEnabled RadioEnabled { get; set; }

        /// <summary>
        /// Not assigned in this class, so it stays null until a derived class sets it.
        /// </summary>
        public ICommand PlayRadioStationCommand { get; protected set; }

        protected RadioViewModelBase()
        {
        }

        public void EnsureDataChargesWarningAcknowledged()
        {
            RadioDataChargesWarning.EnsureDataChargesWarningAcknowledged();
        }
    }
}
