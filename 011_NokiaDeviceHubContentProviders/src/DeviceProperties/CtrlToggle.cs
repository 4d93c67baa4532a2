/*
 * A toggle with an id, a default value and its list of possible states.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class CtrlToggle
    {
        public string ID { get; set; }

        public string DefaultValue { get; set; }

        public List<CtrlToggleState> CtrlToggleStates { get; set; }
    }
}
