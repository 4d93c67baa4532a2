/*
 * Base for data controllers: supplies the single lock object shared with subordinates and empty
 * default upload and app activation handlers, and requires consent-change and test-clearing
 * handlers.
 */
namespace Nokia.InAppAnalytics.Internal.Data.Framework
{
	abstract class DataController
	{
		private readonly object locker = new object();
		
		protected DataController()
		{

		}


		public object Lock
		{
			get
			{
				return locker;
			}
		}

		public virtual void HandleUploadComplete(bool wasSuccessful)
		{
		}

        public virtual void HandleAppActivated(string screenName)
        {
        }

        public virtual void HandleAppDeactivated(string screenName)
        {
        }

		public abstract void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus);

        public abstract void ClearForTestCode();
	}
}
