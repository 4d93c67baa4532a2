/*
 * Shows the premium subscription screen. OnCreate inflates the layout. OnCreateBindings always
 * sets the title. Only when the view model reports the premium tier available does it fill the
 * other texts and wire the two subscribe buttons and the trial button to the view model's
 * commands. Each view is found lazily by resource id and cached in a private property, so these
 * lookups depend on SetContentView having run first. OnResume resets the view model's InProgress
 * flag whenever the screen returns to the foreground.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Payments;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Locks the screen to portrait and names UpsellView as the parent, which Android uses as the
    /// Up navigation target.
    /// </summary>
    [Activity(Label = "@string/C_MidTierUpsellingAboutUnlimitedButton", ParentActivity=typeof(UpsellView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class UnlimitedSubscriptionView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.UnlimitedSubscriptionView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs after the first OnCreate and again on every later return to the foreground, so
            // InProgress is false whenever this screen becomes visible.
            UnlimitedSubscriptionViewModel.InProgress = false;
        }

        /// <summary>
        /// Typed access to the MvvmCross DataContext; the explicit cast throws if a view model of
        /// another type is bound.
        /// </summary>
        protected UnlimitedSubscriptionViewModel UnlimitedSubscriptionViewModel {
            get { return (UnlimitedSubscriptionViewModel)DataContext; }
         }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();
            var set = this.CreateBindingSet<UnlimitedSubscriptionView, UnlimitedSubscriptionViewModel>();

            PremierUpsellingTitle.Text = Translation.C_PremierUpsellingTitle;

            // When the premium tier is unavailable, only the title is set and no button gets a
            // click handler, so the buttons keep their layout text and do nothing on tap.
            if (UnlimitedSubscriptionViewModel.PremiumTierAvailable)
            {
                PremierUpsellingSubtitle.Text = Translation.C_PremierUpsellingSubtitle;
                PremierUpsellingText.Text = Translation.C_PremierUpsellingText;
                PremierUpsellingTrialButton.Text = Translation.C_MidTierUpsellingTrialButton;
                // The grey and pink buttons both run the same subscribe command with the same
                // tier. The task from ExecuteAsync is not awaited, so the click handler returns at
                // once.
                PremierUpsellingSubscribeButtonGrey.Click += (a, b) => UnlimitedSubscriptionViewModel.SubscribeCommand.ExecuteAsync(UnlimitedSubscriptionViewModel.PremiumTier);
                PremierUpsellingSubscribeButtonPink.Click += (a, b) => UnlimitedSubscriptionViewModel.SubscribeCommand.ExecuteAsync(UnlimitedSubscriptionViewModel.PremiumTier);
                PremierUpsellingTrialButton.Click += (a, b) => UnlimitedSubscriptionViewModel.AcquireFreeTrialCommand.ExecuteAsync(UnlimitedSubscriptionViewModel.FreePremiumTier);
                PremierUpsellingSubscribeButtonGrey.Text = Translation.C_MidTierUpsellingSubscribeButton;
                PremierUpsellingSubscribeButtonPink.Text = Translation.C_MidTierUpsellingSubscribeButton;
            }

            set.Apply();
        }

        /// <summary>
        /// Backing caches for the lazily found views; each stays null until its property is first
        /// read.
        /// </summary>
        private TextView _premierUpsellingSubscribeButtonGrey { get; set; }
        private TextView _premierUpsellingSubscribeButtonPink { get; set; }
        private TextView _premierUpsellingTrialButton { get; set; }
        private TextView _premierUpsellingSubtitle { get; set; }
        private TextView _premierUpsellingText { get; set; }
        private TextView _premierUpsellingTitle { get; set; }

        public TextView PremierUpsellingSubtitle
        {
            // The first read calls FindViewById and stores the result. If the id is missing from
            // the inflated layout, the cache stays null and the next read searches again.
            get { return _premierUpsellingSubtitle ?? (_premierUpsellingSubtitle = FindViewById<TextView>(Resource.Id.PremierUpsellingSubtitle)); }
        }

        public TextView PremierUpsellingText
        {
            get { return _premierUpsellingText ?? (_premierUpsellingText = FindViewById<TextView>(Resource.Id.PremierUpsellingText)); }
        }

        public TextView PremierUpsellingTitle
        {
            get { return _premierUpsellingTitle ?? (_premierUpsellingTitle = FindViewById<TextView>(Resource.Id.PremierUpsellingTitle)); }
        }

        public TextView PremierUpsellingTrialButton
        {
            get { return _premierUpsellingTrialButton ?? (_premierUpsellingTrialButton = FindViewById<TextView>(Resource.Id.PremierUpsellingTrialButton)); }
        }

        public TextView PremierUpsellingSubscribeButtonGrey
        {
            get { return _premierUpsellingSubscribeButtonGrey ?? (_premierUpsellingSubscribeButtonGrey = FindViewById<TextView>(Resource.Id.PremierUpsellingSubscribeButtonGrey)); }
        }
        
        public TextView PremierUpsellingSubscribeButtonPink
        {
            get { return _premierUpsellingSubscribeButtonPink ?? (_premierUpsellingSubscribeButtonPink = FindViewById<TextView>(Resource.Id.PremierUpsellingSubscribeButtonPink)); }
        }
    }
}
