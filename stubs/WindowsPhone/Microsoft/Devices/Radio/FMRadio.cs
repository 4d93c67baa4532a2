// Stand-in for Microsoft.Devices.Radio.FMRadio (the phone's FM tuner): a tuner that is there, starts switched off (or on,
// as when the phone's own FM radio plays, with WP_FMRADIO=on) and keeps its power mode and frequency (nothing is
// received). Power changes are printed as "[fmradio] ...".
namespace Microsoft.Devices.Radio
{
    public sealed class FMRadio
    {
        private static readonly FMRadio Radio = new FMRadio();

        private RadioPowerMode _powerMode = RadioPowerMode.Off;

        private FMRadio()
        {
            Frequency = 88.1;
            CurrentRegion = RadioRegion.Europe;
            if (string.Equals(System.Environment.GetEnvironmentVariable("WP_FMRADIO"), "on", System.StringComparison.OrdinalIgnoreCase))
            {
                _powerMode = RadioPowerMode.On;
            }
        }

        public static FMRadio Instance
        {
            get { return Radio; }
        }

        public RadioPowerMode PowerMode
        {
            get { return _powerMode; }
            set
            {
                if (_powerMode != value)
                {
                    _powerMode = value;
                    StandIn.WindowsPhone.PhoneHost.WriteEvent("fmradio", "power " + value);
                }
            }
        }

        public double Frequency { get; set; }

        public RadioRegion CurrentRegion { get; set; }

        public double SignalStrength
        {
            get { return _powerMode == RadioPowerMode.On ? 1.0 : 0.0; }
        }
    }
}
