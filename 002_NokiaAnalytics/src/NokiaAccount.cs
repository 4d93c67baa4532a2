namespace Nokia.Analytics
{
    using Nokia.Analytics.Internal.Core;
    using Nokia.Analytics.Internal.Data;
    using Nokia.Analytics.Internal.Data.Client;
    using Nokia.Analytics.Internal.Data.Framework;
    using Nokia.Analytics.Internal.Storage;
    using Nokia.Analytics.Internal.Validation;

    /// <summary>
    /// Represents the user aspect of the analytics, related to the Nokia Account.
    /// </summary>
    public class NokiaAccount
    {
        private readonly AnalyticsHandle analytics;

        /// <summary>
        /// Instantiates a new object of type <see cref="NokiaAccount"/> with a set of predefined set of properties.
        /// </summary>
        public NokiaAccount(AnalyticsHandle handle)
        {
            this.analytics = handle;
        }

        /// <summary>
        /// The Nokia Account ID, which may be provided by the client
        /// </summary>
        public string AccountId
        {
            get
            {
                // The client data is fetched through the handle on every access, so it always
                // reflects the handle's current data.
                ClientData clientData = this.analytics.Data.ClientSpecificData;

                lock (clientData.Lock)
                {
                    return clientData.NokiaAccount.NokiaAccountId;
                }
            }

            set
            {
                ClientData clientData = this.analytics.Data.ClientSpecificData;

                // When the client is anonymous, any id is ignored, and the stored one is neither
                // changed nor cleared.
                if (clientData.AnonymousSettings.IsAnonymous)
                {
                    return;
                }

                bool isNokiaAccountIdChanged = false;
                lock (clientData.Lock)
                {
                    isNokiaAccountIdChanged = (clientData.NokiaAccount.NokiaAccountId != value);
                    clientData.NokiaAccount.NokiaAccountId = value;
                    // Saved even when the value is unchanged; the save happens under the lock, so
                    // memory and storage are written together.
                    clientData.Save();
                }

                if (isNokiaAccountIdChanged)
                {
                    // The change is announced outside the lock, and only for a real change, to
                    // avoid notifying on repeated identical sets.
                    HandleManager.Handle.HandleNokiaAccountIdChanged(value);
                }
            }
        }
    }
}
