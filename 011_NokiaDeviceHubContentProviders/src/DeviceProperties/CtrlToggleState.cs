/*
 * One state of a CtrlToggle, made of a value and a message id.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class CtrlToggleState
    {
        public string Value { get; set; }

        public string ToggleMessageID { get; set; }
    }
}
