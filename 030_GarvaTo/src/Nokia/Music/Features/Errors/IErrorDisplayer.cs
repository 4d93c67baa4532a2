/*
 * Shows errors and dialogs. An error comes from either an ErrorState or an AuthResult, together
 * with an error code. Dialogs are shown from a MessageBoxInfo, which is also exposed as a
 * property, and are closed explicitly. Context is an untyped object that the caller sets.
 */
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Types.Dialog;
using System;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Errors
{
    public interface IErrorDisplayer
    {
        object Context { get; set; }
        /// <summary>
        /// Both overloads share the same defaults: no callback for the MessageBoxResult, and
        /// stayOnCurrentPage set to false.
        /// </summary>
        void ShowGarvaToError(
            ErrorState errorState,
            string errorCode,
            Action<MessageBoxResult> onAction = null,
            bool stayOnCurrentPage = false);

        MessageBoxInfo MessageBoxInfo { get; set; }

        void ShowDialog(MessageBoxInfo messageBoxInfo);
        void CloseDialog();
        void ShowGarvaToError(AuthResult result, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false);
    }
}
