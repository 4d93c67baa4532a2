/*
 * Voucher redemption screen that shows either a sign-in section or a voucher-code section, bound
 * to the view model's IsSignedIn. OnResume subscribes to the redeem button's click. If the sign-in
 * section is visible, it also watches PropertyChanged so the soft keyboard opens once sign-in
 * succeeds; otherwise it opens the keyboard after a short delay. OnPause and OnStop undo these
 * subscriptions and hide the keyboard, and a click on redeem hides it too. Child views are found
 * lazily and cached.
 */
using System;
using GarvaTo.Converters;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Settings;

namespace GarvaTo.Droid.Views
{
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Cirrious.MvvmCross.Binding.BindingContext;
    using Cirrious.MvvmCross.Droid.Views;
    using Cirrious.MvvmCross.ViewModels;
    using Android.App;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "@string/C_VoucherHeading", ParentActivity = typeof(SettingsView))]
    public class VouchersView : ViewBase
    {
        private EditText _voucherCode;
        private LinearLayout _voucherLayout;
        private LinearLayout _signInLayout;
        private TextView _signInButton;
        private TextView _getVoucherButton;
        private ProgressBar _progressSigningIn;
        private ProgressBar _progressRedeem;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Voucher);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Paired with the removal in OnPause, so each resume adds exactly one click handler.
            GetVoucherButton.Click += OnVoucherButtonClicked;

            // The section visible at resume decides the path: while signed out, wait for sign-in;
            // otherwise focus the code field now.
            if (SigninLayout.Visibility == ViewStates.Visible)
            {
                VouchersViewModel.PropertyChanged += OnPropertyChanged;
            }
            else
            {
                // The 300 ms delay posts the call to the view's queue; ShowKeyboard checks
                // visibility again when it runs.
                VoucherCode.PostDelayed(ShowKeyboard, 300);
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Acts only when IsSignedIn becomes true; changes to false and to other properties are
            // ignored.
            if (e.PropertyName == "IsSignedIn" && VouchersViewModel.IsSignedIn)
            {
                VoucherCode.PostDelayed(ShowKeyboard, 300);
            }
        }

        private void ShowKeyboard()
        {
            // Skips focusing when the voucher section is hidden, for example after a sign-out
            // before the delayed call ran.
            if (VoucherLayout.Visibility == ViewStates.Visible)
            {
                VoucherCode.RequestFocus();

                var inputMethodManager = GetSystemService(InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                if (inputMethodManager != null)
                {
                    // Forced asks the input method to show even without an explicit user request.
                    inputMethodManager.ShowSoftInput(VoucherCode, Android.Views.InputMethods.ShowFlags.Forced);
                }
            }
        }

        private void HideKeyboard()
        {
            var inputMethodManager = GetSystemService(InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            if (inputMethodManager != null)
            {
                // Uses the code field's window token, so the keyboard is hidden whichever view has
                // focus.
                inputMethodManager.HideSoftInputFromWindow(VoucherCode.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Removing a handler that was never added has no effect, so this also holds when the
            // signed-in path skipped the subscription.
            VouchersViewModel.PropertyChanged -= OnPropertyChanged;
            GetVoucherButton.Click -= OnVoucherButtonClicked;

            HideKeyboard();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Repeats the PropertyChanged removal done in OnPause; the click handler is removed
            // only in OnPause.
            VouchersViewModel.PropertyChanged -= OnPropertyChanged;

            HideKeyboard();
        }

        private void OnVoucherButtonClicked(object sender, EventArgs e)
        {
            HideKeyboard();
        }

        /// <summary>
        /// Supplies the toolbar's view id to the base class.
        /// </summary>
        protected override int ToolbarResourceId
        {
            get
            {
                return Resource.Id.actionbar;
            }
        }

        private VouchersViewModel VouchersViewModel
        {
            get
            {
                return ViewModel as VouchersViewModel;
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<VouchersView, VouchersViewModel>();

            set.Bind(VoucherLayout).For(vm => vm.Visibility).To(vm => vm.IsSignedIn).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(VoucherCode).To(vm => vm.VoucherCode);
            // The same click reaches both this bound command and OnVoucherButtonClicked: one
            // redeems, the other hides the keyboard.
            set.Bind(GetVoucherButton).For("Click").To(vm => vm.RedeemVoucherCommand);
            // While a redemption is in progress the button is shown at half opacity instead of
            // being hidden.
            set.Bind(GetVoucherButton).For(x => x.Alpha).To(vm => vm.VoucherRedeemInProgress).WithConversion(new BooleanToHalfOpacityConverter(), null);
            set.Bind(ProgressRedeem).For(x => x.Visibility).To(vm => vm.VoucherRedeemInProgress).WithConversion(new BooleanToVisibilityConverter(), null);

            // The inverted conversion makes the sign-in section the complement of the voucher
            // section, so exactly one of them is visible.
            set.Bind(SigninLayout).For(vm => vm.Visibility).To(vm => vm.IsSignedIn).WithConversion(new InvertedBooleanToVisibilityConverter(), null);
            set.Bind(ProgressSigningIn).For(x => x.Visibility).To(vm => vm.IsSigningIn).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(SigninButton).For("Click").To(vm => vm.SignInCommand);
            set.Apply();
        }

        public EditText VoucherCode
        {
            get { return _voucherCode ?? (_voucherCode = FindViewById<EditText>(Resource.Id.VoucherCode)); }
        }

        public LinearLayout VoucherLayout
        {
            get { return _voucherLayout ?? (_voucherLayout = FindViewById<LinearLayout>(Resource.Id.VoucherLayout)); }
        }

        public LinearLayout SigninLayout
        {
            get { return _signInLayout ?? (_signInLayout = FindViewById<LinearLayout>(Resource.Id.SignInLayout)); }
        }

        public TextView SigninButton
        {
            get { return _signInButton ?? (_signInButton = FindViewById<TextView>(Resource.Id.SignInButton)); }
        }

        public TextView GetVoucherButton
        {
            get { return _getVoucherButton ?? (_getVoucherButton = FindViewById<TextView>(Resource.Id.GetVoucherButton)); }
        }

        public ProgressBar ProgressSigningIn
        {
            get { return _progressSigningIn ?? (_progressSigningIn = FindViewById<ProgressBar>(Resource.Id.SigningInInProgress)); }
        }

        public ProgressBar ProgressRedeem
        {
            get { return _progressRedeem ?? (_progressRedeem = FindViewById<ProgressBar>(Resource.Id.VoucherProgress)); }
        }
    }
}
