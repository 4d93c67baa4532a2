using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Music.Features.Utilities.DelegateCommand
{
    /// <summary>
    /// A command that runs an asynchronous action. <see cref="ExecuteAsync"/> lets a caller await
    /// the action; <see cref="ICommand.Execute"/> (as a binding calls it) starts it without waiting.
    /// </summary>
    public class DelegateCommandAsync : ICommand
    {
        private readonly Func<Task> _execute;

        public DelegateCommandAsync(Func<Task> execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this._execute = execute;
        }

        /// <summary>
        /// Never raised: the command can always execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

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
            return this._execute();
        }
    }
}
