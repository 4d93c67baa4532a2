namespace Nokia.Music.ViewModels.Taste
{
    /// <summary>
    ///  Represents a factory class that creates instances of a random timer that fires after somewhere around a prescribed time
    /// </summary>
    public interface IRandomFactory
    {
        /// <summary>
        /// Each call yields a separate timer, so tiles can fire independently.
        /// </summary>
        IRandomTimer Create();
    }
}
