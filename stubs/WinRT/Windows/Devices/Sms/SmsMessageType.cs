// Stand-in for Windows.Devices.Sms.SmsMessageType (Windows Runtime). The project imports
// Windows.Devices.Sms but calls nothing in it; this type gives the namespace a member.
namespace Windows.Devices.Sms
{
    public enum SmsMessageType
    {
        Binary = 0,
        Text = 1,
    }
}
