/*
 * Wraps a single System.Random to give integers, doubles and a weighted coin flip.
 */
using System;

namespace Nokia.Music.ViewModels.Taste
{
    public class RandomGenerator : IRandom
    {
        private Random _rand = new Random();

        public int Next(int max)
        {
            return _rand.Next(max);
        }

        public double NextDouble()
        {
            return _rand.NextDouble();
        }

        public bool Bool(float? removeProportion)
        {
            var threshold = removeProportion ?? 0.5f;
            // Returns true when the draw exceeds the threshold, so 0.25 gives true about 75% of
            // the time; null means 0.5.
            return _rand.NextDouble() > threshold;
        }
    }
}
