/*
 * Shows the mid-tier upsell screen reached from settings and leads on to the premium screen.
 * OnCreate registers view model events before inflating the layout, and OnDestroy removes them, so
 * the registration spans the activity's life. OnCreateBindings always sets the title. It fills the
 * mid-tier texts and wires the subscribe and trial buttons only when that tier is available, and
 * it sets the premium texts and a navigate button only when the premium tier is available. Views
 * come from lazily cached FindViewById lookups, and OnResume resets the view model's InProgress
 * flag on each return to the foreground.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Payments;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Portrait only, with SettingsView as the Up navigation parent; the title bar label comes from
    /// a string resource.
    /// </summary>
    [Activity(Label = "@string/C_UpsellingSkippingAboutButton", ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(SettingsView))]
    public class UpsellView : ViewBase
    {

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The view model is read through DataContext, so this call follows base.OnCreate. Its
            // counterpart is RemoveEvents in OnDestroy.
            UpsellViewModel.AddEvents();
            SetContentView(Resource.Layout.UpsellingView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs after the first OnCreate and on every later resume, so InProgress is false each
            // time this screen comes back into view.
            UpsellViewModel.InProgress = false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Undoes AddEvents from OnCreate. Without it, the view model's event registrations
            // would remain after the activity is destroyed.
            UpsellViewModel.RemoveEvents();
        }

        /// <summary>
        /// Typed access to the MvvmCross DataContext; the explicit cast throws if a view model of
        /// another type is bound.
        /// </summary>
        protected UpsellViewModel UpsellViewModel {
            get { return (UpsellViewModel)DataContext; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            MidTierUpsellingTitle.Text = Translation.C_MidTierUpsellingTitle;

            // The two tier blocks are independent. With neither tier available, only the title is
            // set and no button has a click handler. With both available, the mid-tier and premium
            // sections are all filled.
            if (UpsellViewModel.MidTierAvailable)
            {
                MidTierUpsellingTrialButton.Text = Translation.C_MidTierUpsellingTrialButton;
                MidTierUpsellingSubscribeButton.Text = Translation.C_MidTierUpsellingSubscribeButton;
                MidTierUpsellingSubtitle.Text = Translation.C_MidTierUpsellingSubtitle;
                MidTierUpsellingListAds.Text = Translation.C_MidTierUpsellingListAds;
                MidTierUpsellingListSkip.Text = Translation.C_MidTierUpsellingListSkip;
                MidTierUpsellingListOndemand.Text = Translation.C_MidTierUpsellingListOndemand;
                MidTierUpsellingListOffline.Text = Translation.C_MidTierUpsellingListOffline;
                MidTierUpsellingListNoCreditCard.Text = Translation.C_MidTierUpsellingListNoCreditCard;

                // When FreeMidTierAvailable is true, the subscribe button gets the pink drawable.
                // When it is false, the button keeps the background defined in the layout.
                if (UpsellViewModel.FreeMidTierAvailable)
                {
                    MidTierUpsellingSubscribeButton.Background = Resources.GetDrawable(Resource.Drawable.PinkButton);
                }

                // Subscribe passes MidTier and the trial passes FreeMidTier to their commands;
                // neither returned task is awaited, so each handler returns at once.
                MidTierUpsellingSubscribeButton.Click += (a, b) => UpsellViewModel.SubscribeCommand.ExecuteAsync(UpsellViewModel.MidTier);
                MidTierUpsellingTrialButton.Click += (a, b) => UpsellViewModel.AcquireFreeTrialCommand.ExecuteAsync(UpsellViewModel.FreeMidTier);
            }

            if (UpsellViewModel.PremiumTierAvailable)
            {
                MidTierUpsellingUnlimitedSubtitle.Text = Translation.C_MidTierUpsellingUnlimitedSubtitle;
                MidTierUpsellingUnlimitedText.Text = Translation.C_MidTierUpsellingUnlimitedText;
                // Unlike the subscribe and trial buttons, this command is run with Execute and a
                // null argument rather than ExecuteAsync with a tier.
                MidTierUpsellingAboutUnlimitedButton.Click += (a, b) => UpsellViewModel.UnlimitedSubscriptionNavigateCommand.Execute(null);
                MidTierUpsellingAboutUnlimitedButton.Text = Translation.C_MidTierUpsellingAboutUnlimitedButton;
            }
        }

        /// <summary>
        /// Caches for the views found by the properties below; each is null until its property is
        /// first read.
        /// </summary>
        private TextView _midTierUpsellingListAds { get; set; }
        private TextView _midTierUpsellingListSkip { get; set; }
        private TextView _midTierUpsellingListOndemand { get; set; }
        private TextView _midTierUpsellingListOffline { get; set; }
        private TextView _midTierUpsellingListNoCreditCard { get; set; }
        private TextView _midTierUpsellingTrialButton { get; set; }
        private TextView _midTierUpsellingSubscribeButton { get; set; }
        private TextView _midTierUpsellingSubtitle { get; set; }
        private TextView _midTierUpsellingAboutUnlimitedButton { get; set; }
        private TextView _midTierUpsellingUnlimitedSubtitle { get; set; }
        private TextView _midTierUpsellingUnlimitedText { get; set; }
        private TextView _midTierUpsellingTitle { get; set; }


        public TextView MidTierUpsellingListAds
        {
            // Property names use a MidTier prefix, but the layout ids use an UpsellingView_
            // prefix, so renaming either side must keep each pairing. The first read finds and
            // caches the view; a missing id leaves the cache null, so later reads search again.
            get { return _midTierUpsellingListAds ?? (_midTierUpsellingListAds = FindViewById<TextView>(Resource.Id.UpsellingView_ListTextAds)); }
        }
        public TextView MidTierUpsellingListSkip
        {
            get { return _midTierUpsellingListSkip ?? (_midTierUpsellingListSkip = FindViewById<TextView>(Resource.Id.UpsellingView_ListTextSkip)); }
        }
        public TextView MidTierUpsellingListOndemand
        {
            get { return _midTierUpsellingListOndemand ?? (_midTierUpsellingListOndemand = FindViewById<TextView>(Resource.Id.UpsellingView_ListTextOndemand)); }
        }
        public TextView MidTierUpsellingListOffline
        {
            get { return _midTierUpsellingListOffline ?? (_midTierUpsellingListOffline = FindViewById<TextView>(Resource.Id.UpsellingView_ListTextOffline)); }
        }
        public TextView MidTierUpsellingListNoCreditCard
        {
            get { return _midTierUpsellingListNoCreditCard ?? (_midTierUpsellingListNoCreditCard = FindViewById<TextView>(Resource.Id.UpsellingView_ListTextNoCreditCard)); }
        }
        public TextView MidTierUpsellingSubtitle
        {
            get { return _midTierUpsellingSubtitle ?? (_midTierUpsellingSubtitle = FindViewById<TextView>(Resource.Id.UpsellingView_Subtitle)); }
        }
        public TextView MidTierUpsellingUnlimitedSubtitle
        {
            get { return _midTierUpsellingUnlimitedSubtitle ?? (_midTierUpsellingUnlimitedSubtitle = FindViewById<TextView>(Resource.Id.UpsellingView_UnlimitedSubtitle)); }
        }
        public TextView MidTierUpsellingUnlimitedText
        {
            get { return _midTierUpsellingUnlimitedText ?? (_midTierUpsellingUnlimitedText = FindViewById<TextView>(Resource.Id.UpsellingView_UnlimitedText)); }
        }
        public TextView MidTierUpsellingTitle
        {
            get { return _midTierUpsellingTitle ?? (_midTierUpsellingTitle = FindViewById<TextView>(Resource.Id.UpsellingView_Title)); }
        }
        public TextView MidTierUpsellingTrialButton
        {
            get { return _midTierUpsellingTrialButton ?? (_midTierUpsellingTrialButton = FindViewById<TextView>(Resource.Id.UpsellingView_TrialButton)); }
        }
        public TextView MidTierUpsellingSubscribeButton
        {
            get { return _midTierUpsellingSubscribeButton ?? (_midTierUpsellingSubscribeButton = FindViewById<TextView>(Resource.Id.UpsellingView_SubscribeButton)); }
        }
        public TextView MidTierUpsellingAboutUnlimitedButton
        {
            // This button is read only inside the premium block, so when PremiumTierAvailable is
            // false this class never looks it up.
            get { return _midTierUpsellingAboutUnlimitedButton ?? (_midTierUpsellingAboutUnlimitedButton = FindViewById<TextView>(Resource.Id.UpsellingView_AboutUnlimitedButton)); }
        }
    }
}
