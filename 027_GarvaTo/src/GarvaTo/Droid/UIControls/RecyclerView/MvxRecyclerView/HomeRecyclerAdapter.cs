/*
 * Adapter for the home list that picks a row layout from each item and runs per-row work as rows
 * enter and leave the window. The layout resource id itself serves as the view type, and
 * OnCreateViewHolder passes it on to inflation. Items with favourites start and pause their
 * Artists while attached, and loading placeholders run their strip animation only while attached.
 */
using System;
using Android.Views;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Features.Home;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Offline;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Animation = Android.Views.Animations.Animation;
using TranslateAnimation = Android.Views.Animations.TranslateAnimation;
using Android.Views.Animations;
using Android.Util;
using Cirrious.CrossCore;

namespace GarvaTo.Droid.UIControls.RecyclerView.MvxRecyclerView
{
    public class HomeRecyclerAdapter : MvxCustomRecyclerAdapter
    {
        public IOfflineMixesModel OfflineMixesModel
        {
            // Resolved from the Mvx container on every read rather than kept in a field.
            get { return Mvx.Resolve<IOfflineMixesModel>(); }
        }

        /// <summary>
        /// Footer rows keep the base view type. An Artists item with LikedArtistCount 0 gets the
        /// missing-favourites layout, and any other count gets the some-favourites layout. A
        /// placeholder gets the placeholder layout. Everything else, including items that are not a
        /// MixWrapper of HomeItem, gets list_item_home.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (IsFooterItem(position))
            {
                return base.GetItemViewType(position);
            }

            var mix = GetItem(position) as MixWrapper<Nokia.Music.Private.Types.Home.HomeItem>;
            if (mix != null && mix.Item != null && mix.Item.ItemType == Nokia.Music.Private.Types.Home.HomeItemType.Artists)
            {
                return mix.Item.LikedArtistCount == 0
                    ? Resource.Layout.list_item_home_missing_favourites
                    : Resource.Layout.list_item_home_some_favourites;
            }

            if (mix != null && mix.Item is HomeItemLoadingPlaceholder)
            {
                return Resource.Layout.list_item_home_placeholder;    
            }

            return Resource.Layout.list_item_home;
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            var droidHolder = holder as HomeRecyclerViewHolder;
            if (droidHolder != null)
            {
                var mix = droidHolder.DataContext as MixWrapper<Nokia.Music.Private.Types.Home.HomeItem>;
                if (mix != null && mix.Item != null)
                {
                    var homeMix = mix.Item as HomeItemWithFavourites;
                    if (homeMix != null)
                    {
                        // Pairs with the Start call in OnViewAttachedToWindow, so only rows that
                        // are attached have their Artists started.
                        homeMix.Artists.Pause();    
                    }

                    if (mix.Item is HomeItemLoadingPlaceholder)
                    {
                        droidHolder.StopAnimations();
                    }
                }
            }

            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            // Here the base attach runs first, while on detach the row's own work is stopped
            // before the base is called.
            base.OnViewAttachedToWindow(holder);
            var droidHolder = holder as HomeRecyclerViewHolder;
            if (droidHolder != null)
            {
                var mix = droidHolder.DataContext as MixWrapper<Nokia.Music.Private.Types.Home.HomeItem>;
                if (mix != null && mix.Item != null)
                {
                    var homeMix = mix.Item as HomeItemWithFavourites;
                    if (homeMix != null)
                    {
                        homeMix.Artists.Start();
                    }

                    if (mix.Item is HomeItemLoadingPlaceholder)
                    {
                        droidHolder.StartAnimations();
                    }
                }
            }
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context, built on the parent's Context and the
            // adapter's inflater, and receives the adapter's click, long-click and first-item
            // commands.
            var context = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
            return new HomeRecyclerViewHolder(InflateViewForHolder(parent, viewType, context), context)
            {
                Click = ItemClick,
                LongClick = ItemLongClick,
                FirstCommand = FirstItemCommand
            };
        }
    }
}
