// Stand-in for Windows Phone's Microsoft.Phone.Controls.ItemRealizationEventArgs.
using System;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class ItemRealizationEventArgs : EventArgs
    {
        internal ItemRealizationEventArgs(ContentPresenter container, LongListSelectorItemKind kind)
        {
            Container = container;
            ItemKind = kind;
        }

        public ContentPresenter Container { get; }

        public LongListSelectorItemKind ItemKind { get; }
    }
}
