// Stand-in support: both hosts' VisualStateManager bookkeeping: GoToState finds the state in the groups of the control's template
// root (or user control content), records it as the control's state in that group, and lets the group go to it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace StandIn.Xaml.Core
{
    public static class VisualStates
    {
        private static readonly ConditionalWeakTable<object, List<string>> States = new ConditionalWeakTable<object, List<string>>();

        /// <summary>The states a control was last put in (one per group it named), for `show`.</summary>
        public static IReadOnlyList<string> Recorded(object control) => States.TryGetValue(control, out var list) ? list.ToArray() : new string[0];

        /// <param name="groups">The root's VisualStateGroups (null without root).</param>
        public static bool GoToState(object control, ObjectCore root, IList groups, string stateName)
        {
            IVisualStateGroup foundGroup = null;
            object found = null;
            if (groups != null)
            {
                foreach (var group in groups.OfType<IVisualStateGroup>())
                {
                    var state = group.NamedStates.FirstOrDefault(s => s.Key == stateName);
                    if (state.Value != null)
                    {
                        foundGroup = group;
                        found = state.Value;
                        break;
                    }
                }
            }
            var recorded = States.GetOrCreateValue(control);
            if (foundGroup != null)
            {
                foreach (var other in foundGroup.NamedStates) recorded.Remove(other.Key);
            }
            recorded.Remove(stateName);
            recorded.Add(stateName);
            if (found == null) return false;
            foundGroup.GoTo(found, control, root);
            return true;
        }
    }
}
