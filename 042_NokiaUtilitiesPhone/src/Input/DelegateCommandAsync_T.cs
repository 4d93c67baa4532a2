namespace Nokia.Utilities.Phone.Input
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an asynchronous action with its parameter (converted as DelegateCommand&lt;T&gt;
    /// does). ExecuteAsync lets a caller await it; Execute starts it without waiting.
    /// </summary>
    public class DelegateCommandAsync<T> : ICommand
    {
        private readonly Func<T, Task> execute;

        public DelegateCommandAsync(Func<T, Task> execute)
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

        public async void Execute(object parameter)
        {
            await this.ExecuteAsync(parameter);
        }

        public Task ExecuteAsync(object parameter)
        {
            return this.execute(DelegateCommand<T>.ConvertParameter(parameter));
        }
    }
}
