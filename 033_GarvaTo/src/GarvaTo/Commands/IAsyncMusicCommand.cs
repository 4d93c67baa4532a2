using System.Threading.Tasks;
using System.Windows.Input;

namespace GarvaTo.Commands
{
    /// <summary>
    /// Defines a command that executes asynchronously.
    /// </summary>
    public interface IAsyncMusicCommand : IRaiseCanExecuteChanged, ICommand
    {
        /// <summary>
        /// Defines whether the command can execute
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        bool CanExecute();

        /// <summary>
        /// Executes the command asynchronously, without any parameters being passed.
        /// </summary>
        Task ExecuteAsync();
    }

    /// <summary>
    /// Defines a command that takes a parameter and executes asynchronously.
    /// </summary>
    public interface IAsyncMusicCommand<in T> : IRaiseCanExecuteChanged, ICommand
    {
        /// <summary>
        /// Defines whether the command can execute
        /// </summary>
        /// <param name="parameter">Parameter to be passed in.</param>
        /// <returns>True if the command can execute, false otherwise.</returns>
        bool CanExecute(T parameter);

        /// <summary>
        /// Executes the command asynchronously with the parameter passed in.
        /// </summary>
        /// <param name="parameter">Parameter to be passed in.</param>
        Task ExecuteAsync(T parameter);
    }
}
