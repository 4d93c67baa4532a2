/*
 * Wraps a single System.Random instance behind IRandom, so callers can substitute their own
 * generator in tests.
 */
using System;

namespace GarvaTo.Features.Utilities.Random
{
    /// <summary>
    /// Creates Random objects around the repo
    /// Mockable
    /// </summary>
    public class RandomGenerator : IRandom
    {
        private System.Random _rand = new System.Random();

        public int Next(int max)
        {
            return _rand.Next(max);
        }

        public int Next(int min, int max)
        {
            return _rand.Next(min, max);
        }

        public double NextDouble()
        {
            return _rand.NextDouble();
        }

        /// <summary>
        /// Returns true with a probability of about one minus removeProportion; null means 0.5, and
        /// 0.8 gives true about 20% of the time.
        /// </summary>
        public bool Bool(float? removeProportion)
        {
            var rem = removeProportion ?? 0.5f;
            return (_rand.NextDouble() > rem);
        }
    }
}
