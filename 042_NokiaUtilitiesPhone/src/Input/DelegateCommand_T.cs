namespace Nokia.Utilities.Phone.Input
{
    using System;
    using System.Globalization;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action with its parameter; it can always execute. A parameter of another type
    /// (e.g. the text "True" from markup for a bool command) is converted; null gives the type's default.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
        }

        /// <summary>Never raised: the command can always execute.</summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute(ConvertParameter(parameter));
        }

        internal static T ConvertParameter(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }

            if (parameter is T)
            {
                return (T)parameter;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);
        }
    }
}
