namespace Microsoft.Phone.Controls.NoA
{
    internal static class MotionParameters
    {
        /// <summary>
        /// The maximum speed of motion - SI pixels per second.
        /// </summary>
        public static double MaximumSpeed
        {
            get { return 4000; }
        }

        /// <summary>
        /// The threshold speed to stop - SI pixels per second.
        /// </summary>
        public static double ParkingSpeed
        {
            get { return 80; }
        }

        /// <summary>
        /// The friction attenuation fraction per second.
        /// </summary>
        public static double Friction
        {
            // Speed is multiplied by this value each second: 4000 px/s falls to 800 after one
            // second and to 160 after two.
            get { return 0.2; }
        }
    }
}
