/*
 * Wraps the device FM radio: availability is probed once and cached, and Stop powers the radio off
 * only when that probe found one.
 */
namespace Nokia.Media.MusicClient.Models.FMRadio
{
    using Microsoft.Devices.Radio;

    public class FMRadioProxy : IFMRadioProxy
    {
        private bool? _isAvailable;

        public bool IsAvailable
        {
            get
            {
                if (!this._isAvailable.HasValue)
                {
                    try
                    {
                        this._isAvailable = FMRadio.Instance != null;
                    }
                    catch
                    {
                        // An exception from the probe is cached as unavailable, so the probe never
                        // runs again.
                        this._isAvailable = false;
                    }
                }

                return this._isAvailable.Value;
            }
        }

        public void Stop()
        {
            if (this.IsAvailable)
            {
                FMRadio.Instance.PowerMode = RadioPowerMode.Off;
            }
        }
    }
}
