namespace Nokia.Media.AudioAgent.Core.Data.Interfaces
{
    using System.Data.Linq;

    /// <summary>
    /// Defines a class that provides access to creation of RadioDataContexts
    /// </summary>
    public interface IRadioDataContextFactory
    {
        /// <summary>
        /// Creates the normal file store data context
        /// </summary>
        RadioDataContext Create(DataLoadOptions dataLoadOptions = null);

        /// <summary>
        /// For use by the specific radio migration instance class
        /// </summary>
        void EnsureCorrectDatabaseVersionExists();
    }
}
