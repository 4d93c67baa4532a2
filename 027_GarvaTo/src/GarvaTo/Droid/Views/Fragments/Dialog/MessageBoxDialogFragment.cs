/*
 * MvvmCross dialog fragment that shows a message box built from its DialogViewModel's
 * MessageBoxInfo. The box has a bound content view, a title, a positive button and, when
 * configured, a negative button, and each button passes the view model's MessageBoxResult to its
 * action. Show replaces any fragment already registered under the same tag rather than adding a
 * second one.
 */
namespace GarvaTo.Droid.Views.Fragments.Dialog
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Cirrious.MvvmCross.Binding.BindingContext;
    using Cirrious.MvvmCross.Binding.Droid.BindingContext;
    using Cirrious.MvvmCross.Droid.Fragging.Fragments;
    using ViewModels.Dialogs;
    using Fragment = Android.Support.V4.App.Fragment;
    using FragmentManager = Android.Support.V4.App.FragmentManager;
    using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

    public class MessageBoxDialogFragment : MvxDialogFragment
    {
        private readonly Context _context;

        /// <summary>
        /// Casts the bound view model, so any other view model type throws InvalidCastException.
        /// </summary>
        public DialogViewModel DialogViewModel
        {
            get
            {
                return (DialogViewModel)ViewModel;
            }
        }

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor, for example
        /// after rotation; such an instance has no stored context and builds its dialog from the
        /// hosting activity.
        /// </summary>
        public MessageBoxDialogFragment()
        {
        }

        public MessageBoxDialogFragment(Context context)
        {
            _context = context;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Good read on this: http://stackoverflow.com/questions/8962218/how-to-show-dialog-and-not-lose-the-data-on-rotation

            this.EnsureBindingContextSet(savedInstanceState);

            // Binding inflation needs the binding context set on the line above; a null parent
            // leaves the view unattached so the dialog can take it.
            var dialogView = this.BindingInflate(Resource.Layout.MessageBoxView, null);

            // you can use your own style here
            var builder = new AlertDialog.Builder(_context ?? Activity);

            // Set title and view
            builder.SetTitle(DialogViewModel.MessageBoxInfo.MessageTitle);
            builder.SetView(dialogView);

            // Set positive button
            builder.SetPositiveButton(DialogViewModel.MessageBoxInfo.PositiveButtonLabel,
                (s, a) =>
                {
                    // Without a positive action the button is still shown, and tapping it only
                    // closes the dialog.
                    if (DialogViewModel.MessageBoxInfo.PositiveButtonAction != null)
                    {
                        DialogViewModel.MessageBoxInfo.PositiveButtonAction(DialogViewModel.MessageBoxResult);
                    }
                });

            // Optional negative button
            if (DialogViewModel.MessageBoxInfo.NegativeButtonLabel != null && DialogViewModel.MessageBoxInfo.NegativeButtonAction != null)
            {
                // Added only when both the label and the action are set, so the action is never
                // null at the point it is added.
                builder.SetNegativeButton(DialogViewModel.MessageBoxInfo.NegativeButtonLabel, (s, a) => DialogViewModel.MessageBoxInfo.NegativeButtonAction(DialogViewModel.MessageBoxResult));               
            }

            // Create and display the dialog
            return builder.Create();
        }

        /// <summary>
        /// A null or empty tag shows nothing. Otherwise any fragment with this tag is removed and
        /// this one is added in the same transaction, which is committed even if the activity's
        /// state has already been saved.
        /// </summary>
        public override void Show(FragmentManager manager, string tag)
        {
            if (String.IsNullOrEmpty(tag))
            {
                return;
            }

            FragmentTransaction transaction = manager.BeginTransaction();
            Fragment oldFragment = manager.FindFragmentByTag(tag);

            if (oldFragment != null)
            {
                transaction.Remove(oldFragment);
            }

            // Add is used here as we're showing a dialog fragment which inherits from the android fragment
            // This adds it to our "stack" than the normal Show() which is for singular views / dialogs
            transaction.Add(this, tag);
            transaction.CommitAllowingStateLoss();
        }
    }
}
