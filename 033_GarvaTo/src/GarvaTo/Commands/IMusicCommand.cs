namespace GarvaTo.Commands
{
    /// <summary>
    /// Defines a command that doesn't require a parameter and executes synchronously.
    /// </summary>
    public interface IMusicCommand : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Defines whether the command can execute
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        bool CanExecute();

        /// <summary>
        /// Executes the command
        /// </summary>
        void Execute();
    }

    /// <summary>
    /// Defines a command that takes a parameter and executes synchronously.
    /// </summary>
    public interface IMusicCommand<in T> : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Defines whether the command can execute
        /// </summary>
        /// <param name="parameter">Parameter to be passed in.</param>
        /// <returns>True if the command can execute, false otherwise.</returns>
        bool CanExecute(T parameter);

        /// <summary>
        /// Executes the command with the parameter passed in.
        /// </summary>
        /// <param name="parameter">Parameter to be passed in.</param>
        void Execute(T parameter);
    }
}
