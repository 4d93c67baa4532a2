using System.Collections.Generic;
using Android.Support.V7.Widget;
using Nokia.Music.Types;
using Nokia.Music.Client.Droid.Views.Fragments.Mixes;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// Makes group headers and the first row span the whole row while each mix takes one column.
    /// </summary>
    internal class CustomSpanGridLayout : GridLayoutManager.SpanSizeLookup
    {
        private readonly IList<RecyclerViewItemBase> _items;
        private readonly int _itemsPerRow;

        /// <summary>
        /// itemsPerRow must equal the grid manager's span count or header rows will not fill a row.
        /// </summary>
        public CustomSpanGridLayout(IList<RecyclerViewItemBase> items, int itemsPerRow)
        {
            _items = items;
            _itemsPerRow = itemsPerRow;
        }

        public override int GetSpanSize(int position)
        {
            if (_items[position] is RecyclerViewItem<Mix>)
            {
                // Only mix items take a single span; every other item type takes the full row.
                return 1;
            }
            
            return _itemsPerRow;
        }
    }
}
