// Stand-in support: an animation or storyboard of either host as the shared storyboard clock sees it: what it targets, the element
// whose names TargetName refers to, the value it ends at, and (for a storyboard) its children.
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public interface ITimelineCore
    {
        /// <summary>The element whose names TargetName refers to (the XAML it came from).</summary>
        ObjectCore NameScopeOwnerCore { get; set; }

        ObjectCore TargetCore { get; }

        string TargetNameCore { get; }

        /// <summary>Whether Storyboard.TargetProperty was given, and its path.</summary>
        bool HasTargetProperty { get; }

        string TargetPathCore { get; }

        /// <summary>The value the animation ends at (false when it sets none).</summary>
        bool TryGetEndValueCore(out object value);

        /// <summary>A storyboard's children; null for an animation.</summary>
        IEnumerable<ITimelineCore> ChildrenCore { get; }
    }
}
