// Stand-in support: a visual state group of either host as the shared state bookkeeping sees it: its states' names, and going to
// one of them (CurrentStateChanging, the state's storyboard, CurrentStateChanged).
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public interface IVisualStateGroup
    {
        /// <summary>The group's states (the host's VisualState objects) with their names.</summary>
        IEnumerable<KeyValuePair<string, object>> NamedStates { get; }

        /// <param name="state">One of <see cref="NamedStates"/>.</param>
        /// <param name="control">The control put in the state.</param>
        /// <param name="root">The element the groups belong to (names in the state's storyboard are looked up there).</param>
        void GoTo(object state, object control, ObjectCore root);
    }
}
