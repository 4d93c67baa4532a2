// Stand-in support: what `show` and `pick` need to know of a list control on either host: its items, the elements shown for them,
// the selected one, and how its other children are listed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public sealed class ListFacts
    {
        public IList Items { get; set; }

        /// <summary>The elements shown for the items (same order; may be empty before the control is shown).</summary>
        public IReadOnlyList<ObjectCore> Containers { get; set; }

        public int SelectedIndex { get; set; } = -1;

        /// <summary>A selecting list (Selector, IListLike): its children other than the item containers are listed after the items.</summary>
        public bool Selects { get; set; }

        /// <summary>A plain items control without template: nothing but its items is listed.</summary>
        public bool ItemsOnly { get; set; }

        /// <summary>Whether a child element is one of the item containers.</summary>
        public Func<ObjectCore, bool> IsContainer { get; set; }
    }
}
