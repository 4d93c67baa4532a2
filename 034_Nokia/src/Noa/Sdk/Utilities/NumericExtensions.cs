/*
 * Provides bit-level and tolerance-based double helpers. IsNaN reinterprets a double's 64 bits
 * through an overlapping struct and tests the exponent and mantissa fields. IsGreaterThan accepts
 * a strict comparison only when AreClose does not judge the values equal.
 */
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Runtime.InteropServices;


namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Can check if a given value is NaN
    /// </summary>
    static class NumericExtensions
    {
        /// <summary>
        /// Checks if a double value is NaN
        /// </summary>
        /// <param name="value">Value to be checked</param>
        /// <returns>true if the value is NaN else false</returns>
        internal static bool IsNaN(this double value)
        {
            // Writing FloatingValue sets the same eight bytes that IntegerValue reads, which gives
            // the IEEE 754 bit pattern with no numeric conversion.
            NanUnion union = new NanUnion() { FloatingValue = value };

            //It's enough to verify if the bits used to represent the exponent (11 bits) are set to one
            ulong allOnes = union.IntegerValue & (0xFFFul << 52);
            // The mask keeps the sign bit together with the exponent, so both signs of an all-ones
            // exponent pass: 0x7FF<<52 for positive values and 0xFFF<<52 for negative ones.
            if (allOnes != (0x7FFul << 52) &&
                allOnes != (0xFFFul << 52))
                return false;

            // Also the 52 bits used to represent the mantissa must be nonzero
            ulong mantissa = union.IntegerValue & 0xFFFFFFFFFFFFFul;
            // An all-ones exponent with a zero mantissa is infinity, so positive or negative
            // infinity returns false here.
            return mantissa != 0;
        }

        /// <summary>
        /// Two values (left and right) are greater if 'left' is greater and 'left' and 'right'
        /// are not "almost equal"
        /// </summary>
        /// <param name="left">First value</param>
        /// <param name="right">Second value</param>
        /// <returns>true if left is greater than the right</returns>
        internal static bool IsGreaterThan(double left, double right)
        {
            // For example, left = 1.0000000000000004 and right = 1.0 gives false even though left
            // > right, because AreClose treats that difference as rounding noise.
            return left > right && !AreClose(left, right);
        }

        /// <summary>
        ///  Calculates the distance (epsilon-based) between the two values and compares
        ///  with some resonable small value. This is designed to overlook imperfections in
        ///  calculations between doubles
        /// </summary>
        /// <param name="left">First value</param>
        /// <param name="right">Second value</param>
        /// <returns>true if they are almost close (tolerable distance)</returns>
        private static bool AreClose(double left, double right)
        {
            if (left == right)
            {
                return true;
            }

            // The tolerance grows with the magnitudes and has a floor set by the +10 term. For 1
            // and 1 it is 12 times the machine epsilon, about 2.66E-15.
            double epsilon = (Math.Abs(left) + Math.Abs(right) + 10.0) * 2.2204460492503131E-16;
            double difference = left - right;

            return -epsilon < difference && epsilon > difference;
        }

        [StructLayout(LayoutKind.Explicit)]
        private struct NanUnion
        {
            [FieldOffset(0)]
            internal double FloatingValue;
            [FieldOffset(0)]
            internal readonly ulong IntegerValue;
        }

    }
}
