/*
 * Shows a modal message box whose text, button labels and callbacks come from the
 * DialogViewModel's MessageBoxInfo, using an upsell layout or a standard one. Setup runs through
 * the fragment lifecycle: OnCreate sets the style, OnCreateDialog builds the binding context and
 * the window, OnCreateView inflates the chosen layout, and OnViewCreated offsets the content,
 * creates bindings and attaches button handlers. In the standard layout, a one-shot layout
 * listener stacks the buttons when a label wraps. Button clicks and the back key all end in
 * CloseDialog, which asks the view model to close after a short delay.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using GarvaTo.Converters;
using GarvaTo.Droid.UIControls;
using GarvaTo.Droid.ViewModels.Dialogs;
using System;
using Android.Util;
using MvxDialogFragment = Cirrious.MvvmCross.Droid.Fragging.Fragments.MvxDialogFragment;

namespace GarvaTo.Droid.Views.Fragments.Dialog
{
    /// <summary>
    /// Implements IDialogInterfaceOnKeyListener so that OnCreateDialog can register this fragment
    /// and OnKey can intercept the back key.
    /// </summary>
    public class DialogView : MvxDialogFragment, IDialogInterfaceOnKeyListener
    {
        /// <summary>
        /// Each view field is filled on first access by its property below and reused after that.
        /// </summary>
        private ImageView _dialogIcon;
        private LinearLayout _dialogContent;
        private LinearLayout _dialogButtonHolder;
        private EnhancedTextView _dialogTitle;
        private EnhancedTextView _dialogMessage;
        private EnhancedTextView _dialogBottomMessage;
        private EnhancedTextView _dialogFooter;
        private Button _positiveButton;
        private Button _negativeButton;

        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">State of the saved instance.</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // StyleNoTitle drops the platform title bar, so the layout's own DialogTitle view is
            // the only title shown.
            SetStyle(StyleNoTitle, Resource.Style.DialogMenu);
        }

        /// <summary>
        /// Called when [create view].
        /// </summary>
        /// <param name="inflater">The inflater.</param>
        /// <param name="container">The container.</param>
        /// <param name="savedInstanceState">State of the saved instance.</param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Both layouts must contain every ID that the properties below look up without a
            // condition; DialogBottomMessage is only bound when the upsell layout is chosen.
            return this.BindingInflate(DialogViewModel.MessageBoxInfo.ShowUpsellDialog ? Resource.Layout.DialogUpsell : Resource.Layout.Dialog, container);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Measuring with no size limits gives the icon's natural height before layout runs.
            // Half of it becomes the content's top margin, so an 80 px icon gives a 40 px margin
            // and the icon overlaps the content's top edge.
            DialogIcon.Measure(ViewGroup.MeasureSpec.UnspecifiedSize, ViewGroup.MeasureSpec.UnspecifiedSize);

            // The cast requires DialogContent's parent to be a RelativeLayout; any other parent
            // throws InvalidCastException.
            var layoutParams = (RelativeLayout.LayoutParams)DialogContent.LayoutParameters;
            layoutParams.SetMargins(0, DialogIcon.MeasuredHeight / 2, 0, 0);

            base.OnViewCreated(view, savedInstanceState);

            OnCreateBindings();
            // The positive button always closes the dialog; its callback is optional and receives
            // the view model's MessageBoxResult.
            PositiveButton.Click += (s, a) =>
            {
                if (DialogViewModel.MessageBoxInfo.PositiveButtonAction != null)
                {
                    DialogViewModel.MessageBoxInfo.PositiveButtonAction(DialogViewModel.MessageBoxResult);
                }
                CloseDialog();
            };
            // The negative handler is attached only when a callback exists. Without one, clicking
            // the button does nothing, and OnKey sees no listener and closes directly.
            if (DialogViewModel.MessageBoxInfo.NegativeButtonAction != null)
            {
                NegativeButton.Click += (s, a) =>
                {
                    DialogViewModel.MessageBoxInfo.NegativeButtonAction(DialogViewModel.MessageBoxResult);
                    CloseDialog();
                };
            }

            // The button-stacking check runs only for the standard layout.
            if (!DialogViewModel.MessageBoxInfo.ShowUpsellDialog)
            {
                View.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
            }
        }

        private void OnGlobalLayout(object sender, EventArgs e)
        {
            // FindViewById returns null before the holder exists, and a null is not cached, so
            // later layout passes look it up again until it is found. The listener then removes
            // itself so the check runs once.
            if (DialogButtonHolder != null)
            {
                View.ViewTreeObserver.GlobalLayout -= OnGlobalLayout;

                // Buttons are stacked only when both are visible and at least one label has
                // wrapped onto more than one line.
                if ((PositiveButton.LineCount > 1 || NegativeButton.LineCount > 1) && PositiveButton.Visibility == ViewStates.Visible && NegativeButton.Visibility == ViewStates.Visible)
                {
                    DialogButtonHolder.Orientation = Orientation.Vertical;
                    // Both buttons receive this same LayoutParams instance, so each ends up full
                    // width with the 6 dp top margin set below.
                    var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    PositiveButton.LayoutParameters = layoutParams;
                    // 6 dp is converted to pixels with the screen density; at density 2.0 this
                    // gives 12 px.
                    layoutParams.TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 6, Resources.DisplayMetrics);
                    NegativeButton.LayoutParameters = layoutParams;
                }
            }
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        private void CloseDialog()
        {
            // The Handler posts to the calling thread's looper, here the UI thread, and
            // DialogViewModel.CloseDialog runs 200 ms later.
            using (var handler = new Handler())
            {
                handler.PostDelayed(DialogViewModel.CloseDialog, 200);
            }
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context is set up from the saved state before the base class builds the
            // dialog.
            EnsureBindingContextSet(savedInstanceState);
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Touches outside do not dismiss the dialog. Combined with OnKey consuming the back
            // key, it closes only through its buttons or OnKey.
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogWindowAnimationMenu;
            dialog.SetOnKeyListener(this);

            return dialog;
        }

        /// <summary>
        /// A null or empty tag means the dialog is never shown. An existing fragment with the same
        /// tag is removed in the same transaction, so at most one dialog exists per tag.
        /// CommitAllowingStateLoss lets this commit even after the activity has saved its state.
        /// </summary>
        public override void Show(FragmentManager manager, string tag)
        {
            if (String.IsNullOrEmpty(tag))
            {
                return;
            }

            var ft = manager.BeginTransaction();
            var prevFragment = manager.FindFragmentByTag(tag);
            if (prevFragment != null)
            {
                ft.Remove(prevFragment);
            }
            ft.Add(this, tag).CommitAllowingStateLoss();
        }

        /// <summary>
        /// Back is consumed on both key down and key up, but it acts only on up, so one press
        /// triggers exactly one negative click or close. Every other key returns false and gets the
        /// default handling.
        /// </summary>
        public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                if (e.Action == KeyEventActions.Up)
                {
                    if (NegativeButton.HasOnClickListeners)
                    {
                        NegativeButton.CallOnClick();
                    }
                    else
                    {
                        CloseDialog();
                    }
                }
                return true;
            }
            return false;
        }

        public DialogViewModel DialogViewModel
        {
            // This is a direct cast, so a ViewModel of another type throws InvalidCastException.
            get { return ((DialogViewModel)ViewModel); }
        }

        /// <summary>
        /// Bindings without For target the view's default property. The footer and negative button
        /// visibility are derived from the same values as their text through
        /// NullToVisibilityConverter.
        /// </summary>
        public void OnCreateBindings()
        {
            var set = this.CreateBindingSet<DialogView, DialogViewModel>();
            set.Bind(DialogTitle).To(vm => vm.MessageBoxInfo.MessageTitle);
            if (DialogViewModel.MessageBoxInfo.ShowUpsellDialog)
            {
                set.Bind(DialogBottomMessage).To(vm => vm.BottomMessageBody);
            }
            set.Bind(DialogFooter).For(v => v.Text).To(vm => vm.MessageBoxInfo.Footer);
            set.Bind(DialogFooter).For(v => v.Visibility).To(vm => vm.MessageBoxInfo.Footer).WithConversion(new NullToVisibilityConverter());
            set.Bind(DialogMessage).To(vm => vm.CombinedMessageBody);
            set.Bind(PositiveButton).For(v => v.Text).To(vm => vm.MessageBoxInfo.PositiveButtonLabel);
            set.Bind(NegativeButton).For(v => v.Text).To(vm => vm.MessageBoxInfo.NegativeButtonLabel);
            set.Bind(NegativeButton).For(v => v.Visibility).To(vm => vm.MessageBoxInfo.NegativeButtonLabel).WithConversion(new NullToVisibilityConverter());
            set.Apply();
        }
        
        /// <summary>
        /// View must already exist, which means this only works after OnCreateView.
        /// </summary>
        internal ImageView DialogIcon
        {
            get
            {
                return _dialogIcon ?? (_dialogIcon = View.FindViewById<ImageView>(GarvaTo.Droid.Resource.Id.DialogIcon));
            }
        }

        internal LinearLayout DialogContent
        {
            get
            {
                return _dialogContent ?? (_dialogContent = View.FindViewById<LinearLayout>(GarvaTo.Droid.Resource.Id.DialogContent));
            }
        }

        internal LinearLayout DialogButtonHolder
        {
            get
            {
                return _dialogButtonHolder ?? (_dialogButtonHolder = View.FindViewById<LinearLayout>(GarvaTo.Droid.Resource.Id.DialogButtonHolder));
            }
        }

        internal EnhancedTextView DialogTitle
        {
            get
            {
                return _dialogTitle ?? (_dialogTitle = View.FindViewById<EnhancedTextView>(GarvaTo.Droid.Resource.Id.DialogTitle));
            }
        }

        internal EnhancedTextView DialogMessage
        {
            get
            {
                return _dialogMessage ?? (_dialogMessage = View.FindViewById<EnhancedTextView>(GarvaTo.Droid.Resource.Id.DialogMessage));
            }
        }

        internal EnhancedTextView DialogFooter
        {
            get
            {
                return _dialogFooter ?? (_dialogFooter = View.FindViewById<EnhancedTextView>(GarvaTo.Droid.Resource.Id.DialogFooter));
            }
        }

        internal EnhancedTextView DialogBottomMessage
        {
            get
            {
                return _dialogBottomMessage ?? (_dialogBottomMessage = View.FindViewById<EnhancedTextView>(GarvaTo.Droid.Resource.Id.DialogBottomMessage));
            }
        }

        internal Button PositiveButton
        {
            get
            {
                // DialogButton1 is the positive button and DialogButton2 the negative one.
                return _positiveButton ?? (_positiveButton = View.FindViewById<Button>(GarvaTo.Droid.Resource.Id.DialogButton1));
            }
        }

        internal Button NegativeButton
        {
            get
            {
                return _negativeButton ?? (_negativeButton = View.FindViewById<Button>(GarvaTo.Droid.Resource.Id.DialogButton2));
            }
        }
    }
}
