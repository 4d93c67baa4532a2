// Stand-in for Windows.UI.Xaml.Controls.SectionsInViewChangedEventArgs (Windows Runtime).
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls
{
    public sealed class SectionsInViewChangedEventArgs
    {
        internal SectionsInViewChangedEventArgs(IList<HubSection> added, IList<HubSection> removed)
        {
            AddedSections = added;
            RemovedSections = removed;
        }

        public IList<HubSection> AddedSections { get; }

        public IList<HubSection> RemovedSections { get; }
    }
}
