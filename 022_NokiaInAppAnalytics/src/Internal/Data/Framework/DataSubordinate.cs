namespace Nokia.InAppAnalytics.Internal.Data.Framework
{
    /// <summary>
    /// Base for data parts that share their controller's lock. Any change to data must be made
    /// while holding ControllerLock.
    /// </summary>
    internal abstract class DataSubordinate
    {
        #region Member Fields
        /// <summary>
        /// The controller that manages the data.
        /// This is the lock reference that must be held when doing changes to data.
        /// </summary>
        private readonly DataController controller;
        #endregion



        #region Constructor
        protected DataSubordinate(DataController controller)
        {
            this.controller = controller;
        }
        #endregion

        #region Events
        /// <summary>
        /// No-op hooks; subclasses override only the notifications they care about.
        /// </summary>
        public virtual void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus)
        {
        }

        public virtual void HandleUploadComplete(bool wasSuccessful)
        {
        }

        public virtual void ClearForTestCode()
        {
        }
        #endregion

        #region Properties
        public object ControllerLock
        {
            get { return controller.Lock; }
        }
        #endregion
        
        #region Accessing the Controller
        protected DataController Controller
        {
            get { return controller; }
        }
        #endregion
    }
}
