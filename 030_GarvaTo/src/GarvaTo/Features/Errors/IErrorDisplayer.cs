using System;
using GarvaTo.Features.Account;
using GarvaTo.Features.Player;
using GarvaTo.Features.Types.Dialog;

namespace GarvaTo.Features.Errors
{
    /// <summary>
    /// Service for error handling tasks
    /// </summary>
    public interface IErrorDisplayer
    {
        /// <summary>
        /// Gets or sets the context to show the dialog in
        /// </summary>
        object Context { get; set; }

        /// <summary>
        /// Shows an alert using the provided ErrorState
        /// </summary>
        /// <param name="errorState">Error State</param>
        /// <param name="errorCode">Error Code</param>
        /// <param name="onAction">The action to call after the user has pressed an action</param>
        /// <param name="stayOnCurrentPage">To prevent navigating to the previous page by clicking the back button on hardware, set as true. Otherwise, the previous page will be navigated to.</param>
        void ShowGarvaToError(ErrorState errorState, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage = false);

        /// <summary>
        /// Gets or sets information about the current messagebox displayed
        /// </summary>
        MessageBoxInfo MessageBoxInfo { get; set; }

        /// <summary>
        /// Shows a dialog using the provided messageBoxInfo
        /// </summary>
        /// <param name="messageBoxInfo">Message Box Information</param>
        void ShowDialog(MessageBoxInfo messageBoxInfo);

        /// <summary>
        /// Closes an open dialog
        /// </summary>
        void CloseDialog();


        /// <summary>
        /// Shows an alert using the provided AuthResult
        /// </summary>
        /// <param name="result">AuthResult</param>
        /// <param name="errorCode">Error Code</param>
        /// <param name="onAction">Action</param>
        /// <param name="stayOnCurrentPage">To prevent navigating to the previous page by clicking the back button on hardware, set as true. Otherwise, the previous page will be navigated to.</param>
        void ShowGarvaToError(AuthResult result, string errorCode, Action<MessageBoxResult> onAction = null, bool stayOnCurrentPage=false);
    }
}
