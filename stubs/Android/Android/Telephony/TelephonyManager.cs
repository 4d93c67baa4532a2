// Stand-in for android.telephony.TelephonyManager (the stand-in device has no SIM card).
using Android.Content;

namespace Android.Telephony
{
    [StandIn.Android.SystemService(Context.TelephonyService)]
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId
        {
            get { return "000000000000000"; }
        }

        public string NetworkOperator
        {
            get { return string.Empty; }
        }

        public string NetworkOperatorName
        {
            get { return string.Empty; }
        }

        public string SimOperator
        {
            get { return string.Empty; }
        }

        public string SimOperatorName
        {
            get { return string.Empty; }
        }

        public string NetworkCountryIso
        {
            get { return string.Empty; }
        }

        public string SimCountryIso
        {
            get { return string.Empty; }
        }

        public SimState SimState
        {
            get { return SimState.Absent; }
        }

        public string Line1Number
        {
            get { return null; }
        }

        public PhoneType PhoneType
        {
            get { return PhoneType.Gsm; }
        }
    
        /// <summary>The stand-in SIM's subscriber id (IMSI).</summary>
        public string SubscriberId
        {
            get { return SimOperator + "0000000001"; }
        }

        public bool IsNetworkRoaming
        {
            get { return false; }
        }
    }
}
