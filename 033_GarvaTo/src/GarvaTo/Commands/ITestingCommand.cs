namespace GarvaTo.Commands
{
    /// <summary>
    /// Defines a command that can be executed when testing.
    /// NOTE: Command should be defined as 'internal', not public
    /// </summary>
    public interface ITestingCommand
    {
        /// <summary>
        /// Runs the command's work directly from a test, outside any UI binding.
        /// </summary>
        void ExecuteInTesting();
    }

    /// <summary>
    /// Defines a command that can be executed when testing and while passing on a parameter.
    /// NOTE: Command should be defined as 'internal', not public
    /// </summary>
    public interface ITestingCommand<in T>
    {
        /// <summary>
        /// Same as the parameterless form, with the parameter passed straight through.
        /// </summary>
        void ExecuteInTesting(T parameter);
    }
}
