using System;

namespace Nokia.DeviceHub.Utils
{
    public static class DelegateHelper
    {
        /// <summary>
        /// Invokes the action when there is one.
        /// </summary>
        public static void SafeInvoke(Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
