using Nokia_DeviceHub_AddressResolver;
using System.Collections.Generic;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// <c>ARPResolver</c> implements an ARP resolver and its IAP
    /// </summary>
    public class ARPResolver : IARPResolver
    {
        /// <summary>
        /// Class variables
        /// </summary>
        private IDictionary<string, string> dictionaryARP;
       
        /// <summary>
        /// The IAP from AppCommon package.
        /// </summary>
        private IMacAddressResolver myAddressResolver;

        /// <summary>
        /// Returns the encapsulated Mac address to subclasses
        /// </summary>
        public string MacAddress { get; private set; }

        public ARPResolver(IMacAddressResolver inAddressResolver)
        {
            this.dictionaryARP = new Dictionary<string, string>();
            this.myAddressResolver = inAddressResolver;
        }

        /// <summary>
        /// Resolves Mac address from IP address. If empty, returns empty string.
        /// </summary>
        /// <param name="myIPAddress"></param>
        public string Resolve(string myIPAddress)
        {
            // The assignment also updates MacAddress; an empty cache result is treated as a miss,
            // so a cached empty address is looked up again.
            if (string.Empty == (this.MacAddress = this.ResolveFromCache(myIPAddress)))
            {
                int error = 0;
                var result = this.myAddressResolver.ResolveMacAddress(myIPAddress, out error);

                // On error MacAddress stays empty and nothing is cached, so the next call retries.
                if (0 == error)
                {
                    this.MacAddress = result;

                    // Checked because Dictionary.Add throws on a duplicate key.
                    if (!this.dictionaryARP.ContainsKey(myIPAddress))
                    {
                        this.dictionaryARP.Add(myIPAddress, this.MacAddress);
                    }
                }
            }

            return this.MacAddress;
        }

        /// <summary>
        /// Resets this instance
        /// </summary>
        public void Reset()
        {
            // MacAddress keeps its last value; only the cache is cleared.
            this.dictionaryARP.Clear();
        }

        private string ResolveFromCache(string myIPAddress)
        {
            string macAddress = string.Empty;
            if (this.dictionaryARP.ContainsKey(myIPAddress))
            {
                macAddress = this.dictionaryARP[myIPAddress];
            }

            return macAddress;
        }
    }
}
