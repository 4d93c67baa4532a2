/*
 * Keeps the global consent state, serialized as ConsentStatus, and guards reading and replacing it
 * with the lock shared by every subordinate of the same controller.
 */
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using System;
using System.Runtime.Serialization;

namespace Nokia.Analytics.Internal.Data.Global
{
    [DataContract]
    class GlobalDataPrivacy : DataSubordinate
    {
        private ConsentState consentState = new ConsentState();

        public GlobalDataPrivacy(DataController controller) : base(controller) {}

        /// <summary>
        /// Taken from the current consent state's Type; it carries no DataMember attribute, so it
        /// is not serialized on its own.
        /// </summary>
        public ConsentSourceType ConsentSourceType
        {
            get
            {
                ConsentSourceType sourceType = consentState.Type;
                return sourceType;
            }
        }

        [DataMember]
        public ConsentState ConsentStatus
        {
            get
            {
                lock (ControllerLock)
                {
                    ConsentState state = this.consentState;
                    return state;
                }  // lock
            }
            // The setter replaces the whole state object under the controller lock.
            set
            {
                lock (ControllerLock)
                {
                    consentState = value;
                }  // lock
            }
        }
    }
}
