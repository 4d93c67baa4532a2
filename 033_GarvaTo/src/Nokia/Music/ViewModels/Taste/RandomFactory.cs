/*
 * Creates a new RandomTimer on every Create call, so callers never share one.
 */
using Cirrious.CrossCore;

namespace Nokia.Music.ViewModels.Taste
{
    public class RandomFactory : IRandomFactory
    {
        public IRandomTimer Create()
        {
            return new RandomTimer();
        }
    }
}
