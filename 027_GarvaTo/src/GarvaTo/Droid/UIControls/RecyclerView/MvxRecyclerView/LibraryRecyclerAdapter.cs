/*
 * Adapter for the library list that picks an artist, album or song row layout for each item and
 * creates holders wired to the adapter's commands and to its kebab-menu handler.
 */
using System;
using Android.Views;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Features.Library.Types;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    public class LibraryRecyclerAdapter : MvxCustomRecyclerAdapter
    {
        public override int GetItemViewType(int position)
        {
            if (IsFooterItem(position))
            {
                return base.GetItemViewType(position);
            }

            // The runtime type is compared exactly, so a subclass of LibraryArtist or Album falls
            // through to the song layout, as does any other item type.
            System.Type type = GetItem(position).GetType();

            if (type == typeof(LibraryArtist))
            {
                return Resource.Layout.list_item_library_artist;
            }

            if (type == typeof(Album))
            {
                return Resource.Layout.list_item_library_album;
            }

            return Resource.Layout.list_item_library_song;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            var holder = new LibraryRecyclerViewHolder(InflateViewForHolder(parent, viewType, context), context)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
                FirstCommand = FirstItemCommand,
                SecondCommand = SecondItemCommand,
                ErrorCommand = ErrorItemCommand    
            };

            // Every holder reports kebab-menu toggles to the adapter through OnKebabMenuToggled.
            holder.KebabMenuToggled += OnKebabMenuToggled;
            return holder;
        }

        
    }
}
