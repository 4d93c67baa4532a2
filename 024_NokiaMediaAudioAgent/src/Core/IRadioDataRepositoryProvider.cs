namespace Nokia.Media.AudioAgent.Core
{
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;

    /// <summary>
    /// Provides access to a shared IRadioDataRepository
    /// </summary>
    public interface IRadioDataRepositoryProvider
    {
        /// <summary>
        /// The IRadioDataRepository instance
        /// </summary>
        IRadioDataRepository Value { get; }
    }
}
