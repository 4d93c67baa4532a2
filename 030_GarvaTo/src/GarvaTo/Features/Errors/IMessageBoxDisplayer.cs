/*
 * Shows and closes dialogs: errors built from an ErrorState or an AuthResult with an error code,
 * general MessageBoxInfo dialogs, and upsells. The user's choice comes back through an optional
 * callback, and stayOnCurrentPage defaults to false.
 */
using GarvaTo.Features.Account;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Player;
using System;

namespace GarvaTo.Features.Errors
{
  public interface IMessageBoxDisplayer
  {
    object Context { get; set; }

    void ShowGarvaToError(ErrorState errorState, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false);

    MessageBoxInfo MessageBoxInfo { get; set; }

    void ShowDialog(MessageBoxInfo messageBoxInfo);

    void CloseDialog();

    void ShowGarvaToError(AuthResult result, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false);

    /// <summary>
    /// Unlike ShowDialog, ShowUpsell returns a bool.
    /// </summary>
    bool ShowUpsell(MessageBoxInfo messageBoxInfo);
  }
}
