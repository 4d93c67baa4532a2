namespace GarvaTo.Commands
{
    /// <summary>
    /// Defines an object with a CanExecute Changed event
    /// </summary>
    public interface IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Raises the CanExecuteChanged event
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
