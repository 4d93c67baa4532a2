using System;
using System.Windows.Input;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Generic command class, so we can trigger any action when this command is executed
    /// </summary>
    public class DelegateCommand : DHObject, ICommand
    {
        public DelegateCommand(Action action)
        {
            Action = action;
        }

        #region Property action
        /// <summary>
        /// The method to execute
        /// </summary>
        private Action action;
        /// <summary>
        /// The method to execute
        /// </summary>
        public Action Action
        {
            get
            {
                return action;
            }
            set
            {
                // Only a real change raises CanExecuteChanged and PropertyChanged. Assigning the
                // same delegate again raises neither.
                if (action != value)
                {
                    action = value;
                    // CanExecute depends only on whether Action is set, so bound controls must be
                    // told to query it again.
                    if (CanExecuteChanged != null)
                    {
                        CanExecuteChanged(this, new EventArgs());
                    }
                    NotifyPropertyChanged(GetPropertyName(() => Action));
                }
            }
        }
        #endregion

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // The parameter is ignored; a command is executable exactly when it has an action.
            if (Action != null)
            {
                return true;
            }
            return false;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // The parameter is ignored, and the action is invoked with no arguments.
            Action.Invoke();
        }

        #endregion
    }
}
