/*
 * Maps a provisioning XML document for XmlSerializer. The root element carries a version attribute
 * and repeated provider children, and an expiry time is held beside them.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Dormevo.Sdk.Data
{
    [XmlRootAttribute("provisioning", Namespace = "http://account.nokia.com/schemas/provisioning/v1_0")]
    public class ProvisioningData
    {
        private DateTime expiryTime;
        /// <summary>
        /// XmlSerializer handles only public members, so this internal expiry is never read from or
        /// written to the XML.
        /// </summary>
        internal DateTime ExpiryTime 
        {
            get { return this.expiryTime; }
            set { this.expiryTime = value; }
        }

        private string provisioningVersion;
        [XmlAttribute(AttributeName = "version")]
        public string ProvisioningVersion {
            get { return this.provisioningVersion; }
            set { this.provisioningVersion = value; }
        }

        private List<Provider> providerList;
        /// <summary>
        /// An empty namespace leaves each provider element unqualified, and each repeated element
        /// becomes one list entry with no wrapper element.
        /// </summary>
        [XmlElementAttribute("provider", Namespace = "")]
        public List<Provider> ProviderList {
            get { return this.providerList; }
            set { this.providerList = value; }
        }
    }
}
