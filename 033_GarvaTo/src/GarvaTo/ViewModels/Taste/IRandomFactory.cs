namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Defines the public API to create concrete instaces of random and random timer instances.
    /// </summary>
    public interface IRandomFactory
    {
        /// <summary>
        /// Create a new IRandomTimer.
        /// </summary>
        /// <returns>A new instance of IRandomTimer.</returns>
        IRandomTimer Create();
    }
}
