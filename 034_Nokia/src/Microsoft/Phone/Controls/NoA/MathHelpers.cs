using System;
using System.Windows;
using Microsoft.Xna.Framework;

namespace Microsoft.Phone.Controls.NoA
{
    internal static class MathHelpers
    {
        /// <summary>
        /// Calculate the angle formed by the specified x and y offsets.
        /// </summary>
        /// <param name="deltaX">Delta x.</param>
        /// <param name="deltaY">Delta y.</param>
        /// <returns>
        /// The angle in degrees.
        /// </returns>
        public static double GetAngle(double deltaX, double deltaY)
        {
            // Atan2 takes y first. Negative results are shifted by 2π, so (0, -1) gives -π/2, then
            // 3π/2, then 270 degrees.
            double angle = Math.Atan2(deltaY, deltaX); // [-pi, pi]
            if (angle < 0)
            {
                angle = 2 * Math.PI + angle; // [0, 2pi]
            }
            return angle * 360 / (2 * Math.PI); // [0, 360]
        }

        /// <summary>
        /// Calculate the distance between points.
        /// </summary>
        /// <param name="p0">P0.</param>
        /// <param name="p1">P1.</param>
        /// <returns></returns>
        public static double GetDistance(Point p0, Point p1)
        {
            double deltaX = p0.X - p1.X;
            double deltaY = p0.Y - p1.Y;
            // Argument order does not matter because each delta is squared.
            return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        /// <summary>
        /// Convert an XNA Vector2 to a Silverlight Point.
        /// </summary>
        /// <param name="v">Source Vector2.</param>
        /// <returns></returns>
        public static Point ToPoint(this Vector2 v)
        {
            // Vector2 components are float and widen to double without loss.
            return new Point(v.X, v.Y);
        }
    }
}
