/*
 * Binds one subscription offer row. It wires the free trial, subscribe and cancel buttons to the
 * commands it is given, then fills labels and button visibility from its OfferingWrapper
 * DataContext. The filling happens in a one-shot global layout handler rather than at
 * construction, because it needs measured line counts to decide whether the two purchase buttons
 * must stack. The same holder class serves the header and several offer layouts, so each view is
 * looked up on its own and may be null.
 */
using System;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using GarvaTo.Features.Purchase;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Strings;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Commands;
using Cirrious.MvvmCross.ViewModels;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Util;

namespace GarvaTo.Droid.Adapters
{
   public class SubscriptionRecyclerViewHolder : MvxRecyclerViewHolder
   {
      public SubscriptionRecyclerViewHolder(View view, MvxAndroidBindingContext context,
         IAsyncMusicCommand<OfferingWrapper> acquireFreeTrialCommand, IAsyncMusicCommand<OfferingWrapper> acquireSubscriptionCommand,
         MvxCommand cancelSubscriptionCommand)
         : base(view, context)
      {
         _view = view;
         _acquireFreeTrialButton = view.FindViewById<TextView>(Resource.Id.AcquireFreeTrialTextView);
         _acquireSubscriptionButton = view.FindViewById<TextView>(Resource.Id.AcquireSubscriptionTextView);
         _cancelButton = view.FindViewById<TextView>(Resource.Id.CancelSubscriptionTextView);
         _subscriptionTypeInfoText = view.FindViewById<TextView>(Resource.Id.SubscriptionTypeTextView);
         _subscriptionExpiryText = view.FindViewById<TextView>(Resource.Id.SubscriptionRenewsTextView);
         _buttonHolder = view.FindViewById<LinearLayout>(Resource.Id.buttonHolder);

         if (_acquireFreeTrialButton != null)
            _acquireFreeTrialButton.Click += (sender, args) => ExecuteCommandOnItem((offer) => true, offer => acquireFreeTrialCommand.ExecuteAsync(offer));

         if (_acquireSubscriptionButton != null)
            _acquireSubscriptionButton.Click += (sender, args) => ExecuteCommandOnItem((offer) => true, offer => acquireSubscriptionCommand.ExecuteAsync(offer));

         if (_cancelButton != null)
         {
            _cancelButton.Text = Translation.C_SubDialogCancelSubscriptionButton;
            _cancelButton.TextFormatted = Translation.C_SubscriptionCancelLink.ToHtmlUnderline();
            // Cancel ignores the row's offer and runs the shared command with no parameter.
            _cancelButton.Click += (sender, args) => cancelSubscriptionCommand.Execute();
         }

         // Deferred to the first global layout, when TextView line counts are known.
         view.ViewTreeObserver.GlobalLayout += OnGlobalLayoutChange;
      }

      public void OnGlobalLayoutChange(object sender, EventArgs e)
      {
         // Unsubscribing first makes this run once per holder. Texts and visibility therefore
         // reflect the DataContext present at that first layout, and visibility is only ever set
         // to Gone here, never back to Visible.
         _view.ViewTreeObserver.GlobalLayout -= OnGlobalLayoutChange;

         if (_buttonHolder != null)
         {
            // When either purchase label wraps and both buttons show, the holder switches to
            // vertical so each button spans the full width. A 6 dp top margin is converted to
            // pixels for the current display.
            if ((_acquireFreeTrialButton.LineCount > 1 || _acquireSubscriptionButton.LineCount > 1))
            {
               if (_acquireFreeTrialButton.Visibility == ViewStates.Visible && _acquireSubscriptionButton.Visibility == ViewStates.Visible)
               {
                  _buttonHolder.Orientation = Orientation.Vertical;
                  var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                  {
                     TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 6, _view.Resources.DisplayMetrics)
                  };
                  _acquireSubscriptionButton.LayoutParameters = layoutParams;
                  _acquireFreeTrialButton.LayoutParameters = layoutParams;
               }
            }
         }

         if (DataContext != null)
         {
            var subscriptionOffer = DataContext as OfferingWrapper;

            // Without an overridden subscription, the row describes this offer and its active
            // subscription. With one, only the labels and the cancel button are updated, from the
            // overridden subscription, and the purchase buttons keep their laid-out state.
            if (subscriptionOffer.OverriddenSubscription == null)
            {
               if (_subscriptionTypeInfoText != null)
               {
                  // The translated label becomes the format string with the bold opening tag
                  // prepended, and its {0} receives the closing tag plus the value. For a label
                  // "Plan: {0}" and info "Monthly", this gives "<strong>Plan: </strong>Monthly".
                  var combinedString = String.Format("<strong>" + Translation.C_SubDialogSubLabel, "</strong>" + subscriptionOffer.SubscriptionInfo);
                  _subscriptionTypeInfoText.TextFormatted = Html.FromHtml(combinedString);
               }

               if (_subscriptionExpiryText != null)
               {
                  var subscriptionLabel = subscriptionOffer.ExpiringOrRenewingString;
                  // Same pattern, with the expiring or renewing label in bold followed by the
                  // active subscription's expiry.
                  var combinedString = String.Format("<strong>" + subscriptionLabel, "</strong>" + subscriptionOffer.ActiveSubscriptionExpires);
                  _subscriptionExpiryText.TextFormatted = Html.FromHtml(combinedString);
               }

               var activeSubscription = subscriptionOffer.ActiveSubscription;
               if (_cancelButton != null)
               {
                  // Cancel shows only for an active, non-trial subscription whose status is not
                  // NotSubscribed.
                  _cancelButton.Visibility = (activeSubscription == null || activeSubscription.Status == SubscriptionStatus.NotSubscribed || activeSubscription.FreeTrial) ? ViewStates.Gone : ViewStates.Visible;
               }

               if (_acquireSubscriptionButton != null)
               {
                  // Buying is hidden when the first package cannot be acquired or when a paid,
                  // non-trial subscription is active, so a free trial still allows buying.
                  // Packages[0] requires at least one package.
                  if (!subscriptionOffer.Details.Packages[0].CanAcquire || (activeSubscription != null && !activeSubscription.FreeTrial))
                  {
                     _acquireSubscriptionButton.Visibility = ViewStates.Gone;
                  }
                  _acquireSubscriptionButton.Text = subscriptionOffer.BuyButtonString;
               }

               if (_acquireFreeTrialButton != null)
               {
                  _acquireFreeTrialButton.Text = subscriptionOffer.FreeTrialButtonString;

                  // Hidden when the offer's free trial cannot be acquired; its text is set either
                  // way.
                  if (!subscriptionOffer.Details.FreeTrial.CanAcquire)
                  {
                     _acquireFreeTrialButton.Visibility = ViewStates.Gone;
                  }

               }
            }
            else
            {
               var overridenSubscriptionOffer = subscriptionOffer.OverriddenSubscription;
               if (_subscriptionTypeInfoText != null)
               {
                  var combinedString = String.Format("<strong>" + Translation.C_SubDialogSubLabel, "</strong>" + subscriptionOffer.SubscriptionInfo);
                  _subscriptionTypeInfoText.TextFormatted = Html.FromHtml(combinedString);
               }

               if (_subscriptionExpiryText != null)
               {
                  var subscriptionLabel = subscriptionOffer.ExpiringOrRenewingString;
                  // The expiry comes from OverriddenSubscriptionExpires instead of the active
                  // subscription.
                  var combinedString = String.Format("<strong>" + subscriptionLabel, "</strong>" + subscriptionOffer.OverriddenSubscriptionExpires);
                  _subscriptionExpiryText.TextFormatted = Html.FromHtml(combinedString);
               }

               if (_cancelButton != null)
               {
                  // Same rule as the cancel check above, applied to the overridden subscription,
                  // which is non-null in this branch.
                  _cancelButton.Visibility = (overridenSubscriptionOffer.Status == SubscriptionStatus.NotSubscribed || overridenSubscriptionOffer.FreeTrial) ? ViewStates.Gone : ViewStates.Visible;
               }
            }
         }
      }

      /// <summary>
      /// Runs execute with the row's offer only when DataContext is an OfferingWrapper and
      /// canExecute accepts it; otherwise the click is dropped.
      /// </summary>
      private void ExecuteCommandOnItem(Func<OfferingWrapper, bool> canExecute, Action<OfferingWrapper> execute)
      {
         var offer = DataContext as OfferingWrapper;
         if (offer == null)
            return;
         if (!canExecute(offer))
            return;
         execute(offer);
      }

      TextView _acquireFreeTrialButton;
      private TextView _acquireSubscriptionButton;
      private TextView _cancelButton;
      private TextView _subscriptionTypeInfoText;
      private TextView _subscriptionExpiryText;
      private LinearLayout _buttonHolder;
      /// <summary>
      /// Kept so the layout listener can be unhooked and display metrics read.
      /// </summary>
      private View _view;
   }
}
