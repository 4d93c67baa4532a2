using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Nokia.Music.Types;
using Nokia.Music.Droid.Backgroundaudio.Extensions;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.Client.Droid.UIControls.RecyclerView;
using Nokia.Music.Client.Droid.Views.Fragments.Mixes;
using FullResource = global::Nokia.Music.Client.Droid.Resource;

namespace Nokia.Music.Client.Droid.Adapters
{
    /// <summary>
    /// Flat list adapter for the mixes grid: one row type for the first position, full-width group
    /// headers and square mix tiles.
    /// </summary>
    internal class MixCollectionAdapter : RecyclerView.Adapter
    {
        private readonly View.IOnClickListener _clickListener;
        private readonly LayoutInflater _inflater;
        private readonly IList<RecyclerViewItemBase> _items;
        private readonly int _itemsPerRow;
        private readonly int _padding;

        private int? _width;

        /// <summary>
        /// The items list is kept by reference, not copied, so the span lookup built over the same
        /// list stays aligned with these positions.
        /// </summary>
        public MixCollectionAdapter(Context context, int itemsPerRow, IList<RecyclerViewItemBase> items, View.IOnClickListener clickListener)
        {
            _inflater = LayoutInflater.FromContext(context);
            _itemsPerRow = itemsPerRow;
            _items = items;
            _clickListener = clickListener;
            // Top padding applied only to the first row, pushing content below the overlaid tab
            // header.
            _padding = context.Resources.GetDimensionPixelSize(Resource.Dimension.mixes_top_padding);
        }

        public override int ItemCount
        {
            get
            {
                // A null list is treated as empty rather than failing.
                return _items == null ? 0 : _items.Count;
            }
        }

        /// <summary>
        /// Position 0 always gets the FirstElement type whatever item sits there, so the first
        /// group header is drawn with the title layout instead.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            MixesViewType viewType;

            if (position == 0)
            {
                viewType = MixesViewType.FirstElement;
            }
            else
            {
                viewType = _items[position] is RecyclerViewItem<MixGroup> ? MixesViewType.MixGroup : MixesViewType.Mix;
            }

            return (int)viewType;
        }

        /// <summary>
        /// Holders for other row types have null views for the fields they lack, so only the fields
        /// matching the item type are touched.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as CustomViewHolder;

            if (holder != null)
            {
                var item = _items[position];

                var mixGroup = item as RecyclerViewItem<MixGroup>;
                if (mixGroup != null)
                {
                    holder.GroupName.Text = mixGroup.Item.Name;
                    // The clicked view's Tag carries the wrapped model, which the listener unwraps
                    // to know what was tapped.
                    holder.SeeAll.SetOnClickListener(_clickListener);
                    holder.SeeAll.Tag = mixGroup.Item.ToJavaObjectWrapper();
                }
                else
                {
                    var mix = item as RecyclerViewItem<Mix>;
                    if (mix != null)
                    {
                        holder.ImageView.SetOnClickListener(_clickListener);
                        holder.ImageView.Tag = mix.Item.ToJavaObjectWrapper();
                        // Thumb200Uri must be non-null here or ToString throws.
                        holder.ImageView.ImageUrl = mix.Item.Thumb200Uri.ToString();
                        holder.MixName.Text = mix.Item.Name;
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup viewGroup, int viewType)
        {
            var type = (MixesViewType)viewType;

            View view = null;

            switch (type)
            {
                case MixesViewType.FirstElement:
                    view = _inflater.Inflate(Resource.Layout.mixes_included_title, null, false);
                    view.SetPadding(0, _padding, 0, 0);
                    break;

                case MixesViewType.MixGroup:
                    view = _inflater.Inflate(Resource.Layout.mixes_group, null, false);
                    break;

                case MixesViewType.Mix:
                    view = _inflater.Inflate(Resource.Layout.mixes_mix, null, false);
                    // Tile size is computed once from the first measured parent and reused, so
                    // later width changes such as rotation do not resize tiles.
                    if (_width == null)
                    {
                        // Takes the larger of the absolute and relative padding on each side so
                        // either style is subtracted.
                        var contentWidth = viewGroup.Width - Math.Max(viewGroup.PaddingLeft, viewGroup.PaddingStart) - Math.Max(viewGroup.PaddingRight, viewGroup.PaddingEnd);
                        // Content width 1080 px with 3 per row gives 360 px square tiles; the
                        // remainder is dropped.
                        _width = contentWidth / _itemsPerRow;
                    }

                    var layoutParams = new LinearLayout.LayoutParams(_width.Value, _width.Value);
                    view.LayoutParameters = layoutParams;
                    break;
            }

            return new CustomViewHolder(view);
        }
    }
}
