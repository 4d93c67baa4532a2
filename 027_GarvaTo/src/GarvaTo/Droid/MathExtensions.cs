using System;

namespace GarvaTo.Droid
{
    public static class MathExtensions
    {
        /// <summary>
        /// The value kept within min and max; when min exceeds max, min wins.
        /// </summary>
        public static float Clamp(this float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
