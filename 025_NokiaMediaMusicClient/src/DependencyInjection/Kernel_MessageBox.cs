using Nokia.Utilities.Phone.Notification;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    ///  Singleton instance of <see cref="Nokia.Utilities.Phone.Notification.IMessageBox"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated Dependency Injection Code")]
    [CoverageExcludeAttribute]
    public static class Kernel_MessageBox
    {
        /// <summary>
        /// Shared message box provider. It is null until first requested and after Clear.
        /// </summary>
        private static IMessageBox _MessageBox = null;
        /// <summary>
        /// Gets the singleton instance of <see cref="Nokia.Utilities.Phone.Notification.IMessageBox"/>.
        /// </summary>
        /// <param name="depth">The current call depth when constructing dependencies.</param>
        /// <returns>The singleton instance of <see cref="Nokia.Utilities.Phone.Notification.IMessageBox"/>.</returns>
        public static Nokia.Utilities.Phone.Notification.IMessageBox Get(int depth = 0)
        {
            // Early out to avoid unnecessary locking
            if (null != _MessageBox)
            {
                return _MessageBox;
            }
            // Checked again under the lock, because another thread may have created the provider
            // in the meantime.
            lock (typeof(Nokia.Utilities.Phone.Notification.IMessageBox))
            {
                if (null != _MessageBox)
                {
                    return _MessageBox;
                }
                // The OK button text is read from resources once, at creation. Later culture
                // changes do not reach the cached provider until Clear is called.
                _MessageBox = new MessageBoxProvider(Resource.MessageBoxOkButton);
            }
            return _MessageBox;
        }
        /// <summary>
        /// Clears the singleton instance so that it will be recreated the next time it is requested.
        /// </summary>
        public static void Clear()
        {
            // Models wired earlier, such as activation and purchase confirmation, keep the old
            // provider.
            _MessageBox = null;
        }
        /// <summary>
        /// Binds the singleton instance to a specified object.
        /// </summary>
        /// <param name="value">The object to bind to.</param>
        public static void Rebind(Nokia.Utilities.Phone.Notification.IMessageBox value)
        {
            _MessageBox = value;
        }
    }
}
