/*
 * Holds one device action as bindable data: an id, a parameter object, an action parameter string,
 * an action type and a task type. Each is exposed through a property that raises PropertyChanged
 * with its own name. Id and Parameter raise the event only when the value changes, while the other
 * three raise it on every set. ToString returns Id, or an empty string when Id is null.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using System;
    using Nokia.DeviceHub.Common;
    using System.ComponentModel;

    /// <summary>
    /// Device action that eg. voko device executes
    /// </summary>
    public class DeviceAction : INotifyPropertyChanged
    {
        /// <summary>
        /// Device action id
        /// </summary>
        private string id;

        /// <summary>
        /// Action parameter
        /// </summary>
        private string applicationActionParam;

        private ApplicationActionType applicationActionType;

        /// <summary>
        /// Application Task type
        /// </summary>
        private TaskType appTaskType;
        
        /// <summary>
        /// Arbitrary payload, compared by reference in its setter.
        /// </summary>
        private object parameter;

        #region Properties

        /// <summary>
        /// Gets or sets Device action id
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                // Strings compare by value, so assigning an equal id raises nothing.
                if (this.id != value)
                {
                    this.id = value;

                    this.NotifyPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets task parameter
        /// </summary>
        public object Parameter
        {
            get
            {
                return this.parameter;
            }

            set
            {
                // object != compares references, so an equal but separately boxed value (two
                // boxings of 5, say) still counts as a change and notifies.
                if (value != this.parameter)
                {
                    this.parameter = value;
                    this.NotifyPropertyChanged("Parameter");
                }
            }
        }

        /// <summary>
        /// Gets or sets Action parameter
        /// </summary>
        public string ApplicationActionParam
        {
            get
            {
                return this.applicationActionParam;
            }

            set
            {
                // No equality check: every assignment notifies, even with the same value.
                this.applicationActionParam = value;
                this.NotifyPropertyChanged("ApplicationActionParam");
            }
        }

        /// <summary>
        /// Gets or sets Action type
        /// </summary>
        public ApplicationActionType AppActionType
        {
            get
            {
                return this.applicationActionType;
            }

            set
            {
                this.applicationActionType = value;
                this.NotifyPropertyChanged("AppActionType");
            }
        }

        /// <summary>
        /// Gets or sets Task type
        /// </summary>
        public TaskType AppTaskType
        {
            get
            {
                return this.appTaskType;
            }

            set
            {
                this.appTaskType = value;
                this.NotifyPropertyChanged("AppTaskType");
            }
        }

        #endregion Properties

        public override string ToString() { return this.Id ?? string.Empty; }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // Copies the delegate into a local so a handler removed between the null check and the
            // call can't cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged
    }
}
