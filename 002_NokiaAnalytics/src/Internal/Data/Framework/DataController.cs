using System;
using System.Threading;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics.Internal.Data.Framework
{
    /// <summary>
    /// Base for data owners. Its one lock object is shared with every DataSubordinate built on it,
    /// so subordinate accessors and controller-level work serialize on the same monitor.
    /// </summary>
    abstract class DataController
    {
        private readonly Object locker = new Object();

        protected DataController()
        {
        }

        #region Upload Handler Methods

        // The LoggingFramework will call this method when uploads complete. 
        // Loggers should override this method if they need to handle upload 
        // success or failure. 
        public virtual void HandleUploadComplete(bool wasSuccessful)
        {
        }

        /// <summary>
        /// Every controller must supply its own reset.
        /// </summary>
        public abstract void ClearForTestCode();
        #endregion

        public virtual void HandleAppActivated(String screenName)
        {
        }

        public virtual void HandleAppDeactivated(String screenName)
        {
        }

        /// <summary>
        /// Lock on this object to exclude updates made by the controller and its subordinates.
        /// </summary>
        public Object Lock
        {
            get
            {
                return this.locker;
            }
        }
    }  // class DataController

}  // namespace Nokia.Analytics.Internal.Data.Framework
