/*
 * Drives a subscription page list where position 0 is a header, later positions are offering
 * items, and a footer may follow. GetItemViewType returns layout resource ids as view types. It
 * picks the header variant from HasSubscription and the item variant from the offer's flags.
 * OnCreateViewHolder passes that type on to InflateViewForHolder and wraps the view in a
 * SubscriptionRecyclerViewHolder, giving each holder the three commands received at construction.
 */
using System.Linq;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Features.Purchase;
using GarvaTo.Commands;
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.Droid.Adapters
{
   public class SubscriptionRecyclerAdapter : MvxRecyclerAdapter
   {
      public SubscriptionRecyclerAdapter(IMvxAndroidBindingContext bindingContext,
         IAsyncMusicCommand<OfferingWrapper> acquireFreeTrialCommand, IAsyncMusicCommand<OfferingWrapper> acquireSubscriptionCommand,
         MvxCommand cancelSubscriptionCommand)
         : base(bindingContext)
      {
         _acquireFreeTrialCommand = acquireFreeTrialCommand;
         _acquireSubscriptionCommand = acquireSubscriptionCommand;
         _cancelSubscriptionCommand = cancelSubscriptionCommand;
      }

      public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
      {
         // Each holder gets its own binding context over the parent's Context and the adapter's
         // inflater. Click is copied from ItemClick when the holder is created, so a later change
         // to ItemClick reaches only holders created afterwards.
         var context = new MvxAndroidBindingContext(parent.Context, _BindingContext.LayoutInflater);
         return new SubscriptionRecyclerViewHolder(InflateViewForHolder(parent, viewType, context), context, _acquireFreeTrialCommand, _acquireSubscriptionCommand,
            _cancelSubscriptionCommand)
         { Click = ItemClick };
      }

      /// <summary>
      /// Read only when the view type for position 0 is chosen, so set it before the list asks for
      /// that type.
      /// </summary>
      public bool HasSubscription { get; set; }

      public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
      {
         // The header row is not bound to any item.
         if (position == 0)
         {
            return;
         }
         base.OnBindViewHolder(holder, position);
      }

      public override int GetItemViewType(int position)
      {
         if (IsFooterItem(position))
         {
            return FooterItemTemplateId;
         }
         if (position == 0)
         {
            return HasSubscription ? Resource.Layout.subscriptionPageHeaderWithActiveSub : Resource.Layout.subscriptionPageHeader;
         }

         // The item is read at the same index as position. Cast throws InvalidCastException if any
         // element it reaches up to that index is not an OfferingWrapper.
         var item = ItemsSource.Cast<OfferingWrapper>().ElementAt<OfferingWrapper>(position) as OfferingWrapper;
         // An active subscription wins over the overridden flag, and an offer with neither flag
         // gets the plain offer layout.
         if (item != null && item.IsActiveSubscription)
         {
            return Resource.Layout.item_subscriptionoffer_currentsub;
         }
         if (item != null && item.IsOverriddenSubscription)
         {
            return Resource.Layout.item_subscriptionoffer_variant;
         }

         return Resource.Layout.item_subscriptionoffer; 
      }

      readonly IAsyncMusicCommand<OfferingWrapper> _acquireFreeTrialCommand;
      readonly IAsyncMusicCommand<OfferingWrapper> _acquireSubscriptionCommand;
      private readonly MvxCommand _cancelSubscriptionCommand;
   }
}
