using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;

namespace Nokia.DeviceHub.ViewModels
{
    /// <summary>
    /// ViewModel for the pincode entry control
    /// </summary>
    public class PinCodeEntryControlViewModel : BaseViewModel, IShowPinCodeEntry
    {
        /// <summary>
        /// Pin event
        /// </summary>
        public event PinCodeNotificationDismissedEvent PinCodeNotificationDismissedEventHandler;

        /// <summary>
        /// Holds the OK button click delegated command to be bind  
        /// from decouped user control.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Important")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "App will not work if this is changed.")]
        public PinCodeEntryControlViewModel()
        {
            // Both commands are bound from a separate user control, so they must exist before the
            // control binds to this view model.
            this.OkClick = new DelegateCommand(this.OKHandler);
            this.CancelClick = new DelegateCommand(this.CancelHandler);
        }

        /// <summary>
        /// Gets or sets the current device used connect to Device tile
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Holds Cancel Button Clicked Command
        /// </summary>
        public ICommand CancelClick { get; private set; }

        /// <summary>
        /// Holds Ok Button Clicked Command
        /// </summary>
        public ICommand OkClick { get; private set; }

        /// <summary>
        /// Holds ShowPinEntry 
        /// </summary>
        private bool showPinEntryVisible;

        /// <summary>
        /// Holds OK PinCode Value
        /// </summary>
        private string pinCodeValue;

        /// <summary>
        /// Holds Header Text 
        /// </summary>
        private string connectHeaderText;

        /// <summary>
        /// Represents the connect header text
        /// </summary>
        public string ConnectHeaderText
        {
            get
            {
                return this.connectHeaderText;
            }
            set
            {
                // The equality check keeps a repeated assignment of the same text from raising
                // PropertyChanged again.
                if (this.connectHeaderText != value)
                {
                    this.connectHeaderText = value;
                    this.NotifyPropertyChanged("ConnectHeaderText");
                }
            }
        }

        /// <summary>
        /// Represents that the show pin entry
        /// </summary>
        public bool IsShowPinEntryVisible
        {
            get
            {
                return this.showPinEntryVisible;
            }

            set
            {
                // Only a real change of visibility is announced, so setting the same value twice
                // does not re-trigger bound visual states.
                if (this.showPinEntryVisible != value)
                {
                    this.showPinEntryVisible = value;
                    this.NotifyPropertyChanged("IsShowPinEntryVisible");
                }
            }
        }

        /// <summary>
        /// Represents the pin
        /// </summary>
        public string PinCodeValue
        {
            get
            {
                return this.pinCodeValue;
            }

            set
            {
                if (this.pinCodeValue != value)
                {
                    this.pinCodeValue = value;
                    this.NotifyPropertyChanged("PinCodeValue");
                }
            }
        }

        /// <summary>
        /// Sets the header and target device before making the entry visible, so the control never
        /// appears with a stale header or the previous device.
        /// </summary>
        public void ShowMessageOnDevice(string message, IDevice device)
        {
            ConnectHeaderText = message;
            this.Device = device;
            IsShowPinEntryVisible = true;
        }
        #region Helper functions

        /// <summary>
        /// Called when the cancel button is pressed.
        /// Clears pincode and make us invisible
        /// </summary>
        private void CancelHandler()
        {
            // With no subscriber nothing happens: the pin is not cleared and the entry stays
            // visible, because nobody would receive the cancel result.
            if (null != this.PinCodeNotificationDismissedEventHandler)
            {
                this.PinCodeValue = String.Empty;
                this.IsShowPinEntryVisible = false;

                // The pin was cleared above, so a cancel result always carries an empty pin value.
                this.PinCodeNotificationDismissedEventHandler(this, new PinEntryControlChangedEventArgs(Device, this.PinCodeValue, PinEntryControlChangedEventArgs.QueryResultType.Cancelled));
            }
        }

        /// <summary>
        /// OK button click handler, 
        /// Nofify porting layer also initializing pincode entry.
        /// </summary>
        private void OKHandler()
        {
            // As with cancel, the OK press is ignored when nobody listens, and the typed pin is
            // kept.
            if (null != PinCodeNotificationDismissedEventHandler)
            {
                // The pin is passed before it is cleared; reversing these steps would send an
                // empty pin with the Ok result. The entry stays visible here, so hiding it is up
                // to the handler.
                PinCodeNotificationDismissedEventHandler(this, new PinEntryControlChangedEventArgs(
                                                        Device,
                                                        this.pinCodeValue,
                                                        PinEntryControlChangedEventArgs.QueryResultType.Accepted));
                // Clearing after notifying means the next pairing starts with an empty field.
                this.PinCodeValue = String.Empty;
            }
        }

        #endregion Helper functions
    }
}
