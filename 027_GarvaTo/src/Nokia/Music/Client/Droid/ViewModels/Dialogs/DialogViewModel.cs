using Android.Support.V4.App;
using Java.Lang;
using Nokia.Music.Client.Droid.Views.Fragments.Dialog;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.Utilities.Logging;
using System;
using System.Text;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.Client.Droid.ViewModels.Dialogs
{
    /// <summary>
    /// Android side of the message box: builds the body text, keeps the result and shows or
    /// dismisses one DialogView at a time.
    /// </summary>
    public class DialogViewModel : Nokia.Music.ViewModels.Dialogs.BaseDialogViewModel
    {
        private DialogView _dialog;
        private bool _isOptionChecked;

        public MessageBoxResult MessageBoxResult { get; set; }

        public string CheckBoxLabel { get; private set; }

        public bool IsOptionChecked
        {
            get { return _isOptionChecked; }
            set
            {
                if (value != _isOptionChecked)
                {
                    _isOptionChecked = value;
                    // MessageBoxResult is created in ShowDialog; setting this before a dialog is
                    // shown throws.
                    MessageBoxResult.IsOptionChecked = value;
                    RaisePropertyChanged(() => IsOptionChecked);
                }
            }
        }

        /// <summary>
        /// Joins the parts with a blank line between them; e.g. ["A","B"] gives "A", an empty line,
        /// "B", each line ended by a newline. Null gives an empty string.
        /// </summary>
        public string PrepareMessageBody(string[] bodyStringArray)
        {
            var finalBody = new StringBuilder();

            if (bodyStringArray != null)
            {
                for (var i = 0; i < bodyStringArray.Length; i++)
                {
                    if (i != 0)
                    {
                        finalBody.AppendLine(string.Empty);
                    }

                    finalBody.AppendLine(bodyStringArray[i]);
                }
            }

            return finalBody.ToString();
        }

        public override void ShowDialog(MessageBoxInfo messageBoxInfo)
        {
            if (messageBoxInfo != null)
            {
                base.ShowDialog(messageBoxInfo);

                if (MessageBoxDoesNotHavePositiveAndNegativeNavigationControl())
                {
                    RegisterEndPointIfSubPageHasValue();
                }
                
                // A fresh result for each dialog, so a checkbox state never carries over from the
                // previous one.
                MessageBoxResult = new MessageBoxResult();
                _isOptionChecked = false;

                CombinedMessageBody = PrepareMessageBody(MessageBoxInfo.MessageBody);

                CheckBoxLabel = MessageBoxInfo.CheckBoxLabel;

                // Fragment transactions must run on the UI thread.
                InvokeOnMainThread(LaunchDialog);
            }
        }

        public override void CloseDialog()
        {
            try
            {
                base.CloseDialog();

                lock (_dialogLock)
                {
                    if (_dialog != null)
                    {
                        // Dismiss can throw IllegalStateException once the activity has saved its
                        // state; the catch below still clears the reference.
                        _dialog.Dismiss();
                        _dialog = null;
                    }
                }
            }
            catch (IllegalStateException ex)
            {
                Logger.Error(this, "Exception closing dialog. Exception: {0}", ex.Message);
                _dialog = null;
            }
        }

        private void LaunchDialog()
        {
            lock (_dialogLock)
            {
                try
                {
                    if (_dialog != null)
                    {
                        // A dialog is already showing; a second ShowDialog does not stack another.
                        return;
                    }

                    // Context must be a FragmentActivity, or this cast throws
                    // InvalidCastException, which the catch does not handle.
                    var activity = (FragmentActivity)Context;
                    _dialog = ((DialogView)Dialog);
                    _dialog.Show(activity.SupportFragmentManager, "dialog");
                }
                catch (IllegalStateException ex)
                {
                    Logger.Error(this, "Exception launching dialog. Exception: {0}", ex.Message);
                }
            }
        }

        private object _dialogLock = new object();
        private object Dialog
        {
            get
            {
                return new DialogView()
                {
                    ViewModel = this
                };
            }
        }
    }
}
