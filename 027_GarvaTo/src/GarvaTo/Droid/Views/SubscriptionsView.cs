/*
 * Activity that lists subscription offerings in a recycler view with a custom adapter bound to the
 * view model. OnCreate sets the layout. OnCreateBindings attaches a SubscriptionRecyclerAdapter
 * carrying the free-trial, subscribe and cancel commands, and binds Offerings and HasSubscription.
 * OnResume turns on the list footer and resets InProgress.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Droid.Adapters;
using GarvaTo.ViewModels.Payments;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Locked to portrait; ParentActivity makes SettingsView the up-navigation target.
    /// </summary>
    [Android.App.Activity(Label = "@string/C_SubDialogSubscriptionViewPageHeading",
        Theme = "@style/Theme.GarvaTo.Waves",
        ParentActivity = typeof(SettingsView),
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SubscriptionsView : ViewBase
    {
        #region Lifecycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.subScriptionPageMain);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The footer settings apply to whichever adapter is attached at resume, and InProgress
            // is cleared on every resume.
            this.SubscriptionsListView.Adapter.ShowFooter = true;
            this.SubscriptionsListView.Adapter.FooterItemTemplateId = Resource.Layout.accountPaymentFooter;
            this.SubscriptionsViewModel.InProgress = false;
        }

        #endregion
        #region ViewModel

        protected SubscriptionsViewModel SubscriptionsViewModel
        {
            get { return (SubscriptionsViewModel)this.DataContext; }
        }

        #endregion

        #region Bindings

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();
            var bindingSet = this.CreateBindingSet<SubscriptionsView, SubscriptionsViewModel>();

            // The adapter receives the three commands at construction. The cast requires
            // BindingContext to be an Android binding context.
            var adapter = new SubscriptionRecyclerAdapter((Cirrious.MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext)BindingContext, SubscriptionsViewModel.AcquireFreeTrialCommand, SubscriptionsViewModel.SubscribeCommand, SubscriptionsViewModel.CancelSubscriptionCommand);
            
            bindingSet.Bind(adapter).For(x => x.HasSubscription).To(vm => vm.HasSubscription);
            // Attached before the ItemsSource binding, so Offerings flow into this adapter.
            this.SubscriptionsListView.Adapter = adapter;
            bindingSet.Bind(this.SubscriptionsListView).For(x => x.ItemsSource).To(vm => vm.Offerings);
            
            bindingSet.Apply();
        }

        /// <summary>
        /// Cache for the list lookup, filled on the first access of SubscriptionsListView.
        /// </summary>
        private MvxRecyclerView _subscriptionsListView { get; set; }
        public MvxRecyclerView SubscriptionsListView { get { return _subscriptionsListView ?? (_subscriptionsListView = FindViewById<MvxRecyclerView>(Resource.Id.subscriptionOptions)); } }
        

        #endregion
    }
}
