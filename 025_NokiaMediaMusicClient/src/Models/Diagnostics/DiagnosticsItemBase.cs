/*
 * Models one diagnostics check that can be displayed and re-run. Refresh resets the shared state
 * (Status, Complete, Values) and then calls the derived class's RefreshCore. Derived code reports
 * its results through the AddValue overloads and the protected setters. If RefreshCore throws, the
 * item is marked complete and failed, the exception's type name is added as a value, and the
 * exception is stored in Error. Storing Error enables AllowErrorDetail, so ShowErrorCommand can
 * show the message and stack trace. Every setter raises change notification only when the value
 * actually differs.
 */
namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using System;
    using System.Text;
    using System.Windows;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Utilities.Phone.Input;

    /// <summary>
    /// Base class for diagnostics items.
    /// </summary>
	public abstract class DiagnosticsItemBase : PropertyChangedRaisingBase
	{
        #region Fields (5)

        bool _allowErrorDetail;
        bool _complete;
        Exception _error;
        /// <summary>
        /// Guards Refresh against re-entry. It is set at the start of Refresh and cleared only in
        /// the Complete setter, so a refresh that never reports completion makes later Refresh
        /// calls return early.
        /// </summary>
        bool _inPorgress;
        /// <summary>
        /// Tri-state result: null means no result yet and is restored at each refresh, while false
        /// is what a failed refresh records.
        /// </summary>
        bool? _status;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the DiagnosticsItemBase class.
        /// </summary>
        protected DiagnosticsItemBase()
		{
            this.Values = new OptimisedObservableCollection<KeyValuePair>();
            // The command runs Refresh, so invoking it is subject to the same re-entry guard.
            this.RefreshCommand = new DelegateCommand(Refresh);
            // The handler uses the item passed as the command parameter, not necessarily this
            // instance.
            this.ShowErrorCommand = new DelegateCommand<DiagnosticsItemBase>(OnShowErrorCommand);
		}

        #endregion Constructors

        #region Properties (7)

        /// <summary>
        /// Gets or sets a value indicating whether error detail should be allowed to show.
        /// </summary>
        public bool AllowErrorDetail
        {
            get { return _allowErrorDetail; }

            protected set
            {
                if (_allowErrorDetail != value)
                {
                    _allowErrorDetail = value;
                    RaisePropertyChanged("AllowErrorDetail");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the refresh has completed.
        /// </summary>
        public bool Complete
        {
            get { return _complete; }

            protected set
            {
                if (_complete != value)
                {
                    _complete = value;

                    // Only completion ends the in-progress guard, which lets Refresh run again;
                    // setting false leaves the guard untouched.
                    if (_complete)
                    {
                        _inPorgress = false;
                    }

                    RaisePropertyChanged("Complete");
                }
            }
        }

        /// <summary>
        /// Gets the error (if any) received when refreshing the item.
        /// </summary>
        public Exception Error
        {
            get { return _error; }

            protected set
            {
                if (_error != value)
                {
                    _error = value;
                    // Any non-null error enables error detail, and clearing the error disables it
                    // again.
                    this.AllowErrorDetail = value != null;
                    RaisePropertyChanged("Error");
                }
            }
        }

        /// <summary>
        /// Gets a command for refreshing this item's details.
        /// </summary>
        public System.Windows.Input.ICommand RefreshCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a command for showing the error.
        /// </summary>
        public System.Windows.Input.ICommand ShowErrorCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the status.  Null if not available.
        /// </summary>
        public bool? Status
        {
            get { return _status; }

            protected set
            {
                if (_status != value)
                {
                    _status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Gets a collection of key value pairs for this item.
        /// </summary>
        public OptimisedObservableCollection<KeyValuePair> Values
        {
            get;
            private set;
        }

        #endregion Properties

        #region Methods (5)

        // Public Methods (1) 

        /// <summary>
        /// Refresh the status.
        /// </summary>
        public void Refresh()
        {
            // A call made while a refresh is still marked in progress is ignored.
            if (_inPorgress)
            {
                return;
            }

            // The guard is set before the reset, so the items below always start from a
            // not-yet-known state: Complete false, Status null and no values.
            _inPorgress = true;
            this.Complete = false;
            this.Status = null;
            this.Values.Clear();

            try
            {
                // On success this method leaves Complete and Status unchanged; RefreshCore is
                // expected to report them through the protected setters.
                RefreshCore();
            }
            catch (Exception e)
            {
                // So the caller is informed we have completed.
                this.Complete = true;
                // On failure only the exception's type name becomes a visible row, for example
                // "InvalidOperationException". Error is set last, which also turns on
                // AllowErrorDetail.
                this.Status = false;
                AddValue(Nokia.Media.MusicClient.Translations.Resource.DiagnosticsItemKeyBase_Error, e.GetType().Name);
                this.Error = e;
            }
        }
		
        // Protected Methods (3) 

        /// <summary>
        /// Adds a string value to the Values collection.
        /// </summary>
        /// <param name="key">The translated key.</param>
        /// <param name="value">The value.</param>
        protected void AddValue(string key, string value)
        {
            // The add is marshalled through ApplicationDispatcher.UiDispatch, the same path the
            // error message box uses.
            ApplicationDispatcher.UiDispatch(() => this.Values.Add(new KeyValuePair(key, value)));
        }

        /// <summary>
        /// Adds a boolean value to the Values collection.
        /// </summary>
        /// <param name="key">The translated key.</param>
        /// <param name="value">The value.</param>
        protected void AddValue(string key, bool value)
        {
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    // Booleans are shown as the translated yes and no strings; for example, true
                    // becomes the DiagnosticsItemKeyBase_Yes resource.
                    var valueString = value ? Nokia.Media.MusicClient.Translations.Resource.DiagnosticsItemKeyBase_Yes : Nokia.Media.MusicClient.Translations.Resource.DiagnosticsItemKeyBase_No;
                    this.Values.Add(new KeyValuePair(key, valueString));
                });
        }

        /// <summary>
        /// Implementation class method which each concrete implementation must override.
        /// </summary>
        protected abstract void RefreshCore();
		
        // Private Methods (1) 

        /// <summary>
        /// Handles the ShowErrorCommand by displaying a MessageBox.
        /// </summary>
        /// <param name="diagnosticItem">A DiagnosticsItemBase instance.</param>
		void OnShowErrorCommand(DiagnosticsItemBase diagnosticItem)
		{
			string title = "error details";
			StringBuilder errorDetail = new StringBuilder();
			// The text is built as the message, one blank line, and then the stack trace.
			errorDetail.Append(diagnosticItem.Error.Message);
			errorDetail.AppendLine();
			errorDetail.AppendLine();
			errorDetail.AppendLine(diagnosticItem.Error.StackTrace);
			
			ApplicationDispatcher.UiDispatch(() =>
			{
				// Shows a modal message box with only an OK button.
				MessageBox.Show(errorDetail.ToString(), title, MessageBoxButton.OK);
			});
		}
		
        #endregion Methods

        #region Abstract Properties

        /// <summary>
        /// Gets the resource key for this item.
        /// </summary>
        public abstract string Key
        {
            get;
        }

        #endregion
	}
}
