/*
 * One entry in a Group, identified by UUid and PropertyName. It can offer fixed choices, a toggle
 * or a time choice, and it can depend on another toggle's state.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Property
    {
        public string Description { get; set; }

        public string UUid { get; set; }

        public string PropertyName { get; set; }

        public List<Choice> Choices { get; set; }

        public CtrlToggle CtrlToggle { get; set; }

        public TimeChoice TimeChoice { get; set; }

        /// <summary>
        /// Names the toggle id and the state this property is tied to.
        /// </summary>
        public CtrlToggleDependency CtrlToggleDependency { get; set; }

        public Handle Handle { get; set; }

        /// <summary>
        /// The control the details page built for this property.
        /// </summary>
        public object UIControl { get; set; }
    }
}
