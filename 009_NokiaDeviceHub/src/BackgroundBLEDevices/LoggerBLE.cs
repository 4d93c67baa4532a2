using System;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Sets the logger used by the BLE implementation.
    /// </summary>
    public sealed class LoggerBase
    {
        #region Instance methods

        /// <summary>
        /// Sets logger instance.
        /// </summary>
        /// <param name="log"></param>
        public void SetLogger(Ilog log)
        {
            // Sets the one static instance used by every Logger call in this assembly; passing
            // null turns logging off.
            Logger.LoggerInstance = log;
        }

        #endregion
    }

    /// <summary>
    /// Log class
    /// </summary>
    internal static class Logger
    {
        #region Properties

        /// <summary>
        /// Logger instance encapsulated in a singleton.
        /// </summary>
        public static Ilog LoggerInstance { get; set; }

        #endregion

        #region Static methods

        /// <summary>
        /// Logs informative message.
        /// </summary>
        /// <param name="msg"></param>
        public static void Info(String msg)
        {
            Msg("Info", msg);
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="msg"></param>
        public static void Error(String msg)
        {
            Msg("Error", msg);
        }

        /// <summary>
        /// Logs an warning message.
        /// </summary>
        /// <param name="msg"></param>
        public static void Warning(String msg)
        {
            Msg("Warning", msg);
        }

        /// <summary>
        /// Logs msg choosen msg  type.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="msg"></param>
        private static void Msg(String type, String msg)
        {
            // Messages logged before SetLogger is called are dropped, not queued.
            if (LoggerInstance != null)
            {
                // Produces lines such as "[Warning] Couldn't create BLE Device ...".
                LoggerInstance.Print("[" + type + "] " + msg);
            }
        }

        #endregion
    }
}
