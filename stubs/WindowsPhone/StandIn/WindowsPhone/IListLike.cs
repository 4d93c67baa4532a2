// Stand-in support: a list control that is no Selector (LongListSelector...) tells the launcher its items and how to pick one.
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace StandIn.WindowsPhone
{
    public interface IListLike
    {
        /// <summary>The items, in order.</summary>
        IList ItemsForHost { get; }

        /// <summary>The elements shown for the items (same order; may be empty before the control is shown).</summary>
        IReadOnlyList<UIElement> ContainersForHost { get; }

        int SelectedIndexForHost { get; }

        /// <summary>What the user's pick of item <paramref name="index"/> does.</summary>
        void PickForHost(int index);
    }
}
