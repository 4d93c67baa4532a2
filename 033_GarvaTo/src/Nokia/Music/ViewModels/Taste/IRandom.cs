using System.Diagnostics.Contracts;

namespace Nokia.Music.ViewModels.Taste
{
    /// <summary>
    ///  Represents a reliable source of randomness
    /// </summary>
    public interface IRandom
    {
        /// <summary>
        /// Bounded above by max, for picking among tiles.
        /// </summary>
        int Next(int max);
        double NextDouble();
        bool Bool(float? removeProportion);
    }
}
