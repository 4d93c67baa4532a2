namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    /// <summary>
    /// Against each property, the associated handle
    /// </summary>
    public class CtrlToggleDependency
    {
        /// <summary>
        /// The toggle state and the toggle ID that this property depends on.
        /// </summary>
        public string CtrlToggleState { get; set; }

        public string CtrlToggleID { get; set; }
    }
}
