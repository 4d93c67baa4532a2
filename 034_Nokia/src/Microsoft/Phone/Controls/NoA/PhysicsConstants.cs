/*
 * Model flick motion that decays exponentially: speed keeps the Friction fraction each second, is
 * capped at MaximumSpeed, and counts as stopped at ParkingSpeed. GetStopPoint uses GetStopTime to
 * find where motion ends, and GetEasingFunction turns that time into an ease.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Phone.Controls.NoA
{
    internal static class PhysicsConstants
    {
        /// <summary>
        /// Solves Friction^t = ParkingSpeed / speed for t. At 4000 px/s this is ln(0.02) / ln(0.2),
        /// about 2.43 seconds; any speed of 80 or less gives 0.
        /// </summary>
        internal static double GetStopTime(Point initialVelocity)
        {
            // The normalized magnitude is the vector's magnitude, capped at the max speed.
            var normalizedMagnitude = Math.Min(
                Math.Sqrt(initialVelocity.X * initialVelocity.X + initialVelocity.Y * initialVelocity.Y),
                MotionParameters.MaximumSpeed);

            // Time to stop.
            if (MotionParameters.ParkingSpeed >= normalizedMagnitude)
            {
                // The initial speed is already smaller than threshold.
                return 0;
            }
            else
            {
                // Take the magnitude as the parameter to compute.
                return Math.Log(MotionParameters.ParkingSpeed / normalizedMagnitude)
                    / Math.Log(MotionParameters.Friction);
            }
        }

        /// <summary>
        /// Scales an over-fast vector down to MaximumSpeed, keeping its direction, and then
        /// integrates the decay. At 4000 px/s the coefficient is (0.02 - 1) / ln(0.2), about 0.61,
        /// so motion ends about 2436 px away. A zero stop time gives a coefficient of 0 and the
        /// origin.
        /// </summary>
        internal static Point GetStopPoint(Point initialVelocity)
        {
            // Negotiate the speed.
            var normalizedMagnitude = Math.Sqrt(initialVelocity.X * initialVelocity.X + initialVelocity.Y * initialVelocity.Y);
            var normalizedVector = initialVelocity;
            if ((normalizedMagnitude > MotionParameters.MaximumSpeed) && (normalizedMagnitude > 0))
            {
                normalizedVector = new Point(
                    normalizedVector.X *= MotionParameters.MaximumSpeed / normalizedMagnitude,
                    normalizedVector.Y *= MotionParameters.MaximumSpeed / normalizedMagnitude);
            }

            var stopDuration = GetStopTime(normalizedVector);

            // Calculate the coefficient to normalize the distance.
            var distanceCoefficient =
                (Math.Pow(MotionParameters.Friction, stopDuration) - 1)
                / Math.Log(MotionParameters.Friction);

            return new Point(
                normalizedVector.X * distanceCoefficient,
                normalizedVector.Y * distanceCoefficient);
        }

        /// <summary>
        /// The exponent is stopTime times ln(0.2), so it is negative for any positive stop time;
        /// 2.43 seconds gives about -3.91.
        /// </summary>
        internal static IEasingFunction GetEasingFunction(double stopTime)
        {
            return new ExponentialEase()
            {
                Exponent = stopTime * Math.Log(MotionParameters.Friction),
                EasingMode = EasingMode.EaseIn
            };
        }
    }
}
