namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// The RandomTimer class uses this class internally, to provide Random functionality.
    /// </summary>
    public interface IRandom
    {
        /// <summary>
        /// Generate an int on the interval [0, max[.
        /// </summary>
        /// <param name="max">The upper bounds of the generated random number.</param>
        /// <returns>The generated number.</returns>
        int Next(int max);

        /// <summary>
        /// Generates a random double on the interval [0, 1]
        /// </summary>
        /// <returns>The generated double.</returns>
        double NextDouble();

        /// <summary>
        /// Generates a random bool
        /// </summary>
        /// <param name="removeProportion">Gradually remove the interval of possible generated boolean, e.g. 0.25.</param>
        /// <returns>The generated number.</returns>
        bool Bool(float? removeProportion);
    }
}
