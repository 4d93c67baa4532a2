// Stand-in support: finds how to pick an item in a list control that is no Selector.
using System;
using Windows.UI.Xaml;

namespace StandIn.WinRT
{
    internal static class PickerAdapters
    {
        public static Action<int> Find(UIElement element)
        {
            if (element is IListLike list)
            {
                return index =>
                {
                    if (index < -1 || index >= list.ItemsForHost.Count) throw new ArgumentOutOfRangeException(nameof(index), "The list has " + list.ItemsForHost.Count + " items.");
                    list.PickForHost(index);
                };
            }
            return null;
        }
    }
}
