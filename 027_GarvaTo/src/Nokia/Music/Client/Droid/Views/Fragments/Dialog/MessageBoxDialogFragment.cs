/*
 * Builds an Android alert dialog from the bound DialogViewModel's MessageBoxInfo. It inflates a
 * layout through the MvvmCross binding context so the view binds to the view model. It adds a
 * positive button and an optional negative button whose callbacks receive the view model's
 * MessageBoxResult. Show replaces any fragment already registered under the same tag before adding
 * this one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Client.Droid.ViewModels.Dialogs;
using Nokia.Music.ViewModels.Dialogs;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Nokia.Music.Client.Droid.Views.Fragments.Dialog
{
    public class MessageBoxDialogFragment : MvxDialogFragment
    {
        private readonly Context _context;

        public DialogViewModel DialogViewModel
        {
            get { return (DialogViewModel)ViewModel; }
        }

        public MessageBoxDialogFragment()
        {
        }

        public MessageBoxDialogFragment(Context context)
        {
            _context = context;
        }

        public override global::Android.App.Dialog OnCreateDialog(Bundle savedState)
        {
            // Sets up the binding context before BindingInflate, which needs it to bind the
            // inflated view.
            EnsureBindingContextSet(savedState);

            View view = this.BindingInflate(Resource.Layout.sharepopup, null);

            // The parameterless constructor leaves _context null, so the hosting Activity is used
            // unless a context was passed in.
            var alert = new AlertDialog.Builder(_context ?? Activity);
            
            alert.SetTitle(DialogViewModel.MessageBoxInfo.MessageTitle);

            alert.SetView(view);

            // The positive button is always added; with a null action, clicking it just closes the
            // dialog.
            alert.SetPositiveButton(DialogViewModel.MessageBoxInfo.PositiveButtonLabel, 
                (s, a) =>
                    {
                        if (DialogViewModel.MessageBoxInfo.PositiveButtonAction != null)
                        {
                            DialogViewModel.MessageBoxInfo.PositiveButtonAction(DialogViewModel.MessageBoxResult);
                        }
                    });

            // The negative button appears only when both label and action are set, so the lambda
            // never invokes a null action.
            if (DialogViewModel.MessageBoxInfo.NegativeButtonLabel != null
                && DialogViewModel.MessageBoxInfo.NegativeButtonAction != null)
            {
                alert.SetNegativeButton(DialogViewModel.MessageBoxInfo.NegativeButtonLabel, (s, a) => { DialogViewModel.MessageBoxInfo.NegativeButtonAction(DialogViewModel.MessageBoxResult); });
            }

            return alert.Create();
        }

        public override void Show(FragmentManager manager, string tag)
        {
            // A null or empty tag shows nothing and starts no transaction.
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }

            var transaction = manager.BeginTransaction();

            Fragment oldFragment = manager.FindFragmentByTag(tag);

            // Removing the old fragment in the same transaction keeps a single dialog under this
            // tag instead of stacking copies.
            if (oldFragment != null)
            {
                transaction.Remove(oldFragment);
            }

            transaction.Add(this, tag);
            // Commits even after the activity has saved its state, accepting that this change may
            // be lost on restore.
            transaction.CommitAllowingStateLoss();
        }
    }
}
