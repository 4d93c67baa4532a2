namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Interface enabling Log of instance to the external UI.
    /// </summary>
    public interface Ilog
    {
        /// <summary>
        /// Prints string on the external UI.
        /// </summary>
        /// <param name="str">String to print.</param>
        void Print(string str);
    }
}
