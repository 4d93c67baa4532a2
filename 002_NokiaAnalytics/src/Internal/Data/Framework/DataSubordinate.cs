using System;
using System.Threading;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Platform;


namespace Nokia.Analytics.Internal.Data.Framework
{
    /// <summary>
    /// A slice of a controller's data that borrows the controller's lock instead of owning one.
    /// </summary>
    abstract class DataSubordinate
    {
        private readonly DataController controller;

        /// <summary>
        /// controller must not be null; ControllerLock and Controller dereference it on each use.
        /// </summary>
        protected DataSubordinate(DataController controller)
        {
            this.controller = controller;
        }

        #region Upload Handler Methods

        // The LoggingFramework will call this method when uploads complete. 
        // Loggers should override this method if they need to handle upload 
        // success or failure. 
        public virtual void HandleUploadComplete(bool wasSuccessful)
        {
        }
        #endregion
        public virtual void ClearForTestCode() { }
        #region Object Properties

        /// <summary>
        /// The same object as Controller.Lock.
        /// </summary>
        public Object ControllerLock
        {
            get
            {
                return this.controller.Lock;
            }
        }

        protected DataController Controller
        {
            get
            {
                return this.controller;
            }
        }
        #endregion
    }  // class DataSubordinate

}  // namespace Nokia.Analytics.Internal.Data.Framework
