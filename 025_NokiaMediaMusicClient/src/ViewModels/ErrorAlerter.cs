/*
 * Shows single-button error dialogs through IMessageBox, always dispatching BeginShow to the UI
 * thread so callers on any thread can report errors. The AsyncCallback and, where taken, the
 * onAcknowledged action are passed to BeginShow unchanged, along with a default button index of 0.
 * Both unexpected-error variants share one core that only differs in the button label.
 */
namespace Nokia.Media.MusicClient.ViewModels
{
	using System;
	using Nokia.Media.MusicClient.Translations;
	using Nokia.Utilities.Phone.Application;
	using Nokia.Utilities.Phone.Notification;

	/// <summary>
	/// Functionality for showing traditional style MessageBox error dialogs
	/// </summary>
	public class ErrorAlerter : IErrorAlerter
	{
		private readonly IApplicationDispatcherService _applicationDispatcher;
		private readonly IMessageBox _messageBox;

		public ErrorAlerter(IApplicationDispatcherService applicationDispatcher, IMessageBox messageBox)
		{
			this._applicationDispatcher = applicationDispatcher;
			this._messageBox = messageBox;
		}

		/// <summary>
		/// Title and text come from the caller, and the only button is OK at index 0.
		/// </summary>
		public void GenericError(string errorTitle, string errorText, AsyncCallback callback = null)
		{
			string[] buttons = { Resource.MessageBoxOkButton };

			_applicationDispatcher.UiDispatch(() => this._messageBox.BeginShow(errorTitle, errorText, buttons, 0, callback, null));
		}

		public void GenericNetworkUnavailableError(AsyncCallback callback = null)
		{
			string[] buttons = { Resource.MessageBoxOkButton };

			_applicationDispatcher.UiDispatch(() => this._messageBox.BeginShow(Resource.NetworkUnavailableErrorTitle, Resource.NetworkUnavailableErrorText, buttons, 0, callback, null));
		}

		/// <summary>
		/// Unlike the other generic errors, the callback has no default and must be passed, though
		/// it may be null.
		/// </summary>
		public void GenericLimitedNetworkError(AsyncCallback callback)
		{
			string[] buttons = { Resource.MessageBoxOkButton };

			_applicationDispatcher.UiDispatch(() => this._messageBox.BeginShow(Resource.NetworkIssueErrorTitle, Resource.NetworkIssueErrorText, buttons, 0, callback, null));
		}

		public void GenericServiceError(AsyncCallback callback = null, Action onAcknowledged = null)
		{
			string[] buttons = { Resource.MessageBoxOkButton };

			_applicationDispatcher.UiDispatch(() => this._messageBox.BeginShow(Resource.ServiceErrorTitle, Resource.ServiceErrorText, buttons, 0, callback, onAcknowledged));
		}

		public void UnexpectedError(string errorCode, AsyncCallback callback, Action onAcknowledged = null)
		{
			UnexpectedErrorCore(errorCode, new[] { Resource.MessageBoxOkButton }, callback, onAcknowledged);
		}

		public void UnexpectedErrorGoBack(string errorCode, AsyncCallback callback)
		{
			UnexpectedErrorCore(errorCode, new[] { Resource.ServiceErrorBackButton }, callback, null);
		}

		/// <summary>
		/// With a non-empty code, the message is the unexpected-error text, a blank line, and then
		/// the code line. For example, code "E1" gives the base text, two newlines, and
		/// UnexpectedErrorCode formatted with "E1". A null or empty code shows the base text alone.
		/// </summary>
		private void UnexpectedErrorCore(string errorCode, System.Collections.Generic.IEnumerable<string> buttons, AsyncCallback callback = null, Action onAcknowledged = null)
		{
			string message = Resource.UnexpectedErrorText;
			if (!string.IsNullOrEmpty(errorCode))
			{
				try
				{
					message = Resource.UnexpectedErrorText + Environment.NewLine + Environment.NewLine + string.Format(Resource.UnexpectedErrorCode, errorCode);
				}
				catch (FormatException)
				{
					// If the resource's format string is malformed, message keeps the base text
					// and the dialog is still shown.
					System.Diagnostics.Debugger.Break();
				}
			}

			// The lambda captures message and buttons as built above, so the UI thread shows
			// exactly this text.
			_applicationDispatcher.UiDispatch(() => this._messageBox.BeginShow(Resource.UnexpectedErrorTitle, message, buttons, 0, callback, onAcknowledged));
		}
	}
}
